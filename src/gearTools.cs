/*
 * Stateless geometry helpers for the gear code, so any instance serves. They convert between
 * millimetres, inches, pixels and degrees, and trace points on a base-circle involute, with a
 * search for where it crosses a radius. They also rotate a point about a centre, estimate waste
 * per tooth, convert pixel or millimetre points to polarPoint, and size an image to fit a set of
 * polar points. gearParams inherits these methods, and Ellipse creates an instance for
 * rotatePoint.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;                // Controls

namespace DrawInvolute
{
    public class gearTools
    {
        /// <summary>
        /// Converts mm to inches (25.4 mm each) and multiplies by dpi; the int cast truncates, so
        /// 10 mm at 300 dpi is 118.11, giving 118.
        /// </summary>
        public int mm2Pixel(float mm, int dpi)
        {
            return (int)((mm / 25.4F) * dpi);
        }
        public int mm2Pixel(float mm, float dpi)
        {
            return (int)(((mm / 25.4F)) * dpi);
        }


        /// <summary>
        /// Inverse of mm2Pixel without truncation: 118 pixels at 300 dpi give about 9.99 mm.
        /// </summary>
        public float Pixel2mm(int Pixel, float dpi)
        {
            return (float)((Pixel * 25.4) / dpi);
        }

        public double Pixel2mm(double Pixel, double dpi)
        {
            return ((Pixel * 25.4) / dpi);
        }

        public float Pixel2mm(double Pixel, float dpi)
        {
            return (float)(((Pixel * 25.4)) / dpi);
        }

        public float inch2mmF(float x)
        {
            return (x * 25.4F);
        }

        public float inch2mmF(double x)
        {
            return (float)(x * 25.4F);
        }
        public double inch2mm(double x)
        {
            return (x * 25.4);
        }

        public double deg2rad(double angle_in_deg)
        {
            return (System.Math.PI * angle_in_deg / 180.0);
        }
        public double rad2deg(double angle_in_rad)
        {
            return (180.0 * angle_in_rad / System.Math.PI);
        }

        /// <summary>
        /// Steps the roll angle from 0 by π/2000 up to π/4. It returns the first angle whose
        /// involute point lies farther than hit_radius from the centre, along with that point. An
        /// involute reaches base_radius·√(1 + φ²), so at most about 1.27·base_radius here. A larger
        /// hit_radius returns false and leaves the refs unchanged.
        /// </summary>
        public bool findAngleInvolute(double base_radius, double hit_radius, ref double angle, ref float x, ref float y)
        {
            PointF pf = new PointF(0, 0);
            PointF of = new PointF(0, 0);

            for (double angle_for_mid_of_gear_tooth = 0; angle_for_mid_of_gear_tooth < System.Math.PI * 0.25; angle_for_mid_of_gear_tooth += (Math.PI / 2000.0))
            {
                involute(true, base_radius, angle_for_mid_of_gear_tooth, pf, ref of);
                if (System.Math.Sqrt(of.X * of.X + of.Y * of.Y) > hit_radius)
                {
                    angle = angle_for_mid_of_gear_tooth;
                    x = of.X;
                    y = of.Y;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Double-precision twin of findAngleInvolute, used by gearParams.calc.
        /// </summary>
        public bool find_angle_involute(double base_radius, double hit_radius, ref double angle, ref double x, ref double y)
        {
            double pf_x = 0;
            double pf_y = 0;
            double of_X = 0;
            double of_Y = 0;
            for (double angle_for_mid_of_gear_tooth = 0; angle_for_mid_of_gear_tooth < System.Math.PI * 0.25; angle_for_mid_of_gear_tooth += (Math.PI / 2000.0))
            {
                involute(true, base_radius, angle_for_mid_of_gear_tooth, pf_x, pf_y, ref of_X, ref of_Y);
                if (System.Math.Sqrt(of_X * of_X + of_Y * of_Y) > hit_radius)
                {
                    angle = angle_for_mid_of_gear_tooth;
                    x = of_X;
                    y = of_Y;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Involute of a circle at roll angle φ: x = r(cos φ + φ sin φ), y = r(sin φ − φ cos φ). y
        /// is negated for the other flank (leftsideoftooth false), then the point is shifted by
        /// offset. At φ = 0 the point is (r, 0) on the circle.
        /// </summary>
        public void involute(bool leftsideoftooth, double radius, double rad_angle, PointF offset, ref PointF pf)
        {
            pf.X = (float)(radius * (Math.Cos(rad_angle) + rad_angle * Math.Sin(rad_angle)));
            pf.Y = (leftsideoftooth ? 1 : -1) * (float)(radius * (Math.Sin(rad_angle) - rad_angle * Math.Cos(rad_angle)));
            pf.X += offset.X;
            pf.Y += offset.Y;
        }

        public void involute(bool leftsideoftooth, double radius, double rad_angle, double offsetX, double offsetY, ref double pfX, ref double pfY)
        {
            pfX = radius * (Math.Cos(rad_angle) + rad_angle * Math.Sin(rad_angle));
            pfY = (leftsideoftooth ? 1 : -1) * (radius * (Math.Sin(rad_angle) - rad_angle * Math.Cos(rad_angle)));
            pfX += offsetX;
            pfY += offsetY;
        }

        /// <summary>
        /// Sine and cosine are rounded to float, so results differ slightly from the double matrix
        /// used in Ellipse.drawEllipse_n.
        /// </summary>
        public void rotatePoint(PointF offset, double angle, ref PointF p)
        {
            float s = (float)Math.Sin(angle); // store the sine because we need it twice
            float c = (float)Math.Cos(angle); // store the cosine because we need it twice

            // translate point back to the center origin, offset needed!
            p.X -= offset.X;
            p.Y -= offset.Y;

            // rotate point
            float xnew = p.X * c - p.Y * s;
            float ynew = p.X * s + p.Y * c;

            // translate point back to the offset position
            p.X = xnew + offset.X;
            p.Y = ynew + offset.Y;
        }

        /// <summary>
        /// Steps tooth positions from start_angle by 2π/number_of_teeth while below π/2, skipping
        /// the first. For each, it walks the mirrored involute flank in roll steps of π/200 up to
        /// π/4 and appends one waste_elem to waste_array.
        /// </summary>
        public void findYmaxWastecut(double start_angle, double number_of_teeth, double base_radius, double root_radius, double outside_radius, PointF offset, float tool_width, ref ArrayList waste_array)
        {
            double involute_findwidth = 0.0;
            PointF down_involute_point = new PointF(0, 0);
            PointF rotated_point = new PointF(0, 0);

            int tooth_counter = 0;
            int compare_counter = 0;

            // Only samples outside both the base and root circles count.
            double find_ymax_compare = Math.Max(base_radius, root_radius);
            for (double angle_for_gear = start_angle; angle_for_gear < Math.PI / 2; angle_for_gear += (Math.PI * 2 / number_of_teeth))
            {
                involute_findwidth = 0F;
                if (++tooth_counter != 1)
                {

                    involute(false, base_radius, involute_findwidth, offset, ref rotated_point);
                    rotatePoint(offset, angle_for_gear, ref rotated_point);

                    down_involute_point = new PointF(0, 0);
                    waste_elem p_waste_elem = new waste_elem();
                    p_waste_elem.waste_cut = float.MinValue;
                    p_waste_elem.aprox_area = 0;
                    compare_counter = 0;

                    for (involute_findwidth = 0F; involute_findwidth < Math.PI * 0.25; involute_findwidth += (Math.PI / 200.0))
                    {
                        involute(false, base_radius, involute_findwidth, offset, ref down_involute_point);
                        rotatePoint(offset, angle_for_gear, ref down_involute_point);

                        // Points are made relative to offset again, so radius and y are measured
                        // from the gear centre.
                        down_involute_point.X -= offset.X;
                        down_involute_point.Y -= offset.Y;

                        double radius = System.Math.Sqrt(down_involute_point.X * down_involute_point.X + down_involute_point.Y * down_involute_point.Y);
                        if (radius > find_ymax_compare)
                        {
                            p_waste_elem.aprox_area += outside_radius - down_involute_point.Y;
                            // Tracks the greatest flank y plus half the tool width; a tooth with
                            // no counted sample keeps float.MinValue and an area of 0.
                            p_waste_elem.waste_cut = Math.Max(down_involute_point.Y + (tool_width / 2), p_waste_elem.waste_cut);
                            compare_counter += 1;
                        }
                        // The first sample beyond the outside radius has already been counted
                        // above when the walk stops.
                        if (radius > outside_radius)
                        {
                            break;
                        }
                    }
                    // Removing (outside_radius − waste_cut)·k turns Σ(outside_radius − yᵢ) into
                    // Σ(waste_cut − yᵢ) over the k counted samples. Example: y = 1 and 3 with
                    // waste_cut 4 give 3 + 1 = 4.
                    p_waste_elem.aprox_area -= (outside_radius - p_waste_elem.waste_cut) * compare_counter;
                    waste_array.Add(p_waste_elem);
                }
            }
        }


        /// <summary>
        /// Converts a point to polar form relative to offset; both must share units, and only the
        /// radius goes through Pixel2mm. Atan2's −π..π result is moved into 0..2π, so −π/2 becomes
        /// 3π/2.
        /// </summary>
        public polarPoint point2polar(PointF offset, PointF point, double dpi)
        {
            double p_x = point.X - offset.X;
            double p_y = point.Y - offset.Y;

            double radius =  Pixel2mm(Math.Sqrt(p_x * p_x + p_y * p_y), dpi);
            double angle = Math.Atan2(p_y, p_x);
            if (angle < 0) angle += 2 * Math.PI;
            return new polarPoint(radius, angle);

        }


        /// <summary>
        /// Here x and y are turned from pixels into millimetres before offset is subtracted, so
        /// offset must be in millimetres.
        /// </summary>
        public polarPoint point2polar(PointF offset, int x, int y, double dpi)
        {
            double p_x = Pixel2mm(x, dpi) - offset.X;
            double p_y = Pixel2mm(y, dpi) - offset.Y;

            double radius = Math.Sqrt(p_x * p_x + p_y * p_y);
            double angle = Math.Atan2(p_y, p_x);
            if (angle < 0) angle += 2 * Math.PI;
            return new polarPoint(radius, angle);

        }

        /// <summary>
        /// Like the previous overload, but the polarPoint keeps the computed relative x and y
        /// instead of recomputing them.
        /// </summary>
        public polarPoint point2polar(PointF offset, int x, int y, double len_perimeter, double dpi)
        {
            double p_x = Pixel2mm(x, dpi) - offset.X;
            double p_y = Pixel2mm(y, dpi) - offset.Y;

            double radius = Math.Sqrt(p_x * p_x + p_y * p_y);
            double angle = Math.Atan2(p_y, p_x);
            if (angle < 0) angle += 2 * Math.PI;
            return new polarPoint(p_x, p_y, radius, angle);
        }

        /// <summary>
        /// Sizes an image in pixels at workingDpi to the bounding box of the points' x and y in mm,
        /// plus 24 mm on each dimension. It sets offset, in mm, to where the polar origin goes.
        /// </summary>
        public void getPixelHeightWidthOffsetFromPolarPoints(ref ArrayList polarList, float workingDpi, ref int pixelHeight, ref int pixelWidth, ref PointF offset)
        {
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;


            foreach (polarPoint p in polarList)
            {
                minX = Math.Min(p.x, minX);
                maxX = Math.Max(p.x, maxX);
                minY = Math.Min(p.y, minY);
                maxY = Math.Max(p.y, maxY);
            }

            pixelHeight = mm2Pixel((float)(maxY - minY) + 24F, workingDpi);
            pixelWidth = mm2Pixel((float)(maxX - minX) + 24F, workingDpi);



            // Odd pixel counts are raised to even, so 301 becomes 302.
            if (pixelHeight % 2 == 1) pixelHeight++;
            if (pixelWidth % 2 == 1) pixelWidth++;


            // Half the extent plus the 12 mm margin centres a point set that is symmetric about
            // the origin horizontally; the 20 mm on y places it 8 mm past the centre vertically.
            offset.X = (float)((maxX - minX) / 2) + 12;
            offset.Y = (float)((maxY - minY) / 2) + 20;

        }
    }
}
