/*
 * Drives the gear window end to end through its own controls, then checks the results by reading
 * screen pixels, the text of the result box, a written image file, or the outputs of private
 * methods called through reflection. Each test gets a fresh form that is shown and painted in the
 * constructor and disposed afterwards. Drawings are measured in millimetres through the screen
 * DPI: a circle of one colour is found and sized, then a ring around its center is sampled to
 * count the black strokes that cross it. Parallel runs stay off, since the tests read the screen
 * and share one file in the working directory.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DrawInvolute;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrawInvolute.Tests
{
    public class FormTests : IDisposable
    {
        private readonly DrawInvoluteTake2 form = new DrawInvoluteTake2();

        public FormTests()
        {
            form.Show();
            // Pumps the pending paint messages so the drawing is on screen before a test captures
            // it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Searches nested controls too, so fields inside the right-hand panel are found; it takes
        /// the first match and throws IndexOutOfRangeException if no control has that name.
        /// </summary>
        private T control<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// fields alternates a text box name and the text to put in it, so an odd count throws on
        /// the last pair; every field is set before the click so the handler reads the new values.
        /// </summary>
        private void click(string button, params string[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                control<TextBox>(fields[i]).Text = fields[i + 1];
            }
            control<Button>(button).PerformClick();
        }

        /// <summary>
        /// MethodInfo.Invoke writes ref and out results back into args, which is how the tests read
        /// a private method's outputs.
        /// </summary>
        private object call(string method, params object[] args)
        {
            return typeof(DrawInvoluteTake2).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, args);
        }

        // What the window shows
        private Bitmap shown(out float pixels_per_mm)
        {
            Bitmap bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (Graphics gr = Graphics.FromImage(bitmap))
            using (Graphics window = form.CreateGraphics())
            {
                // Copies the real screen under the client area, so the form must be visible and
                // uncovered; pixels per mm is the horizontal DPI over 25.4, e.g. 96 DPI gives
                // about 3.78.
                gr.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
                pixels_per_mm = window.DpiX / 25.4f;
            }
            return bitmap;
        }

        private static bool isColor(Color c, int r, int g, int b)
        {
            // Each channel may differ by up to 59, so antialiased edge pixels of a coloured line
            // still count.
            return Math.Abs(c.R - r) < 60 && Math.Abs(c.G - g) < 60 && Math.Abs(c.B - b) < 60;
        }

        // Bounds of the pixels of one colour, e.g. one circle of the drawing
        private static RectangleF bounds(Bitmap bitmap, int r, int g, int b)
        {
            // If no pixel matches, these start values stay and the width comes out negative, so
            // the range check in circleCenter fails.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (isColor(bitmap.GetPixel(x, y), r, g, b))
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        // Center of the circle drawn in one colour, after checking its diameter
        private static PointF circleCenter(Bitmap bitmap, int r, int g, int b, double radius, float pixels_per_mm)
        {
            RectangleF circle = bounds(bitmap, r, g, b);
            // Pixels over pixels per mm must be within 1 mm of the diameter; for radius 38.1 that
            // is 75.2 to 77.2 mm.
            Assert.InRange(circle.Width / pixels_per_mm, 2 * radius - 1, 2 * radius + 1);
            Assert.InRange(circle.Height / pixels_per_mm, 2 * radius - 1, 2 * radius + 1);
            return new PointF(circle.X + circle.Width / 2, circle.Y + circle.Height / 2);
        }

        // How many separate black strokes a circle about the center crosses
        private static int blackRuns(Bitmap bitmap, PointF center, double radius)
        {
            int runs = 0;
            bool was_black = false, first_black = false;
            // One sample every 0.05 degree along the ring.
            for (int i = 0; i < 7200; i++)
            {
                double a = i * Math.PI * 2 / 7200;
                Color c = bitmap.GetPixel((int)Math.Round(center.X + radius * Math.Cos(a)),
                    (int)Math.Round(center.Y + radius * Math.Sin(a)));
                bool black = c.R < 100 && c.G < 100 && c.B < 100;
                if (i == 0) first_black = black;
                // Counts each change from non-black to black.
                if (black && !was_black) runs++;
                was_black = black;
            }
            // When the first and last samples are both black, one stroke straddles angle zero and
            // was counted twice, once at the start and once at the end.
            return was_black && first_black ? runs - 1 : runs;
        }

        private static double calculatedValue(string text, string section)
        {
            // Matches the section heading, any whitespace up to a newline, then the number on the
            // following Calculated value line; a failure shows at most the first 600 characters.
            Match m = Regex.Match(text, Regex.Escape(section) + @"\s*\nCalculated value: ([-0-9.,E]+)");
            Assert.True(m.Success, section + " missing in: " + text.Substring(0, Math.Min(600, text.Length)));
            return double.Parse(m.Groups[1].Value);
        }

        [Fact]
        public void PerfectGearShowsItsCirclesAndAllTeeth()
        {
            // Uses the form defaults: 30 teeth at diametral pitch 10, a 3 inch pitch diameter, so
            // a 38.1 mm radius.
            click("bCalcPerfectInvolute");
            float ppm;
            using (Bitmap bitmap = shown(out ppm))
            {
                // The red circle must measure that radius within 1 mm; the expected 60 below is 2
                // flanks times 30 teeth.
                PointF center = circleCenter(bitmap, 255, 0, 0, 38.1, ppm);
                // Just outside the pitch circle both flanks of every tooth
                Assert.Equal(60, blackRuns(bitmap, center, (38.1 + 1.0) * ppm));
            }
        }

        [Fact]
        public void CuttingSimulationCutsBothFlanksOfEveryTooth()
        {
            click("bHelp");
            float ppm;
            using (Bitmap bitmap = shown(out ppm))
            {
                // 40.132 is the outside radius (30 + 1.6) / 10 × 25.4 / 2; the ring at 37.5 mm
                // lies between the 36.068 mm root radius and the 38.1 mm pitch radius.
                PointF center = circleCenter(bitmap, 0, 128, 0, 40.132, ppm);
                // Both flanks of all 30 teeth, give or take a stroke where flanks of two teeth cross
                Assert.InRange(blackRuns(bitmap, center, 37.5 * ppm), 56, 64);
            }
        }

        [Fact]
        public void BestCenterDistanceOfTwoCirclesRollingTwice()
        {
            // Deleted first so File.Exists at the end proves this click wrote the image into the
            // working directory.
            File.Delete("roll_angles.jpg");
            // a = b = 20 with n = 2 gives a circle of radius 20.
            click("buCalcbestCenterDistance", "tbEllipse_a", "20", "tbEllipse_b", "20", "tbEllipse_n", "2",
                "tbNoRevolutions", "2", "tbCenterOffset", "0");
            string text = control<RichTextBox>("rtbCalcBestCenter").Text;
            // A circle of radius 20 turning twice drives one of radius 40 once
            Assert.InRange(calculatedValue(text, "Old methode:"), 59.99, 60.01);
            // With offset 0 no offset section is expected.
            Assert.DoesNotContain("Your selected center offset gets", text);
            Assert.True(File.Exists("roll_angles.jpg"));
        }

        [Fact]
        public void BestCenterDistanceReportsTheSelectedCenterOffset()
        {
            click("buCalcbestCenterDistance", "tbEllipse_a", "30", "tbEllipse_b", "20", "tbEllipse_n", "2",
                "tbNoRevolutions", "1", "tbCenterOffset", "70");
            string text = control<RichTextBox>("rtbCalcBestCenter").Text;
            // A chosen offset of 70 must be reported back unchanged.
            Assert.Equal(70, calculatedValue(text, "Your selected center offset gets:"));
        }

        [Fact]
        public void MatingGearTurnsByTheRolledArcAndRestartsEachRevolution()
        {
            // A circle of radius 20, so at center distance 60 the mating radius is 40.
            object ellipse = new Ellipse(20, 20, 2);
            // len_part, ellipse, angle_part, previous_angle
            object[] args = { 0.6, 60.0, 0.0, ellipse, 0.0, 0.5 };
            // The step from 0.5 to 0.6 is 0.1 rad, an arc of 0.1 × 20 = 2 that turns the radius-40
            // gear by 0.05; the last argument then holds the new angle.
            call("getMatingValuesAtAngle", args);
            Assert.Equal(40, (double)args[2], 6);
            Assert.Equal(0.1 * 20 / 40, (double)args[4], 6);
            Assert.Equal(0.6, (double)args[5]);

            // Going from 2π − 0.01 to 0.01 crosses a full turn, and the step counts as 0.02 rad
            // rather than nearly −2π, giving 0.01.
            args = new object[] { 0.01, 60.0, 0.0, ellipse, 0.0, Math.PI * 2 - 0.01 };
            call("getMatingValuesAtAngle", args);
            Assert.Equal(0.02 * 20 / 40, (double)args[4], 6);
        }

        [Fact]
        public void CutPointsTurnWithTheBlankOntoEveryTooth()
        {
            ArrayList generated = new ArrayList();
            // First flank radial at 0.3, opposite flank radial at -0.3
            foreach (double[] p in new[] { new[] { 40, 0.3 }, new[] { 60, 0.3 }, new[] { 40, -0.3 }, new[] { 60, -0.3 } })
            {
                generated.Add(new involute_point { len = p[0], angle = p[1] });
            }
            using (Bitmap bitmap = new Bitmap(200, 200))
            using (Graphics gr = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Black, 3))
            {
                // The 3 pixel pen lets a rounded sample at radius 50 land on a stroke.
                gr.Clear(Color.White);
                PointF center = new PointF(100, 100);
                // The points below show each point shifted by 0.2 rad and repeated every π/2,
                // which fits 4.0 teeth.
                call("drawCutPoints", gr, generated, center, 0.2, 4.0, 0, 2, pen);
                Func<double, double, Color> at = (len, a) => bitmap.GetPixel(
                    (int)Math.Round(100 + len * Math.Cos(a)), (int)Math.Round(100 + len * Math.Sin(a)));

                // First flank 0.3 + 0.2 = 0.5, the next tooth at +π/2, the opposite flank −0.3 +
                // 0.2 = −0.1 two teeth on at +π, and the gap at +π/4 stays white.
                Assert.Equal(Color.Black.ToArgb(), at(50, 0.5).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), at(50, 0.5 + Math.PI / 2).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), at(50, -0.1 + Math.PI).ToArgb());
                Assert.Equal(Color.White.ToArgb(), at(50, 0.5 + Math.PI / 4).ToArgb());
                // The two flanks are not joined: nothing between the end of one and the start of the other
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(
                    (int)Math.Round(100 + (60 * Math.Cos(0.5) + 40 * Math.Cos(-0.1)) / 2),
                    (int)Math.Round(100 + (60 * Math.Sin(0.5) + 40 * Math.Sin(-0.1)) / 2)).ToArgb());
            }
        }
    }
}
