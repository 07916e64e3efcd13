/*
 * Models a pool of six-sided dice in which every six stays open: the user clicks its framed number
 * and tip adds another roll to it, repeating while sixes come up. wuerfeln rolls the pool and
 * paint draws it, recording a frame for each open six. tip hit-tests those frames, so a six can be
 * clicked only after it has been painted once. Successes are dice at or above Grenze, recounted by
 * evaluate after every change; once no six is open, the dice are sorted by value.
 */
using System;
using System.Collections;
using System.Drawing;

namespace TorvaRix
{
    /// <summary>
    /// Rahmen is the drawn frame around an open six, used for click hit tests.
    /// </summary>
    internal struct ShadowRunWuerfelStruct
    {
        public int Zahl;
        public bool Sechser;
        public Rectangle Rahmen;
    }

    public class SRBecher : WBecher
    {
        /// <summary>
        /// One entry per die; null until the first roll, and in that state paint and tip do
        /// nothing.
        /// </summary>
        private ShadowRunWuerfelStruct[] m_wurfs;
        private Auswertung m_stand;

        private int m_wAnzahl;
        private int m_grenze;

        /// <summary>
        /// True while at least one six is still waiting for its extra roll.
        /// </summary>
        public bool Unfertig
        {
            get { return m_stand.OpenThrows > 0; }
        }

        public int WuerfelAnzahl
        {
            get { return m_wAnzahl; }
            set { m_wAnzahl = value; if (m_wAnzahl < 0) m_wAnzahl = 0; Status = 0; }
        }
        public int Grenze
        {
            get { return m_grenze; }
            set { 
                m_grenze = value;
                // A Status above 0 means a roll exists, so the success count is refreshed for the
                // new threshold.
                if (Status > 0) evaluate();
            }
        }
        private SolidBrush m_brshNormal = new SolidBrush(Color.Black);
        private SolidBrush m_brshSechser = new SolidBrush(Color.OrangeRed);
        private SolidBrush m_brshErfolg = new SolidBrush(Color.Green);
        private Pen m_sechserPen = new Pen(Color.OrangeRed);
         
        public SRBecher()
        {
            m_wurfs = null;
            m_stand = new Auswertung();

        }

        /// <summary>
        /// Recounts successes from scratch; Status becomes 2 when there are none and 1 otherwise.
        /// </summary>
        private void evaluate()
        {
            m_Erfolge = 0;
            for (int i = 0; i < m_wurfs.Length; i++)
            {
                if (m_wurfs[i].Zahl >= Grenze) m_Erfolge++;
            }
            if (m_Erfolge == 0) Status = 2;
            else if (m_Erfolge > 0) Status = 1;
            else Status = 3;

        }
        /// <summary>
        /// Per-roll tallies: ones rolled, a sorted flag and the number of open sixes; init clears
        /// them before each roll.
        /// </summary>
        private class Auswertung
        {
            public void init()
            {
                Einser = 0;
                Sortiert = false;
                OpenThrows = 0;
            }

            public int Einser = 0;
            public bool Sortiert = false;
            public int OpenThrows = 0;
        }

