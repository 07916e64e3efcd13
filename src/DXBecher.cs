/*
 * Rolls a configurable number of dice with a configurable number of sides, keeps the results
 * sorted ascending along with their total, and draws them as centred numbers in a grid. wuerfeln
 * must run before paint shows anything; until then paint returns without drawing. Setting
 * WuerfelAnzahl resets the inherited Status to 0. MinusKleinster makes the total leave out the
 * lowest die.
 */
using System;
using System.Drawing;

namespace TorvaRix
{
    public class DXBecher : WBecher
    {
        /// <summary>
        /// Results of the last roll, sorted ascending by wuerfeln; null until the first roll.
        /// </summary>
        private int[] m_geworfen;

        private int m_wAnzahl;
        private int m_typ;
        private int m_summe = 0;
        private bool m_minusKleinster = false;

        public override void paint(Graphics gr, Rectangle rc)
        {

            float startheight = rc.Y;
            if (m_geworfen == null)
            {
                return;
            }

            if (m_geworfen.Length == 0)
            {
                Font f = new Font(FontFamily.GenericSerif, 20, FontStyle.Italic);
                gr.DrawString("kein Würfel", f, m_brshBlack, rc);
                f.Dispose();
                return;
            }

            painthelp ph = calcRowCol(rc.Height, m_geworfen.Length);
            float lineheight = (int)ph.lineheight;
            int fontheight = ph.fontheight;
            if (fontheight < 1) fontheight = 1;

            Font font = new Font(FontFamily.GenericSerif, fontheight, FontStyle.Regular);

            float colwidth = rc.Width / ph.spalten;

            // The array is sorted, so the last entry is the largest value and the widest label;
            // font and line height shrink one step at a time until it fits its column.
            string t = m_geworfen[m_geworfen.Length - 1].ToString();
            SizeF size = gr.MeasureString(t, font);
            while (size.Width > colwidth + 2)
            {
                lineheight--;
                fontheight--;
                font.Dispose();
                font = new Font(FontFamily.GenericSerif, fontheight, FontStyle.Regular);
                size = gr.MeasureString(t, font);
            }
            float x, y;

            x = colwidth / 2;
            y = startheight;
            // Fills each column from top to bottom and moves to the next column when less than one
            // line height is left.
            for (int i = 0; i < m_geworfen.Length; i++)
            {
                string txt = m_geworfen[i].ToString();
                size = gr.MeasureString(txt, font);
                gr.DrawString(txt, font, m_brshBlack, x - size.Width / 2, y);
                y += lineheight;
                if (rc.Height + startheight - y < lineheight)
                {
                    x += colwidth;
                    y = startheight;
                }
            }
            font.Dispose();
        }

            public override void wuerfeln()
            {
                m_geworfen = new int[WuerfelAnzahl];
                m_summe = 0;
                // Starts one above the highest face so the first die always becomes the minimum.
                // E.g. Typ 6 and rolls 4, 2, 5: m ends at 2 and the total at 11, so with
                // MinusKleinster Summe is 9.
                int m = Typ+1;
                for (int i = 0; i < WuerfelAnzahl; i++)
                {
                    // The upper bound of Next is exclusive, so each die is 1 to Typ.
                    m_geworfen[i] = m_rnd.Next(1, Typ + 1);
                    m_summe += m_geworfen[i];
                    if (m_geworfen[i] < m) m = m_geworfen[i];
                }
                Array.Sort(m_geworfen);
                if (MinusKleinster && WuerfelAnzahl > 0) m_summe -= m; // Vorteilswürfe, nur kleinsten von der Summe abziehen
            }

            public int WuerfelAnzahl
            {
                get { return m_wAnzahl; }
                set
                {
                    m_wAnzahl = value;

                    if (m_wAnzahl < 0) m_wAnzahl = 0;
                    Status = 0;
                }
            }

            public int Typ
            {
                get { return m_typ; }
                set
                {
                    m_typ = value;
                    // Fewer than two sides is raised to 2.
                    if (m_typ < 2) m_typ = 2;
                }
            }

            public int Summe
            {
                get { return m_summe; }
            }

            public bool MinusKleinster
            {
                get { return m_minusKleinster; }
                set { m_minusKleinster = value; }
            }
        
    }
}
