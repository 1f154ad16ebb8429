/*
 * Holds one spur gear's inputs and derived dimensions in millimetres, using the gearTools
 * conversions and involute search it inherits. Callers must run setInitValues before calc.
 * setInitValues stores the inputs and turns the pressure angle from degrees into radians. calc
 * derives every circle, length and angle, plus a file name, from those inputs. Three small data
 * classes follow: waste_elem collects findYmaxWastecut results, involute_point pairs a length with
 * an angle, and polarPoint stores a point in both Cartesian and polar form.
 */
using System;
using System.Windows.Forms;                // Controls

namespace DrawInvolute
{
    public class gearParams : gearTools
    {

        public double diametral_pitch;
        public double number_of_teeth;
        public float pin_size;

        public float tool_width;
        public double pressure_angle;
        public double backlash; // Backlash: 0.001 inches safetey margin, say 'backlash of gears'
        public float pitch_diameter;
        public double pitch_radius;
        public float root_diameter;
        public double root_radius;
        public double base_radius;
        public float base_diameter;
        public float outside_diameter;
        public double outside_radius;


        public double one_tooth_len_outside;
        public double one_tooth_len_base;
        public double outside_tangent_len;
        public double root_tangent_len;
        public double pitch_tangent_len;
        public double outside_tooth_len;  //  wher to draw line in circle outside != wher involute end
        public double start_pos_roll;


        public double angle_one_tooth;
        public double angle_pitch_tangent;
        public double angle_half_outside_tooth_len;
        public double angle_outside_tangent;

        public double tooth_thickness;
        public double module;
        public double pitch_tooth_width;
        public string filename;

        public double pitch_circle;
        public float factor;

        public double dedendum;
        public double addendum;


        public bool black_and_white_off;



        public void setInitValues(double Diametral_pitch, double Number_of_teeth, float Pin_size, float Tool_width, double Pressure_angle, double Backlash, bool Black_and_White_off)
        {
            this.diametral_pitch = Diametral_pitch;
            this.number_of_teeth = Number_of_teeth;
            this.pin_size = Pin_size;
            this.tool_width = Tool_width;
            this.pressure_angle = deg2rad(Pressure_angle);
            this.backlash = Backlash;
            this.black_and_white_off = Black_and_White_off;
        }

