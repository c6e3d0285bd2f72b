/*
 * Shows a full-screen, borderless copy of a screen bitmap and lets the user drag out a rectangle
 * on it, reporting the choice through DialogResult and GetResultRect. The mouse handlers record
 * the press point and the latest cursor position in shared fields, then call Invalidate. Each
 * Paint redraws the bitmap, and DrawZoomImg overlays either the live rectangle with its size or
 * guide lines through the cursor, plus a magnifier of the pixels around it. The caller reads
 * GetResultRect only after the dialog ends with OK, and a right click ends it with Cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmPicPick : Form
    {
        /// <summary>
        /// Corner radius of the magnifier background. The magnifier bitmap adds 2 * ZOOM_RATIO = 10
        /// pixels to each side, which is exactly 2 * ROUNDED_RADIUS, so the enlarged image gets a
        /// 5-pixel margin all round.
        /// </summary>
        private const int ROUNDED_RADIUS = 5;
        /// <summary>
        /// Side of the square of screen pixels sampled around the cursor; at ZOOM_RATIO 5 it fills
        /// 200 x 200 pixels of the magnifier.
        /// </summary>
        private const int ZOOM_SIZE = 40;
        private const int ZOOM_RATIO = 5;
        /// <summary>
        /// Gap kept between the magnifier and the screen edge, and between the size label and the
        /// cursor.
        /// </summary>
        private const int ZOOM_DISPLAY_X_OFFSET = 10;
        private const int ZOOM_DISPLAY_Y_OFFSET = 10;
        /// <summary>
        /// Heights of the caption strip above the enlarged image and of the prompt strip below it;
        /// with the image they give the magnifier its 246-pixel height.
        /// </summary>
        private const int CAPTION_HEIGHT = 18;
        private const int PROMOTE_AREA_HEIGHT = 18;

        /// <summary>
        /// Anchor corner, set by the left-button press.
        /// </summary>
        private int m_nStartX;
        private int m_nStartY;
        /// <summary>
        /// Latest mouse position in client coordinates, used directly as bitmap pixels because the
        /// bitmap is painted at the origin.
        /// </summary>
        protected int m_nCursorX;
        protected int m_nCursorY;
        /// <summary>
        /// True from the left press until the release, and chooses between rectangle drawing and
        /// guide-line drawing.
        /// </summary>
        private bool m_bSelecting;
        protected Bitmap m_bmpScreen;
        /// <summary>
        /// Top-left of the magnifier, kept across paints. X equal to ZOOM_DISPLAY_X_OFFSET marks
        /// the top-left placement; any other value marks the bottom-right one.
        /// </summary>
        private Point m_ptZoomDisplay;

        public FrmPicPick(Bitmap bmpScreen)
        {
            InitializeComponent();
            m_nStartX = 0;
            m_nStartY = 0;
            m_nCursorX = 0;
            m_nCursorY = 0;
            m_bSelecting = false;
            m_bmpScreen = bmpScreen;
            m_ptZoomDisplay = new Point(ZOOM_DISPLAY_X_OFFSET, ZOOM_DISPLAY_Y_OFFSET);

            // The cursor stays hidden while only the guide lines mark its position, and is shown
            // again on a button press or when the form closes.
            Cursor.Hide();
        }

        /// <summary>
        /// The serial capture opens the picker over its own top-most windows, so it asks for a
        /// top-most picker.
        /// </summary>
        public FrmPicPick(Bitmap bmpScreen, bool bTopMost) : this(bmpScreen)
        {
            // Runs after InitializeComponent, so it replaces the TopMost value of true set there.
            this.TopMost = bTopMost;
        }

        public virtual Rectangle GetResultRect()
        {
            // Puts the corners in order and counts both end pixels: start (10,20) and cursor
            // (4,25) give X 4, Y 20, width 7, height 6.
            return new Rectangle()
            {
                X = Math.Min(m_nCursorX, m_nStartX),
                Y = Math.Min(m_nCursorY, m_nStartY),
                Width = Math.Abs(m_nCursorX - m_nStartX) + 1,
                Height = Math.Abs(m_nCursorY - m_nStartY) + 1
            };
        }

        protected void FrmPicPick_Paint(object sender, PaintEventArgs e)
        {
            // Draw the screenshot
            e.Graphics.DrawImage(m_bmpScreen, new Point(0, 0));
            // Rectangle.Empty is passed when not selecting, because DrawZoomImg ignores the
            // rectangle in that case.
            DrawZoomImg(e, Lang.GetResource(Name, "PromoteInfo", ""), m_bSelecting, m_bSelecting ? GetResultRect() : Rectangle.Empty);
        }

        /// <summary>
        /// Draws rectResult with its size while bSelecting, the reference lines through the
        /// cursor otherwise, and the magnifier with strPromoteInfo under it.
        /// </summary>
        protected void DrawZoomImg(PaintEventArgs e, string strPromoteInfo, bool bSelecting, Rectangle rectResult)
        {
            if (bSelecting)    // Display the rectangle during selection
            {
                Pen pen = new Pen(Color.Black);
                e.Graphics.DrawRectangle(pen, rectResult);
                pen.Dispose();

                // Draw size
                Font font = new Font(SystemFonts.DefaultFont.FontFamily.Name, 10);
                string strSize = rectResult.Width + " x " + rectResult.Height;
                SizeF sizeText = e.Graphics.MeasureString(strSize, font);
                PointF ptText = new PointF(m_nCursorX + ZOOM_DISPLAY_X_OFFSET, m_nCursorY + ZOOM_DISPLAY_Y_OFFSET);
                // The label sits 10 pixels right of and below the cursor. If it would pass the
                // right or bottom edge, both coordinates move above and left: with a 1920-wide
                // bitmap, cursor X 1900 and a 60-wide label, 1910 + 60 > 1920, so X becomes 1900 -
                // 10 - 60 = 1830.
                if (ptText.X + sizeText.Width > m_bmpScreen.Width || ptText.Y + sizeText.Height > m_bmpScreen.Height)
                {
                    ptText.X = m_nCursorX - ZOOM_DISPLAY_X_OFFSET - sizeText.Width;
                    ptText.Y = m_nCursorY - ZOOM_DISPLAY_Y_OFFSET - sizeText.Height;
                }
                Brush brush = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(brush, ptText.X, ptText.Y, sizeText.Width, sizeText.Height);
                brush.Dispose();
                brush = new SolidBrush(Color.Black);
                e.Graphics.DrawString(strSize, font, brush, ptText);
                brush.Dispose();
            }
            else
            {
                // Draw the reference line
                Pen pen = new Pen(Color.FromArgb(41, 57, 85));
                e.Graphics.DrawLine(pen, m_nCursorX, 0, m_nCursorX, m_bmpScreen.Height);
                e.Graphics.DrawLine(pen, 0, m_nCursorY, m_bmpScreen.Width, m_nCursorY);
            }

            // Create the magnifier bitmap
            using (Bitmap bmpZoomDisplay = new Bitmap(
                (ZOOM_SIZE + 2) * ZOOM_RATIO,
                (ZOOM_SIZE + 2) * ZOOM_RATIO + CAPTION_HEIGHT + PROMOTE_AREA_HEIGHT))
            {
                // The magnifier bitmap is (40 + 2) * 5 = 210 wide and 210 + 18 + 18 = 246 high.
                using (Graphics graphics = Graphics.FromImage(bmpZoomDisplay))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;

                    // Draw the background
                    GraphicsPath gpath = new GraphicsPath();
                    // Four quarter arcs, one per corner, joined by CloseFigure, outline a rounded
                    // rectangle. It is filled black at alpha 200, so the screen shows faintly
                    // through.
                    gpath.StartFigure();
                    gpath.AddArc(0, 0, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 180, 90);
                    gpath.AddArc(bmpZoomDisplay.Width - ROUNDED_RADIUS * 2, 0, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 270, 90);
                    gpath.AddArc(bmpZoomDisplay.Width - ROUNDED_RADIUS * 2, bmpZoomDisplay.Height - ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 0, 90);
                    gpath.AddArc(0, bmpZoomDisplay.Height - ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 90, 90);
                    gpath.CloseFigure();
                    Brush brush = new SolidBrush(Color.FromArgb(200, 0, 0, 0));
                    graphics.FillPath(brush, gpath);
                    brush.Dispose();

                    // Draw the caption
                    brush = new SolidBrush(Color.White);
                    Font font = new Font(SystemFonts.CaptionFont.FontFamily.Name, 8, FontStyle.Bold);
                    string strText = Lang.GetResource(Name, "ZoomCaption", "");
                    graphics.DrawString(strText, font, brush, new Point(ROUNDED_RADIUS, ROUNDED_RADIUS));
                    brush.Dispose();

                    // Draw the image displayed after zooming
                    Rectangle rectSrc = new Rectangle(m_nCursorX - ZOOM_SIZE / 2, m_nCursorY - ZOOM_SIZE / 2, ZOOM_SIZE, ZOOM_SIZE);
                    // The 40 x 40 source square is centred on the cursor: cursor (100,100) samples
                    // from (80,80) to (119,119).
                    using (Bitmap bmpSrc = new Bitmap(rectSrc.Width, rectSrc.Height))
                    {
                        Rectangle rectDst = new Rectangle(0, 0, rectSrc.Width, rectSrc.Height);
                        using (Graphics graphicsSrc = Graphics.FromImage(bmpSrc))
                        {
                            graphicsSrc.DrawImage(m_bmpScreen, rectDst, rectSrc, GraphicsUnit.Pixel);
                            Pen pen = new Pen(Color.Red);
                            // The red crosshair is drawn on the small copy before scaling and
                            // leaves the centre pixel (20,20) uncovered, so the pixel under the
                            // cursor keeps its own colour.
                            graphicsSrc.DrawLine(pen, ZOOM_SIZE / 2, 0, ZOOM_SIZE / 2, ZOOM_SIZE / 2 - 1);
                            graphicsSrc.DrawLine(pen, ZOOM_SIZE / 2, ZOOM_SIZE / 2 + 1, ZOOM_SIZE / 2, ZOOM_SIZE);
                            graphicsSrc.DrawLine(pen, 0, ZOOM_SIZE / 2, ZOOM_SIZE / 2 - 1, ZOOM_SIZE / 2);
                            graphicsSrc.DrawLine(pen, ZOOM_SIZE / 2 + 1, ZOOM_SIZE / 2, ZOOM_SIZE, ZOOM_SIZE / 2);
                        }

                        // Nearest-neighbour scaling turns each source pixel into a sharp 5 x 5
                        // block instead of a blur.
                        graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                        // The enlarged 200 x 200 image sits just below the caption strip, at (5,
                        // 23).
                        Rectangle rectDst2 = new Rectangle(
                            ROUNDED_RADIUS, ROUNDED_RADIUS + CAPTION_HEIGHT,
                            bmpSrc.Width * ZOOM_RATIO, bmpSrc.Height * ZOOM_RATIO);
                        graphics.DrawImage(bmpSrc, rectDst2, rectDst, GraphicsUnit.Pixel);
                    }

                    // Draw the promote message
                    brush = new SolidBrush(Color.White);
                    font = new Font(SystemFonts.DefaultFont.FontFamily.Name, 8);
                    // The prompt starts at y = 5 * 2 + 18 + 200 = 228, inside the last 18 pixels
                    // of the 246-pixel bitmap.
                    graphics.DrawString(strPromoteInfo, font, brush, new Point(
                        ROUNDED_RADIUS, ROUNDED_RADIUS * 2 + CAPTION_HEIGHT + ZOOM_SIZE * ZOOM_RATIO));
                    brush.Dispose();
                }

                // Determine the position of the magnifier
                if (m_ptZoomDisplay.X == ZOOM_DISPLAY_X_OFFSET)
                {
                    // While at the top-left, the magnifier jumps to the bottom-right once the
                    // cursor is left of and above its far edges, that is x < 220 and y < 256. Size
                    // is the maximized form's size.
                    if (m_nCursorX < m_ptZoomDisplay.X + bmpZoomDisplay.Width &&
                        m_nCursorY < m_ptZoomDisplay.Y + bmpZoomDisplay.Height)
                    {
                        m_ptZoomDisplay.X = Size.Width - ZOOM_DISPLAY_X_OFFSET - bmpZoomDisplay.Width;
                        m_ptZoomDisplay.Y = Size.Height - ZOOM_DISPLAY_Y_OFFSET - bmpZoomDisplay.Height;
                    }
                }
                else
                {
                    // While at the bottom-right, the magnifier returns to the top-left once the
                    // cursor is at or beyond its top-left corner on both axes.
                    if (m_nCursorX >= m_ptZoomDisplay.X && m_nCursorY >= m_ptZoomDisplay.Y)
                    {
                        m_ptZoomDisplay.X = ZOOM_DISPLAY_X_OFFSET;
                        m_ptZoomDisplay.Y = ZOOM_DISPLAY_Y_OFFSET;
                    }
                }

                // Draw the magnifier at the exact position
                Rectangle rectAlpha = new Rectangle(m_ptZoomDisplay, bmpZoomDisplay.Size);
                // A final check against the magnifier's exact rectangle moves it to the other
                // corner if the cursor still lies inside it.
                if (rectAlpha.Contains(m_nCursorX, m_nCursorY))
                {
                    if (m_ptZoomDisplay.X == ZOOM_DISPLAY_X_OFFSET)
                    {
                        m_ptZoomDisplay.X = Size.Width - ZOOM_DISPLAY_X_OFFSET - bmpZoomDisplay.Width;
                        m_ptZoomDisplay.Y = Size.Height - ZOOM_DISPLAY_Y_OFFSET - bmpZoomDisplay.Height;
                    }
                    else
                    {
                        m_ptZoomDisplay.X = ZOOM_DISPLAY_X_OFFSET;
                        m_ptZoomDisplay.Y = ZOOM_DISPLAY_Y_OFFSET;
                    }
                }

                // Display the magnifier
                e.Graphics.DrawImage(bmpZoomDisplay, m_ptZoomDisplay);
            }
        }

        protected void FrmPicPick_MouseDown(object sender, MouseEventArgs e)
        {
            // The right button cancels at any time, even during a drag.
            if (e.Button == MouseButtons.Right)
            {
                Cursor.Show();
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // The left button fixes the anchor, and the cursor fields then track the opposite
                // corner as the mouse moves.
                Cursor.Show();
                m_nStartX = e.X;
                m_nStartY = e.Y;
                m_bSelecting = true;
                Invalidate();
            }
        }

        private void FrmPicPick_MouseMove(object sender, MouseEventArgs e)
        {
            // Every move repaints the whole form, which is drawn through the back buffer enabled
            // by DoubleBuffered.
            m_nCursorX = e.X;
            m_nCursorY = e.Y;
            Invalidate();
        }

        private void FrmPicPick_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bSelecting)
            {
                m_bSelecting = false;
                m_nCursorX = e.X;
                m_nCursorY = e.Y;
                // OK is returned only if the release differs from the press on both axes, so the
                // result is at least 2 x 2. A click, or a purely horizontal or vertical drag,
                // leaves the picker open, and a new left press starts over.
                if (m_nCursorX != m_nStartX && m_nCursorY != m_nStartY)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void FrmPicPick_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shows the cursor again however the form closes, including a close that does not come
            // from a mouse button.
            Cursor.Show();
        }
    }
}
