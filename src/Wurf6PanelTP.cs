using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvaRix
{
    /// <summary>
    /// User control that shows an SRBecher roll over a background PictureBox and forwards clicks
    /// for rerolling sixes.
    /// </summary>
    public class Wurf6PanelTP : System.Windows.Forms.UserControl, TransparentIF
	{
       private System.ComponentModel.IContainer components = null;

        /* **************************************************** */
        /* Attribute */
        private SRBecher m_Becher;

        /* Hintergrund und Transparenz */
        private Bitmap m_backBuffer;
        /// <summary>
        /// The PictureBox whose image is copied under the dice. It stays null until backPaint has
        /// been called by a PictureBox.
        /// </summary>
        private PictureBox m_backControl;
        /// <summary>
        /// Offset of the background image relative to this control. Both Bounds are in parent
        /// coordinates, so the two controls must share a parent.
        /// </summary>
        private int m_backx = 0;
        private int m_backy = 0;

        /* **************************************************** *\
         *                       Konstruktor                    *
        \* **************************************************** */
		public Wurf6PanelTP()
		{
			// Dieser Aufruf ist für den Windows.Forms-Designer erforderlich.
			InitializeComponent();
            m_Becher = new SRBecher();
		}

        public SRBecher Becher
        {
            get { return m_Becher; }
        }

        #region Paintmethoden mit Transparenz
        /// <summary>
        /// Composes the background and the dice into one off-screen bitmap and then draws it in a
        /// single step. The bitmap is made anew when the control's size changes.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grDest;
            if( m_backBuffer == null || m_backBuffer.Size != this.Size )
            {
                if (m_backBuffer != null) m_backBuffer.Dispose();
                m_backBuffer = new Bitmap( Width, Height );
            }
            grDest = Graphics.FromImage( m_backBuffer );

            if (m_backControl != null)
            {
                grDest.DrawImage(m_backControl.Image, m_backx, m_backy);
            }
            else grDest.Clear(this.BackColor);

            // unser Wurfergebnispanel
            m_Becher.paint(grDest, this.ClientRectangle);

            e.Graphics.DrawImage( m_backBuffer, 0, 0 );
            grDest.Dispose();
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole area, and erasing first would make the
        /// picture flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // kein Overpainten des Hintergrundes!
        }

        /// <summary>
        /// Called from the background PictureBox's Paint event. The offset is recomputed only when
        /// a different sender arrives.
        /// </summary>
        public void backPaint(object sender, PaintEventArgs e)
        {
            if (sender is PictureBox && m_backControl != sender)
            {
                m_backControl = (PictureBox)sender;

                m_backx = m_backControl.Bounds.X - this.Bounds.X;
                m_backy = m_backControl.Bounds.Y - this.Bounds.Y;
            }
            this.Invalidate();
        }
        #endregion Paintmethoden mit Transparenz


        /// <summary>
        /// Rolls a new pool and repaints.
        /// </summary>
        public void wuerfeln()
        {
            m_Becher.wuerfeln();
            this.Invalidate();
        }



        /// <summary>
        /// The point is in this control's client coordinates, as used by paint. It repaints only
        /// when an open six was hit.
        /// </summary>
        public void tip(int x, int y)
        {
            if (m_Becher.tip(x, y))
                this.Invalidate();

        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing && m_backBuffer != null) m_backBuffer.Dispose();
			base.Dispose(disposing);
		}

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Wurf6PanelTP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "Wurf6PanelTP";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
