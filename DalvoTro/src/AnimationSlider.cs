/*
 * A WinForms control that draws a horizontal strip cut into BlockCount near-equal blocks, labels
 * them with numbers and fills every block up to SelectedIndex with SELECTED_COLOR. Two block
 * bitmaps are cached by GenerateBlockImage, rebuilt on resize and on count changes, and stretched
 * into each block when painting. Mouse clicks pick a block through HitTest and raise
 * SelectedIndexChange. Mouse moves set the hover index, whose label is painted in black.
 */
namespace DalvoTro
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class AnimationSlider : UserControl
    {
        /// <summary>
        /// Read only when the block bitmaps are built, so a change shows after the next resize or
        /// BlockCount change.
        /// </summary>
        public static Color SELECTED_COLOR = Color.FromArgb(255, 255, 153);

        /// <summary>
        /// Above this many blocks, labels show only the last digit.
        /// </summary>
        const int ONE_TEXT_BOUND = 20;
        /// <summary>
        /// At this many blocks or more, no labels are drawn.
        /// </summary>
        const int NO_TEXT_BOUND = 33;

        private IContainer components;

        /// <summary>
        /// 生成分割块的数量
        /// </summary>
        private int m_nBlockCount;

        /// <summary>
        /// 分割块图像
        /// </summary>
        private Bitmap m_bmpBlock;

        /// <summary>
        /// 选中的分块图象
        /// </summary>
        private Bitmap m_bmpSelect;

        /// <summary>
        /// 选择的分割块号
        /// </summary>
        private int m_nSelectedIndex = -1;

        /// <summary>
        /// 鼠标悬停位置
        /// </summary>
        private int m_nHoverIndex = -1;

        /// <summary>
        /// Raised by a click on a different block and by the SelectedIndex setter, only when the
        /// stored index changes.
        /// </summary>
        public event EventHandler SelectedIndexChange;

        /// <summary>
        /// 清除系统使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器控件的控制 - 不要编辑这
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AnimationSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "AnimationSlider";
            this.Size = new System.Drawing.Size(300, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AnimationSlider_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AnimationSlider_MouseDown);
            this.MouseLeave += new System.EventHandler(this.AnimationSlider_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AnimationSlider_MouseMove);
            this.Resize += new System.EventHandler(this.AnimationSlider_Resize);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 构造
        /// </summary>
        public AnimationSlider()
        {
            InitializeComponent();
            // The count field starts at 0, so the setter accepts 1, builds the first bitmaps and
            // paints a single block.
            BlockCount = 1;
        }

        /// <summary>
        /// Block edges come from Width * i / count in integer math, as in Paint, so the blocks tile
        /// the width exactly: Width 100 and 3 blocks give spans 0–33, 33–66 and 66–100. It returns
        /// -1 when no block holds the point, including when there are no blocks.
        /// </summary>
        private int HitTest(int x, int y)
        {
            for (int i = 0; i < m_nBlockCount; i++)
            {
                Rectangle rect = new Rectangle(
                    this.ClientRectangle.Width * i / m_nBlockCount,
                    0,
                    this.ClientRectangle.Width * (i + 1) / m_nBlockCount - this.ClientRectangle.Width * i / m_nBlockCount,
                    this.ClientRectangle.Height);

                if (rect.Contains(x, y))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 画出来啊
        /// </summary>
        private void AnimationSlider_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn until a block count, and with it the bitmaps, exists.
            if (m_nBlockCount == 0)
            {
                return;
            }

            Pen pen = new Pen(Color.FromArgb(166, 166, 166));
            Brush brush = new SolidBrush(Color.FromArgb(217, 217, 217));
            Font font = new Font("Arial", 8);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < m_nBlockCount; i++)
            {
                int nBlockStartPos = this.ClientRectangle.Width * i / m_nBlockCount;
                int nBlockEndPos = this.ClientRectangle.Width * (i + 1) / m_nBlockCount;

                Rectangle drawRect = new Rectangle(nBlockStartPos, 0, nBlockEndPos - nBlockStartPos, this.ClientRectangle.Height);
                // Selection fills cumulatively: every block up to and including the selected one
                // uses the highlight image, and -1 highlights none.
                if (i <= m_nSelectedIndex)
                {
                    // Cached bitmaps are Width / count wide and get stretched to each block's real
                    // width, e.g. 33 pixels into the 34-pixel last block.
                    e.Graphics.DrawImage(m_bmpSelect, drawRect);
                }
                else
                {
                    e.Graphics.DrawImage(m_bmpBlock, drawRect);
                }

                // DrawRectangle covers one pixel past the height, so shrinking keeps the bottom
                // edge inside the control.
                drawRect.Height--;
                e.Graphics.DrawRectangle(pen, drawRect);

                if (m_nBlockCount < NO_TEXT_BOUND)
                {
                    int nDrawValue = i + 1;
                    if (m_nBlockCount > ONE_TEXT_BOUND)                    
                    {
                        // With 21 to 32 blocks only the last digit fits, e.g. block 12 is labelled
                        // "2".
                        nDrawValue = nDrawValue % 10;
                    }

                    if (i == m_nHoverIndex)
                    {
                        e.Graphics.DrawString(nDrawValue.ToString(), font, Brushes.Black, drawRect, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(nDrawValue.ToString(), font, brush, drawRect, sf);
                    }
                }
            }

            // Outer frame is one pixel smaller for the same reason as the block outlines.
            Rectangle drawRect2 = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
            e.Graphics.DrawRectangle(pen, drawRect2);

            pen.Dispose();
        }

        private void AnimationSlider_MouseDown(object sender, MouseEventArgs e)
        {
            // A click that hits no block yields -1, which clears the selection.
            int nIndex = HitTest(e.X, e.Y);
            if (m_nSelectedIndex != nIndex)
            {
                m_nSelectedIndex = nIndex;
                // Repaints before notifying, so handlers see the new state.
                this.Invalidate();

                if (SelectedIndexChange != null)
                {
                    SelectedIndexChange(this, new EventArgs());
                }
            }
        }

        private void AnimationSlider_MouseLeave(object sender, EventArgs e)
        {
            // Drops the black label once the pointer leaves.
            m_nHoverIndex = -1;
            this.Invalidate();
        }

        private void AnimationSlider_MouseMove(object sender, MouseEventArgs e)
        {
            m_nHoverIndex = HitTest(e.X, e.Y);
            this.Invalidate();
        }

        private void GenerateBlockImage()
        {
            // 生成分割块等宽度的图片
            // A resize before the constructor sets the count (autoscaling at another DPI or font)
            // finds no blocks yet.
            int nWidth = m_nBlockCount == 0 ? 0 : this.ClientRectangle.Width / m_nBlockCount;
            // With no blocks, more blocks than pixels across, or a zero height, the old images are
            // kept, since a Bitmap cannot be zero-sized.
            if (nWidth == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

            if (m_bmpBlock != null)
            {
                // Old bitmaps are released before being replaced.
                m_bmpBlock.Dispose();
            }

            if (m_bmpSelect != null)
            {
                m_bmpSelect.Dispose();
            }

            m_bmpBlock = new Bitmap(nWidth, this.ClientRectangle.Height);
            Rectangle blockRect = new Rectangle(0, 0, m_bmpBlock.Width, m_bmpBlock.Height);
            // Start and end colors are identical, so the block image gets one color.
            Brush blockBrush = DalvoTro.Notes.CNoteShape.CreateLinearGradientBrush(
                blockRect,
                Color.FromArgb(255, 255, 255),
                Color.FromArgb(255, 255, 255),
                DalvoTro.Notes.LineadGradientDirection.LeftTop_RightBottom);

            using (Graphics g = Graphics.FromImage(m_bmpBlock))
            {
                g.FillRectangle(blockBrush, blockRect);
            }
            blockBrush.Dispose();

            m_bmpSelect = new Bitmap(nWidth, this.ClientRectangle.Height);
            blockRect = new Rectangle(0, 0, m_bmpSelect.Width, m_bmpSelect.Height);
            blockBrush = DalvoTro.Notes.CNoteShape.CreateLinearGradientBrush(
                blockRect,
                SELECTED_COLOR,
                SELECTED_COLOR,
                DalvoTro.Notes.LineadGradientDirection.LeftTop_RightBottom);
            using (Graphics g = Graphics.FromImage(m_bmpSelect))
            {
                g.FillRectangle(blockBrush, blockRect);
            }
            blockBrush.Dispose();
        }

        /// <summary>
        /// 设置和读取分割块的数量
        /// </summary>
        public int BlockCount
        {
            get
            {
                return m_nBlockCount;
            }

            set
            {
                // Zero, negative and unchanged counts are ignored, so the count never returns to 0
                // once set.
                if (value == m_nBlockCount || value <= 0)
                {
                    return;
                }

                m_nBlockCount = value;
                // Old indices may exceed the new count, so selection and hover reset. No
                // SelectedIndexChange event is raised here.
                m_nSelectedIndex = -1;
                m_nHoverIndex = -1;

                GenerateBlockImage();
                this.Invalidate();
            }
        }

        public int SelectedIndex 
        { 
            get
            {
                return m_nSelectedIndex;
            }

            set
            {
                int old = m_nSelectedIndex;
                // Only an upper cap is applied. A value of BlockCount or more stores BlockCount,
                // which highlights every block because every index is below it.
                m_nSelectedIndex = Math.Min(value, m_nBlockCount);

                if (old != m_nSelectedIndex && SelectedIndexChange != null)
                {
                    SelectedIndexChange(this, new EventArgs());
                }

                // Repaints even when the index is unchanged.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Block under the pointer, or -1 when the pointer is outside every block.
        /// </summary>
        public int HoverIndex 
        { 
            get
            {
                return m_nHoverIndex;
            }
        }

        private void AnimationSlider_Resize(object sender, EventArgs e)
        {
            // Rebuilds the bitmaps at the new block size, so stretching stays within a pixel.
            GenerateBlockImage();
            this.Invalidate();
        }
    }
}
