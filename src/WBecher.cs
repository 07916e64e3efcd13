/*
 * Base class for the dice cups. It holds the shared random source, the brushes, the Status and the
 * success count, formats the result text, and provides the grid layout and an n-dice sum helper.
 * Subclasses supply wuerfeln and paint.
 */
using System;
using System.Drawing;

namespace TorvaRix
{
    public abstract class WBecher
    {
        protected Random m_rnd;


        protected SolidBrush m_brshBlack = new SolidBrush(Color.Black);
        protected SolidBrush m_brshRed = new SolidBrush(Color.Red);
        protected SolidBrush m_brshGreen = new SolidBrush(Color.Green);
        protected Pen m_pen = new Pen(Color.Black);

        protected int m_Status;
        protected int m_Erfolge;

        public WBecher()
        {
            m_rnd = new Random();
        }

        public int Status
        {
            get { return m_Status; }
            set { m_Status = value ; } 
        }

        public int Erfolge
        {
            get { return m_Erfolge; }
        }

        /// <summary>
        /// Status 0 means no result, 1 successes (with the plural "e" above one), 2 a failure, and
        /// 3 a botch shown as the negated count, so Erfolge -2 gives "2 Patzer".
        /// </summary>
        public override string ToString()
        {
            switch (Status)
            {
                case 0: return "";
                case 1: return String.Format("{0} Erfolg{1}", Erfolge, Erfolge > 1 ? "e" : "");
                case 2: return "Misserfolg";
                case 3: return String.Format("{0} Patzer", -Erfolge);
            }
            return "komisch";
        }

        public abstract void paint(Graphics gr, Rectangle rc);
        public abstract void wuerfeln();

        public static painthelp calcRowCol(int height, int items)
        {
            painthelp ph;
            // Builds a near-square grid. E.g. 5 items give rc 2 and 3 columns, and since 2·3 ≥ 5
            // there are 2 rows; with height 120 each line is 60 and the font 40.
            int rc = (int)Math.Sqrt(items);
            ph.spalten = rc;
            if (rc*rc < items) ph.spalten = ph.spalten + 1;
            if (rc * ph.spalten < items) rc++;
            ph.lineheight = (float)height / rc ;
            ph.fontheight = (int)(ph.lineheight*2/3);
            return ph;
         }

        public int xDy(int n, int d)
        {
            int erg = n;
            // Next(d) yields 0 to d-1 and erg starts at n, so the result is the sum of n dice of 1
            // to d; e.g. xDy(3, 6) lies between 3 and 18.
            for (int i = 0; i < n; i++)
                erg += m_rnd.Next(d);

            return erg;
        }
    }
}
