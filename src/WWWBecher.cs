/*
 * Rolls a pool of ten-sided dice against a threshold and scores successes, with optional rules for
 * ones and tens. wuerfeln rolls and sorts ascending, then evaluate marks each die and sets the
 * inherited Erfolge and Status. Changing Grenze, EinsPatzt or ZehnDoppelt after a roll runs
 * evaluate again without rolling. paint draws successes green and ones red when they count against
 * the roll, and strikes through dice that ones cancelled.
 */
using System;
using System.Drawing;

namespace TorvaRix
{
    /// <summary>
    /// Per-die marks set by evaluate: Erfolg when at or above Grenze, Misserfolg for a one, Botch
    /// when a one cancelled this die, SecondBotch when a doubled ten took a second one.
    /// </summary>
    internal struct WWWuerfelStruct
    {
        public int Zahl;
        public bool Erfolg;
        public bool Misserfolg;
        public bool Botch;
        public bool SecondBotch;
    }

    public class WWWBecher : WBecher
    {
        private WWWuerfelStruct[] m_wurfs;
        private bool m_EinsPatzt;
        private bool m_ZehnDoppelt;
        private int m_wAnzahl;
        private int m_grenze;
        /// <summary>
        /// Whether ones are drawn red; evaluate sets it when EinsPatzt is on or when the result is
        /// a botch.
        /// </summary>
        private bool m_einsrot;

        public bool EinsPatzt
        {
            set { m_EinsPatzt = value; 
                    if (Status > 0) evaluate(); }
            get { return m_EinsPatzt; }
        }
        public bool ZehnDoppelt
        {
            set { m_ZehnDoppelt = value;
                    if (Status > 0) evaluate();}
            get { return m_ZehnDoppelt; }
        }

        public int WuerfelAnzahl
        {
            get { return m_wAnzahl; }
            // Status 0 marks the shown result as stale; m_wurfs stays until the next roll.
            set { m_wAnzahl = value;
                    if (m_wAnzahl < 0) m_wAnzahl = 0; 
                    Status = 0; }
        }
        public int Grenze
        {
            get { return m_grenze; }
            set {
                m_grenze = value;
                if (Status > 0) evaluate();
            }
        }

