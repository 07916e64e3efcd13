/*
 * Tests two helpers of the cups: the grid that calcRowCol picks for a given size and die count,
 * and the sum that xDy draws from scripted dice.
 */
using Xunit;

namespace TorvaRix.Tests
{
    public class WBecherTests
    {
        [Fact]
        public void CalcRowColWaehltEinFastQuadratischesRaster()
        {
            // The expected values fit 3 rows of 4 columns over 300, since 300 / 3 = 100. For 3
            // dice, 2 rows of 2 give 150.
            painthelp ph = WBecher.calcRowCol(300, 10);
            Assert.Equal(4, ph.spalten);
            Assert.Equal(100f, ph.lineheight);
            Assert.Equal(66, ph.fontheight);

            ph = WBecher.calcRowCol(300, 3);
            Assert.Equal(2, ph.spalten);
            Assert.Equal(150f, ph.lineheight);
        }

        [Fact]
        public void XDyWirftJedenWuerfelVonEinsBisD()
        {
            DXBecher becher = new DXBecher();
            // Next(6) gives 0..5: a 0 is a one, a 5 a six.
            GeskripteterZufall z = Hilfe.Skript(becher, 0, 5, 2);
            // The dice 1, 6 and 3 sum to 10, and Rest 0 shows that exactly three values were
            // drawn.
            Assert.Equal(10, becher.xDy(3, 6));
            Assert.Equal(0, z.Rest);
        }
    }
}
