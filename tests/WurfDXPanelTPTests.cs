/*
 * Tests the sum of the cup for any die type: leaving out the smallest die, and clamping both the
 * count and the type.
 */
using System.Drawing;
using Xunit;

namespace TorvaRix.Tests
{
    public class WurfDXPanelTPTests
    {
        private static WurfDXPanelTP Panel(int anzahl, int typ, bool minusKleinster, params int[] wurf)
        {
            WurfDXPanelTP panel = new WurfDXPanelTP();
            panel.Size = new Size(200, 120);
            panel.Becher.WuerfelAnzahl = anzahl;
            panel.Becher.Typ = typ;
            panel.Becher.MinusKleinster = minusKleinster;
            Hilfe.Skript(panel.Becher, wurf);
            panel.wuerfeln();
            return panel;
        }

        [Fact]
        public void SummeOhneDenKleinsten()
        {
            // 2+6+3+5 is 16; leaving out the smallest die, the 2, gives 14.
            Assert.Equal(14, Panel(4, 6, true, 2, 6, 3, 5).Becher.Summe);
            Assert.Equal(16, Panel(4, 6, false, 2, 6, 3, 5).Becher.Summe);
        }

        [Fact]
        public void AnzahlUndTypWerdenBegrenzt()
        {
            // With a count of -2 no value is drawn, since the empty script would fail on any draw,
            // and the sum is 0.
            Assert.Equal(0, Panel(-2, 6, false).Becher.Summe);
            // A Typ of 1 becomes 2, so a die may show 2.
            Assert.Equal(3, Panel(2, 1, false, 2, 1).Becher.Summe);
        }
    }
}