        public void calc()
        {

            // Diametral pitch is teeth per inch of pitch diameter, so the pitch diameter is N/P
            // inches. Root and outside diameters sit 1.6/P inches on either side of it. Example
            // with N = 20, P = 10: 50.8 mm pitch, 46.736 mm root and 54.864 mm outside.
            this.pitch_diameter = inch2mmF(number_of_teeth / diametral_pitch);
            this.pitch_radius = pitch_diameter / 2F;
            this.root_diameter = inch2mmF((number_of_teeth - 1.6) / diametral_pitch);
            this.root_radius = root_diameter / 2F;
            // With a 20° pressure angle and a 25.4 mm pitch radius, the base radius is about 23.87
            // mm.
            this.base_radius = pitch_radius * Math.Cos(pressure_angle);
            this.base_diameter = (float)base_radius * 2F;
            this.outside_diameter = inch2mmF((number_of_teeth + 1.6) / diametral_pitch);
            this.outside_radius = (double)outside_diameter / 2F;


            // Circular pitch on the outside and base circles: each circumference divided by the
            // tooth count.
            this.one_tooth_len_outside = Math.PI * outside_radius * 2F / number_of_teeth;
            this.one_tooth_len_base = Math.PI * base_radius * 2F / number_of_teeth;
            // √(r² − r_base²) is the unwound tangent length of the involute at the outside and
            // pitch radii; root_tangent_len pairs the outside radius with the root radius instead.
            this.outside_tangent_len = System.Math.Sqrt(outside_radius * outside_radius - base_radius * base_radius);
            this.root_tangent_len = System.Math.Sqrt(outside_radius * outside_radius - root_radius * root_radius);
            this.pitch_tangent_len = System.Math.Sqrt(pitch_radius * pitch_radius - base_radius * base_radius);

            /////    What angle do we move to Pitch circles Tangent Line?
            angle_one_tooth = Math.PI * 2 / number_of_teeth;

            angle_pitch_tangent = 0;
            double xx = 0, xy = 0;
            // find_angle_involute's roll angle is discarded; Asin(xy / radius) turns the found
            // point into the involute's polar angle at that radius. If no crossing is found, xx
            // and xy keep their earlier values (0 on the first call).
            find_angle_involute(this.base_radius, pitch_radius, ref angle_pitch_tangent, ref xx, ref xy);
            angle_pitch_tangent = Math.Asin(xy / pitch_radius);

            angle_outside_tangent = 0;
            find_angle_involute(this.base_radius, outside_radius, ref angle_outside_tangent, ref xx, ref xy);
            angle_outside_tangent = Math.Asin(xy / outside_radius);

            // A quarter pitch is half a tooth at the pitch circle. Adding the involute's polar
            // angle at the pitch circle and removing it at the outside circle gives half the
            // tooth's angular width at the tip, which outside_tooth_len turns into the top-land
            // arc.
            angle_half_outside_tooth_len = (angle_one_tooth / 4.0) + angle_pitch_tangent - angle_outside_tangent;
            outside_tooth_len = outside_radius * angle_half_outside_tooth_len * 2.0;

            // Counts the whole base-circle pitches that fit in the outside tangent length,
            // truncated. start_pos_roll is one more pitch plus the quarter-pitch and pitch-circle
            // offsets, expressed as an arc length on the base circle.
            int number_of_tooth2base_circle = (int)((outside_tangent_len) / one_tooth_len_base);
            double rotation_angle2_tooth_base2 = ((number_of_tooth2base_circle + 1) * (angle_one_tooth)) + ((angle_one_tooth / 4.0) + angle_pitch_tangent);
            start_pos_roll = rotation_angle2_tooth_base2 * base_radius;


            // Half the circular pitch, π/(2P) inches; pitch_tooth_width is the same value taken
            // from the pitch radius (3.99 mm for N = 20, P = 10).
            tooth_thickness = inch2mm( Math.PI / (2.0 * diametral_pitch) );
            module = 25.4 / diametral_pitch;
            pitch_tooth_width = pitch_radius * Math.PI / number_of_teeth;




            this.filename = "gear";
            // Each value is padded or cut to exactly five characters, with a comma decimal
            // separator turned into a dot; a module of 2.54 becomes "2.54 " with a trailing space.
            this.filename += "_" + diametral_pitch.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');
            this.filename += "_" + module.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');
            this.filename += "_" + base_radius.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');
            this.filename += "_" + outside_radius.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');
            this.filename += "_" + start_pos_roll.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');
            this.filename += "_" + number_of_teeth.ToString().PadRight(5).Substring(0, 5).Replace(',', '.');

            // Equals the pitch circumference 2π·pitch_radius.
            this.pitch_circle = pitch_tooth_width * 2.0 * number_of_teeth;
            this.factor = 0.8F;
            // 2·pitch_tooth_width/π equals the module. With factor 0.8 the addendum is 0.8·module
            // and the dedendum 0.84·module (2.032 and 2.134 mm for P = 10), matching the
            // 0.8/P-inch outside offset.
            this.dedendum = (((pitch_tooth_width * 2.0) / Math.PI) * 1.05) * factor;
            this.addendum = (((pitch_tooth_width * 2.0) / Math.PI)) * factor;

        }




    }
    public class waste_elem
    {
        /// <summary>
        /// Largest flank y plus half the tool width, and a sum of per-sample gaps below it, both
        /// filled in by findYmaxWastecut.
        /// </summary>
        public float waste_cut;
        public double aprox_area;
    }

    public class involute_point
    {
        public double len;
        public double angle;
    }

    public class polarPoint
    {

        public double x;
        public double y;
        public double radius;
        public double angle;
        public double angle_degree;
        /// <summary>
        /// Derives x and y from radius and angle; the other constructor takes all four values as
        /// given without checking that they agree.
        /// </summary>
        public polarPoint(double radius, double angle)
        {
            this.x = radius * Math.Cos(angle);
            this.y = radius * Math.Sin(angle);
            this.radius = radius;
            this.angle = angle;
            this.angle_degree = 180 * angle / Math.PI;
        }
        public polarPoint(double x, double y, double radius, double angle)
        {
            this.x = x;
            this.y = y;
            this.radius = radius;
            this.angle = angle;
            this.angle_degree = 180 * angle / Math.PI;
        }

        /// <summary>
        /// Distance between the two arguments' Cartesian coordinates; the instance's own fields are
        /// not used.
        /// </summary>
        public double lengthPolarPoint2PolarPoint(polarPoint polFrom, polarPoint polTo)
        {
            double dx = (polTo.x - polFrom.x);
            double dy = (polTo.y - polFrom.y);
            return Math.Sqrt(dx * dx + dy * dy);

        }

    }
}
