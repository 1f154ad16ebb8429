/*
 * Models the curve |x/a|^n + |y/b|^n = 1 centred on the origin, where n = 2 gives an ordinary
 * ellipse, and measures and draws it with GDI+ in millimetre page units. Most methods sample the
 * curve through the two-argument radiusAtAngleCenter, which maps a parameter angle to a distance
 * and a true polar angle. Perimeter, tangent, drawing and highest-point code all build on those
 * samples. The constructor fills perimeter and the radius extremes, and the drawing methods later
 * overwrite perimeter with their own sums. findHigestAtRotation must run before drawEllipse_n for
 * the red marker line to reach the highest point. lengthAtAngle, angleTangentAtAngle, pointAtAngle
 * and drawEllipseStd use the plain a·cos, b·sin ellipse and ignore n.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;                // Controls

namespace DrawInvolute
{
    class Ellipse
    {
        public double a;  // horizontale Achse Länge
        public double b;  // vertikale Achse Länge
        public double e;  // Exentritzität
        /// <summary>
        /// n is the curve exponent; values other than 2 change only the methods built on
        /// radiusAtAngleCenter.
        /// </summary>
        public double n;  // Exponent Ellipse
        public double perimeter; // Umfang einer Ellipse mit den gegebenen Parametern
        public double f1;  // Brennpunkt links von Mitte
        public double f2;  // Brennpunkt rechts von Mitte
        /// <summary>
        /// Smallest and largest centre distance seen by perimeterLength over its 2000 samples; for
        /// n = 2, a = 30, b = 20 they come out near 20 and 30.
        /// </summary>
        public double min_radius;
        public double max_radius;
        /// <summary>
        /// A parameter angle, not a polar angle, written by findHigestAtRotation and read by
        /// drawEllipse_n; highest_y is the matching rotated y value.
        /// </summary>
        public double angle_at_highest_y;
        public double highest_y;

        public Ellipse(double a, double b, double n)
        {
            this.a = a;
            this.b = b;
            this.n = n;

            // These seeds must be set before perimeterLength, which only narrows them with
            // Math.Min and Math.Max.
            min_radius = Double.MaxValue;
            max_radius = Double.MinValue;


            perimeterLength();

            // The focal distance c = √(a² − b²) puts both foci on the horizontal axis; Math.Sqrt
            // returns NaN when b > a, so f1, f2 and e are numbers only when a ≥ b. Example: a = 5,
            // b = 3 gives c = 4, foci at −4 and +4, and e = 0.8.
            double c = Math.Sqrt(this.a * this.a - this.b * this.b);
            f1 = -(c);
            f2 = +(c);


            this.e = Math.Sqrt(this.a * this.a - this.b * this.b) / this.a;

        }


        /// <summary>
        /// Draws the plain ellipse around offset as 1000 straight segments; the first segment has
        /// zero length because p and q both start at angle 0.
        /// </summary>
        public void drawEllipseStd(Graphics gr, PointF offset)
        {
            gr.PageUnit = GraphicsUnit.Millimeter;
            PointF p = new PointF(0, 0);
            PointF q = new PointF(0, 0);
            p.X = (float)(a * Math.Cos(0)) + offset.X;
            p.Y = (float)(b * Math.Sin(0)) + offset.Y;
            Pen pp = new Pen(Color.Black, 0.25F);
            for (double i = 0; i < 2 * Math.PI; i += 2 * Math.PI / 1000)
            {
                q.X = (float)(a * Math.Cos(i)) + offset.X;
                q.Y = (float)(b * Math.Sin(i)) + offset.Y;
                gr.DrawLine(pp, p, q);
                p = q;
            }
        }
        /// <summary>
        /// Takes angleRadians as a parameter angle, places that point relative to offset, and draws
        /// a segment of Length centred on it along the finite-difference tangent. Both ends are
        /// then rotated about offset by rotateAngleRadians, matching drawEllipse_n's rotated curve.
        /// The tangent's sign does not matter here, because the segment reaches Length/2 each way.
        /// </summary>
        public void drawTangentLine_n(ref Graphics gr, Pen pp, PointF offset, double angleRadians, float Length, double rotateAngleRadians)
        {
            double circularAngleRadians = 0;
            double r = this.radiusAtAngleCenter(angleRadians, ref circularAngleRadians);

            PointF p = new PointF((float)(r * Math.Cos(circularAngleRadians) + offset.X), (float)(r * Math.Sin(circularAngleRadians) + offset.Y));
            PointF o = p;



            double angle = tangentAngleAtRadiusAtAngleCenter(angleRadians);
            p.X += (float)((Length / 2) * Math.Cos(angle));
            p.Y += (float)((Length / 2) * Math.Sin(angle));

            gearTools gt = new gearTools();

            gt.rotatePoint(offset, rotateAngleRadians, ref p);

            o.X -= (float)((Length / 2) * Math.Cos(angle));
            o.Y -= (float)((Length / 2) * Math.Sin(angle));

            gt.rotatePoint(offset, rotateAngleRadians, ref o);
            gr.DrawLine(pp, p, o);

        }

        /// <summary>
        /// Approximates the perimeter as the float sum of 2000 chord lengths of the n-curve,
        /// starting from the parameter-0 point, and updates min_radius and max_radius along the
        /// way. For n = 2 and a = b = 10 the result is close to 2π·10 ≈ 62.83.
        /// </summary>
        public double perimeterLength()
        {
            float len = 0;
            PointF p = new PointF(0, 0);
            PointF q = new PointF(0, 0);

            double circularAngleRadians = 0;
            double r = this.radiusAtAngleCenter(0, ref circularAngleRadians);
            p.X = (float)r;
            p.Y = 0;
            for (double i = 0; i < 2 * Math.PI; i += 2 * Math.PI / 2000)
            {


                r = this.radiusAtAngleCenter(i, ref circularAngleRadians);
                min_radius = Math.Min(r, min_radius);
                max_radius = Math.Max(r, max_radius);

                q.X = (float)(r * Math.Cos(circularAngleRadians));
                q.Y = (float)(r * Math.Sin(circularAngleRadians));
                len += lengthBetweenPoints(p, q);
                p = q;
            }
            this.perimeter = len;
            return this.perimeter;
        }
        /// <summary>
        /// Arc length of the plain ellipse from parameter 0 to angleRadians, summed as chords every
        /// 2π/10000 and ignoring n. A zero or negative angle returns 0. Example: a = b = 1 and π/2
        /// give about 1.5708.
        /// </summary>
        public double lengthAtAngle(double angleRadians)
        {
            double len = 0.0;

            PointF p = new PointF((float)a, 0);
            PointF q = new PointF(0, 0);
            double length = 0;
            for (double i = 0; i < angleRadians; i += 2 * Math.PI / 10000)
            {
                q.X = (float)(a * Math.Cos(i));
                q.Y = (float)(b * Math.Sin(i));
                length = lengthBetweenPoints(p, q);

                len += length;
                p = q;
            }
            return len;

        }
        /// <summary>
        /// Same arc length for the n-curve, taken through radiusAtAngleCenter at 2000 steps per
        /// turn. The &lt;= test includes a sample lying exactly at angleRadians. The first sample
        /// lands on (a, 0), which equals p, so it adds nothing.
        /// </summary>
        public double lengthAtAngleCenter(double angleRadians)
        {
            double len = 0.0;

            PointF p = new PointF((float)a, 0);
            PointF q = new PointF(0, 0);
            double length = 0;
            double circularAngleRadians = 0;
            double r = 0;
            for (double i = 0; i <= angleRadians; i += 2 * Math.PI / 2000)
            {
                r = this.radiusAtAngleCenter(i, ref circularAngleRadians);

                q.X = (float)(r * Math.Cos(circularAngleRadians));
                q.Y = (float)(r * Math.Sin(circularAngleRadians));

                length = lengthBetweenPoints(p, q);

                len += length;
                p = q;
            }
            return len;

        }
        /// <summary>
        /// Polar form of the same curve: for a true polar angle θ, r = ab / (|b cos θ|^n + |a sin
        /// θ|^n)^(1/n). Unlike the two-argument overload, the angle is measured from the centre,
        /// not along a curve parameter. Example: n = 2, a = 4, b = 3 and θ = 0 give 12/3 = 4.
        /// </summary>
        public double radiusAtAngleCenter(double angleRadians)
        {

            double xx = a * b;

            double trigcosComponent = Math.Abs(b * Math.Cos(angleRadians));
            double trigsinComponent = Math.Abs(a * Math.Sin(angleRadians));

            double powcosComponent = Math.Pow(trigcosComponent, n);
            double powsinComponent = Math.Pow(trigsinComponent, n);
            double addsq = Math.Pow(powcosComponent + powsinComponent, 1.0 / (n));
            return xx / addsq;
        }
        /// <summary>
        /// Maps a parameter t to the point x = a·sgn(cos t)|cos t|^(2/n), y = b·sgn(sin t)|sin
        /// t|^(2/n). It returns the point's distance h from the centre and writes its polar angle
        /// to circularAngleRadians. With n = 2 this is x = a cos t, y = b sin t.
        /// </summary>
        public double radiusAtAngleCenter(double angleRadians, ref double circularAngleRadians)
        {

            double cos_t = Math.Cos(angleRadians);
            double sin_t = Math.Sin(angleRadians);
            double cos_t_exp = Math.Pow(Math.Abs(cos_t), 2 / n);
            double sin_t_exp = Math.Pow(Math.Abs(sin_t), 2 / n);
            double x = a * Math.Sign(cos_t) * cos_t_exp;
            double y = b * Math.Sign(sin_t) * sin_t_exp;
            double h = Math.Sqrt(x * x + y * y);
            // Acos gives 0..π and the sign of sin t picks the half-plane, so the angle lies in
            // −π..π; at t = 0 the sign is 0 and so is the angle.
            circularAngleRadians = Math.Sign(sin_t) * Math.Acos(x / h);
            // For t beyond π the negative angle moves into π..2π, so the angle keeps rising with
            // t. Example with a = b: t = 3π/2 gives x ≈ 0, y = −b, Acos = π/2, sign −1, so −π/2,
            // then 2π − π/2 = 3π/2.
            if (angleRadians > Math.PI)
            {
                circularAngleRadians = 2 * Math.PI + circularAngleRadians;

            }
            return h;


        }


        /// <summary>
        /// Estimates the tangent direction at parameter angleRadians from the points at ±π/1000, a
        /// central difference. The final expression turns Atan2's θ into (θ mod 2π) − π, which is
        /// the reverse of the direction of travel, in −π..π. Example: where the curve moves toward
        /// +y, θ = π/2 and the result is −π/2.
        /// </summary>
        public double tangentAngleAtRadiusAtAngleCenter(double angleRadians)
        {
            double delta = Math.PI / 1000.0;

            double trigangleRadians_minus = 0;
            double r_minus = radiusAtAngleCenter(angleRadians - delta, ref trigangleRadians_minus);

            double trigangleRadians_plus = 0;
            double r_plus = radiusAtAngleCenter(angleRadians + delta, ref trigangleRadians_plus);

            double x_minus = Math.Cos(trigangleRadians_minus) * r_minus;
            double y_minus = Math.Sin(trigangleRadians_minus) * r_minus;

            double x_plus = Math.Cos(trigangleRadians_plus) * r_plus;
            double y_plus = Math.Sin(trigangleRadians_plus) * r_plus;

            return -(Math.PI - ((Math.PI * 4) + Math.Atan2(y_plus - y_minus, x_plus - x_minus)) % (2 * Math.PI));
        }

        /// <summary>
        /// Same estimate, and also the tangent line at the point itself. slope comes from the two
        /// neighbours, and c is that line's y-axis intercept (y = slope·x + c). x_point and y_point
        /// are the point, and x_intercept is where the line meets y = b, with y_intercept set to b.
        /// If the neighbours share an x value, the slope division yields an infinity or NaN instead
        /// of throwing.
        /// </summary>
        public double tangentAngleAtRadiusAtAngleCenter(double angleRadians, out double slope, out double x_intercept, out double y_intercept, out double c, out double x_point, out double y_point)
        {
            double delta = Math.PI / 1000.0;

            double trigangleRadians_minus = 0;
            double r_minus = radiusAtAngleCenter(angleRadians - delta, ref trigangleRadians_minus);

            double trigangleRadians_plus = 0;
            double r_plus = radiusAtAngleCenter(angleRadians + delta, ref trigangleRadians_plus);

            double x_minus = Math.Cos(trigangleRadians_minus) * r_minus;
            double y_minus = Math.Sin(trigangleRadians_minus) * r_minus;

            double x_plus = Math.Cos(trigangleRadians_plus) * r_plus;
            double y_plus = Math.Sin(trigangleRadians_plus) * r_plus;

            slope = (y_plus - y_minus) / (x_plus - x_minus);

            double trigangleRadians_point = 0;
            double r_point = radiusAtAngleCenter(angleRadians, ref trigangleRadians_point);
            x_point = Math.Cos(trigangleRadians_point) * r_point;
            y_point = Math.Sin(trigangleRadians_point) * r_point;
            c = y_point - slope * x_point;

            x_intercept = ((b - y_point) / slope) + x_point;
            y_intercept = b;
            return -(Math.PI - ((Math.PI * 4) + Math.Atan2(y_plus - y_minus, x_plus - x_minus)) % (2 * Math.PI));

        }


        /// <summary>
        /// The same direction-reversal formula applied to caller-supplied endpoints.
        /// </summary>
        public double tangentAngleAtRadiusAtAngleCenter(double x_minus, double y_minus, double x_plus, double y_plus)
        {
            return -(Math.PI - ((Math.PI * 4) + Math.Atan2(y_plus - y_minus, x_plus - x_minus)) % (2 * Math.PI));
        }


        /// <summary>
        /// Euclidean distance computed in float, matching the PointF coordinates.
        /// </summary>
        public float lengthBetweenPoints(PointF from, PointF to)
        {
            float dx = to.X - from.X;
            float dy = to.Y - from.Y;
            return (float)Math.Sqrt((double)(dx * dx + dy * dy));
        }


        /// <summary>
        /// Draws around offset, rotated by rotateAngleRadians: the vertical axis in blue (length
        /// 2b, from parameter π/2), the horizontal axis in green (length 2a) and the n-curve in
        /// black. It adds a red radius to the sample at angle_at_highest_y and an orange radius to
        /// the sample at parameter rotateAngleRadians. The black loop starts from the green line's
        /// positive end, the same point as its first sample, so no stray segment appears.
        /// </summary>
        public void drawEllipse_n(Graphics gr, PointF offset, double rotateAngleRadians)
        {
            gr.PageUnit = GraphicsUnit.Millimeter;

            float len = 0;
            PointF p = new PointF(0, 0);

            PointF q = new PointF(0, 0);
            SizeF fs = new SizeF(offset);

            gearTools gt = new gearTools();
            double trigangleRadians = 0;
            double r = this.radiusAtAngleCenter(Math.PI / 2, ref trigangleRadians);


            using (Pen pb = new Pen(Color.Blue, 0.25F))
            {
                p.X = 0;
                p.Y = (float)(r);
                p += fs;
                q.X = 0;
                q.Y = (float)(-r);
                q += fs;
                gt.rotatePoint(offset, rotateAngleRadians, ref p);
                gt.rotatePoint(offset, rotateAngleRadians, ref q);
                gr.DrawLine(pb, p, q);
            }
            using (Pen pg = new Pen(Color.Green, 0.25F))
            {
                r = this.radiusAtAngleCenter(0, ref trigangleRadians);
                p.X = (float)(r);
                p.Y = 0;
                p += fs;
                q.X = (float)(-r);
                q.Y = 0;
                q += fs;
                gt.rotatePoint(offset, rotateAngleRadians, ref p);
                gt.rotatePoint(offset, rotateAngleRadians, ref q);
                gr.DrawLine(pg, p, q);
            }
            // The black, red and orange points are rotated with this matrix and then shifted by
            // offset, which matches rotatePoint about offset as used for the axes.
            double cosAngle = Math.Cos(rotateAngleRadians);
            double sinAngle = Math.Sin(rotateAngleRadians);
            double x = 0;
            double y = 0;

            using (Pen pblack = new Pen(Color.Black, 0.25F))
            {
                for (double angleRadians = 0; angleRadians < 2 * Math.PI; angleRadians += 2 * Math.PI / 2000)
                {
                    r = this.radiusAtAngleCenter(angleRadians, ref trigangleRadians);
                    x = r * Math.Cos(trigangleRadians);
                    y = r * Math.Sin(trigangleRadians);

                    q.X = (float)(x * cosAngle - y * sinAngle);
                    q.Y = (float)(x * sinAngle + y * cosAngle);
                    q += fs;
                    gr.DrawLine(pblack, p, q);
                    len += lengthBetweenPoints(p, q);
                    p = q;
                }
                // Replaces the constructor's perimeter with the sum of the drawn chords.
                this.perimeter = len;
            }
            using (Pen pred = new Pen(Color.Red, 0.25F))
            {
                // angle_at_highest_y is 0 until findHigestAtRotation runs, so until then the red
                // line points at the parameter-0 sample.
                r = this.radiusAtAngleCenter(this.angle_at_highest_y, ref trigangleRadians);
                p = offset;
                x = r * Math.Cos(trigangleRadians);
                y = r * Math.Sin(trigangleRadians);

                q.X = (float)(x * cosAngle - y * sinAngle);
                q.Y = (float)(x * sinAngle + y * cosAngle);
                q += fs;
                gr.DrawLine(pred, p, q);
            }

            using (Pen porange = new Pen(Color.Orange, 0.25F))
            {
                r = this.radiusAtAngleCenter(rotateAngleRadians, ref trigangleRadians);
                p = offset;
                x = r * Math.Cos(trigangleRadians);
                y = r * Math.Sin(trigangleRadians);

                q.X = (float)(x * cosAngle - y * sinAngle);
                q.Y = (float)(x * sinAngle + y * cosAngle);
                q += fs;
                gr.DrawLine(porange, p, q);
            }
        }
        /// <summary>
        /// Draws only the n-curve, with a 0.5 mm pen and rotated about offset, and refreshes
        /// perimeter from the drawn chords.
        /// </summary>
        public void drawRawEllipse_n(Graphics gr, PointF offset, double rotateAngleRadians)
        {
            gr.PageUnit = GraphicsUnit.Millimeter;

            float len = 0;
            SizeF fs = new SizeF(offset);
            double trigangleRadians = 0;
            double r = this.radiusAtAngleCenter(0, ref trigangleRadians);
            PointF p = new PointF((float)r, 0);
            p += fs;

            PointF q = new PointF(0, 0);
            using (Pen pblack = new Pen(Color.Black, 0.5F))
            {
                double cosAngle = Math.Cos(rotateAngleRadians);
                double sinAngle = Math.Sin(rotateAngleRadians);
                double x = 0;
                double y = 0;

                for (double angleRadians = 0; angleRadians < 2 * Math.PI; angleRadians += 2 * Math.PI / 2000)
                {
                    r = this.radiusAtAngleCenter(angleRadians, ref trigangleRadians);
                    x = r * Math.Cos(trigangleRadians);
                    y = r * Math.Sin(trigangleRadians);

                    q.X = (float)(x * cosAngle - y * sinAngle);
                    q.Y = (float)(x * sinAngle + y * cosAngle);
                    q += fs;
                    gr.DrawLine(pblack, p, q);
                    len += lengthBetweenPoints(p, q);
                    p = q;
                }
                this.perimeter = len;
            }
        }

        /// <summary>
        /// Scans 2000 parameter steps of π/1000 and rotates each sample by rotateAngleRadians with
        /// the same matrix as drawEllipse_n. It keeps the largest rotated y and its parameter, and
        /// the strict &lt; keeps the first of equal maxima. Example: rotation 0, n = 2, a = 30, b =
        /// 20 give highest_y ≈ 20 near parameter π/2.
        /// </summary>
        public void findHigestAtRotation(double rotateAngleRadians)
        {
            double max_y = Double.MinValue;
            double max_angle = 0;
            double delta = Math.PI / 1000.0;
            double r = 0;

            double cosAngle = Math.Cos(rotateAngleRadians);
            double sinAngle = Math.Sin(rotateAngleRadians);
            double x = 0;
            double y = 0;
            double max_y_rotate = 0;
            double trigangleRadians = 0;


            for (double angleRadians = 0; angleRadians < 2 * Math.PI; angleRadians += delta)
            {
                r = this.radiusAtAngleCenter(angleRadians, ref trigangleRadians);
                x = r * Math.Cos(trigangleRadians);
                y = r * Math.Sin(trigangleRadians);

                max_y_rotate = x * sinAngle + y * cosAngle;
                if (max_y < max_y_rotate)
                {
                    max_y = max_y_rotate;
                    max_angle = angleRadians;
                }
            }
            if (max_angle== 0)  // max_angle == 0 doit etre dans le 1th point, en 4th point nous testons pour ==360 mais on refait le calcul de points et reaucun ne sera a la position 360
                                // donc il due faire return a la position du '0'. Comprendre que c'est un cercle invetore continue 359,358... 352
            {
                max_angle = 2 * Math.PI;
            }
            this.angle_at_highest_y = max_angle;
            this.highest_y = max_y;
        }

        /// <summary>
        /// Slope angle of the plain ellipse's tangent at parameter angleRadians, from dy/dx =
        /// −b²x/(a²y), returned by Atan in −π/2..π/2; n is not used. Where y is exactly 0 the slope
        /// becomes −Double.MaxValue, giving about −π/2 (vertical). Example: a = b at π/4 gives
        /// slope −1 and a result of −π/4.
        /// </summary>
        public double angleTangentAtAngle(double angleRadians)
        {
            

            double y = b * Math.Sin(angleRadians);
            double x = a * Math.Cos(angleRadians);
            double tangent = 0;
            if (y != 0)
            {
                tangent = b * b * x / (a * a * y);
            }
            else
            {
                tangent = Double.MaxValue;
            }
            return Math.Atan(-tangent);
        }


        /// <summary>
        /// Point of the plain ellipse at parameter angleRadians, shifted by offset; n is ignored.
        /// </summary>
        public PointF pointAtAngle(double angleRadians, PointF offset)
        {
            double x = a * Math.Cos(angleRadians);
            double y = b * Math.Sin(angleRadians);
            return new PointF((float)(x + offset.X), (float)(y + offset.Y));
        }



    }



}
