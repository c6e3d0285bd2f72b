/*
 * Provides a fixed-size color picker control. It shows a grid of 10 columns with seven swatch
 * buttons in each: six theme rows and one standard row. A further button opens the system color
 * dialog. The constructor flattens the two color tables into one list, column by column, and draws
 * the shared frame bitmaps. The swatch buttons are created only in the Load handler, in that same
 * list order, so a button's index in m_listGenerateBtn equals its color's index in
 * m_listGenerateColor. Setting SelectedColor re-frames the matching swatch, and both click paths
 * set it before raising OnColorSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class PowerPointColorPicker : UserControl
    {
        /// <summary>
        /// Side length in pixels of every swatch and every frame bitmap; the frames draw their
        /// lines at coordinate 12, the last pixel.
        /// </summary>
        private const int PICKER_SIZE       = 13;
        /// <summary>
        /// Row index of the last theme shade row: rows 1 up to this one form one stacked strip, and
        /// any row beyond it is the standard row.
        /// </summary>
        private const int GENERATE_COUNT    = 5;
        private const int LEFT_OFFSET       = 3;
        /// <summary>
        /// Y position of row 0, placing it just below ThemeColorLbl, which spans y 2 to 22.
        /// </summary>
        private const int TOP_OFFSET        = 24;
        private const int EACH_OFFSET_X     = 4;
        /// <summary>
        /// Extra gap added under row 0, separating it from the shade strip.
        /// </summary>
        private const int FIRST_OFFSET_Y    = 5;
        /// <summary>
        /// Extra gap added only before the standard row, leaving room for StandardColorLbl.
        /// </summary>
        private const int LAST_OFFSET_Y     = 26;
        private const int COLUMN_COUNT      = 10;
        private const int THEME_ROW_COUNT   = 6;

        /// <summary>
        /// Standard Colors
        /// </summary>
        private readonly Color[] m_StandardColor = new Color[COLUMN_COUNT]
        {
            Color.FromArgb(0xc0, 0x00, 0x00),
            Color.FromArgb(0xff, 0x00, 0x00),
            Color.FromArgb(0xff, 0xc0, 0x00),
            Color.FromArgb(0xff, 0xff, 0x00),
            Color.FromArgb(0x92, 0xd0, 0x50),
            Color.FromArgb(0x00, 0xb0, 0x50),
            Color.FromArgb(0x00, 0xb0, 0xf0),
            Color.FromArgb(0x00, 0x70, 0xc0),
            Color.FromArgb(0x00, 0x20, 0x60),
            Color.FromArgb(0x70, 0x30, 0xa0)
        };
        /// <summary>
        /// Indexed [column, row]: each inner block is one column, whose first entry is the row 0
        /// swatch and whose next five entries are the shades stacked below it.
        /// </summary>
        private readonly Color[,] m_ThemeColor = new Color[COLUMN_COUNT, THEME_ROW_COUNT]
        {
            {
                Color.FromArgb(0xff, 0xff, 0xff),
                Color.FromArgb(0xf2, 0xf2, 0xf2),
                Color.FromArgb(0xd8, 0xd8, 0xd8),
                Color.FromArgb(0xbf, 0xbf, 0xbf),
                Color.FromArgb(0xa5, 0xa5, 0xa5),
                Color.FromArgb(0x80, 0x80, 0x80)
            },
            {
                Color.FromArgb(0x00, 0x00, 0x00),
                Color.FromArgb(0x7f, 0x7f, 0x7f),
                Color.FromArgb(0x59, 0x59, 0x59),
                Color.FromArgb(0x3f, 0x3f, 0x3f),
                Color.FromArgb(0x26, 0x26, 0x26),
                Color.FromArgb(0x0c, 0x0c, 0x0c)
            },
            {
                Color.FromArgb(0xee, 0xec, 0xe1),
                Color.FromArgb(0xdd, 0xd9, 0xc3),
                Color.FromArgb(0xc4, 0xbd, 0x97),
                Color.FromArgb(0x93, 0x89, 0x53),
                Color.FromArgb(0x49, 0x44, 0x29),
                Color.FromArgb(0x1d, 0x1b, 0x10)
            },
            {
                Color.FromArgb(0x1f, 0x49, 0x7d),
                Color.FromArgb(0xc6, 0xd9, 0xf0),
                Color.FromArgb(0x8d, 0xb3, 0xe2),
                Color.FromArgb(0x54, 0x8d, 0xd4),
                Color.FromArgb(0x18, 0x36, 0x5d),
                Color.FromArgb(0x0f, 0x24, 0x3e)
            },
            {
                Color.FromArgb(0x4f, 0x81, 0xbd),
                Color.FromArgb(0xdb, 0xe5, 0xf1),
                Color.FromArgb(0xb8, 0xcc, 0xe4),
                Color.FromArgb(0x95, 0xb3, 0xd7),
                Color.FromArgb(0x36, 0x60, 0x92),
                Color.FromArgb(0x24, 0x40, 0x61)
            },
            {
                Color.FromArgb(0xc0, 0x50, 0x4d),
                Color.FromArgb(0xf2, 0xdc, 0xdb),
                Color.FromArgb(0xe5, 0xb9, 0xb7),
                Color.FromArgb(0xd9, 0x96, 0x94),
                Color.FromArgb(0x95, 0x37, 0x34),
                Color.FromArgb(0x63, 0x24, 0x23)
            },
            {
                Color.FromArgb(0x9b, 0xbb, 0x59),
                Color.FromArgb(0xeb, 0xf1, 0xdd),
                Color.FromArgb(0xd7, 0xe3, 0xbc),
                Color.FromArgb(0xc3, 0xd6, 0x9b),
                Color.FromArgb(0x76, 0x92, 0x3c),
                Color.FromArgb(0x4f, 0x61, 0x28)
            },
            {
                Color.FromArgb(0x80, 0x64, 0xa2),
                Color.FromArgb(0xe5, 0xe0, 0xec),
                Color.FromArgb(0xcc, 0xc1, 0xd9),
                Color.FromArgb(0xb2, 0xa1, 0xc7),
                Color.FromArgb(0x5f, 0x49, 0x7a),
                Color.FromArgb(0x3f, 0x31, 0x51)
            },
            {
                Color.FromArgb(0x4b, 0xac, 0xc6),
                Color.FromArgb(0xdb, 0xee, 0xf3),
                Color.FromArgb(0xb7, 0xdd, 0xe8),
                Color.FromArgb(0x92, 0xcd, 0xdc),
                Color.FromArgb(0x31, 0x85, 0x9b),
                Color.FromArgb(0x20, 0x58, 0x67)
            },
            {
                Color.FromArgb(0xf7, 0x96, 0x46),
                Color.FromArgb(0xfd, 0xea, 0xda),
                Color.FromArgb(0xfb, 0xd5, 0xb5),
                Color.FromArgb(0xfa, 0xc0, 0x8f),
                Color.FromArgb(0xe3, 0x6c, 0x09),
                Color.FromArgb(0x97, 0x48, 0x06)
            }
        };

        /// <summary>
        /// Swatch colors in display order: column c, row r (0 to 6) sits at index c * 7 + r, and
        /// row 6 is the standard color.
        /// </summary>
        private List<Color> m_listGenerateColor;
        /// <summary>
        /// Swatch buttons, added by the Load handler in the same order as m_listGenerateColor;
        /// empty until the control has loaded.
        /// </summary>
        private List<ImageButton> m_listGenerateBtn;

        /// <summary>
        /// Frame shown on hover and also on press, for every swatch.
        /// </summary>
        private Bitmap m_bmpHover;
        private Bitmap m_bmpNormal;
        /// <summary>
        /// Variants of m_bmpNormal, each missing one or more edges so the five shade rows read as
        /// one framed strip: Top lacks the bottom edge, Center lacks both top and bottom, and
        /// Bottom lacks the top edge.
        /// </summary>
        private Bitmap m_bmpNormalTop;
        private Bitmap m_bmpNormalCenter;
        private Bitmap m_bmpNormalBottom;
        private Bitmap m_bmpSelected;

        /// <summary>
        /// Current selection; it is compared with swatches via ToArgb, so a named color and an
        /// unnamed one with the same ARGB value still match.
        /// </summary>
        private Color m_clrSelected;

        private IContainer components;
        private ImageButton OtherColorBtn;
        private Label ThemeColorLbl;
        private Label StandardColorLbl;

        /// <summary>
        /// Raised after SelectedColor is updated by a swatch click or an accepted color dialog;
        /// setting the property from code does not raise it.
        /// </summary>
        public event EventHandler OnColorSelected;

        public PowerPointColorPicker()
        {
            // InitializeComponent must run first, because it creates the labels and the button and
            // sets Name, all of which InitialText reads.
            InitializeComponent();
            InitialText();

            m_listGenerateColor = new List<Color>();
            // Each column adds its six theme entries, then its standard color, giving seven
            // consecutive entries per column and 70 in total.
            for (int nX = 0; nX < COLUMN_COUNT; nX++)
            {
                for (int nY = 0; nY < THEME_ROW_COUNT; nY++)
                {
                    m_listGenerateColor.Add(m_ThemeColor[nX, nY]);
                }
                m_listGenerateColor.Add(m_StandardColor[nX]);
            }            

            m_listGenerateBtn = new List<ImageButton>();            

            m_bmpHover = new Bitmap(PICKER_SIZE, PICKER_SIZE);            

            using (Graphics g = Graphics.FromImage(m_bmpHover))
            {
                // DrawRectangle covers width + 1 pixels, so 12 by 12 outlines the full 13-pixel
                // bitmap. Inflate(-1, -1) then draws a second ring one pixel inside, leaving the
                // interior unpainted.
                Rectangle rect = new Rectangle(0, 0, PICKER_SIZE - 1, PICKER_SIZE - 1);

                Pen penOrange = new Pen(Color.FromArgb(0xf2, 0x94, 0x36));
                Pen penLightOrange = new Pen(Color.FromArgb(0xff, 0xe2, 0x94));
                g.DrawRectangle(penOrange, rect);
                rect.Inflate(-1, -1);
                g.DrawRectangle(penLightOrange, rect);
            }

            // The same two-ring frame as the hover one, with a different outer color; it becomes
            // the normal image of the selected swatch.
            m_bmpSelected = new Bitmap(PICKER_SIZE, PICKER_SIZE);            

            using (Graphics g = Graphics.FromImage(m_bmpSelected))
            {
                Rectangle rect = new Rectangle(0, 0, PICKER_SIZE - 1, PICKER_SIZE - 1);

                Pen penRed = new Pen(Color.FromArgb(0xef, 0x48, 0x10));
                Pen penLightOrange = new Pen(Color.FromArgb(0xff, 0xe2, 0x94));
                g.DrawRectangle(penRed, rect);
                rect.Inflate(-1, -1);
                g.DrawRectangle(penLightOrange, rect);
            }            

            // Frame with all four edges, used for row 0 and the standard row.
            m_bmpNormal = new Bitmap(PICKER_SIZE, PICKER_SIZE);

            using (Graphics g = Graphics.FromImage(m_bmpNormal))
            {
                Pen penBorder = new Pen(Color.FromArgb(0xe2, 0xe4, 0xe7));
                g.DrawLine(penBorder, 0, 0, 12, 0);
                g.DrawLine(penBorder, 12, 0, 12, 12);
                g.DrawLine(penBorder, 12, 12, 0, 12);
                g.DrawLine(penBorder, 0, 12, 0, 0);                
            }

            m_bmpNormalTop = new Bitmap(PICKER_SIZE, PICKER_SIZE);

            using (Graphics g = Graphics.FromImage(m_bmpNormalTop))
            {
                Pen penBorder = new Pen(Color.FromArgb(0xe2, 0xe4, 0xe7));
                g.DrawLine(penBorder, 0, 0, 12, 0);
                g.DrawLine(penBorder, 12, 0, 12, 12);                
                g.DrawLine(penBorder, 0, 12, 0, 0);
            }

            m_bmpNormalCenter = new Bitmap(PICKER_SIZE, PICKER_SIZE);

            using (Graphics g = Graphics.FromImage(m_bmpNormalCenter))
            {
                Pen penBorder = new Pen(Color.FromArgb(0xe2, 0xe4, 0xe7));                
                g.DrawLine(penBorder, 12, 0, 12, 12);                
                g.DrawLine(penBorder, 0, 12, 0, 0);
            }
            
            m_bmpNormalBottom = new Bitmap(PICKER_SIZE, PICKER_SIZE);

            using (Graphics g = Graphics.FromImage(m_bmpNormalBottom))
            {
                Pen penBorder = new Pen(Color.FromArgb(0xe2, 0xe4, 0xe7));
                g.DrawLine(penBorder, 12, 0, 12, 12);
                g.DrawLine(penBorder, 12, 12, 0, 12);                
                g.DrawLine(penBorder, 0, 12, 0, 0);
            }
        }

        /// <summary>
        /// Initialize Text
        /// </summary>
        private void InitialText()
        {
            // Replaces the designer text with strings from Lang.GetResource, keyed by the
            // control's Name and each child's key.
            ThemeColorLbl.Text      = Lang.GetResource(Name, "ThemeColorLbl", "");
            StandardColorLbl.Text   = Lang.GetResource(Name, "StandardColorLbl", "");

            OtherColorBtn.Text      = Lang.GetResource(Name, "OtherColorBtn", "");
        }

        private void PowerPointColorPicker_Load(object sender, EventArgs e)
        {
            int nIndex = 0;
            ImageButton btn;

            foreach (Color clr in m_listGenerateColor)
            {
                // nIndex / 7 gives the column and nIndex % 7 the row, undoing the layout of
                // m_listGenerateColor; for example, index 15 becomes column 2, row 1.
                btn = CreateImageButton(nIndex / 7, nIndex % 7);
                btn.BackColor = clr;

                // Applies a SelectedColor set before loading, because UpdateSelectedBtn had no
                // buttons to mark at that time.
                if (clr.ToArgb() == m_clrSelected.ToArgb())
                {                    
                    btn.BmpNormal = m_bmpSelected;
                }

                m_listGenerateBtn.Add(btn);
                nIndex++;
            }
        }

        /// <summary>
        /// Update Selected Button Status
        /// </summary>
        private void UpdateSelectedBtn()
        {
            int nIndex = 0;

            foreach (ImageButton btn in m_listGenerateBtn)
            {
                // Every swatch whose color matches gets the selected frame; all others return to
                // the frame for their row, which clears the previous selection.
                if (btn.BackColor.ToArgb() == m_clrSelected.ToArgb())
                {
                    btn.BmpNormal = m_bmpSelected;
                }
                else
                {                    
                    // Buttons were added in list order, so the same index arithmetic as the Load
                    // handler recovers each button's row.
                    btn.BmpNormal = GetNormalBitmap(nIndex / 7, nIndex % 7);
                }
                nIndex++;
            }
        }

        /// <summary>
        /// Get normal bitmap
        /// </summary>
        private Bitmap GetNormalBitmap(int nX, int nY)
        {
            // Picks the frame by row: row 1 is the top of the shade strip, rows 2 to 4 its middle,
            // row 5 its bottom, and rows 0 and 6 stand alone with a full frame.
            if (1 == nY)
            {
                return m_bmpNormalTop;
            }

            if (1 < nY && nY < GENERATE_COUNT)
            {
                return m_bmpNormalCenter;                
            }
            
            if (nY == GENERATE_COUNT)
            {
                return m_bmpNormalBottom;                
            }            
            
            return m_bmpNormal;
        }

        /// <summary>
        /// Create Image Button
        /// </summary>
        private ImageButton CreateImageButton(int nX, int nY)
        {
            Point pos = new Point();
            // Columns are 17 pixels apart (13 for the swatch plus 4 for the gap): column 9 starts
            // at 3 + 153 = 156 and ends at 168, inside the 172-pixel width.
            pos.X = LEFT_OFFSET + nX * (PICKER_SIZE + EACH_OFFSET_X);
            // Rows 1 to 5 touch with no gap. Traced: row 0 at 24, row 1 at 24 + 13 + 5 = 42, row 5
            // at 94, row 6 at 24 + 78 + 5 + 26 = 133, just below StandardColorLbl (110 to 130).
            pos.Y = TOP_OFFSET + nY * PICKER_SIZE;

            if (nY > 0)
            {
                pos.Y += FIRST_OFFSET_Y;
            }

            if (nY > GENERATE_COUNT)
            {
                pos.Y += LAST_OFFSET_Y;
            }

            ImageButton btn = new ImageButton();
            btn.BmpDisable  = null;
            btn.BmpHover    = m_bmpHover;
            btn.BmpNormal   = GetNormalBitmap(nX, nY);
            btn.BmpPress    = m_bmpHover;
            btn.Location    = pos;
            // Joins the column and row digits, so column 3, row 4 gives "ColorBtn34"; both are
            // single digits, so the names stay distinct.
            btn.Name        = "ColorBtn" + nX.ToString() + nY.ToString();
            btn.Size        = new Size(PICKER_SIZE, PICKER_SIZE);
            btn.UseVisualStyleBackColor = true;
            btn.Click       += new EventHandler(ColorBtn_Click);

            Controls.Add(btn);

            return btn;
        }

        /// <summary>
        /// Color Button Click
        /// </summary>
        private void ColorBtn_Click(object sender, EventArgs e)
        {
            // The sender's position in m_listGenerateBtn is also its color's position in
            // m_listGenerateColor.
            int nIndex = m_listGenerateBtn.IndexOf((ImageButton)sender);
            // Going through the property rather than the field refreshes the swatch frames before
            // listeners are notified.
            SelectedColor = m_listGenerateColor[nIndex];

            if (OnColorSelected != null)
            {
                OnColorSelected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Other Color Button Click
        /// </summary>
        private void OtherColorBtn_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            // Opens the dialog at the current selection; cancelling leaves SelectedColor unchanged
            // and raises no event.
            dialog.Color = m_clrSelected;

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // set selected color
            SelectedColor = dialog.Color;

            // call on color selected
            if (OnColorSelected != null)
            {
                OnColorSelected(this, new EventArgs());
            }
        }

        /************************************************************************/
        /* Property                                                     */
        /************************************************************************/
        #region Property

        public Color SelectedColor
        {
            get
            {
                return m_clrSelected;
            }
            set
            {                
                m_clrSelected = value;
                // Safe to call before Load: with no buttons yet the loop does nothing, and the
                // Load handler applies the stored color later.
                UpdateSelectedBtn();
            }
        }
        #endregion

        /// <summary>
        /// Disposes the component container when one exists and disposal is explicit, then lets the
        /// base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two section labels and the color-dialog button at fixed positions and wires
        /// the Load handler that creates the swatches. The minimum, maximum and actual sizes are
        /// all 172 by 175, the area the swatch offsets are laid out for.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PowerPointColorPicker));
            ThemeColorLbl       = new Label();
            StandardColorLbl    = new Label();
            OtherColorBtn       = new ImageButton();
            SuspendLayout();

            ThemeColorLbl.BackColor = SystemColors.Control;
            ThemeColorLbl.Location  = new Point(2, 2);
            ThemeColorLbl.Name      = "ThemeColorLbl";
            ThemeColorLbl.Padding   = new Padding(8, 0, 0, 0);
            ThemeColorLbl.Size      = new Size(167, 21);
            ThemeColorLbl.TabIndex  = 1;
            ThemeColorLbl.Text      = "Default Color";
            ThemeColorLbl.TextAlign = ContentAlignment.MiddleLeft;

            StandardColorLbl.BackColor  = SystemColors.Control;
            StandardColorLbl.Location   = new Point(2, 110);
            StandardColorLbl.Name       = "StandardColorLbl";
            StandardColorLbl.Padding    = new Padding(8, 0, 0, 0);
            StandardColorLbl.Size       = new Size(167, 21);
            StandardColorLbl.TabIndex   = 2;
            StandardColorLbl.Text       = "Standard Color";
            StandardColorLbl.TextAlign  = ContentAlignment.MiddleLeft;

            OtherColorBtn.BmpDisable    = null;
            OtherColorBtn.BmpHover      = (Bitmap)resources.GetObject("OtherColorBtn.BmpHover");
            OtherColorBtn.BmpNormal     = (Bitmap)resources.GetObject("OtherColorBtn.BmpNormal");
            OtherColorBtn.BmpPress      = (Bitmap)resources.GetObject("OtherColorBtn.BmpPress");
            OtherColorBtn.Location      = new Point(0, 148);
            OtherColorBtn.Name          = "OtherColorBtn";
            OtherColorBtn.Padding       = new Padding(30, 2, 0, 0);
            OtherColorBtn.Size          = new Size(170, 24);
            OtherColorBtn.TabIndex      = 0;
            OtherColorBtn.Text          = "OtherColorButton";
            OtherColorBtn.TextAlign     = ContentAlignment.MiddleLeft;
            OtherColorBtn.UseVisualStyleBackColor = true;
            OtherColorBtn.Click         += new EventHandler(OtherColorBtn_Click);

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode       = AutoScaleMode.Font;
            BackColor           = Color.White;
            Controls.Add(StandardColorLbl);
            Controls.Add(ThemeColorLbl);
            Controls.Add(OtherColorBtn);
            MaximumSize         = new Size(172, 175);
            MinimumSize         = new Size(172, 175);
            Name                = "PowerPointColorPicker";
            Size                = new Size(172, 175);
            Load                += new EventHandler(PowerPointColorPicker_Load);
            ResumeLayout(false);
        }
    }
}
