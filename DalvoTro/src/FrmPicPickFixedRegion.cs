/*
 * Picks a screen region of a fixed size anchored at the cursor, in place of the base picker's drag
 * selection. It draws the screenshot and, if the slide canvas is smaller, a red frame around that
 * canvas. It also draws a red box of the fixed size at the cursor. A left click accepts. A right
 * click or Escape opens a size dialog: its OK changes the size and picking goes on, and its cancel
 * cancels the pick.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmPicPickFixedRegion : FrmPicPick
    {
        private bool m_bSetting = false;
        /// <summary>
        /// Static, so a size chosen in the dialog carries over to every later instance.
        /// </summary>
        private static Size m_fixedRegionSize = new Size(320, 240);
        private System.ComponentModel.IContainer components = null;

        public static System.Drawing.Size m_FixedRegionSize
        {
            get { return m_fixedRegionSize; }
            set { m_fixedRegionSize = value; }
        }

        public FrmPicPickFixedRegion(Bitmap bmpScreen) : base(bmpScreen)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Combines the base class's stored cursor position with the current fixed size.
        /// </summary>
        public override Rectangle GetResultRect()
        {
            Rectangle rc = new Rectangle();
            rc.X=m_nCursorX;
            rc.Y=m_nCursorY;
            rc.Size=m_fixedRegionSize;
            return rc;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Escape is turned into a right click, so it opens the size dialog instead of closing
            // directly.
            if(keyData == Keys.Escape)
                FrmPicPickFixedRegion_MouseDown(this,new MouseEventArgs(MouseButtons.Right,1,0,0,0));
            return base.IsInputKey(keyData);
        }

        private void FrmPicPickFixedRegion_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawImage(m_bmpScreen, Point.Empty);			
            if(Global.nSlideCanvasWidth<m_bmpScreen.Width || Global.nSlideCanvasHeight<m_bmpScreen.Height)
            {
                Rectangle rcSlide = new Rectangle(0,0,Global.nSlideCanvasWidth,Global.nSlideCanvasHeight);
                Pen pen = new Pen(Color.Red, 4);
                // Inflating by half the 4-pixel pen makes the (0,0,W,H) canvas become
                // (-2,-2,W+4,H+4); the centred stroke then covers -4 to 0, just outside the
                // canvas.
                rcSlide.Inflate((int)pen.Width/2, (int)pen.Width / 2);
                e.Graphics.DrawRectangle(pen, rcSlide);
                pen.Dispose();
            }

            // While the size dialog is open, the cursor box and zoom view are left out.
            if (m_bSetting)
                return;
            using (Pen pen2 = new Pen(Brushes.Red, 2))
                g.DrawRectangle(pen2, new Rectangle(Cursor.Position, m_FixedRegionSize));
            DrawZoomImg(e, Lang.GetResource("FrmPicPickFixedRegion", "PromoteInfo"), false, new Rectangle(Cursor.Position, m_FixedRegionSize));
        }

        private void FrmPicPickFixedRegion_MouseDown(object sender,MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                Cursor.Show();
                // The flag is set and a repaint requested before the modal dialog, so the screen
                // behind it loses the box; the cursor is shown for the dialog and hidden again
                // only after OK.
                m_bSetting=true;
			    Invalidate();
                using(FrmFixedRegionSetting dlg = new FrmFixedRegionSetting(m_FixedRegionSize))
                {
                    DialogResult dgsr = dlg.ShowDialog();
                    if(dgsr == DialogResult.OK)
                    {
                        m_FixedRegionSize=dlg.FixedRegionSize;
                        Cursor.Hide();
                    }
                    else
                    {
                        // Cancelling the size dialog cancels the whole pick, not just the size
                        // change.
                        DialogResult=DialogResult.Cancel;
                        Close();
                    }
                }
                m_bSetting=false;
            }
            else if (e.Button == MouseButtons.Left)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FrmPicPickFixedRegion";
            // The fixed region is painted and clicked its own way, in place of the drag selection.
            this.Paint -= new System.Windows.Forms.PaintEventHandler(this.FrmPicPick_Paint);
            this.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseDown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmPicPickFixedRegion_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmPicPickFixedRegion_MouseDown);
        }
    }
}
