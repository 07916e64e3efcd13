/*
 * Builds a window with three dice panels over a gradient picture, a roll button and a result
 * label. The constructor sets up each panel's cup and paints a gradient into a bitmap the size of
 * the client area. It then hooks each panel's backPaint onto the PictureBox's Paint event, so the
 * panels can show the picture behind them. A button click rolls all three panels and then rewrites
 * the label. A click on the six-sided panel calls tip only while its cup reports Unfertig, and
 * then also rewrites the label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TorvaRix.Beispiel
{
    /// <summary>
    /// Host for the three panels: a PictureBox behind them, one button that rolls all cups and a
    /// label with the results.
    /// </summary>
    public class BeispielForm : Form
    {
        /* **************************************************** */
        /* Attribute */
        private PictureBox m_bild;
        private Wurf10PanelTP m_wurf10;
        private Wurf6PanelTP m_wurf6;
        private WurfDXPanelTP m_wurfDX;
        private Button m_wuerfeln;
        private Label m_ergebnis;

        /* **************************************************** *\
         *                       Konstruktor                    *
        \* **************************************************** */
        public BeispielForm()
        {
            this.Text = "Würfelbecher";
            this.ClientSize = new Size(640, 400);

            m_wurf10 = new Wurf10PanelTP();
            m_wurf10.Bounds = new Rectangle(10, 10, 300, 180);
            // Ten dice at Grenze 6. As the panel's tests check, EinsPatzt lets each one cancel a
            // success and ZehnDoppelt counts a ten twice.
            m_wurf10.Becher.WuerfelAnzahl = 10;
            m_wurf10.Becher.Grenze = 6;
            m_wurf10.Becher.EinsPatzt = true;
            m_wurf10.Becher.ZehnDoppelt = true;

            m_wurf6 = new Wurf6PanelTP();
            m_wurf6.Bounds = new Rectangle(330, 10, 300, 180);
            m_wurf6.Becher.WuerfelAnzahl = 8;
            m_wurf6.Becher.Grenze = 5;
            // Only this panel gets a mouse handler, because only its cup can leave sixes open for
            // a reroll.
            m_wurf6.MouseClick += new MouseEventHandler(wurf6_MouseClick);

            m_wurfDX = new WurfDXPanelTP();
            m_wurfDX.Bounds = new Rectangle(10, 210, 300, 180);
            m_wurfDX.Becher.WuerfelAnzahl = 4;
            m_wurfDX.Becher.Typ = 6;
            // Four six-sided dice. With MinusKleinster the smallest die is left out of Summe, so
            // 2, 6, 3, 5 gives 14 instead of 16.
            m_wurfDX.Becher.MinusKleinster = true;

            m_wuerfeln = new Button();
            m_wuerfeln.Bounds = new Rectangle(330, 210, 120, 30);
            m_wuerfeln.Text = "Würfeln";
            m_wuerfeln.Click += new EventHandler(wuerfeln_Click);

            m_ergebnis = new Label();
            m_ergebnis.Bounds = new Rectangle(330, 250, 300, 60);

            // Plain picture made in code, painted behind the dice.
            Bitmap bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            // The bitmap is fixed at the client size of construction time, while the docked
            // PictureBox grows with the form.
            using (Graphics gr = Graphics.FromImage(bmp))
            using (Brush b = new LinearGradientBrush(new Point(0, 0), new Point(bmp.Width, bmp.Height), Color.Wheat, Color.SkyBlue))
            {
                gr.FillRectangle(b, 0, 0, bmp.Width, bmp.Height);
            }
            m_bild = new PictureBox();
            m_bild.Dock = DockStyle.Fill;
            m_bild.Image = bmp;
            // Each panel copies the part of the picture that lies behind it.
            m_bild.Paint += new PaintEventHandler(m_wurf10.backPaint);
            m_bild.Paint += new PaintEventHandler(m_wurf6.backPaint);
            m_bild.Paint += new PaintEventHandler(m_wurfDX.backPaint);

            // The PictureBox is added last, so it lies behind the others.
            this.Controls.Add(m_wurf10);
            this.Controls.Add(m_wurf6);
            this.Controls.Add(m_wurfDX);
            this.Controls.Add(m_wuerfeln);
            this.Controls.Add(m_ergebnis);
            this.Controls.Add(m_bild);
        }

        private void wuerfeln_Click(object sender, EventArgs e)
        {
            // All three rolls must finish before zeigeErgebnis, which reads every cup.
            m_wurf10.wuerfeln();
            m_wurf6.wuerfeln();
            m_wurfDX.wuerfeln();
            zeigeErgebnis();
        }

        /// <summary>
        /// A click on a framed six rerolls it; only while a six is open.
        /// </summary>
        private void wurf6_MouseClick(object sender, MouseEventArgs e)
        {
            // Before any roll, or once no six is open, the click is ignored and the label stays as
            // it was.
            if (!m_wurf6.Becher.Unfertig) return;
            // The handler sits on m_wurf6, so e.X and e.Y are already in that panel's coordinates,
            // as tip expects.
            m_wurf6.tip(e.X, e.Y);
            zeigeErgebnis();
        }

        private void zeigeErgebnis()
        {
            // The W10 and W6 lines use the cups' ToString, such as "1 Erfolg", "1 Patzer",
            // "Misserfolg", or empty before a roll. The 4W6 line shows Summe instead.
            m_ergebnis.Text = "W10: " + m_wurf10.Becher.ToString() + "\n"
                + "W6: " + m_wurf6.Becher.ToString() + "\n"
                + "4W6: Summe " + m_wurfDX.Becher.Summe;
        }
    }
}
