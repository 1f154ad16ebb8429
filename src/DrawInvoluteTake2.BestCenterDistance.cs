/*
 * Searches for the center distance at which a partner curve can roll against a non-circular shape
 * so that both cover the same arc, then draws diagnostic sheets of the shape. Each search starts
 * from the closed-form estimate a*(1+sqrt(1+(n*n-1)*(1-e*e))). For each sample, the partner's turn
 * is the angle step times radius divided by (distance minus radius), and the summed turn is
 * steered toward a full 2π. Two searches run 100 rounds with an adaptive step that grows while it
 * keeps the same direction and shrinks on reversal; one sweeps a window in 0.01 steps. Results are
 * appended to rtbCalcBestCenter, and the click handler runs the ellipse search before drawing into
 * a bitmap shown through _graphics_buffer.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace DrawInvolute
{
	public partial class DrawInvoluteTake2 : Form
	{
		/// <summary>
		/// Tunes the distance for a point-list shape. The list's outline length times the
		/// revolution count is measured once as a target. Then, for 100 rounds, the partner outline
		/// is traced at the trial distance, and e_adjust moves up when that trace is shorter than
		/// the target or has turned past 2π, and down otherwise.
		/// </summary>
		private double calculateBestCenterDistance( ref ArrayList arrNonCircularShape, double a, double e, double n ) {
			// Convert throws FormatException on non-numeric text, so bad input in either box stops
			// the calculation before any output.
			int noRevolutions = Convert.ToInt32( tbNoRevolutions.Text );
			double centerOffset = Convert.ToDouble( tbCenterOffset.Text );
			// Closed-form start value; e.g. a=10, e=0.5, n=2 gives 1+3*0.75 = 3.25, sqrt ≈ 1.803,
			// so about 28.03.
			double e_calculated = a * ( 1 + Math.Sqrt( 1 + ( n * n - 1 ) * ( 1 - e * e ) ) );
			rtbCalcBestCenter.AppendText( "E calculated: " + e_calculated.ToString() );
			polarPoint ppoint;
			double len_full, len_part, previous_x, previous_y, angle_full, angle_part;
			double angle_tmp_part = 0, len_angle_part = 0;
			// e_adjust starts at 10, so the first trial is 10 above the closed-form value; adjust
			// is the step size and direction the sign of the last move, 0 before the first.
			double e_adjust = 10, adjust = 4;
			int direction = 0;
			int it1, it2, idx;
			double len_peri;
			double center_x = 0, center_y = 0, tmp_x, tmp_y;
			
			len_full = angle_full = angle_part = previous_x = previous_y = 0;
			// Element 0 is skipped throughout and element 1 is the start point, so the list needs
			// at least two polarPoint entries or this index throws.
			ppoint = (polarPoint)( arrNonCircularShape[ 1 ] );
			previous_x = ppoint.x;
			previous_y = ppoint.y;
			len_full = 0;
			idx = 0;
			foreach( polarPoint apoint in arrNonCircularShape ) {
				// idx is 1 for element 0 and 2 for element 1, so only elements from index 2 onward
				// add a segment measured from the point before.
				if( ++idx > 2 ) {
					len_full += Math.Sqrt( ( apoint.x - previous_x ) * ( apoint.x - previous_x ) + ( apoint.y - previous_y ) * ( apoint.y - previous_y ) );
					previous_x = apoint.x;
					previous_y = apoint.y;
				}
			}
			// Target: the partner's traced outline over all revolutions should be at least this
			// long.
			len_peri = len_full * noRevolutions;

			for( it1 = 0; it1 < 100; it1++ ) {
				angle_full = 0;
				len_full = 0;
				// Rebuilt each round from the base value plus e_adjust, so the search state lives
				// only in e_adjust, adjust and direction.
				e_calculated = a * ( 1 + Math.Sqrt( 1 + ( n * n - 1 ) * ( 1 - e * e ) ) ) + e_adjust;
				// A non-positive trial skips tracing, so angle_full stays 0 and len_full gets only
				// the closing segment below.
				if( e_calculated > 0 ) {
					for( it2 = 0; it2 < noRevolutions; it2++ ) {
						idx = 0;
						ppoint = (polarPoint)( arrNonCircularShape[ 1 ] );
						// Each revolution starts at element 1, rotated by the angle already
						// accumulated, so revolutions chain end to start; center_x and center_y
						// keep that start for the closing segment.
						len_part = e_calculated - ppoint.radius;
						center_x = previous_x = Math.Cos( angle_full ) * len_part;
						center_y = previous_y = Math.Sin( angle_full ) * len_part;
						foreach( polarPoint apoint in arrNonCircularShape ) {
							if( ++idx > 2 ) {
								len_part = e_calculated - apoint.radius;

								// angle_tmp_part holds the previous element's angle, set at the
								// bottom of the loop even for elements 0 and 1; Abs makes the step
								// positive whichever way the list runs.
								angle_part = Math.Abs( angle_tmp_part - apoint.angle );
								// Diff angle times left over radius (ratio with position)
								len_angle_part = angle_part * ( apoint.radius / len_part );
								// E.g. a step of 0.01 rad at radius 10 with trial 30 gives partner
								// radius 20 and a turn of 0.005 rad; angle_full keeps summing
								// across revolutions.
								angle_full += len_angle_part;
								tmp_x = Math.Cos( angle_full ) * len_part;
								tmp_y = Math.Sin( angle_full ) * len_part;
								len_full += Math.Sqrt( ( tmp_x - previous_x ) * ( tmp_x - previous_x ) + ( tmp_y - previous_y ) * ( tmp_y - previous_y ) );
								previous_x = tmp_x;
								previous_y = tmp_y;
							}
							angle_tmp_part = apoint.angle;
						}
					}
				}
				// Closing chord from the last traced point back to the start of the final
				// revolution.
				len_full += Math.Sqrt( ( center_x - previous_x ) * ( center_x - previous_x ) + ( center_y - previous_y ) * ( center_y - previous_y ) );

				// Raising the distance enlarges every partner radius and so shrinks the turn per
				// step, which is why too much turn or too short an outline moves e_adjust up.
				if( ( len_full < len_peri ) || ( angle_full > Math.PI * 2 ) ) {
					// A repeat in the same direction grows the step by 1.2 and a reversal shrinks
					// it; from the starting 4, a first raise gives 4/3 (e_adjust ≈ 11.33), a
					// second raise 1.6 (≈ 12.93).
					if( direction == 1 ) {
						adjust *= 1.2;
					} else {
						adjust = adjust / 3;
					}
					e_adjust += adjust;
					direction = 1;
				} else {
					// Lowering mirrors raising, but a reversal divides the step by 5 instead of 3;
					// lowering first gives 4/3/5 ≈ 0.27.
					if( direction == -1 ) {
						adjust *= 1.2;
					} else {
						adjust = adjust / 5;
					}

					e_adjust -= adjust;
					direction = -1;
				}
			}

			// The value kept is the 100th round's trial; the step computed in that round is not
			// applied. Above 2*a*n it falls back to the closed-form value.
			if( e_calculated > a * 2 * n ) {
				e_calculated = a * ( 1 + Math.Sqrt( 1 + ( n * n - 1 ) * ( 1 - e * e ) ) );
			}

			// PadRight(20).Substring(0, 20) forces each number to exactly 20 characters, padding
			// short ones and cutting long ones.
			rtbCalcBestCenter.AppendText( $"\nArray metode\nCalculated value: {e_calculated.ToString().PadRight(20).Substring( 0, 20 ) }\nCalculated angle: {angle_full.ToString().PadRight(20).Substring( 0, 20 ) }\nDiff 2PI        : {( Math.PI * 2 - angle_full ).ToString().PadRight(20).Substring( 0, 20 ) }\n" );
			// With a user offset set, only the partner's turn at that offset is reported, and the
			// offset becomes the return value.
			if( centerOffset != 0 ) {
				angle_full = 0;
				e_calculated = centerOffset;
				for( it2 = 0; it2 < noRevolutions; it2++ ) {
					idx = 0;
					foreach( polarPoint apoint in arrNonCircularShape ) {
						if( ++idx > 2 ) {
							len_part = e_calculated - apoint.radius;
							angle_part = Math.Abs( angle_tmp_part - apoint.angle );
							// Each revolution's share is divided by noRevolutions and summed
							// noRevolutions times, so angle_full equals one pass over the list.
							len_angle_part = angle_part * ( apoint.radius / len_part ) / noRevolutions;
							angle_full += len_angle_part;
						}
						angle_tmp_part = apoint.angle;
					}
				}
				rtbCalcBestCenter.AppendText( $"\nYour selected center offset gets:\nCalculated value: {e_calculated.ToString().PadRight(20).Substring( 0, 20 ) }\nCalculated angle: {angle_full.ToString().PadRight(20).Substring( 0, 20 ) }\nDiff 2PI        : {( Math.PI * 2 - angle_full ).ToString().PadRight(20).Substring( 0, 20 ) }\n" );
			}
			return e_calculated;
		}

		/// <summary>
		/// Sweeps the distance from the start value minus a up to plus a in 0.01 steps and keeps
		/// the one whose one-pass partner turn is closest to 2π divided by the revolution count;
		/// a=10 means about 2000 trials. The start value is built from a, e and the revolution
		/// count, while n is only printed. Clears the output box first, so earlier text is lost.
		/// </summary>
		private double calculateBestCenterDistanceNearCalculated( ref ArrayList arrNonCircularShape, double a, double e, double n )
		{
			rtbCalcBestCenter.Text = "";
            double noRevolutions = Convert.ToDouble( tbNoRevolutions.Text );
			double centerOffset = Convert.ToDouble( tbCenterOffset.Text );
			double e_calculated = a * ( 1 + Math.Sqrt( 1 + ( noRevolutions * noRevolutions - 1 ) * ( 1 - e * e ) ) );
            rtbCalcBestCenter.AppendText( $"E calculated: {e_calculated} n: {n} a: {a} e: {e}" );
			double len_part, angle_full, angle_part;
			double angle_tmp_part = 0;
			int idx;
			double len_angle_part = 0;
			double calc_best_diff = double.MaxValue;
			double calc_best_angle = double.MaxValue;
			double new_center_x = e_calculated;
			
			for( double adjust_e = e_calculated - a; adjust_e < e_calculated + a; adjust_e += 0.01 ) {
				angle_full = 0;
				// angle_full is reset inside each revolution and every pass is identical, so the
				// result is one pass over the list whatever the count.
				for( int it1 = 0; it1 < noRevolutions; it1++ ) {
					idx = 0;
					angle_tmp_part = 0;
					angle_full = 0;
					foreach( polarPoint apoint in arrNonCircularShape ) {
						if( ++idx > 2 ) {
							// When adjust_e equals a point's radius this divides by zero;
							// angle_full turns infinite or NaN, fails the comparison below, and
							// that trial cannot win.
							len_part = adjust_e - apoint.radius;

							angle_part = Math.Abs( angle_tmp_part - apoint.angle );
							// Diff angle times left over radius (ratio with position)
							len_angle_part = angle_part * ( apoint.radius / len_part );
							angle_full += len_angle_part;
						}
						angle_tmp_part = apoint.angle;
					}
				}
				// Strict less-than keeps the smallest distance on ties; if no trial is finite, the
				// start value is returned and the reported angle and diff stay double.MaxValue.
				if( Math.Abs( Math.PI * 2 / noRevolutions - angle_full ) < calc_best_diff ) {
					calc_best_diff = Math.Abs( Math.PI * 2 / noRevolutions - angle_full );
					calc_best_angle = angle_full;
					new_center_x = adjust_e;
				}
			}
			rtbCalcBestCenter.AppendText( $"\nArray near metode\nCalculated value: {new_center_x.ToString().PadRight(20).Substring( 0, 20 ) }\nCalculated angle: {calc_best_angle.ToString().PadRight(20).Substring( 0, 20 ) }\nDiff 2PI        : {calc_best_diff.ToString().PadRight(20).Substring( 0, 20 ) }\n" );
			return new_center_x;
		}
		
		/// <summary>
		/// Ellipse version: samples the ellipse by angle from its center in steps of π/working_dpi,
		/// starts e_adjust at 0, and compares the turn summed over all revolutions with a single
		/// 2π. The result falls back to the closed-form value when above 2*a*n or below (a-f2)*n,
		/// and is replaced by the user offset when one is set.
		/// </summary>
		private double calculateBestCenterDistance() {
			Ellipse ellipse = new Ellipse( Convert.ToDouble( tbEllipse_a.Text ),
				Convert.ToDouble( tbEllipse_b.Text ),
				Convert.ToDouble( tbEllipse_n.Text ) );
			int noRevolutions = Convert.ToInt32( tbNoRevolutions.Text );
			double centerOffset = Convert.ToDouble( tbCenterOffset.Text );
			double e_calculated = ellipse.a * ( 1 + Math.Sqrt( 1 + ( ellipse.n * ellipse.n - 1 ) * ( 1 - ellipse.e * ellipse.e ) ) );
			// previous_angle is shared by every getMatingValuesAtAngle call across rounds and
			// revolutions; the very first call sees a step of 0.
			double previous_angle = 0;
			double increment = Math.PI / working_dpi;
			double angle_full = 0;
			double angle_part = 0;
			double len_part = 0;
			double e_adjust = 0;
			int direction = 0;
			double adjust = 4;
				
			for( int it1 = 0; it1 < 100; it1++ ) {
				angle_full = 0;
				e_calculated = ellipse.a * ( 1 + Math.Sqrt( 1 + ( ellipse.n * ellipse.n - 1 ) * ( 1 - ellipse.e * ellipse.e ) ) ) + e_adjust;
				if( e_calculated > 0 ) {
					for( int it2 = 0; it2 < noRevolutions; it2++ ) {
						len_part = 0;
						// Each revolution restarts tmp_angle at 0; the step from the last sample
						// just below 2π wraps inside getMatingValuesAtAngle to one small positive
						// step.
						for( double tmp_angle = 0; tmp_angle < Math.PI * 2; tmp_angle += increment ) {
							this.getMatingValuesAtAngle( tmp_angle, e_calculated, ref len_part, ref ellipse, ref angle_part, ref previous_angle );
							angle_full += angle_part;
						}
					}
				}
				// Here a repeat doubles the step, while a reversal divides it by 3 going up or by
				// 4 going down; a first raise from 4 gives e_adjust ≈ 1.33.
				if( angle_full > Math.PI * 2 ) {
					if( direction == 1 ) {
						adjust *= 2;
					} else {
						adjust = adjust / 3;
					}
					e_adjust += adjust;
					direction = 1;
				} else {
					if( direction == -1 ) {
						adjust *= 2;
					} else {
						adjust = adjust / 4;
					}

					e_adjust -= adjust;
					direction = -1;
				}
			}

			if( e_calculated > ellipse.a * 2 * ellipse.n ) {
				e_calculated = ellipse.a * ( 1 + Math.Sqrt( 1 + ( ellipse.n * ellipse.n - 1 ) * ( 1 - ellipse.e * ellipse.e ) ) );
			}
			// Both bounds reset to the unadjusted closed-form value, not to the bound itself.
			if( e_calculated < ( ellipse.a - ellipse.f2 ) * ellipse.n ) {
				e_calculated = ellipse.a * ( 1 + Math.Sqrt( 1 + ( ellipse.n * ellipse.n - 1 ) * ( 1 - ellipse.e * ellipse.e ) ) );
			}
			rtbCalcBestCenter.AppendText( $"\nOld methode:\nCalculated value: {e_calculated.ToString().PadRight(20).Substring( 0, 20 ) }\nCalculated angle: {angle_full.ToString().PadRight(20).Substring( 0, 20 ) }\nDiff 2PI        : {( Math.PI * 2 - angle_full ).ToString().PadRight(20).Substring( 0, 20 ) }\n" );
			if( centerOffset != 0 ) {
				e_calculated = centerOffset;
				angle_full = 0;
				for( int it2 = 0; it2 < noRevolutions; it2++ ) {
					len_part = 0;
					for( double tmp_angle = 0; tmp_angle < Math.PI * 2; tmp_angle += increment ) {
						this.getMatingValuesAtAngle( tmp_angle, e_calculated, ref len_part, ref ellipse, ref angle_part, ref previous_angle );
						angle_full += angle_part;
					}
				}
				rtbCalcBestCenter.AppendText( $"\nYour selected center offset gets:\nCalculated value: {e_calculated.ToString().PadRight(20).Substring( 0, 20 ) }\nCalculated angle: {angle_full.ToString().PadRight(20).Substring( 0, 20 ) }\nDiff 2PI        : {( Math.PI * 2 - angle_full ).ToString().PadRight(20).Substring( 0, 20 ) }\n" );
			}
			return e_calculated;
		}
		/// <summary>
		/// Computes one sample's partner values: the ellipse radius at angle, the step since
		/// previous_angle (a negative step gets 2π added), the partner radius e_calculated minus
		/// radius, and a turn of step*radius/partner radius, so both curves cover the same arc.
		/// E.g. step 0.01, radius 10 and distance 30 give partner radius 20 and turn 0.005.
		/// </summary>
		private void getMatingValuesAtAngle( double angle, double e_calculated, ref double len_part, ref Ellipse ellipse, ref double angle_part, ref double previous_angle ) {
			double radius = ellipse.radiusAtAngleCenter( angle );
			double angle_step = angle - previous_angle;
			if( angle_step < 0 ) {
				angle_step += Math.PI * 2;
			}
			len_part = e_calculated - radius;
			// Rolling without slip: same arc on both gears
			angle_part = angle_step * radius / len_part;
			previous_angle = angle;
		}
		/// <summary>
		/// Horizontal axis in page units, with a tick every 5 units alternating long labeled ticks
		/// and short ones.
		/// </summary>
		private void drawXaxis( ref Graphics gr, PointF offset, float length )
		{
			using( Pen pen = new Pen( Color.Black, 0.25f ) ) {
				PointF p1 = offset, p2 = new PointF( offset.X + length, offset.Y );
				gr.DrawLine( pen, p1, p2 );
				int step = 0;
				for( float i = offset.X; i < offset.X + length; i += 5 ) {
					p2.X = p1.X = i;
					// step is tested before it increments, so even ticks are 2 units long with
					// label (step/2)*10 in integer math: ticks at 0, 10 and 20 units read 0, 10
					// and 20. Odd ticks are 1 unit long.
					if( step++ % 2 == 0 ) {
						p2.Y += 2;
						// The label sits 2 units left of the tick, and X is restored so the tick
						// line stays vertical.
						p2.X -= 2;
						gr.DrawString( ( step / 2 * 10 ).ToString().PadRight( 8 ).Substring( 0, 8 ), new Font( "Tahoma", 8 ), Brushes.Black, p2 );
						p2.X += 2;
					} else {
						p2.Y += 1;
					}
					gr.DrawLine( pen, p1, p2 );
					// Brings the end point back onto the axis for the next tick.
					p2 = p1;
				}
			}
		}		
		private void drawCircleMark( ref Graphics gr, PointF offset, float radius ) {
			RectangleF rect = new RectangleF( offset.X - radius, offset.Y - radius, radius * 2, radius * 2 );
			using( Pen pen = new Pen( Color.Red, 0.25f ) ) {
				gr.DrawArc( pen, rect, 0, 360 );
			}
		}
		
		/// <summary>
		/// Runs the ellipse search only for its text output, dropping the return value. Then it
		/// draws three panels, each with the ellipse, a tangent line, an axis with the rolled
		/// distance marked, and a rotated copy. A row of rotated ellipses on a base line follows;
		/// the bitmap is then shown and a radius table written.
		/// </summary>
		void buCalcbestCenterDistance_Click( object sender, EventArgs e )
		{
			calculateBestCenterDistance();
			double slope = 0, x = 0, c = 0, radius_len = 0;
			double angle_1, peri_intersect_x, angle_2, angle_help, angle_tmp_part;
			double tangent_angle = 0, offset_x = 0;
			float start_y = 246;
			PointF help_point1, help_point2, the_point;
			Ellipse ellipse = new Ellipse( Convert.ToDouble( tbEllipse_a.Text ),
				Convert.ToDouble( tbEllipse_b.Text ),
				Convert.ToDouble( tbEllipse_n.Text ) );

			Bitmap bitmap = new Bitmap( this.Width * 2, this.Height, PixelFormat.Format24bppRgb );
			Graphics gr = Graphics.FromImage( bitmap );
			// With millimeter units, all coordinates, axis lengths and text rows below are in
			// millimeters.
			gr.PageUnit = GraphicsUnit.Millimeter;
			gr.Clear( Color.White );
			Pen pen4 = new Pen( Color.Black, 0.25f );

			try {
				PointF offset = new PointF( 60, 205 );
				// Reference length at π/2 (Asin(1)); each panel's "len peri" is this minus the
				// length at the panel's own angle.
				double len_max = ellipse.lengthAtAngleCenter( Math.Asin( 1 ) );

				ellipse.drawEllipse_n( gr, offset, 0 );
				ellipse.drawTangentLine_n( ref gr, pen4, offset, Math.PI * 3 / 7, 40, 0 );
				// The axis runs along the bottom of the unrotated ellipse, b below its center.
				drawXaxis( ref gr, new PointF( offset.X, offset.Y + (float)ellipse.b ), 51 );
				gr.DrawString( $"Tangent angle: { ( ellipse.tangentAngleAtRadiusAtAngleCenter(Math.PI * 3 / 7, out slope, out x, out radius_len, out c, out peri_intersect_x, out offset_x ) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"slope        : { ( slope ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"x            : { ( x ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"c            : { ( c ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"len peri     : { ( len_max - ellipse.lengthAtAngleCenter( Math.PI * 3 / 7 ) ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				// Marks the rolled distance on the axis.
				drawCircleMark( ref gr, new PointF( offset.X + (float)( len_max - ellipse.lengthAtAngleCenter( Math.PI * 3 / 7 ) ), offset.Y + (float)ellipse.b ), 1 );

				// (angle_1, angle_2) and (peri_intersect_x, angle_help) are two vectors, and the
				// Acos of their normalized dot product is the angle between them, from 0 to π;
				// with angle_2 = 0 it is measured against the horizontal. A zero-length vector
				// gives NaN.
				angle_1 = len_max - offset_x - x;
				angle_2 = 0;
				
				peri_intersect_x = c - offset_x;
				angle_help = len_max - ellipse.lengthAtAngleCenter( Math.PI * 3 / 7 ) - c;
				// Angle of triangle between x and y and direct line between edges of 2 curves
				angle_tmp_part = Math.Acos( ( angle_1 * peri_intersect_x + angle_2 * angle_help ) / ( Math.Sqrt( angle_1 * angle_1 + angle_2 * angle_2 ) * Math.Sqrt( peri_intersect_x * peri_intersect_x + angle_help * angle_help ) ) ) % (Math.PI/2);
				// This call at π/3 overwrites the out values, so this panel's rotated copy is
				// placed from the π/3 results and turned by the negated tangent angle.
				tangent_angle = -ellipse.tangentAngleAtRadiusAtAngleCenter( Math.PI / 3, out slope, out x, out radius_len, out c, out peri_intersect_x, out offset_x );
				gr.DrawString( $"theta        : { ( tangent_angle / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				
				help_point1 = new PointF( (float)offset_x, (float)peri_intersect_x );
				// Rotates about the origin; the rotated Y against b picks the vertical placement,
				// and an X beyond len_max puts an unrotated copy at len_max.
				help_point2 = rotatePoint( help_point1, new PointF( 0, 0 ), tangent_angle );
				if( help_point2.Y > ellipse.b ) {
					the_point = new PointF( offset.X + (float)( len_max - help_point2.X ), offset.Y - (float)( help_point2.Y - ellipse.b ) );
				} else {
					if( len_max - help_point2.X  < 0 ) {
						the_point = new PointF( offset.X + (float)len_max, offset.Y );
						tangent_angle = 0;
					} else {
						the_point = new PointF( offset.X + (float)( len_max - help_point2.X ), offset.Y - (float)( ellipse.b - help_point2.Y ) );
					}
				}
				ellipse.drawEllipse_n( gr, the_point, tangent_angle );


				start_y = 246;
				offset = new PointF( 170, 205 );
				ellipse.drawEllipse_n( gr, offset, 0 );
				ellipse.drawTangentLine_n( ref gr, pen4, offset, Math.PI / 6, 50, 0 );
				drawXaxis( ref gr, new PointF( offset.X, offset.Y + (float)ellipse.b ), 61 );
				gr.DrawString( $"Tangent angle: { ( ellipse.tangentAngleAtRadiusAtAngleCenter(Math.PI / 6, out slope, out x, out radius_len, out c, out peri_intersect_x, out offset_x ) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"slope        : { ( slope ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"x            : { ( x ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"c            : { ( c ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"len peri     : { ( len_max - ellipse.lengthAtAngleCenter( Math.PI / 6 ) ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				drawCircleMark( ref gr, new PointF( offset.X + (float)( len_max - ellipse.lengthAtAngleCenter( Math.PI / 6 ) ), offset.Y + (float)ellipse.b ), 1 );

				angle_1 = len_max - offset_x - x;
				angle_2 = 0;
				
				peri_intersect_x = c - offset_x;
				angle_help = len_max - ellipse.lengthAtAngleCenter( Math.PI / 6 ) - c;

				// In this panel and the next, the copy is turned by the Acos angle itself.
				angle_tmp_part = Math.Acos( ( angle_1 * peri_intersect_x + angle_2 * angle_help ) / ( Math.Sqrt( angle_1 * angle_1 + angle_2 * angle_2 ) * Math.Sqrt( peri_intersect_x * peri_intersect_x + angle_help * angle_help ) ) );
				gr.DrawString( $"theta        : { ( angle_tmp_part / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				
				help_point1 = new PointF( (float)offset_x, (float)peri_intersect_x );
				help_point2 = rotatePoint( help_point1, new PointF( 0, 0 ), angle_tmp_part );
				the_point = new PointF( offset.X + (float)( len_max - help_point2.X ), offset.Y - (float)( help_point2.Y - ellipse.b ) );
				ellipse.drawEllipse_n( gr, the_point, angle_tmp_part );


				start_y = 246;
				offset = new PointF( 280, 205 );
				ellipse.drawEllipse_n( gr, offset, 0 );
				// The tangent point is given in degrees, measured as π/2 minus 85°.
				double tangent_deg = 85.0;
				ellipse.drawTangentLine_n( ref gr, pen4, offset, Math.PI / 2 - Math.PI * tangent_deg / 180, 60, 0 );
				drawXaxis( ref gr, new PointF( offset.X, offset.Y + (float)ellipse.b ), 71 );
				gr.DrawString( $"Tangent angle: { ( ellipse.tangentAngleAtRadiusAtAngleCenter(Math.PI / 2 - Math.PI * tangent_deg / 180, out slope, out x, out radius_len, out c, out peri_intersect_x, out offset_x ) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"slope        : { ( slope ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"x            : { ( x ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"c            : { ( c ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				gr.DrawString( $"len peri     : { ( len_max - ellipse.lengthAtAngleCenter( Math.PI / 2 - Math.PI * tangent_deg / 180 ) ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				start_y += 4;
				drawCircleMark( ref gr, new PointF( offset.X + (float)( len_max - ellipse.lengthAtAngleCenter( Math.PI / 2 - Math.PI * tangent_deg / 180 ) ), offset.Y + (float)ellipse.b ), 1 );

				angle_1 = len_max - offset_x - x;
				angle_2 = 0;
				
				peri_intersect_x = c - offset_x;
				angle_help = len_max - ellipse.lengthAtAngleCenter( Math.PI / 2 - Math.PI * tangent_deg / 180 ) - c;

				angle_tmp_part = Math.Acos( ( angle_1 * peri_intersect_x + angle_2 * angle_help ) / ( Math.Sqrt( angle_1 * angle_1 + angle_2 * angle_2 ) * Math.Sqrt( peri_intersect_x * peri_intersect_x + angle_help * angle_help ) ) );
				gr.DrawString( $"theta        : { ( angle_tmp_part / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( offset.X, start_y ) );
				
				help_point1 = new PointF( (float)offset_x, (float)peri_intersect_x );
				help_point2 = rotatePoint( help_point1, new PointF( 0, 0 ), angle_tmp_part );
				the_point = new PointF( offset.X + (float)( len_max - help_point2.X ), offset.Y - (float)( help_point2.Y - ellipse.b ) );
				ellipse.drawEllipse_n( gr, the_point, angle_tmp_part );

				start_y += 4;
				// Rolling strip: base line at y=120 from x=50 to 520, with ellipses placed left to
				// right.
				PointF from = new PointF( 0, 100 );
				PointF to_1 = new PointF( 50, 120 );
				PointF to_2 = new PointF( 520, 120 );
				gr.DrawLine( pen4, to_1, to_2 );
				double angle_peri = 0, radi;
				// Steps of π/6 while below π*(π+0.5) ≈ 11.44 rad give 22 positions, 0 through
				// 21π/6.
				for( double angle_rotate = 0; angle_rotate < Math.PI * ( Math.PI + 0.5 ); angle_rotate += Math.PI  / 6 ) {
					radi = ellipse.radiusAtAngleCenter( angle_rotate, ref angle_peri );
					// Sets highest_y and angle_at_highest_y for the ellipse turned by
					// angle_rotate+π/2; both are read below.
					ellipse.findHigestAtRotation( angle_rotate + Math.PI /2 );
					// Each ellipse moves right by twice b plus 5 mm.
					from.X += (float)ellipse.b * 2 + 5;
					// Puts the center highest_y above the base line, since y grows downward.
					from.Y = 120 - (float)ellipse.highest_y;
					ellipse.drawEllipse_n( gr, from, angle_rotate + Math.PI /2 );
					drawCenterX( gr, from, 4 );
					gr.DrawLine( pen4, from, new PointF(from.X, 120 ));
					// Each ellipse's text starts at the base line and runs down in 4 mm rows.
					start_y = 120;
					gr.DrawString( $"Angle higest : { ( ellipse.angle_at_highest_y / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Angle rotate : { ( angle_rotate / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Cir Angle rot: { ( ( 2 * Math.PI - angle_peri ) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"radi: { ( radi ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Len peri ang : { ( ellipse.lengthAtAngleCenter( angle_rotate + Math.PI /2) ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Len peri angy: { ( ellipse.lengthAtAngleCenter( ellipse.angle_at_highest_y + 2 * Math.PI ) ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Len std circl: { ( ellipse.a * angle_rotate ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Tangent angle: { ( ellipse.tangentAngleAtRadiusAtAngleCenter(angle_rotate + 1.5 * Math.PI, out slope, out x, out radius_len, out c, out peri_intersect_x, out offset_x ) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"slope        : { ( slope ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"x            : { ( x ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"c            : { ( c ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );
					start_y += 4;
					gr.DrawString( $"Tangent ang  : { ( ellipse.angleTangentAtAngle(angle_rotate + Math.PI /2) / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) }", new Font( "Tahoma", 8 ), Brushes.Black, new PointF( from.X, start_y ) );

					// Radius line drawn straight down from the center by the radius at the rotated
					// angle.
					double new_y = ellipse.radiusAtAngleCenter( angle_rotate + Math.PI /2);
					to_2.X = from.X; to_2.Y = (float)(from.Y + new_y );
					gr.DrawLine( pen4, from, to_2 );
				}
				// The relative file name writes into the process's current directory; the bitmap
				// is then painted into the form's buffer at (20, 0) and rendered.
				bitmap.Save( "roll_angles.jpg" );
				Graphics bg = this._graphics_buffer.Graphics;
				bg.DrawImage( bitmap, new Point( 20, 0 ) );
				this._graphics_buffer.Render();
				// Each row sets both radiusAtAngleCenter overloads beside
				// sqrt((a·cosθ)²+(b·sinθ)²), the distance from the center to the ellipse point at
				// parameter θ.
				for( double angle_rotate = 0; angle_rotate < Math.PI * 2; angle_rotate += 0.006283185307179587120) {
					rtbCalcBestCenter.AppendText( "ang: " + ( angle_rotate / Math.PI * 180 ).ToString().PadRight(8).Substring(0, 8) + " old: " + ellipse.radiusAtAngleCenter( angle_rotate ).ToString().PadRight(8).Substring(0, 8) + " new: " + ellipse.radiusAtAngleCenter( angle_rotate, ref angle_peri ).ToString().PadRight(8).Substring(0, 8) + " her: " + Math.Sqrt( Math.Cos( angle_rotate ) * ellipse.a * ( Math.Cos( angle_rotate ) * ellipse.a ) + Math.Sin( angle_rotate ) * ellipse.b * ( Math.Sin( angle_rotate ) * ellipse.b ) ).ToString().PadRight(8).Substring(0, 8) + "\n" );
				}
			} finally {
				// Runs even when drawing throws.
				if( pen4 != null )
					pen4.Dispose();
			}
		}
	}
}