        /// <summary>
        /// Drops the roll and its result so paint shows the prompt again.
        /// </summary>
        public void invalidate()
        {
            m_wurfs = null;
            Status = 0;
        }
        public override void paint(Graphics gr, Rectangle rc)
        {
            float startheight = rc.Y;
            if (m_wurfs == null)
            {
                Font f = new Font(FontFamily.GenericSerif, 20, FontStyle.Italic);
                gr.DrawString("auf wurf klicken", f, m_brshBlack, rc);
                f.Dispose();
                return;
            }
            if (m_wurfs.Length == 0)
            {
                Font f = new Font(FontFamily.GenericSerif, 20, FontStyle.Italic);
                gr.DrawString("kein Würfel", f, m_brshBlack, rc);
                f.Dispose();
                return;
            }

            painthelp ph = calcRowCol(rc.Height, m_wurfs.Length);
            float lineheight = (int)ph.lineheight;
            int fontheight = ph.fontheight;
            if (fontheight < 1) fontheight = 1;

            Font font = new Font(FontFamily.GenericSerif, fontheight, FontStyle.Regular);

            float colwidth = rc.Width / ph.spalten;

            string t = m_wurfs[m_wurfs.Length - 1].Zahl.ToString();
            // The array is sorted, so the last die is the largest; a doubled ten gets a "!" and is
            // the widest label the shrink loop must fit.
            if (ZehnDoppelt && m_wurfs[m_wurfs.Length - 1].Zahl == 10) t += "!";
            SizeF size = gr.MeasureString(t , font);
            while (size.Width > colwidth + 2)
            {
                lineheight--;
                fontheight--;
                font.Dispose();
                font = new Font(FontFamily.GenericSerif, fontheight, FontStyle.Regular);
                size = gr.MeasureString(t , font);
            }
            float x, y;

            x = colwidth/2 ;
            y = startheight;
            for (int i = 0; i < m_wurfs.Length; i++)
            {
                Brush b = (m_wurfs[i].Erfolg) ? m_brshGreen : (m_wurfs[i].Misserfolg && m_einsrot) ? m_brshRed : m_brshBlack;
                string txt = m_wurfs[i].Zahl.ToString();
                // Marks tens that count twice.
                if (ZehnDoppelt && m_wurfs[i].Zahl == 10) txt = "10!";
                size = gr.MeasureString(txt , font);
                gr.DrawString(txt, font, b, x - size.Width/2, y );
                // Strike marks are drawn only when EinsPatzt is on: one horizontal line for a
                // single cancellation, and a cross when a ten lost both of its successes.
                if (m_wurfs[i].Botch && EinsPatzt)
                {   //patzer mit linie markieren;
                    float w = size.Width / 2;
                    if (m_wurfs[i].SecondBotch)
                    {
                        gr.DrawLine(m_pen, (int)(x - w), (int)(y + 2 * size.Height / 3), (int)(x + w), (int)(y + 1 * size.Height / 3));
                        gr.DrawLine(m_pen, (int)(x - w), (int)(y + 1 * size.Height / 3), (int)(x + w), (int)(y + 2 * size.Height / 3));
                    }
                    else
                    {
                        gr.DrawLine(m_pen, (int)(x - w), (int)(y + 1 * size.Height / 2), (int)(x + w), (int)(y + 1 * size.Height / 2));
                    }
                }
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
            m_wurfs = new WWWuerfelStruct[WuerfelAnzahl];
            int[] wurfs = new int[WuerfelAnzahl];
            int i;
            for (i = 0; i < WuerfelAnzahl; i++)
            {
                wurfs[i] = m_rnd.Next(1, 11);
            }
            // Ascending order puts the highest dice last, and evaluate walks those first when
            // cancelling.
            Array.Sort(wurfs);
            for (i = 0; i < m_wurfs.Length; i++)
            {
                m_wurfs[i].Zahl = wurfs[i];
            }
            evaluate();
        }

        private void evaluate()
        {
            // Starts from the rule setting; a negative result further below also turns ones red.
            m_einsrot = EinsPatzt;
            int botches = 0;
          
            m_Erfolge = 0;
            for (int i = 0; i < m_wurfs.Length; i++)
            {
                m_wurfs[i].Erfolg = m_wurfs[i].Zahl >= m_grenze;
                if (m_wurfs[i].Zahl == 1)
                {
                    botches++;
                    m_wurfs[i].Misserfolg = true;
                }
                if (m_wurfs[i].Zahl >= m_grenze)
                {
                    m_Erfolge++;
                    if (m_wurfs[i].Zahl == 10 && ZehnDoppelt) m_Erfolge++;
                }
            }
            // Without EinsPatzt, ones count only when there is no success. E.g. Grenze 6 and rolls
            // 1, 1, 2 keep two botches and end at Erfolge -2.
            if (!EinsPatzt && m_Erfolge > 0) botches = 0;
            // Each counted one cancels a success, starting from the highest die; with ZehnDoppelt
            // a ten takes a second one. E.g. Grenze 6, ZehnDoppelt and EinsPatzt on, rolls 1, 3,
            // 7, 10: Erfolge is 3, the ten takes the single one, and 2 remain.
            for (int i = m_wurfs.Length - 1; i >= 0; i--)
            {
                m_wurfs[i].SecondBotch = false;
                if (botches > 0)
                {
                    m_wurfs[i].Botch = true;
                    botches--;
                    m_Erfolge--;
                    if (ZehnDoppelt && m_wurfs[i].Zahl == 10 && botches > 0)
                    {
                        m_wurfs[i].SecondBotch = true;
                        botches--;
                        m_Erfolge--;
                    }
                }
                else m_wurfs[i].Botch = false;
            }
            // Zero gives Misserfolg (2), a positive count Erfolge (1), and a negative count Patzer
            // (3).
            if (m_Erfolge == 0) Status = 2;
            else if (m_Erfolge > 0) Status = 1;
            else
            {
                Status = 3;
                m_einsrot = true;
            }
        }
    }
}
