/*
 * A timeline track row is painted over the base background: a fixed-width header strip at the
 * left, in its own colour, holding the track label centred vertically. Border lines then outline
 * the header. The ruler passed at construction is kept in m_pRuler.
 */
using System.Drawing;
using System.Windows.Forms;


namespace DalvoTro.TimeLineWndCtrl
{
    class CBaseTrack : CBasicCtrl
    {
        /// <summary>
        /// The header width in pixels, measured from the control's left edge.
        /// </summary>
        protected int m_nTrackHeaderWidth = 217;
        protected string m_strTrackText;
        protected Brush m_brushTrackHeader;
        protected CRulerCtrl m_pRuler;

        internal CBaseTrack(Control ctrlParent, Color clrTrackHeader, Color clrTrackBK,string strTrackText, CRulerCtrl pRuler)
            :base(ctrlParent, clrTrackBK)
        {
            m_brushTrackHeader = new SolidBrush(clrTrackHeader);
            m_strTrackText = strTrackText;
            m_pRuler = pRuler;
        }

        internal override void OnPaint(Graphics g)
        {
            // The base class fills the background and bottom border first, so the header is
            // painted over it.
            base.OnPaint(g);

            Rectangle rcTrackHeader = new Rectangle(m_rcCtrl.X, m_rcCtrl.Y,
                m_nTrackHeaderWidth, m_rcCtrl.Height);

            g.FillRectangle(m_brushTrackHeader, rcTrackHeader);

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            g.DrawString(m_strTrackText, new Font("Arial", 8), Brushes.Black, rcTrackHeader, stringFormat);

            // The header's bottom edge, its right-hand separator and the control's left edge are
            // drawn. Bottom - 1 is used because Rectangle.Bottom lies one past the last pixel row.
            g.DrawLine(m_penBorder, m_rcCtrl.Left, m_rcCtrl.Bottom - 1, 
                m_rcCtrl.Left + m_nTrackHeaderWidth, m_rcCtrl.Bottom - 1);

            g.DrawLine(m_penBorder, m_rcCtrl.Left + m_nTrackHeaderWidth, 
                m_rcCtrl.Top, m_rcCtrl.Left + m_nTrackHeaderWidth, m_rcCtrl.Bottom - 1);


            g.DrawLine(m_penBorder, m_rcCtrl.Left, m_rcCtrl.Top, 
                m_rcCtrl.Left, m_rcCtrl.Bottom - 1);

        }

    }
}