        public override void paint(Graphics gr, Rectangle rc)
        {
            RectangleF rec = new RectangleF(rc.X, rc.Y, rc.Width, rc.Height);

            float x, y;
            float startheight = rec.Y;
            if (m_wurfs == null) return;

            painthelp ph = calcRowCol((int)rec.Height, m_wurfs.Length);
            if (ph.fontheight < 1) ph.fontheight = 1;
            Font font = new Font(FontFamily.GenericSerif, ph.fontheight, FontStyle.Regular);
            SizeF size = gr.MeasureString("10", font);
            float colwidth = rec.Width / ph.spalten;
            string s;


            // Centres the block of columns. E.g. width 300 and 3 columns give a colwidth of 100
            // and a first x of (300 - 200) / 2 = 50, the middle of the first column.
            x = (rec.Width - (int)colwidth * (ph.spalten - 1)) / 2;
            y = startheight;
            for (int i = 0; i < m_wurfs.Length; i++)
            {
                // Open sixes are orange-red, other successes green and the rest black.
                Brush b = (m_wurfs[i].Sechser)
                        ? m_brshSechser : (m_wurfs[i].Zahl >= Grenze) ? m_brshErfolg : m_brshNormal;
                s = m_wurfs[i].Zahl.ToString();
                size = gr.MeasureString(s , font);
                gr.DrawString(s, font, b, x - size.Width/2, y );
                if (m_wurfs[i].Sechser)
                { // Bild merken fuer Hit-Test!
                    // The frame is kept in the coordinates paint was given, which tip compares
                    // with the x, y it receives.
                    m_wurfs[i].Rahmen = new Rectangle( (int)( x- 2 - size.Width /2) , (int)y+1 , (int)size.Width+3, (int)size.Height-1);
                    gr.DrawRectangle(m_sechserPen, m_wurfs[i].Rahmen);
                }
                y += ph.lineheight;
                // Wraps to the next column when another line would pass the bottom of the
                // rectangle.
                if (rec.Height + startheight < (int)(ph.lineheight + y))
                {
                    x += colwidth;
                    y = startheight;
                }
            }
            font.Dispose();



        }

        public override void wuerfeln()
        {
            // The open-six count must be cleared before the sixes of this roll are counted below.
            m_stand.init();
            m_wurfs = new ShadowRunWuerfelStruct[WuerfelAnzahl];
            int[] wurfs = new int[WuerfelAnzahl];
            int i;
            for (i = 0; i < WuerfelAnzahl; i++)
            {
                wurfs[i] = m_rnd.Next(1, 7);
            }
            for (i = 0; i < m_wurfs.Length; i++)
            {
                m_wurfs[i].Zahl = wurfs[i];
                if (wurfs[i] >= Grenze) m_Erfolge++;
                if (wurfs[i] == 1) m_stand.Einser++;
                // Clears any frame left from a previous roll, so only sixes painted from this roll
                // can be hit.
                m_wurfs[i].Rahmen = new Rectangle(0, 0, 0, 0);
                if (m_wurfs[i].Zahl == 6)
                {
                    m_wurfs[i].Sechser = true;
                    m_stand.OpenThrows++;
                }
            }
            if (m_stand.OpenThrows == 0) umsortieren();
            evaluate();
        }

        // liefert true wenn Wurf erkannt !
        internal bool tip(int x, int y)
        {
            // If frames overlap, the last matching die wins.
            int wurf=-1;
            if (m_wurfs == null) return false;
            for (int i = 0; i < m_wurfs.Length; i++ )
            {
                if (m_wurfs[i].Rahmen.Contains(x, y))
                    wurf = i;
            }
            if (wurf >= 0)
            {
                if (Grenze <= m_wurfs[wurf].Zahl)
                    m_Erfolge--;
                int nwurf = m_rnd.Next(1, 7);
                // The new roll is added onto the die, so 6, then 6, then 3 ends at 15; another 6
                // keeps the die open.
                m_wurfs[wurf].Zahl += nwurf;
                if (Grenze <= m_wurfs[wurf].Zahl)
                    m_Erfolge++;

                if (nwurf < 6)
                {
                    m_stand.OpenThrows--;

                    m_wurfs[wurf].Sechser = false;
                    m_wurfs[wurf].Rahmen = new Rectangle(0, 0, 0, 0);
    
                }
                // Sorting waits until no six is open, so while sixes are open the dice stay in
                // rolled order.
                if (m_stand.OpenThrows == 0) umsortieren();
                evaluate();

                return true;
            }
            else
                return false; 
        }

        private void umsortieren()
        {
            // WurfCompare orders by Zahl alone, ascending; equal values compare as 0.
            Array.Sort(m_wurfs , new WurfCompare());


        }
        private class WurfCompare : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                ShadowRunWuerfelStruct x1 = (ShadowRunWuerfelStruct) x ;
                ShadowRunWuerfelStruct y1 = (ShadowRunWuerfelStruct) y ;
                if (x1.Zahl == y1.Zahl) return 0;
                if (x1.Zahl < y1.Zahl) return -1;
                return 1;
            }
        }
    }
}
