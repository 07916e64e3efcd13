using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The panels are Windows Forms controls: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorvaRix.Tests
{
    /// <summary>
    /// A Random that hands out scripted values, so no test depends on chance. Each value must lie
    /// in the range the cup asks for.
    /// </summary>
    internal class GeskripteterZufall : Random
    {
        private Queue<int> m_werte;

        public GeskripteterZufall(params int[] werte)
        {
            m_werte = new Queue<int>(werte);
        }

        public int Rest
        {
            get { return m_werte.Count; }
        }

        public override int Next(int minValue, int maxValue)
        {
            int w = m_werte.Dequeue();
            Assert.InRange(w, minValue, maxValue - 1);
            return w;
        }

        public override int Next(int maxValue)
        {
            return Next(0, maxValue);
        }
    }

    internal static class Hilfe
    {
        /// <summary>
        /// Puts scripted dice into a cup through its protected field m_rnd.
        /// </summary>
        public static GeskripteterZufall Skript(WBecher becher, params int[] werte)
        {
            GeskripteterZufall z = new GeskripteterZufall(werte);
            typeof(WBecher).GetField("m_rnd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(becher, z);
            return z;
        }

        /// <summary>
        /// Paints a control as the screen would (DrawToBitmap runs its OnPaint).
        /// </summary>
        public static Bitmap Bild(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        public static int Zaehle(Bitmap bmp, Func<Color, bool> passt)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (passt(bmp.GetPixel(x, y))) n++;
            return n;
        }

        public static bool Gruen(Color c) { return c.G > 100 && c.R < 60 && c.B < 60; }
        public static bool Rot(Color c) { return c.R > 200 && c.G < 60 && c.B < 60; }
        public static bool Orangerot(Color c) { return c.R > 200 && c.G > 40 && c.G < 100 && c.B < 40; }
    }
}
