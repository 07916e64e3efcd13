using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvaRix
{
	/// <summary>
	/// User control that shows a WWWBecher roll over the picture of a PictureBox behind it.
	/// TransparentIF lets that PictureBox's Paint event be wired to backPaint.
	/// </summary>
	public class Wurf10PanelTP : System.Windows.Forms.UserControl , TransparentIF
	{
        private System.ComponentModel.IContainer components = null;

        /* **************************************************** */
        /* Attribute */
        private WWWBecher m_Becher;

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
		public Wurf10PanelTP()
		{
			// Dieser Aufruf ist für den Windows.Forms-Designer erforderlich.
			InitializeComponent();
            m_Becher = new WWWBecher();
		}

        public WWWBecher Becher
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
                // The image is drawn at the PictureBox's offset, so only the part lying behind
                // this control shows.
                grDest.DrawImage(m_backControl.Image, m_backx, m_backy);
            }
            else grDest.Clear(this.BackColor);

            // unser Wurfergebnispanel
            m_Becher.paint(grDest, this.ClientRectangle );

            e.Graphics.DrawImage( m_backBuffer, 0, 0 );
            grDest.Dispose();
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole area anyway, and erasing first would make
        /// the picture flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // kein Overpainten des Hintergrundes!
        }

        /// <summary>
        /// Called from the background PictureBox's Paint event. The offset is recomputed only when
        /// a different sender arrives, so moving either control later is not tracked.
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
        /// Rolls a new pool and repaints; Becher settings must be set before calling this.
        /// </summary>
        public void wuerfeln()
        {
            m_Becher.wuerfeln();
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
            // Wurf10PanelTP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "Wurf10PanelTP";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
