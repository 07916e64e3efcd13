/*
 * Checks, for each of the three panel types, that backPaint makes the panel show the part of a
 * PictureBox image lying behind it. Pruefe builds a red image with a blue square at the panel's
 * corner and stacks the panel over the picture box in a form. It then compares pixels before and
 * after the picture box has painted, and once more after the panel grows.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TorvaRix.Tests
{
    public class HintergrundTests
    {
        [Fact]
        public void PanelMaltDasBildDerPictureBoxDarunter()
        {
            Wurf10PanelTP p10 = new Wurf10PanelTP();
            Wurf6PanelTP p6 = new Wurf6PanelTP();
            WurfDXPanelTP pDX = new WurfDXPanelTP();
            Pruefe(p10, p10.backPaint);
            Pruefe(p6, p6.backPaint);
            Pruefe(pDX, pDX.backPaint);
        }

        private static void Pruefe(Control panel, PaintEventHandler backPaint)
        {
            // A red picture with one blue square, lying exactly behind the panel's corner.
            Bitmap bild = new Bitmap(300, 200);
            using (Graphics g = Graphics.FromImage(bild))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 50, 40, 10, 10);
            }
            using (Form form = new Form())
            {
                PictureBox pb = new PictureBox();
                pb.Bounds = new Rectangle(0, 0, 300, 200);
                pb.Image = bild;
                panel.Bounds = new Rectangle(50, 40, 150, 100);
                form.Controls.Add(panel);
                form.Controls.Add(pb);
                pb.Paint += backPaint;

                // The picture box has not painted yet, so the panel still shows its own BackColor.
                Assert.Equal(panel.BackColor.ToArgb(), Hilfe.Bild(panel).GetPixel(2, 2).ToArgb());

                // The PictureBox's own paint hands it to the panel.
                Hilfe.Bild(pb);
                Bitmap bmp = Hilfe.Bild(panel);
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(2, 2).ToArgb());
                // Panel pixel (20,2) is picture pixel (70,42), which lies outside the blue square
                // covering 50..59 by 40..49.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 2).ToArgb());

                // After growing, the new area shows the picture as well.
                panel.Size = new Size(200, 150);
                // Pixel (180,130) lies outside the first 150 by 100 bounds, and no new picture box
                // paint has run, so the panel must fill its grown area by itself.
                Assert.Equal(Color.Red.ToArgb(), Hilfe.Bild(panel).GetPixel(180, 130).ToArgb());
            }
        }
    }
}
