/*
 * Checks two geometry helpers against hand-worked values: the arc length along a superellipse up
 * to an angle from its center, and the polar angle of a point about an offset center.
 */
using System;
using System.Drawing;
using DrawInvolute;
using Xunit;

namespace DrawInvolute.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void ArcLengthFromTheCenterFollowsTheSuperEllipseAllRound()
        {
            // n = 1 is the rhombus through (30, 0) and (0, 40): each quarter is 50 long
            Ellipse ellipse = new Ellipse(30, 40, 1);
            Assert.Equal(50, ellipse.lengthAtAngleCenter(Math.PI / 2), 1);
            // Four quarters of 50 give the full perimeter of 200.
            Assert.Equal(200, ellipse.lengthAtAngleCenter(2 * Math.PI), 1);
        }

        [Fact]
        public void PointToPolarGivesTheFullCircleAngle()
        {
            gearTools tools = new gearTools();
            PointF offset = new PointF(10, 10);
            // Angles come out between 0 and 2π, so the point with y 10 less than the center gives
            // 1.5π rather than −π/2.
            Assert.Equal(Math.PI, tools.point2polar(offset, new PointF(0, 10), 300).angle, 6);
            Assert.Equal(1.5 * Math.PI, tools.point2polar(offset, new PointF(10, 0), 300).angle, 6);
            Assert.Equal(0.25 * Math.PI, tools.point2polar(offset, new PointF(20, 20), 300).angle, 6);
        }
    }
}
