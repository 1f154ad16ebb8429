/*
 * Simulates cutting an involute gear with a rack cutter on a Windows Forms form. Every frame is
 * drawn into one BufferedGraphics surface, in millimeter units, which the Resize handler
 * allocates. The simulation button parses the text boxes into gearParams and rolls the blank past
 * a cutter tooth that stays at one page position, in two passes, one for each flank side. At each
 * 0.1 mm step it turns the blank by step/base_radius and records the cut point in polar form in
 * the blank's own frame. Every tenth step it redraws the circles, the rack and the cut flanks,
 * repeated round every tooth, then renders. The other button draws a finished gear by overlaying a
 * rack tooth outline turned through many positions for each tooth, followed by circles and a text
 * legend; all of this runs inside the UI event handlers, paced by Thread.Sleep.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;


namespace DrawInvolute
{
    /// <summary>
    /// Project to simulate teeth gear drawing
    /// </summary>
    public partial class DrawInvoluteTake2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Off-screen surface that every drawing method paints on; nothing reaches the form until
        /// Render copies it there.
        /// </summary>
        private BufferedGraphics _graphics_buffer;

        /// <summary>
        /// Working resolution of the form in dots per inch
        /// </summary>
        private int working_dpi = 300;

        /// <summary>
        /// Sets up the controls, then enters full screen through FullScreen; KeyDown leaves it
        /// again on Escape.
        /// </summary>
        public DrawInvoluteTake2()
        {
            InitializeComponent();
            FullScreen.EnterFullScreenMode(this);
        }

        /// <summary>
        /// Allocate the drawing buffer over the whole client area, in millimeters
        /// </summary>
        private void DrawInvoluteTake2_Resize(object sender, EventArgs e)
        {
            // CreateGraphics needs a window handle, and a minimized form has an empty client area,
            // so in both cases the existing buffer is kept as it is.
            if (!IsHandleCreated || WindowState == FormWindowState.Minimized)
            {
                return;
            }
            if (_graphics_buffer != null)
            {
                // The old buffer is disposed before it is replaced so its device resources are
                // released; on the first resize there is none yet.
                _graphics_buffer.Dispose();
            }
            // The buffer matches the client area. Both button handlers draw into it through
            // _graphics_buffer, so they depend on this handler having run at least once.
            _graphics_buffer = BufferedGraphicsManager.Current.Allocate(CreateGraphics(), ClientRectangle);
            // From here on, every coordinate, pen width and ellipse size given to this Graphics is
            // in millimeters; showHelp switches to pixels only while it draws its text.
            _graphics_buffer.Graphics.PageUnit = GraphicsUnit.Millimeter;
        }

        private void DrawInvoluteTake2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                FullScreen.LeaveFullScreenMode(this);
            }
        }

        /// <summary>
        /// Treat drawing simulation
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            // The whole simulation runs inside this handler: each frame is drawn into the buffer,
            // rendered and held with Thread.Sleep until both passes end. center is the blank's
            // moving center. center_orig is where the current pass began, and it fixes the rack
            // and the cutter on the page.
            PointF center, center_orig;
            _graphics_buffer.Graphics.Clear(Color.White);
            Graphics graph = _graphics_buffer.Graphics;
            gearTools gt = new gearTools();
            Pen p = new Pen(Color.Black, .25f);
            p.Color = Color.Black;

            gearParams gp = new gearParams();

            gp.setInitValues(
                Convert.ToDouble(tbDiametralPitch.Text),
                Convert.ToDouble(tbTeeth.Text),
                (float)Convert.ToDouble(tbPinSize.Text),
                (float)Convert.ToDouble(tbToolWidth.Text),
                Convert.ToDouble(tbPressureAngle.Text),
                Convert.ToDouble(tbBacklash.Text),
                cbColor.Checked);

            // calc is called after setInitValues and before any derived field such as base_radius,
            // root_radius or start_pos_roll is read below.
            gp.calc();

            // X starts start_pos_roll mm right of the form's middle because the first pass rolls
            // the blank left by about start_pos_roll + tool_width/2 + backlash/2. Y keeps the
            // outside radius (converted at a fixed 100 dpi) plus 200 pixels between the center and
            // the form's bottom, and the rack is drawn in that space.
            center = new PointF((gt.Pixel2mm(Size.Width, graph.DpiX) / 2 + (float)gp.start_pos_roll),
                gt.Pixel2mm(Size.Height - gt.mm2Pixel((float)gp.outside_radius, 100) - 200, graph.DpiY));
            // The rack and the cutter are drawn relative to this starting point while center
            // moves.
            center_orig = center;

            double roll_step = .10; // iteration position displacement
            double angle;

            // Rolling without slipping: moving roll_step along the base circle turns the blank by
            // roll_step/base_radius radians. For example, base_radius 20 mm gives 0.005 rad per
            // 0.1 mm step.
            double angle_adder = roll_step / gp.base_radius;

            // Holds polar points (len, angle) in the blank's own frame. First come the tooth mark
            // pairs, then the cut points of one tooth's flanks in the order they are made;
            // drawCutPoints relies on this layout.
            ArrayList generated = new ArrayList();

            p.Width = .25f;


            // Draws each pretooth instance on the starting side
            double i = 0;
            double angleCutter = -1;
            // Marks start 50 mm inside the root circle when root_radius exceeds 60, else at 10 mm
            // from the center. For example, root 75 gives 25 and root 40 gives 10.
            double bottom_radius = gp.root_radius > 60 ? gp.root_radius - 50 : 10;
            // One step per tooth pitch starting at π/2, which, with page Y growing downward,
            // points straight below the center toward the cutter. Each step adds an inner and an
            // outer point, so the pairs stay adjacent for drawing.
            for (i = Math.PI / 2; i < Math.PI * 2 + (Math.PI / 2); i += Math.PI * 2 / gp.number_of_teeth)
            {
                involute_point bottom = new involute_point();
                bottom.len = bottom_radius;
                bottom.angle = i;
                generated.Add(bottom);

                involute_point test = new involute_point();
                test.len = gp.outside_radius;
                test.angle = i;
                generated.Add(test);
            }

            // Counting number of involute points
            int no_teeth_ponts = generated.Count;


            // Creating tooth on the starting side till it gets a full tooth length

            double counter_clicks = 0;
            // Both passes offset their start by half this width, and the second pass also uses it
            // as its pen width.
            float start_up_tool_width = gp.tool_width;
            // Cutter width in milimeters
            Color p_color = Color.Black;
            // pos_roll is the signed distance along the base circle's tangent from the cut point.
            // It counts down to zero in 0.1 mm steps; for example, start_pos_roll 30, tool_width 2
            // and backlash 0.2 give 31.1 mm, about 311 steps.
            for (double pos_roll = gp.start_pos_roll + start_up_tool_width / 2 + gp.backlash / 2; pos_roll > 0; pos_roll -= roll_step)
            {
                // Clearing panel                
                graph.Clear(Color.White);

                // draw view of the cutter on display
                if (counter_clicks % 10 == 0)
                {
                    // Circles, rack and cutter are drawn only every tenth step. These are the same
                    // steps that render below, because counter_clicks before the decrement equals
                    // counter_clicks + 1 after it.
                    DrawCutterAndCircles(graph, ref center, center_orig, roll_step, ref gp, false, true);
                }

                // Going to roll a blank
                center.X -= (float)roll_step;
                // counter_clicks runs -1, -2, ..., so angle is negative on this pass and grows in
                // size, turning the blank one way while it moves left.
                counter_clicks--;

                // Calculation of the new rotation angle
                angle = angle_adder * counter_clicks;

                if ((counter_clicks + 1) % 10 == 0)
                {
                    // Draws the flanks cut so far, before this step's new point is added.
                    drawCutPoints(ref graph, ref generated, center, angle, gp.number_of_teeth, no_teeth_ponts, 0, p);
                }

                // On the first step only, the starting frame and the help text are shown and held
                // for two seconds.
                if (counter_clicks == -1)
                {
                    _graphics_buffer.Render();
                    showHelp();
                    Thread.Sleep(2000);
                }

                // The pen is as wide as the tool, in millimeters, so each drawn flank line shows
                // the width the cutter sweeps.
                p.Width = gp.tool_width;
                p.Color = p_color;

                // Only positions within outside_tangent_len of the cut point are recorded, which
                // keeps len below sqrt(base_radius² + outside_tangent_len²).
                if (pos_roll < gp.outside_tangent_len && pos_roll > -gp.outside_tangent_len)
                {
                    if (angleCutter == -1)
                    {
                        angleCutter = angle;
                    }

                    involute_point test = new involute_point();
                    // Distance from the blank center to a point pos_roll along the tangent of the
                    // base circle, by Pythagoras. For example, base_radius 20 and pos_roll 15 give
                    // 25.
                    test.len = Math.Sqrt(gp.base_radius * gp.base_radius + pos_roll * pos_roll);
                    // acos(base_radius/len) is the angle between the radius to the tangent point
                    // and the radius to this point, 0.644 rad in the example; its sign follows the
                    // side of pos_roll. Subtracting angle stores the point in the blank's frame.
                    // drawCutPoints adds the current angle back, so the point first appears at the
                    // cut and then turns with the blank.
                    if (pos_roll > 0)
                    {
                        test.angle = Math.PI / 2 - angle + Math.Acos(gp.base_radius / test.len);
                    }
                    else
                    {
                        test.angle = Math.PI / 2 - angle - Math.Acos(gp.base_radius / test.len);
                    }
                    // Points inside the root circle are not kept.
                    if (test.len > gp.root_radius)
                    {
                        generated.Add(test);
                    }
                }

                // Only every tenth step is rendered; the 4 ms sleep paces the visible frames.
                if ((counter_clicks + 1) % 10 == 0)
                {
                    drawCutPoints(ref graph, ref generated, center, angle, gp.number_of_teeth, no_teeth_ponts, 0, p);
                    _graphics_buffer.Render();

                    Thread.Sleep(4);
                }
            }

            // Creating tooth on the opposite side


            // wait
            Thread.Sleep(2000);

            // The opposite flank's points will begin at this index; the count so far covers the
            // marks and the first flank.
            int no_more_teeth_ponts = generated.Count;

            // Shift center point
            center = center_orig;
            // The second pass starts 2·start_pos_roll + tool_width left of the first pass's start.
            // Rolling right by start_pos_roll + tool_width/2 - backlash/2, it then ends at the
            // same blank position as the first pass.
            center.X -= (float)(2 * gp.start_pos_roll + gp.tool_width);
            center_orig = center;

            counter_clicks = 0;
            // With outside_tangent_len 12 and one_tooth_len_base 5, the integer cast gives 2.
            // lenShift is then 2·(2 + 1) = 6 times deg2rad(360/number_of_teeth).
            int nTeethOnLength = (int)(gp.outside_tangent_len / gp.one_tooth_len_base);
            double lenShift = gp.deg2rad(360.0 / gp.number_of_teeth) * (nTeethOnLength + 1) * 2;
            // Mirror of the first loop: pos_roll climbs from -(start_pos_roll + tool_width/2) +
            // backlash/2 to zero, so backlash shortens this pass instead of lengthening it.
            for (double pos_roll = -gp.start_pos_roll - start_up_tool_width / 2 + gp.backlash / 2; pos_roll < 0; pos_roll += roll_step)
            {
                // Clearing panel                
                graph.Clear(Color.White);

                // draw view of the cutter on display
                if (counter_clicks % 10 == 0)
                {
                    // opposite_side true makes DrawCutterAndCircles use drawRackDriven and put the
                    // cutter tooth on the other side of center_orig.
                    DrawCutterAndCircles(graph, ref center, center_orig, roll_step, ref gp, true, true);
                }

                // Going to roll a blank
                center.X += (float)roll_step;
                // With counter_clicks negative, -angle_adder·counter_clicks is positive, so this
                // pass turns the blank the opposite way to the first, offset by lenShift.
                counter_clicks--;

                // Calculation of the new rotation angle
                angle = -angle_adder * counter_clicks - lenShift;

                // First step of this pass: both flank ranges are drawn and held for two seconds
                // before the blank starts rolling.
                if (counter_clicks == -1)
                {
                    p.Width = start_up_tool_width;
                    p.Color = p_color;
                    drawCutPoints(ref graph, ref generated, center, angle,
                        gp.number_of_teeth, no_teeth_ponts, no_more_teeth_ponts, p);
                    _graphics_buffer.Render();

                    Thread.Sleep(2000);
                }

                p.Width = start_up_tool_width;
                p.Color = p_color;

                if (pos_roll < gp.outside_tangent_len && pos_roll > -gp.outside_tangent_len)
                {
                    // Same recording rule as the first pass; these points come after
                    // no_more_teeth_ponts and form the second flank.
                    involute_point test = new involute_point();
                    test.len = Math.Sqrt(gp.base_radius * gp.base_radius + pos_roll * pos_roll);
                    if (pos_roll > 0)
                    {
                        test.angle = Math.PI / 2 - angle + Math.Acos(gp.base_radius / test.len);
                    }
                    else
                    {
                        test.angle = Math.PI / 2 - angle - Math.Acos(gp.base_radius / test.len);
                    }
                    if (test.len > gp.root_radius)
                    {
                        generated.Add(test);
                    }
                }

                // As in the first pass, only every tenth step is drawn and rendered.
                if ((counter_clicks + 1) % 10 == 0)
                {
                    drawCutPoints(ref graph, ref generated, center, angle,
                        gp.number_of_teeth, no_teeth_ponts, no_more_teeth_ponts, p);
                    _graphics_buffer.Render();

                    Thread.Sleep(4);
                }
            }
        }

        /// <summary>
        /// Draw the points cut so far on the blank turned by angle round center.
        /// </summary>
        /// <param name="generated">
        /// Pairs of tooth marks up to no_teeth_ponts, then the cut points of one tooth.
        /// </param>
        /// <param name="no_more_teeth_ponts">
        /// Where the cut points of the opposite flank start, 0 while the first flank is cut.
        /// </param>
        private void drawCutPoints(ref Graphics gr, ref ArrayList generated, PointF center, double angle,
            double number_of_teeth, int no_teeth_ponts, int no_more_teeth_ponts, Pen p)
        {
            involute_point point;
            // Each polar point becomes a page point, with the blank's current rotation added. For
            // example, len 25 and a total angle of π/2 land 25 mm straight below center.
            PointF[] points = new PointF[generated.Count];
            for (int i = 0; i < generated.Count; i++)
            {
                point = (involute_point)generated[i];
                points[i] = new PointF(center.X + (float)(point.len * Math.Cos(point.angle + angle)),
                    center.Y + (float)(point.len * Math.Sin(point.angle + angle)));
            }

            using (Pen mark = new Pen(Color.Gray, .1f))
            {
                // Gray tooth marks join consecutive (inner, outer) pairs below no_teeth_ponts; the
                // i + 1 test leaves out a lone last point.
                for (int i = 0; i + 1 < no_teeth_ponts; i += 2)
                {
                    gr.DrawLine(mark, points[i], points[i + 1]);
                }
            }

            // While only the first flank exists, no_more_teeth_ponts is 0: the first flank runs to
            // the end of the list and the second range is empty.
            int first_flank_end = no_more_teeth_ponts > 0 ? no_more_teeth_ponts : generated.Count;
            int[] flank_start = { no_teeth_ponts, first_flank_end };
            int[] flank_end = { first_flank_end, generated.Count };
            // Only one tooth's flanks are stored; each tooth k gets a copy turned
            // k·2π/number_of_teeth round the center.
            for (int k = 0; k < number_of_teeth; k++)
            {
                double tooth_angle = k * Math.PI * 2 / number_of_teeth;
                for (int f = 0; f < 2; f++)
                {
                    // A polyline needs at least two points, so a flank range holding fewer is
                    // skipped; this happens at the start of each pass.
                    if (flank_end[f] - flank_start[f] < 2)
                    {
                        continue;
                    }
                    PointF[] flank = new PointF[flank_end[f] - flank_start[f]];
                    for (int i = flank_start[f]; i < flank_end[f]; i++)
                    {
                        flank[i - flank_start[f]] = rotatePoint(points[i], center, tooth_angle);
                    }
                    gr.DrawLines(p, flank);
                }
            }
        }

        /// <summary>
        /// Draw the blank's circles and the rack cutter rolling under it.
        /// </summary>
        /// <param name="center">
        /// Center of the blank.
        /// </param>
        /// <param name="center_orig">
        /// Center of the blank where this side of the teeth started.
        /// </param>
        /// <param name="opposite_side">
        /// Cutting the opposite flanks of the teeth.
        /// </param>
        private void DrawCutterAndCircles(Graphics gr, ref PointF center, PointF center_orig, double roll_step,
            ref gearParams gp, bool opposite_side, bool draw_circles)
        {
            if (draw_circles)
            {
                // Colors match the help text: outside green, pitch red, base blue, root black.
                double[] circle_radius = { gp.outside_radius, gp.pitch_radius, gp.base_radius, gp.root_radius };
                Color[] circle_color = { Color.Green, Color.Red, Color.Blue, Color.Black };
                using (Pen p = new Pen(Color.Black, 0.1f))
                {
                    for (int i = 0; i < circle_radius.Length; i++)
                    {
                        p.Color = circle_color[i];
                        gr.DrawEllipse(p, center.X - (float)circle_radius[i], center.Y - (float)circle_radius[i],
                            (float)circle_radius[i] * 2, (float)circle_radius[i] * 2);
                    }
                }
                drawCenterX(gr, center);
                // Tooth numbers are placed just inside the root circle, scaled by the diametral
                // pitch.
                DrawIndexMarkNumbers(gr, gp.root_radius, gp.number_of_teeth, gp.diametral_pitch, center);
            }

            // The rack's pitch line lies pitch_radius below the center, touching the bottom of the
            // pitch circle.
            PointF rack_offset = new PointF(center.X, center.Y + (float)gp.pitch_radius);
            // move_rack is how far the blank has moved in this pass. The rack methods subtract it
            // from the moving center, so the rack stays fixed on the page while the blank rolls
            // over it.
            double move_rack = center.X - center_orig.X;
            if (opposite_side)
            {
                drawRackDriven(gr, ref gp, rack_offset, (int)gp.number_of_teeth, 0, move_rack);
            }
            else
            {
                drawRackDrive(gr, ref gp, rack_offset, (int)gp.number_of_teeth, 0, move_rack);
            }

            // The cutting point stays where the first cut was made
            PointF cut_point = new PointF(
                center_orig.X + (float)((opposite_side ? 1 : -1) * (gp.start_pos_roll + gp.tool_width / 2) - gp.backlash / 2),
                center.Y + (float)gp.base_radius);
            // The cut point depends only on center_orig, so the cutter tooth stays put during a
            // pass. Because the second center_orig lies 2·start_pos_roll + tool_width further
            // left, both passes give the same page X. Angle 0 means drawTooth applies no rotation.
            drawTooth(ref gr, 0, cut_point, cut_point, gp.tool_width, 0, gp);
        }

        /// <summary>
        /// Show what the simulation draws.
        /// </summary>
        private void showHelp()
        {
            Graphics gr = _graphics_buffer.Graphics;
            // lines and brushes are paired by index, so the two arrays must keep the same length,
            // seven entries each here.
            string[] lines = { "Cutting simulation: the gear blank rolls on the rack cutter",
                "Green: outside circle", "Red: pitch circle", "Blue: base circle", "Black: root circle",
                "Below the blank: the rack cutter, its tooth at the cutting point",
                "Thick lines: the flanks cut so far, first one side of the teeth, then the other" };
            Brush[] brushes = { Brushes.Black, Brushes.Green, Brushes.Red, Brushes.Blue, Brushes.Black,
                Brushes.Black, Brushes.Black };
            // Text is placed in pixels, 20 px apart from (10, 10). The millimeter unit is restored
            // afterwards so later drawing keeps its scale.
            GraphicsUnit unit = gr.PageUnit;
            gr.PageUnit = GraphicsUnit.Pixel;
            using (Font font = new Font("Tahoma", 10))
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    gr.DrawString(lines[i], font, brushes[i], 10, 10 + i * 20);
                }
            }
            gr.PageUnit = unit;
            // Rendering here shows the text during the two-second pause that follows in
            // bHelp_Click.
            _graphics_buffer.Render();
        }

        // Moving first tooth to it's perfect position for perfect drawing
        private void perfectOffset(float height, float width, gearParams gp, ref PointF offset, float dpiX, float dpiY)
        {
            gearTools gt = new gearTools();
            // Size of the panel in milimeters
            float siz_w = gt.Pixel2mm((int)width, dpiX);
            // If the gear fits in half the panel width, it is centered horizontally; for example,
            // 400 mm wide with outside radius 50 gives X 200. Otherwise X is (width - radius)/2,
            // or -radius/2 when the width is below the radius. In all three cases Y is 10 mm below
            // the panel's vertical middle.
            if (siz_w / 2 > gp.outside_radius)
            {
                offset = new PointF(siz_w / 2,
                    10 + gt.Pixel2mm((int)height, dpiY) / 2);
            }
            else
            {
                if (siz_w > gp.outside_radius)
                {
                    offset = new PointF((float)((siz_w - gp.outside_radius) / 2),
                        10 + gt.Pixel2mm((int)height, dpiY) / 2);
                }
                else
                {
                    offset = new PointF((float)(-gp.outside_radius / 2),
                        10 + gt.Pixel2mm((int)height, dpiY) / 2);
                }
            }
        }

        /// <summary>
        /// The rotate point.
        /// </summary>
        /// <param name="pointToRotate">
        /// The point to rotate.
        /// </param>
        /// <param name="centerPoint">
        /// The center point.
        /// </param>
        /// <param name="angleInDegrees">
        /// The angle in degrees.
        /// </param>
        /// <returns>
        /// The rotated point.
        /// </returns>
        private static Point rotatePoint(Point pointToRotate, Point centerPoint, double angleInDegrees)
        {
            // Takes degrees, unlike the PointF overload, which takes radians. The int casts
            // truncate toward zero: turning (10, 0) by 90° round (0, 0) gives (0, 10), because cos
            // 90° is a tiny nonzero double.
            double angleInRadians = angleInDegrees * (Math.PI / 180);
            double cosTheta = Math.Cos(angleInRadians);
            double sinTheta = Math.Sin(angleInRadians);
            return
                new Point
                    {
                        X =
                            (int)
                            (cosTheta * (pointToRotate.X - centerPoint.X) -
                             sinTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.X),
                        Y =
                            (int)
                            (sinTheta * (pointToRotate.X - centerPoint.X) +
                             cosTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.Y)
                    };
        }

        private static PointF rotatePoint(PointF pointToRotate, PointF centerPoint, double angleInRadians)
        {
            // Rotation about centerPoint. With page Y pointing down, a positive angle turns
            // clockwise on screen, and angle 0 returns the point unchanged.
            double cosTheta = Math.Cos(angleInRadians);
            double sinTheta = Math.Sin(angleInRadians);
            return
                new PointF
                    {
                        X =
                            (float)
                            (cosTheta * (pointToRotate.X - centerPoint.X) -
                             sinTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.X),
                        Y =
                            (float)
                            (sinTheta * (pointToRotate.X - centerPoint.X) +
                             cosTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.Y)
                    };
        }

        /// <summary>
        /// draw gear tooth.
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="angle">
        /// Current rotation angle.
        /// </param>
        /// <param name="offset">
        /// Offset round which the rotation happens.
        /// </param>
        /// <param name="center_tooth">
        /// Center point of the tooth.
        /// </param>
        /// <param name="tooth_width">
        /// Tooth width.
        /// </param>
        /// <param name="move_rack">
        /// Shift rack to rotate all together.
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        private void drawTooth(ref Graphics gr, double angle, PointF offset, PointF center_tooth,
            double tooth_width, double move_rack, gearParams gp)
        {
            PointF add_R, addL, ded_L, centerRN, centerLN;
            add_R = new PointF(0, 0);
            addL = new PointF(0, 0);
            ded_L = new PointF(0, 0);
            centerRN = new PointF(0, 0);
            centerLN = new PointF(0, 0);
            PointF edge2;
            edge2 = new PointF(0, 0);

            // Flank direction is π/2 plus the pressure angle, in radians. With 20° (sin ≈ 0.342,
            // cos ≈ 0.940) and dedendum 1.25, centerRN lies 0.43 left of and 1.17 below centerLN.
            double angle_to_rotate = Math.PI / 2 + gp.pressure_angle;

            // centerLN lies tooth_width/4 right of center_tooth and edge2 the same distance left,
            // so the black pitch segment is half the tooth width long.
            centerRN.X = center_tooth.X + (float)(tooth_width / 4)
                + (float)(gp.dedendum * Math.Cos(angle_to_rotate)) + (float)move_rack;
            centerRN.Y = center_tooth.Y + (float)(gp.dedendum * Math.Sin(angle_to_rotate));

            centerLN.X = center_tooth.X + (float)(tooth_width / 4) + (float)move_rack;
            centerLN.Y = center_tooth.Y;

            // Each edge gets its own new Pen in its own color, so the parts of the cutter can be
            // told apart.
            Pen m = new Pen(Color.Black, .7f);

            gr.DrawLine(m, rotatePoint(center_tooth, offset, angle), rotatePoint(centerLN, offset, angle));

            m = new Pen(Color.Green, .7f);

            gr.DrawLine(m, rotatePoint(centerLN, offset, angle), rotatePoint(centerRN, offset, angle));

            edge2.X = center_tooth.X - (float)(tooth_width / 4) + (float)move_rack;
            edge2.Y = center_tooth.Y;

            m = new Pen(Color.Black, .7f);
            gr.DrawLine(m, rotatePoint(center_tooth, offset, angle), rotatePoint(edge2, offset, angle));

            m = new Pen(Color.Red, .7f);
            // ded_L mirrors centerRN: the two dedendum flanks lean toward each other below the
            // pitch line, and the pink line joins their ends.
            ded_L.X = center_tooth.X - (float)(tooth_width / 4) + (float)(gp.dedendum * Math.Cos(Math.PI - angle_to_rotate))
                + (float)move_rack;
            ded_L.Y = center_tooth.Y + (float)(gp.dedendum * Math.Sin(Math.PI - angle_to_rotate));

            gr.DrawLine(m, rotatePoint(edge2, offset, angle), rotatePoint(ded_L, offset, angle));

            m = new Pen(Color.Pink, .7f);

            gr.DrawLine(m, rotatePoint(ded_L, offset, angle), rotatePoint(centerRN, offset, angle));

            // Above the pitch line the flanks lean outward. add_R moves addendum·sin(pressure)
            // right and addendum·cos(pressure) up from centerLN, and addL mirrors it from edge2.
            add_R.X = center_tooth.X +
                (float)(tooth_width / 4) + (float)(gp.addendum * Math.Cos(Math.PI + angle_to_rotate)) +
                (float)move_rack;
            add_R.Y = center_tooth.Y + (float)(gp.addendum * Math.Sin(Math.PI + angle_to_rotate));

            m = new Pen(Color.Yellow, .7f);
            gr.DrawLine(m, rotatePoint(centerLN, offset, angle), rotatePoint(add_R, offset, angle));

            addL.X = center_tooth.X - (float)(tooth_width / 4) + (float)(gp.addendum * Math.Cos(-angle_to_rotate)) +
                (float)move_rack;
            addL.Y = center_tooth.Y + (float)(gp.addendum * Math.Sin(-angle_to_rotate));

            m = new Pen(Color.Orange, .7f);
            gr.DrawLine(m, rotatePoint(edge2, offset, angle), rotatePoint(addL, offset, angle));
        }

        /// <summary>
        /// Draw rotating drive of the rack
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        /// <param name="offset">
        /// Offset round which the rotation happens.
        /// </param>
        /// <param name="number_of_teeth_in_rack">
        /// Number of teeth in rack to draw.
        /// </param>
        /// <param name="rotate_angle">
        /// Rotation angle around the offset point.
        /// </param>
        /// <param name="move_rack">
        /// Shift rack to rotate all together.
        /// </param>
        private void drawRackDrive(Graphics gr, ref gearParams gp, PointF offset, int number_of_teeth_in_rack,
            double rotate_angle, double move_rack)
        {
            double pitch_len = gp.pitch_tooth_width;
            double add = gp.addendum;
            double ded = gp.dedendum;

            PointF pos, next;
            PointF edge1;
            pos = new PointF();
            next = new PointF();
            edge1 = new PointF();
            PointF prev = new PointF();
            PointF last = new PointF();
            PointF last2 = new PointF();

            using (Pen p = new Pen(Color.Black, 0.25f))
            {
                bool bFirst = true;
                // Candidate teeth sit every second pitch length, with e running from
                // -number_of_teeth/2 up to 1.
                int max_e = (number_of_teeth_in_rack / 2);
                // offset.X is the moving blank center, so subtracting move_rack leaves pos.X =
                // e·pitch_len + center_orig.X + pitch_len/2, and the rack stays still on the page.
                float shift = (float)(offset.X - move_rack + pitch_len / 2);
                int nTeethDrawn = 0;
                for (int e = -max_e; e < 2; e += 2)
                {
                    // On this pass move_rack ≤ 0, so only e < -4 can be skipped. For example,
                    // pitch_len 5 and move_rack -12 skip e = -8 but keep e = -6, so teeth on the
                    // left come into view as the blank rolls left.
                    if ((e + 4) * pitch_len < move_rack)
                    {
                        continue;
                    }
                    // At most four teeth are drawn: the fifth tooth to reach this test ends the
                    // loop.
                    if (nTeethDrawn++ > 3)
                    {
                        break;
                    }

                    // pos is on the pitch line. next lies addendum above it and
                    // addendum·sin(pressure) to its left, since cos(pressure + 1.5π) equals
                    // sin(pressure).
                    pos.X = (float)(e * (float)pitch_len) + shift;
                    pos.Y = offset.Y;
                    next.X = (float)(pos.X - add * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y - add);

                    p.Color = Color.Black;
                    p.Width = 0.5f;
                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    prev = next;

                    if (bFirst)
                    {
                        bFirst = false;
                    }
                    else
                    {
                        // Joins this tooth's upper-left end to the previous tooth's upper-right
                        // end, last2; the first tooth drawn has no predecessor.
                        gr.DrawLine(p, rotatePoint(prev, offset, rotate_angle), rotatePoint(last2, offset, rotate_angle));
                    }

                    // The dedendum line goes down and to the right; edge1 keeps its end for the
                    // closing bottom line.
                    next.X = (float)(pos.X + ded * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y + ded);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    edge1 = next;
                    // One pitch length further right, the other flank mirrors the first: up and
                    // right to last2, down and left to last.
                    pos.X += (float)pitch_len;

                    next.X = (float)(pos.X + add * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y - add);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));

                    last2 = next;

                    next.X = (float)(pos.X - ded * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y + ded);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    last = next;

                    // Closes the bottom between the two dedendum ends.
                    gr.DrawLine(p, rotatePoint(edge1, offset, rotate_angle), rotatePoint(last, offset, rotate_angle));
                }
            }
        }

        /// <summary>
        /// Draw rotating driven of the rack
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        /// <param name="offset">
        /// Offset round which the rotation happens.
        /// </param>
        /// <param name="number_of_teeth_in_rack">
        /// Number of teeth in rack to draw.
        /// </param>
        /// <param name="rotate_angle">
        /// Rotation angle around the offset point.
        /// </param>
        /// <param name="move_rack">
        /// Shift rack to rotate all together.
        /// </param>
        private void drawRackDriven(Graphics gr, ref gearParams gp, PointF offset, int number_of_teeth_in_rack,
            double rotate_angle, double move_rack)
        {
            double pitch_len = gp.pitch_tooth_width;
            double add = gp.addendum;
            double ded = gp.dedendum;

            PointF pos, next;
            PointF edge1;
            pos = new PointF();
            next = new PointF();
            edge1 = new PointF();
            PointF prev = new PointF();
            PointF last = new PointF();
            PointF last2 = new PointF();

            using (Pen p = new Pen(Color.Black, 0.25f))
            {
                bool bFirst = true;
                int max_e = (number_of_teeth_in_rack / 2);
                // Unlike drawRackDrive, shift subtracts pitch_len/2, so with move_rack cancelling
                // the blank's motion the teeth sit one pitch length further left for the opposite
                // pass.
                float shift = (float)(offset.X - move_rack - pitch_len / 2);
                int nTeethDrawn = 0;
                for (int e = -max_e; e < 2; e += 2)
                {
                    // Here move_rack is ≥ 0 and grows, so teeth drop out from the left once
                    // move_rack exceeds (e + 2)·pitch_len. For example, pitch_len 5 and move_rack
                    // 12 skip e = 0 and every lower e.
                    if ((e + 2) * pitch_len < move_rack)
                    {
                        continue;
                    }
                    if (nTeethDrawn++ > 3)
                    {
                        break;
                    }

                    pos.X = (float)(e * (float)pitch_len) + shift;
                    pos.Y = offset.Y;
                    next.X = (float)(pos.X - add * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y - add);

                    p.Color = Color.Black;
                    p.Width = 0.5f;
                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    prev = next;

                    if (bFirst)
                    {
                        bFirst = false;
                    }
                    else
                    {
                        gr.DrawLine(p, rotatePoint(prev, offset, rotate_angle), rotatePoint(last2, offset, rotate_angle));
                    }

                    next.X = (float)(pos.X + ded * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y + ded);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    edge1 = next;
                    pos.X += (float)pitch_len;

                    next.X = (float)(pos.X + add * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y - add);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));

                    last2 = next;

                    next.X = (float)(pos.X - ded * Math.Cos(gp.pressure_angle + (1.5 * Math.PI)));
                    next.Y = (float)(pos.Y + ded);

                    gr.DrawLine(p, rotatePoint(pos, offset, rotate_angle), rotatePoint(next, offset, rotate_angle));
                    last = next;

                    gr.DrawLine(p, rotatePoint(edge1, offset, rotate_angle), rotatePoint(last, offset, rotate_angle));
                }
            }
        }

        /// <summary>
        /// Draw a single tooth to display how the toot it rotated during gearing
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="Orig_offset">
        /// Original position of the tooth.
        /// </param>
        /// <param name="offset">
        /// Offset point around which the tooth rotates.
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        /// <param name="pitchCircleRotateDistance">
        /// Pitch circle rotation distance that generates the rotation angle
        /// </param>
        /// <param name="rotationAngle">
        /// The rotation angle around offset point.
        /// </param>
        private void drawSingleToothRack(ref Graphics gr, PointF Orig_offset, PointF offset, ref gearParams gp,
            double pitchCircleRotateDistance, double rotationAngle)
        {
            gearTools gt = new gearTools();

            using (Pen pen = new Pen(Color.Black, 0.25f))
            {
                // The left flank starts addendum above Orig_offset, backlash plus
                // addendum·sin(pressure) to its left. next runs the full depth, addendum +
                // dedendum, downward at the pressure angle.
                PointF pos = new PointF((float)(Orig_offset.X - gp.backlash - gp.addendum * Math.Cos(gp.pressure_angle + (1.5 * Math.PI))),
                    (float)(Orig_offset.Y - gp.addendum));

                PointF next = new PointF((float)(pos.X + (gp.dedendum + gp.addendum) * Math.Cos(gp.pressure_angle + (1.5 * Math.PI))),
                    pos.Y + (float)(gp.dedendum + gp.addendum));

                // Both ends are shifted by the distance rolled before being turned round offset,
                // so the tooth slides and turns together as the blank would.
                pos.X -= (float)pitchCircleRotateDistance;
                next.X -= (float)pitchCircleRotateDistance;

                // gearTools.rotatePoint writes the turned positions back into pos and next.
                gt.rotatePoint(offset, rotationAngle, ref pos);
                gt.rotatePoint(offset, rotationAngle, ref next);
                // Drawing decreasing tooth side
                gr.DrawLine(pen, pos, next); // 1-st line

                // The right flank mirrors the left one, pitch_tooth_width further right; its lower
                // end is also pulled in by backlash.
                PointF posR = new PointF(
                    (float)(Orig_offset.X + gp.pitch_tooth_width + gp.backlash + gp.addendum * Math.Cos(gp.pressure_angle + (1.5 * Math.PI))),
                    (float)(Orig_offset.Y - gp.addendum));

                PointF nextR = new PointF((float)(posR.X - gp.backlash - (gp.dedendum + gp.addendum) * Math.Cos(gp.pressure_angle + (1.5 * Math.PI))),
                    posR.Y + (float)(gp.dedendum + gp.addendum));

                posR.X -= (float)pitchCircleRotateDistance;
                nextR.X -= (float)pitchCircleRotateDistance;

                gt.rotatePoint(offset, rotationAngle, ref posR);
                gt.rotatePoint(offset, rotationAngle, ref nextR);
                // Drawing increasing tooth side
                gr.DrawLine(pen, next, nextR); // 2-nd line
                // Drawing tooth base line
                gr.DrawLine(pen, nextR, posR); // 3-rd line
            }
        }

        /// <summary>
        /// Draw pure involute of a single gear tooth to see how the choke point should move during gearing
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="at_angle">
        /// The angle with which we draw a tooth
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        /// <param name="Orig_offset">
        /// Offset point around which we draw a tooth.
        /// </param>
        private void drawRawTooth(ref Graphics gr, double at_angle, ref gearParams gp, PointF Orig_offset)
        {
            // The gear center sits pitch_radius below Orig_offset and half a pitch tooth width to
            // its right.
            PointF offset = new PointF(Orig_offset.X + (float)(gp.pitch_tooth_width / 2), Orig_offset.Y + (float)(gp.pitch_radius));

            using (Pen p = new Pen(Color.Black, 0.1f))
            {
                double i;
                // 400 positions from -2 to +2 pitch tooth widths; width 5 gives 0.05 mm steps over
                // -10..10. Overlaying the rack tooth at each position shows the space it sweeps
                // out of the blank.
                for (i = -gp.pitch_tooth_width * 2; i < gp.pitch_tooth_width * 2; i += (gp.pitch_tooth_width * 4) / 400)
                {
                    // 2π/pitch_circle turns the rolled distance i into an angle, so an i equal to
                    // pitch_circle would be a full turn; π/2 points straight down, and at_angle
                    // selects the tooth.
                    double al = (Math.PI / 2) + at_angle + ((Math.PI * 2) / gp.pitch_circle) * i;
                    drawSingleToothRack(ref gr, Orig_offset, offset, ref gp, i, al);
                }

                p.Color = Color.Red;
                RectangleF rec = new RectangleF(offset.X - (float)(gp.pitch_radius), offset.Y - (float)(gp.pitch_radius),
                                (float)(gp.pitch_radius * 2), (float)(gp.pitch_radius * 2));
                gr.DrawArc(p, rec, 0, 360);

                p.Color = Color.Black;
                // Root circle at pitch_radius - dedendum; the next one, green, is the outside
                // circle at pitch_radius + addendum.
                rec = new RectangleF(offset.X - (float)(gp.pitch_radius - gp.dedendum), offset.Y - (float)(gp.pitch_radius - gp.dedendum),
                                (float)((gp.pitch_radius - gp.dedendum) * 2), (float)((gp.pitch_radius - gp.dedendum) * 2));
                gr.DrawArc(p, rec, 0, 360);

                p.Color = Color.Green;
                rec = new RectangleF(offset.X - (float)(gp.pitch_radius + gp.addendum), offset.Y - (float)(gp.pitch_radius + gp.addendum),
                                (float)((gp.pitch_radius + gp.addendum) * 2), (float)((gp.pitch_radius + gp.addendum) * 2));
                gr.DrawArc(p, rec, 0, 360);

                p.Color = Color.Blue;
                PointF pos = new PointF(0, 0), next = new PointF(0, 0);

                // Same inner start for the mark line as the tooth marks in bHelp_Click.
                double bottom_radius = gp.root_radius > 60 ? gp.root_radius - 50 : 10;
                // The mark is offset by (number_of_teeth mod 4) quarters of a tooth angle, plus
                // half a tooth angle for even counts. For example, 22 teeth give 2/4 + 1/2, one
                // full angle_one_tooth, and 21 teeth give one quarter.
                double angle_to_Draw = at_angle +
                    (gp.number_of_teeth % 4) * (gp.angle_one_tooth / 4) +
                    ((gp.number_of_teeth % 2 == 0) ? (gp.angle_one_tooth / 2) : 0);

                next.X = (float)(bottom_radius * Math.Cos(angle_to_Draw)) + offset.X;
                next.Y = (float)(bottom_radius * Math.Sin(angle_to_Draw)) + offset.Y;

                pos = new PointF((float)(gp.outside_radius * Math.Cos(angle_to_Draw)) + offset.X,
                    (float)(gp.outside_radius * Math.Sin(angle_to_Draw)) + offset.Y);

                gr.DrawLine(p, next, pos);

                drawCenterX(gr, offset);
            }
        }

        /// <summary>
        /// Draw a cross through the center point.
        /// </summary>
        /// <param name="size">
        /// Half width of the cross in millimeters.
        /// </param>
        private void drawCenterX(Graphics gr, PointF offset, float size = 2)
        {
            // size is in page units, which are millimeters in this form's buffer, so the default
            // cross is 4 mm across.
            using (Pen p = new Pen(Color.Black, 0.1f))
            {
                gr.DrawLine(p, offset.X - size, offset.Y, offset.X + size, offset.Y);
                gr.DrawLine(p, offset.X, offset.Y - size, offset.X, offset.Y + size);
            }
        }

        /// <summary>
        /// Draw index wheel numbers  that is use rotate around the teeth gear.
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="radius">
        /// The radius of the gear.
        /// </param>
        /// <param name="number_of_marks">
        /// Number of marks on the gear wheel
        /// </param>
        /// <param name="diametral_pitch">
        /// Diametral Pitch of the gear.
        /// </param>
        /// <param name="offset">
        /// Gear offset point.
        /// </param>
        private void DrawIndexMarkNumbers(Graphics gr, double radius, double number_of_marks, double diametral_pitch,
            PointF offset)
        {
            PointF next = new PointF(0, 0);

            int iCnt = 1;
            // One label per mark angle. The loop also returns after number_of_marks labels, so
            // rounding that builds up in angle cannot add an extra label.
            for (double angle = 0; angle < (Math.PI * 2); angle += ((Math.PI * 2) / number_of_marks))
            {
                // Labels sit 24/diametral_pitch inside radius; DP 12 puts them 2 mm inside.
                next.X = (float)(radius - 24 / diametral_pitch);
                next.Y = 0;

                // The transforms stack: move to the center, turn by the mark angle, move out along
                // the turned x axis, then turn 90° so the text runs along the circle.
                gr.TranslateTransform(offset.X, offset.Y);

                gearTools gt = new gearTools();
                float angleD = (float)gt.rad2deg(angle);

                gr.RotateTransform(angleD);
                gr.TranslateTransform(next.X, next.Y);
                gr.RotateTransform(90);
                next.X = next.Y = 0;

                string s = iCnt.ToString();
                // Each number is drawn twice, the second time turned 180°, so 6 and 9 (also 16,
                // 19, ...) get a trailing dot to tell them apart upside down.
                if (iCnt % 10 == 6 || iCnt % 10 == 9)
                { s += "."; }

                // Font size is 42/diametral_pitch points, for example 3.5 at DP 12.
                float s_size = (float)(42 / diametral_pitch);

                gr.DrawString(s, new Font("ArialBold", s_size), Brushes.Black, next);

                gr.RotateTransform(180);
                next.X = next.Y = 0;

                gr.DrawString(s, new Font("ArialBold", s_size), Brushes.Black, next);

                // The steps are undone in reverse order. -270 cancels the 90° and 180° turns, then
                // the outward move, the mark angle and the move to the center are reversed. This
                // restores the transform for the next mark and for later drawing.
                gr.RotateTransform(-270);
                next.X = (float)(radius - 24 / diametral_pitch);
                next.Y = 0;
                gr.TranslateTransform(-next.X, -next.Y);
                gr.RotateTransform(-angleD);

                gr.TranslateTransform(-offset.X, -offset.Y);

                iCnt++;
                if (iCnt > number_of_marks)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// Draw perfect gear wheel as result of the simulation of the drawing process.
        /// </summary>
        /// <param name="gr">
        /// Graphics of the panel.
        /// </param>
        /// <param name="gp">
        /// Gear parameters.
        /// </param>
        /// <param name="offset">
        /// Gear offset point.
        /// </param>
        private void drawPerfectGear(ref Graphics gr, ref gearParams gp, PointF offset)
        {
            // Everything below is sized in millimeters, so the unit and the scale are set
            // explicitly.
            gr.PageUnit = GraphicsUnit.Millimeter;
            gr.PageScale = 1.0f;
            double i = 0;
            // One generated tooth per tooth angle, from 0 up to a full turn.
            for (i = 0; i < Math.PI * 2; i += Math.PI * 2 / gp.number_of_teeth)
            {
                drawRawTooth(ref gr, i, ref gp, offset);
            }

            // For base_diameter above 140, the legend goes 15 mm right and 16.5 mm below offset.
            // Otherwise it goes outside_radius + 10 mm right of offset at Y 25. Both cases then
            // add another 16.5 mm.
            if (gp.base_diameter > 140)
            {
                offset.X += 15;
                offset.Y += (float)16.5;
            }
            else
            {
                offset.X += (float)gp.outside_radius + 10;
                offset.Y = 25;
            }

            Pen p = new Pen(Color.Black, .25f);
            offset.Y += (float)16.5;
            p.Color = Color.LightBlue;
            p.Width = 3.0f;

            // The light blue bands, 3 mm thick, are drawn before the text so the text lies on top;
            // the legend lines are 3 mm apart.
            gr.DrawLine(p, offset.X, offset.Y + (float)1.5, offset.X + 40, offset.Y + (float)1.5);
            gr.DrawString("No teeth: " + gp.number_of_teeth.ToString(), new Font("Tahoma", 8), Brushes.Black, offset);
            offset.Y += 3;
            // PadRight(5).Substring(0, 5) keeps exactly five characters without throwing on short
            // strings: 12.345678 gives 12.34, and 7 gives 7 followed by four spaces.
            gr.DrawString("DP: " + gp.diametral_pitch.ToString() + " Module: " + gp.module.ToString().PadRight(5).Substring(0, 5), new Font("Tahoma", 8), Brushes.Black, offset);

            offset.Y += 3;
            p.Color = Color.LightBlue;
            gr.DrawLine(p, offset.X, offset.Y + (float)1.5, offset.X + 40, offset.Y + (float)1.5);
            // Root and outside radii here are computed from pitch_radius with dedendum and
            // addendum, not read from root_radius or outside_radius.
            gr.DrawString("Root radius: " + (gp.pitch_radius - gp.dedendum).ToString().PadRight(5).Substring(0, 5), new Font("Tahoma", 8), Brushes.Black, offset);

            offset.Y += 3;
            gr.DrawString("Pitch radius: " + gp.pitch_radius.ToString().PadRight(5).Substring(0, 5), new Font("Tahoma", 8), Brushes.Black, offset);

            offset.Y += 3;
            p.Color = Color.LightBlue;
            gr.DrawLine(p, offset.X, offset.Y + (float)1.5, offset.X + 40, offset.Y + (float)1.5);
            gr.DrawString("Outside radius: " + (gp.pitch_radius + gp.addendum).ToString().PadRight(5).Substring(0, 5), new Font("Tahoma", 8), Brushes.Black, offset);
        }

        /// <summary>
        /// Draws the perfect gear.
        /// </summary>
        private void bCalcPerfectInvolute_Click(object sender, EventArgs e)
        {

            gearTools gt = new gearTools();

            gearParams gp = new gearParams();

            // Same inputs and the same parsing rule as bHelp_Click; calc must follow before any
            // derived field is read.
            gp.setInitValues(
                Convert.ToDouble(tbDiametralPitch.Text),
                Convert.ToDouble(tbTeeth.Text),
                (float)Convert.ToDouble(tbPinSize.Text),
                (float)Convert.ToDouble(tbToolWidth.Text),
                Convert.ToDouble(tbPressureAngle.Text),
                Convert.ToDouble(tbBacklash.Text),
                cbColor.Checked);

            gp.calc();

            // The fallback position of (150, 100) mm is kept when the outside diameter does not
            // fit within the form height.
            PointF perfectOffs = new PointF(150, 100);
            if (gt.Pixel2mm(Size.Height, _graphics_buffer.Graphics.DpiY) > gp.outside_diameter)
            {
                perfectOffset(Size.Height, Size.Width, gp, ref perfectOffs,
                                _graphics_buffer.Graphics.DpiX, _graphics_buffer.Graphics.DpiY);
                // Raising the position by outside_radius makes room for drawRawTooth, which puts
                // the gear center pitch_radius below the offset it receives.
                perfectOffs.Y -= (float)gp.outside_radius;
            }

            _graphics_buffer.Graphics.Clear(Color.White);
            Graphics graph = _graphics_buffer.Graphics;
            drawPerfectGear(ref graph, ref gp, perfectOffs);
            // Nothing appears on the form until the buffer is rendered.
            _graphics_buffer.Render();
        }
    }
}
