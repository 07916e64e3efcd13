/*
 * Tests the ten-sided panel by loading its cup with scripted dice through Hilfe.Skript and rolling
 * once. Some tests check how Grenze, EinsPatzt and ZehnDoppelt change the ToString text. Changing
 * an option after the roll re-evaluates the same dice without drawing again. Other tests count
 * green, red and dark pixels in the painted panel and compare whole images before a roll, after an
 * empty roll and after invalidate.
 */
using System.Drawing;
using Xunit;

namespace TorvaRix.Tests
{
    public class Wurf10PanelTPTests
    {
        private static Wurf10PanelTP Panel(int grenze, bool einsPatzt, bool zehnDoppelt, params int[] wurf)
        {
            Wurf10PanelTP panel = new Wurf10PanelTP();
            panel.Size = new Size(200, 120);
            // The die count equals the number of scripted values, so each roll uses up its script
            // exactly. Skript must run before wuerfeln, because it replaces the cup's m_rnd.
            panel.Becher.WuerfelAnzahl = wurf.Length;
            panel.Becher.Grenze = grenze;
            panel.Becher.EinsPatzt = einsPatzt;
            panel.Becher.ZehnDoppelt = zehnDoppelt;
            Hilfe.Skript(panel.Becher, wurf);
            panel.wuerfeln();
            return panel;
        }

        [Fact]
        public void EinsenHebenErfolgeAufUndOptionenWertenNeuAus()
        {
            // Dice 10, 1, 8, 4, 1 at Grenze 6: the 10 and the 8 succeed, and the ten counts twice
            // for 3. The two ones then take 2 away, leaving 1.
            Wurf10PanelTP panel = Panel(6, true, true, 10, 1, 8, 4, 1);
            Assert.Equal("1 Erfolg", panel.Becher.ToString());

            // Without EinsPatzt the ones no longer subtract, giving 3. Without ZehnDoppelt the 10
            // counts once, giving 2. At Grenze 9 only the 10 succeeds, giving 1.
            panel.Becher.EinsPatzt = false;
            Assert.Equal("3 Erfolge", panel.Becher.ToString());
            panel.Becher.ZehnDoppelt = false;
            Assert.Equal("2 Erfolge", panel.Becher.ToString());
            panel.Becher.Grenze = 9;
            Assert.Equal("1 Erfolg", panel.Becher.ToString());
        }

        [Fact]
        public void OhneErfolgEntscheidenDieEinsen()
        {
            // No die reaches 6, and a single 1 turns the failure into a botch even without
            // EinsPatzt. The test expects Status 3 for this case.
            Wurf10PanelTP panel = Panel(6, false, false, 1, 3, 5);
            Assert.Equal(3, panel.Becher.Status);
            Assert.Equal("1 Patzer", panel.Becher.ToString());

            panel = Panel(6, false, false, 2, 3, 5);
            // Without a one, the same failure reads Misserfolg.
            Assert.Equal("Misserfolg", panel.Becher.ToString());
        }

        [Fact]
        public void ErfolgeGruenEinsenRot()
        {
            Bitmap bmp = Hilfe.Bild(Panel(6, true, false, 1, 8));
            Assert.True(Hilfe.Zaehle(bmp, Hilfe.Gruen) > 0);
            Assert.True(Hilfe.Zaehle(bmp, Hilfe.Rot) > 0);

            // Without EinsPatzt a one beside a success stays black, but a botch shows it red.
            bmp = Hilfe.Bild(Panel(6, false, false, 1, 8));
            Assert.True(Hilfe.Zaehle(bmp, Hilfe.Gruen) > 0);
            Assert.Equal(0, Hilfe.Zaehle(bmp, Hilfe.Rot));
            bmp = Hilfe.Bild(Panel(6, false, false, 1, 3));
            Assert.True(Hilfe.Zaehle(bmp, Hilfe.Rot) > 0);
        }

        [Fact]
        public void AufforderungVorDemWurfUndNachInvalidate()
        {
            Wurf10PanelTP panel = new Wurf10PanelTP();
            panel.Size = new Size(200, 120);
            Bitmap vorWurf = Hilfe.Bild(panel);

            // A negative count rolls no die and shows "kein Würfel" instead of the prompt.
            panel.Becher.WuerfelAnzahl = -3;
            panel.wuerfeln();
            Bitmap keinWuerfel = Hilfe.Bild(panel);

            // invalidate clears the cup's roll; the image taken afterwards is expected to equal
            // the one taken before any roll.
            panel.Becher.invalidate();
            panel.Invalidate();
            Bitmap nachInvalidate = Hilfe.Bild(panel);
            // Without a roll a new Grenze has nothing to evaluate.
            panel.Becher.Grenze = 7;
            Assert.Equal("", panel.Becher.ToString());

            // Dark pixels show that some text is painted in each state.
            Assert.True(Hilfe.Zaehle(vorWurf, Dunkel) > 0);
            Assert.True(Hilfe.Zaehle(keinWuerfel, Dunkel) > 0);
            // The empty roll's text differs from the prompt, so the two images differ, while after
            // invalidate the prompt comes back pixel for pixel.
            Assert.NotEqual(Pixel(vorWurf), Pixel(keinWuerfel));
            Assert.Equal(Pixel(vorWurf), Pixel(nachInvalidate));
        }

        private static bool Dunkel(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }

        /// <summary>
        /// Writes every pixel, column by column, into one string, so Assert.Equal compares whole
        /// images.
        /// </summary>
        private static string Pixel(Bitmap bmp)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    sb.Append(bmp.GetPixel(x, y).ToArgb()).Append(',');
            return sb.ToString();
        }
    }
}
