/*
 * Checks the circle radii and module that gearParams.calc derives from the form defaults:
 * diametral pitch 10, 30 teeth, tool width 0.5 and pressure angle 20.
 */
using System;
using DrawInvolute;
using Xunit;

namespace DrawInvolute.Tests
{
    public class GearParamsTests
    {
        [Fact]
        public void CalcGivesTheCirclesOfThirtyTeethDiametralPitchTen()
        {
            gearParams gp = new gearParams();
            gp.setInitValues(10, 30, 0, 0.5f, 20, 0, false);
            gp.calc();
            Assert.Equal(38.1, gp.pitch_radius, 3);
            Assert.Equal((30 - 1.6) / 10 * 25.4 / 2, gp.root_radius, 3);
            // π/9 is the 20 degree pressure angle.
            Assert.Equal(38.1 * Math.Cos(Math.PI / 9), gp.base_radius, 3);
            Assert.Equal((30 + 1.6) / 10 * 25.4 / 2, gp.outside_radius, 3);
            Assert.Equal(2.54, gp.module, 6);
        }
    }
}
