/*
 * Declares the background repaint hook for see-through panels and the layout returned by
 * calcRowCol.
 */
using System.Windows.Forms;

namespace TorvaRix
{
    interface TransparentIF
    {
         void backPaint(object sender, PaintEventArgs e);
    }

    public struct painthelp
    {
        public int spalten;
        public int fontheight;
        public float lineheight;
    }
}
