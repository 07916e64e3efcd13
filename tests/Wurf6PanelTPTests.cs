/*
 * Tests the six-sided panel, whose cup leaves sixes open until a click rerolls them and adds the
 * new die. Panel rolls two scripted dice. Rahmen paints the panel and finds the middle of its
 * orange-red pixels, which the tests then click through tip. The tests follow Unfertig and the
 * ToString text through one and two rerolls, a click beside the frames, an empty cup, a
 * one-pixel-high panel and a negative count.
 */
using System.Drawing;
using Xunit;

namespace TorvaRix.Tests
{
    public class Wurf6PanelTPTests
    {
        private static Wurf6PanelTP Panel(int grenze, params int[] wurf)
        {
            Wurf6PanelTP panel = new Wurf6PanelTP();
            panel.Size = new Size(200, 120);
            // There are always two dice, so any scripted values after the first two are the
            // rerolls that tip draws, in order.
            panel.Becher.WuerfelAnzahl = 2;
            panel.Becher.Grenze = grenze;
            Hilfe.Skript(panel.Becher, wurf);
            panel.wuerfeln();
            return panel;
        }

        /// <summary>
        /// Middle of the orange-red six and its frame, as painted.
        /// </summary>
        private static Point Rahmen(Wurf6PanelTP panel)
        {
            Bitmap bmp = Hilfe.Bild(panel);
            // The box starts inverted, so the first orange-red pixel sets both of its ends.
            int x1 = bmp.Width, y1 = bmp.Height, x2 = -1, y2 = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (Hilfe.Orangerot(bmp.GetPixel(x, y)))
                    {
                        x1 = System.Math.Min(x1, x); x2 = System.Math.Max(x2, x);
                        y1 = System.Math.Min(y1, y); y2 = System.Math.Max(y2, y);
                    }
            Assert.True(x2 >= 0, "keine offene Sechs gemalt");
            // Each test has exactly one open six when Rahmen runs, so the box is that one frame
            // and its middle lies on it.
            return new Point((x1 + x2) / 2, (y1 + y2) / 2);
        }

        [Fact]
        public void KlickAufSechsWuerfeltNachUndAddiert()
        {
            // Dice 6 and 2 at Grenze 8: neither reaches 8 yet, and the 3 is held back for the
            // reroll.
            Wurf6PanelTP panel = Panel(8, 6, 2, 3);
            Assert.True(panel.Becher.Unfertig);
            Assert.Equal("Misserfolg", panel.Becher.ToString());
            Point p = Rahmen(panel);

            // A click beside every frame changes nothing.
            panel.tip(1, 1);
            Assert.True(panel.Becher.Unfertig);
            Assert.Equal("Misserfolg", panel.Becher.ToString());

            // 6 + 3 = 9 succeeds at Grenze 8.
            panel.tip(p.X, p.Y);
            Assert.False(panel.Becher.Unfertig);
            Assert.Equal("1 Erfolg", panel.Becher.ToString());
            Bitmap bmp = Hilfe.Bild(panel);
            // Once the reroll is added, the six is no longer open, so no orange-red remains and
            // the 9 shows green.
            Assert.Equal(0, Hilfe.Zaehle(bmp, Hilfe.Orangerot));
            Assert.True(Hilfe.Zaehle(bmp, Hilfe.Gruen) > 0);

            panel.Becher.Grenze = 2;
            // At Grenze 2 both the 9 and the 2 succeed, so the added total stays in place when
            // Grenze changes.
            Assert.Equal("2 Erfolge", panel.Becher.ToString());
        }

        [Fact]
        public void FlachesPanelUndLeererBecher()
        {
            Wurf6PanelTP panel = new Wurf6PanelTP();
            panel.Size = new Size(200, 1);
            // A click before the first roll hits nothing.
            panel.tip(1, 0);
            Assert.Equal("", panel.Becher.ToString());

            // A row lower than two pixels still paints.
            panel.Becher.WuerfelAnzahl = 2;
            Hilfe.Skript(panel.Becher, 2, 3);
            panel.wuerfeln();
            Hilfe.Bild(panel);

            // A negative count rolls no die, like the other cups.
            panel.Size = new Size(200, 120);
            panel.Becher.WuerfelAnzahl = -1;
            panel.wuerfeln();
            // With no dice there is no success, so the text reads Misserfolg rather than the empty
            // text of an unrolled cup.
            Assert.Equal("Misserfolg", panel.Becher.ToString());
            Hilfe.Bild(panel);
        }

        [Fact]
        public void NochEineSechsBleibtOffen()
        {
            // At Grenze 13 the first reroll is 6 again, giving 12 and a new open six. The second
            // reroll adds 2, giving 14.
            Wurf6PanelTP panel = Panel(13, 6, 2, 6, 2);
            Point p = Rahmen(panel);
            panel.tip(p.X, p.Y);
            Assert.True(panel.Becher.Unfertig);
            Assert.Equal("Misserfolg", panel.Becher.ToString());

            p = Rahmen(panel);
            panel.tip(p.X, p.Y);
            Assert.False(panel.Becher.Unfertig);
            Assert.Equal("1 Erfolg", panel.Becher.ToString());
        }
    }
}
