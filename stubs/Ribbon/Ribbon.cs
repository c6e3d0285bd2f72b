// Stand-in for the third-party WinForms ribbon control (the control itself), which no package
// registry serves. Written from the program's callers only: it shows the orb, the tab headers
// and the selected tab's panels with their items, in plain painting, and turns the user's
// clicks into the items' events; drop-downs, the orb menu and combo lists open as ToolStrip
// drop-downs (a list box for combos, so long lists scroll). The items are in RibbonItems.cs.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms
{
    public class Ribbon : Control
    {
        private const int TAB_H = 24;       // the orb and tab header row
        private const int CAPTION_H = 16;   // panel caption at the bottom
        private const int ROW_H = 22;       // one row of small items
        private const int GAP = 3;
        private const int ARROW_W = 12;     // drop-down arrow of a button, arrow box of a text box

        private List<RibbonTab> m_lstTabs = new List<RibbonTab>();
        private RibbonOrbDropDown m_OrbDropDown = new RibbonOrbDropDown();
        private string m_strOrbText = "";
        private Image m_OrbImage;
        private bool m_bOrbVisible = true;
        private RibbonOrbStyle m_OrbStyle = RibbonOrbStyle.Office_2010;
        private bool m_bCaptionBarVisible = true;
        private bool m_bMinimized;
        private Padding m_TabsMargin;
        private Padding m_TextMargin;

        private RibbonTab m_SelTab;
        private Rectangle m_rcOrb;
        private bool m_bLayoutDirty = true;
        private List<RibbonItem> m_lstHitItems = new List<RibbonItem>();
        private List<RibbonItem> m_lstGroups = new List<RibbonItem>();
        private RibbonItem m_HoverItem;
        private RibbonItem m_PressedItem;
        private Dictionary<Image, Image> m_dicDisabledImages = new Dictionary<Image, Image>();
        private Dictionary<object, ToolStripDropDownMenu> m_dicMenus = new Dictionary<object, ToolStripDropDownMenu>();
        private ToolTip m_ToolTip = new ToolTip();

        // The combo list and the in-place text box.
        private ToolStripDropDown m_ddList;
        private ToolStripControlHost m_tsListHost;
        private ListBox m_lbList;
        private RibbonComboBox m_ListCombo;
        private List<RibbonItem> m_lstListItems = new List<RibbonItem>();
        private TextBox m_tbEdit;
        private RibbonTextBox m_EditItem;

        public Ribbon()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            Dock = DockStyle.Top;
            Height = 115;
            BackColor = Color.FromArgb(245, 246, 247);

            m_tbEdit = new TextBox();
            m_tbEdit.BorderStyle = BorderStyle.None;
            m_tbEdit.Visible = false;
            m_tbEdit.KeyDown += EditKeyDown;
            m_tbEdit.LostFocus += delegate { EndEdit(true); };
            Controls.Add(m_tbEdit);
        }

        #region Properties the callers set

        public List<RibbonTab> Tabs
        {
            get { return m_lstTabs; }
        }

        public RibbonOrbDropDown OrbDropDown
        {
            get { return m_OrbDropDown; }
        }

        public string OrbText
        {
            get { return m_strOrbText; }
            set { m_strOrbText = value ?? ""; ItemChanged(); }
        }

        public Image OrbImage
        {
            get { return m_OrbImage; }
            set { m_OrbImage = value; ItemChanged(); }
        }

        public bool OrbVisible
        {
            get { return m_bOrbVisible; }
            set { m_bOrbVisible = value; ItemChanged(); }
        }

        public RibbonOrbStyle OrbStyle
        {
            get { return m_OrbStyle; }
            // This value is only stored and is never read when painting, so the orb is always a
            // flat blue rectangle here, whereas the library draws the orb in the chosen Office
            // style.
            set { m_OrbStyle = value; }
        }

        public bool CaptionBarVisible
        {
            get { return m_bCaptionBarVisible; }
            set { m_bCaptionBarVisible = value; }
        }

        public bool Minimized
        {
            get { return m_bMinimized; }
            // This value is only stored and is never read by layout or painting, so the panels
            // always show here, whereas the library's minimized ribbon shows only the tab row.
            set { m_bMinimized = value; }
        }

        public Padding TabsMargin
        {
            get { return m_TabsMargin; }
            set { m_TabsMargin = value; ItemChanged(); }
        }

        public Padding TextMargin
        {
            get { return m_TextMargin; }
            set { m_TextMargin = value; }
        }

        #endregion

        internal void ItemChanged()
        {
            m_bLayoutDirty = true;
            Invalidate();
        }

        internal void TextBoxTextSet(RibbonTextBox item)
        {
            if (item == m_EditItem && m_tbEdit.Text != item.TextBoxText)
            {
                m_tbEdit.Text = item.TextBoxText;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ItemChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ItemChanged();
        }

        #region Layout

        private int TextWidth(string strText)
        {
            if (string.IsNullOrEmpty(strText))
            {
                return 0;
            }
            return TextRenderer.MeasureText(strText, Font).Width;
        }

        private static bool HasArrow(RibbonButton button)
        {
            return button.Style == RibbonButtonStyle.DropDown || button.Style == RibbonButtonStyle.SplitDropDown;
        }

        private bool ShowsLabel(RibbonTextBox box)
        {
            return box.MaxSizeMode != RibbonElementSizeMode.Compact && box.Text.Length > 0;
        }

        /// <summary>
        /// An up-down's box grows to show its whole value (a time such as 00:00:00:000).
        /// </summary>
        private int BoxWidth(RibbonTextBox box)
        {
            return (box is RibbonUpDown) ? Math.Max(box.TextBoxWidth, TextWidth(box.TextBoxText) + 6) : box.TextBoxWidth;
        }

        private int SmallItemWidth(RibbonItem item, RibbonElementSizeMode mode)
        {
            if (item is RibbonTextBox)
            {
                RibbonTextBox box = (RibbonTextBox)item;
                return (ShowsLabel(box) ? TextWidth(box.Text) + 4 : 0) + BoxWidth(box) + ARROW_W + 2;
            }
            if (item is RibbonButton)
            {
                RibbonButton button = (RibbonButton)item;
                int nWidth = (mode == RibbonElementSizeMode.Compact) ? 22 : 16 + 8 + TextWidth(button.Text) + 6;
                return nWidth + (HasArrow(button) ? ARROW_W : 0);
            }
            if (item is RibbonItemGroup)
            {
                return LayoutGroup((RibbonItemGroup)item, 0, 0, false);
            }
            return 0;
        }

        private void Place(RibbonItem item, Rectangle rc, bool bHit, RibbonElementSizeMode mode)
        {
            item.m_Owner = this;
            item.Bounds = rc;
            item.m_LayoutMode = mode;
            if (bHit)
            {
                m_lstHitItems.Add(item);
            }
        }

        /// <summary>
        /// The items of a group side by side, buttons in compact size. Returns the width.
        /// </summary>
        private int LayoutGroup(RibbonItemGroup group, int x, int y, bool bPlace)
        {
            int nLeft = x;
            foreach (RibbonItem item in group.Items)
            {
                if (!item.Visible)
                {
                    continue;
                }
                RibbonElementSizeMode mode = (item is RibbonButton) ? RibbonElementSizeMode.Compact : item.MaxSizeMode;
                int nWidth = SmallItemWidth(item, mode);
                if (bPlace)
                {
                    Place(item, new Rectangle(x, y, nWidth, ROW_H), true, mode);
                }
                x += nWidth;
            }
            if (bPlace)
            {
                Place(group, new Rectangle(nLeft, y, x - nLeft, ROW_H), false, group.MaxSizeMode);
                m_lstGroups.Add(group);
            }
            return x - nLeft;
        }

        /// <summary>
        /// The buttons of a list in a grid. Returns the width.
        /// </summary>
        private int LayoutButtonList(RibbonButtonList list, int x, int y, int nRows)
        {
            List<RibbonButton> lstButtons = list.Buttons.FindAll(b => b.Visible);
            int nCols = Math.Max(1, list.ItemsWideInLargeMode);
            if (list.FlowToBottom)
            {
                nCols = Math.Max(1, (lstButtons.Count + nRows - 1) / nRows);
            }
            int nCellW = 22;
            foreach (RibbonButton button in lstButtons)
            {
                nCellW = Math.Max(nCellW, SmallItemWidth(button, list.ButtonsSizeMode));
            }
            int nUsedCols = 0;
            int nUsedRows = 0;
            for (int i = 0; i < lstButtons.Count; i++)
            {
                int nCol = list.FlowToBottom ? i / nRows : i % nCols;
                int nRow = list.FlowToBottom ? i % nRows : i / nCols;
                lstButtons[i].m_ParentList = list;
                Place(lstButtons[i], new Rectangle(x + nCol * nCellW, y + nRow * ROW_H, nCellW, ROW_H), true, list.ButtonsSizeMode);
                nUsedCols = Math.Max(nUsedCols, nCol + 1);
                nUsedRows = Math.Max(nUsedRows, nRow + 1);
            }
            Place(list, new Rectangle(x, y, nUsedCols * nCellW, nUsedRows * ROW_H), false, list.ButtonsSizeMode);
            return nUsedCols * nCellW;
        }

        /// <summary>
        /// The usual panel: large buttons take a whole column, the small items stack three to a
        /// column. Returns the width.
        /// </summary>
        private int LayoutColumns(RibbonPanel panel, int x, int y, int nHeight)
        {
            int nRows = Math.Max(1, nHeight / ROW_H);
            int nLeft = x;
            int nRow = 0;
            int nColW = 0;
            foreach (RibbonItem item in panel.Items)
            {
                if (!item.Visible)
                {
                    continue;
                }
                bool bLarge = item is RibbonButton && item.MaxSizeMode == RibbonElementSizeMode.Large;
                if (bLarge || item is RibbonButtonList || item is RibbonSeparator || nRow == nRows)
                {
                    if (nRow > 0)
                    {
                        x += nColW + GAP;
                        nRow = 0;
                        nColW = 0;
                    }
                }
                if (item is RibbonButtonList)
                {
                    x += LayoutButtonList((RibbonButtonList)item, x, y, nRows) + GAP;
                }
                else if (item is RibbonSeparator)
                {
                    Place(item, new Rectangle(x, y, 5, nHeight), false, item.MaxSizeMode);
                    x += 5 + GAP;
                }
                else if (bLarge)
                {
                    RibbonButton button = (RibbonButton)item;
                    int nWidth = Math.Max(32, TextWidth(button.Text) + (HasArrow(button) ? ARROW_W : 0)) + 8;
                    Place(item, new Rectangle(x, y, nWidth, nHeight), true, RibbonElementSizeMode.Large);
                    x += nWidth + GAP;
                }
                else
                {
                    int nWidth = SmallItemWidth(item, item.MaxSizeMode);
                    if (item is RibbonItemGroup)
                    {
                        LayoutGroup((RibbonItemGroup)item, x, y + nRow * ROW_H, true);
                    }
                    else
                    {
                        Place(item, new Rectangle(x, y + nRow * ROW_H, nWidth, ROW_H), true, item.MaxSizeMode);
                    }
                    nColW = Math.Max(nColW, nWidth);
                    nRow++;
                }
            }
            if (nRow > 0)
            {
                x += nColW + GAP;
            }
            return Math.Max(0, x - nLeft - GAP);
        }

        /// <summary>
        /// FlowsTo = Right: the items in rows, wrapped so that they fit in the panel's rows.
        /// Returns the width.
        /// </summary>
        private int LayoutRows(RibbonPanel panel, int x, int y, int nHeight)
        {
            int nRows = Math.Max(1, nHeight / ROW_H);
            List<RibbonItem> lstItems = panel.Items.FindAll(i => i.Visible);
            List<int> lstWidths = lstItems.ConvertAll(i => SmallItemWidth(i, i.MaxSizeMode));
            int nTotal = 0;
            int nWidest = 0;
            foreach (int n in lstWidths)
            {
                nTotal += n + GAP;
                nWidest = Math.Max(nWidest, n);
            }
            int nLimit = Math.Max(nWidest, nTotal / nRows);
            while (CountRows(lstWidths, nLimit) > nRows && nLimit < nTotal)
            {
                nLimit += 10;
            }

            int nRow = 0;
            int nRowX = 0;
            int nMaxX = 0;
            for (int i = 0; i < lstItems.Count; i++)
            {
                if (nRowX > 0 && nRowX + lstWidths[i] > nLimit)
                {
                    nRow++;
                    nRowX = 0;
                }
                Rectangle rc = new Rectangle(x + nRowX, y + nRow * ROW_H, lstWidths[i], ROW_H);
                if (lstItems[i] is RibbonItemGroup)
                {
                    LayoutGroup((RibbonItemGroup)lstItems[i], rc.X, rc.Y, true);
                }
                else
                {
                    Place(lstItems[i], rc, true, lstItems[i].MaxSizeMode == RibbonElementSizeMode.Large
                        ? RibbonElementSizeMode.Medium : lstItems[i].MaxSizeMode);
                }
                nRowX += lstWidths[i] + GAP;
                nMaxX = Math.Max(nMaxX, nRowX - GAP);
            }
            return nMaxX;
        }

        private static int CountRows(List<int> lstWidths, int nLimit)
        {
            int nRows = 1;
            int nRowX = 0;
            foreach (int n in lstWidths)
            {
                if (nRowX > 0 && nRowX + n > nLimit)
                {
                    nRows++;
                    nRowX = 0;
                }
                nRowX += n + GAP;
            }
            return nRows;
        }

        private void LayoutRibbon()
        {
            m_bLayoutDirty = false;
            m_lstHitItems.Clear();
            m_lstGroups.Clear();

            int x = 2;
            m_rcOrb = Rectangle.Empty;
            if (m_bOrbVisible)
            {
                int nWidth = Math.Max(TextWidth(m_strOrbText) + 20, m_OrbImage != null ? m_OrbImage.Width + 8 : 40);
                m_rcOrb = new Rectangle(x, 1, nWidth, TAB_H - 2);
                x += nWidth + 4;
            }
            x += m_TabsMargin.Left;
            foreach (RibbonTab tab in m_lstTabs)
            {
                tab.m_Owner = this;
                tab.HeaderBounds = Rectangle.Empty;
                if (tab.Visible)
                {
                    int nWidth = TextWidth(tab.Text) + 20;
                    tab.HeaderBounds = new Rectangle(x, 2, nWidth, TAB_H - 2);
                    x += nWidth + 2;
                }
            }
            if (m_SelTab == null || !m_SelTab.Visible || !m_lstTabs.Contains(m_SelTab))
            {
                m_SelTab = m_lstTabs.Find(t => t.Visible);
            }
            if (m_SelTab == null)
            {
                return;
            }

            int nTop = TAB_H + 3;
            int nHeight = Height - TAB_H - CAPTION_H - 6;
            x = 3;
            foreach (RibbonPanel panel in m_SelTab.Panels)
            {
                panel.m_Owner = this;
                panel.Bounds = Rectangle.Empty;
                if (!panel.Visible)
                {
                    continue;
                }
                int nContent = (panel.FlowsTo == RibbonPanelFlowDirection.Right)
                    ? LayoutRows(panel, x + 4, nTop, nHeight)
                    : LayoutColumns(panel, x + 4, nTop, nHeight);
                int nWidth = Math.Max(nContent + 8, TextWidth(panel.Text) + 12);
                panel.Bounds = new Rectangle(x, TAB_H + 1, nWidth, Height - TAB_H - 3);
                x += nWidth + 2;
            }
        }

        private void EnsureLayout()
        {
            if (m_bLayoutDirty)
            {
                LayoutRibbon();
            }
        }

        #endregion

        #region Painting

        private Image DisabledImage(Image img)
        {
            Image imgDisabled;
            if (!m_dicDisabledImages.TryGetValue(img, out imgDisabled))
            {
                imgDisabled = RibbonRenderer.CreateDisabledImage(img);
                m_dicDisabledImages[img] = imgDisabled;
            }
            return imgDisabled;
        }

        private static void DrawArrow(Graphics g, Rectangle rc, bool bUp, Color clr)
        {
            int cx = rc.X + rc.Width / 2;
            int cy = rc.Y + rc.Height / 2;
            Point[] pts = bUp
                ? new Point[] { new Point(cx - 3, cy + 2), new Point(cx + 3, cy + 2), new Point(cx, cy - 2) }
                : new Point[] { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) };
            using (Brush brush = new SolidBrush(clr))
            {
                g.FillPolygon(brush, pts);
            }
        }

        private Rectangle ArrowRect(RibbonButton button)
        {
            Rectangle rc = button.Bounds;
            if (button.m_LayoutMode == RibbonElementSizeMode.Large)
            {
                return new Rectangle(rc.X, rc.Bottom - 14, rc.Width, 14);
            }
            return new Rectangle(rc.Right - ARROW_W, rc.Y, ARROW_W, rc.Height);
        }

        private void PaintButton(Graphics g, RibbonButton button)
        {
            Rectangle rc = button.Bounds;
            rc.Width -= 1;
            rc.Height -= 1;
            bool bHover = button.Enabled && button == m_HoverItem;
            bool bPressed = bHover && button == m_PressedItem;
            if (button.Checked || bPressed)
            {
                using (Brush brush = new SolidBrush(bPressed ? Color.FromArgb(255, 200, 110) : Color.FromArgb(255, 225, 160)))
                {
                    g.FillRectangle(brush, rc);
                }
                g.DrawRectangle(Pens.DarkOrange, rc);
            }
            else if (bHover)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(255, 242, 205)))
                {
                    g.FillRectangle(brush, rc);
                }
                g.DrawRectangle(Pens.Orange, rc);
            }

            RibbonElementSizeMode mode = button.m_LayoutMode;
            Color clrText = button.Enabled ? ForeColor : SystemColors.GrayText;
            Image img = (mode == RibbonElementSizeMode.Large) ? (button.Image ?? button.SmallImage) : (button.SmallImage ?? button.Image);
            if (img != null && !button.Enabled)
            {
                img = DisabledImage(img);
            }
            bool bArrow = HasArrow(button);
            if (mode == RibbonElementSizeMode.Large)
            {
                Rectangle rcImg = new Rectangle(rc.X + (rc.Width - 32) / 2, rc.Y + 3, 32, 32);
                if (img != null)
                {
                    g.DrawImage(img, rcImg);
                }
                Rectangle rcText = new Rectangle(rc.X, rcImg.Bottom + 2, rc.Width, rc.Bottom - rcImg.Bottom - 2);
                TextRenderer.DrawText(g, button.Text + (bArrow ? " ▾" : ""), Font, rcText, clrText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
            }
            else
            {
                Rectangle rcImg = new Rectangle(rc.X + 3, rc.Y + (rc.Height - 16) / 2, 16, 16);
                if (img != null)
                {
                    g.DrawImage(img, rcImg);
                }
                if (mode == RibbonElementSizeMode.Compact)
                {
                    if (!bHover && !button.Checked)
                    {
                        g.DrawRectangle(SystemPens.ControlLight, rc);
                    }
                }
                else
                {
                    Rectangle rcText = new Rectangle(rcImg.Right + 4, rc.Y, rc.Right - rcImg.Right - 4, rc.Height);
                    TextRenderer.DrawText(g, button.Text, Font, rcText, clrText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                if (bArrow)
                {
                    Rectangle rcArrow = ArrowRect(button);
                    if (button.Style == RibbonButtonStyle.SplitDropDown && (bHover || button.Checked))
                    {
                        g.DrawLine(Pens.Orange, rcArrow.X, rcArrow.Y + 2, rcArrow.X, rcArrow.Bottom - 2);
                    }
                    DrawArrow(g, rcArrow, false, clrText);
                }
            }
        }

        private Rectangle TextBoxRect(RibbonTextBox box)
        {
            Rectangle rc = box.Bounds;
            int nWidth = BoxWidth(box);
            return new Rectangle(rc.Right - ARROW_W - 2 - nWidth, rc.Y + 2, nWidth, rc.Height - 4);
        }

        private Rectangle TextArrowRect(RibbonTextBox box)
        {
            Rectangle rc = box.Bounds;
            return new Rectangle(rc.Right - ARROW_W - 2, rc.Y + 2, ARROW_W, rc.Height - 4);
        }

        private void PaintTextBox(Graphics g, RibbonTextBox box)
        {
            Color clrText = box.Enabled ? ForeColor : SystemColors.GrayText;
            Rectangle rcBox = TextBoxRect(box);
            Rectangle rcArrow = TextArrowRect(box);
            if (ShowsLabel(box))
            {
                Rectangle rcLabel = new Rectangle(box.Bounds.X, box.Bounds.Y, rcBox.X - box.Bounds.X, box.Bounds.Height);
                TextRenderer.DrawText(g, box.Text, Font, rcLabel, clrText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            g.FillRectangle(box.Enabled ? Brushes.White : SystemBrushes.Control, Rectangle.Union(rcBox, rcArrow));
            TextRenderer.DrawText(g, box.TextBoxText, Font, new Rectangle(rcBox.X + 2, rcBox.Y, rcBox.Width - 2, rcBox.Height), clrText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (box.Enabled && box == m_HoverItem)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(255, 242, 205)))
                {
                    g.FillRectangle(brush, rcArrow);
                }
            }
            g.DrawRectangle(box.Enabled && box == m_HoverItem ? Pens.Orange : SystemPens.ControlDark,
                new Rectangle(rcBox.X, rcBox.Y, rcBox.Width + rcArrow.Width, rcBox.Height - 1));
            g.DrawLine(SystemPens.ControlDark, rcArrow.X, rcArrow.Y, rcArrow.X, rcArrow.Bottom - 1);
            if (box is RibbonUpDown)
            {
                int nHalf = rcArrow.Height / 2;
                DrawArrow(g, new Rectangle(rcArrow.X, rcArrow.Y, rcArrow.Width, nHalf), true, clrText);
                DrawArrow(g, new Rectangle(rcArrow.X, rcArrow.Y + nHalf, rcArrow.Width, rcArrow.Height - nHalf), false, clrText);
            }
            else
            {
                DrawArrow(g, rcArrow, false, clrText);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;

            // The tab row, then the selected tab's body.
            using (Brush brush = new SolidBrush(Color.FromArgb(225, 230, 238)))
            {
                g.FillRectangle(brush, 0, 0, Width, TAB_H);
            }
            g.DrawLine(SystemPens.ControlDark, 0, TAB_H, Width, TAB_H);
            g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);

            if (m_bOrbVisible)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(43, 87, 154)))
                {
                    g.FillRectangle(brush, m_rcOrb);
                }
                if (m_OrbImage != null)
                {
                    g.DrawImage(m_OrbImage, m_rcOrb.X + 4, m_rcOrb.Y + (m_rcOrb.Height - m_OrbImage.Height) / 2);
                }
                else
                {
                    TextRenderer.DrawText(g, m_strOrbText, Font, m_rcOrb, Color.White,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            foreach (RibbonTab tab in m_lstTabs)
            {
                if (tab.HeaderBounds.IsEmpty)
                {
                    continue;
                }
                if (tab == m_SelTab)
                {
                    g.FillRectangle(new SolidBrush(BackColor), tab.HeaderBounds.X, tab.HeaderBounds.Y, tab.HeaderBounds.Width, tab.HeaderBounds.Height + 1);
                    g.DrawLines(SystemPens.ControlDark, new Point[] { new Point(tab.HeaderBounds.X, TAB_H), new Point(tab.HeaderBounds.X, tab.HeaderBounds.Y),
                        new Point(tab.HeaderBounds.Right, tab.HeaderBounds.Y), new Point(tab.HeaderBounds.Right, TAB_H) });
                }
                TextRenderer.DrawText(g, tab.Text, Font, tab.HeaderBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            if (m_SelTab == null)
            {
                return;
            }

            foreach (RibbonPanel panel in m_SelTab.Panels)
            {
                if (panel.Bounds.IsEmpty)
                {
                    continue;
                }
                Rectangle rc = panel.Bounds;
                g.DrawLine(SystemPens.ControlDark, rc.Right, rc.Y + 3, rc.Right, rc.Bottom - 3);
                TextRenderer.DrawText(g, panel.Text, Font, new Rectangle(rc.X, rc.Bottom - CAPTION_H - 1, rc.Width, CAPTION_H),
                    panel.Enabled ? SystemColors.ControlDarkDark : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                foreach (RibbonItem item in panel.Items)
                {
                    if (item is RibbonSeparator && item.Visible)
                    {
                        int cx = item.Bounds.X + item.Bounds.Width / 2;
                        g.DrawLine(SystemPens.ControlDark, cx, item.Bounds.Y + 2, cx, item.Bounds.Bottom - 2);
                    }
                }
            }
            foreach (RibbonItem group in m_lstGroups)
            {
                Rectangle rc = group.Bounds;
                g.DrawRectangle(SystemPens.ControlLight, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
            }
            foreach (RibbonItem item in m_lstHitItems)
            {
                if (item is RibbonButton)
                {
                    PaintButton(g, (RibbonButton)item);
                }
                else if (item is RibbonTextBox)
                {
                    PaintTextBox(g, (RibbonTextBox)item);
                }
            }
        }

        #endregion

        #region Mouse

        private RibbonItem HitTest(Point pt)
        {
            foreach (RibbonItem item in m_lstHitItems)
            {
                if (item.Bounds.Contains(pt))
                {
                    return item;
                }
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            EnsureLayout();
            RibbonItem item = HitTest(e.Location);
            if (item != m_HoverItem)
            {
                m_HoverItem = item;
                m_ToolTip.SetToolTip(this, item == null ? "" : item.ToolTip);
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_HoverItem = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            EndEdit(true);
            EnsureLayout();
            if (m_rcOrb.Contains(e.Location))
            {
                ShowMenu(m_OrbDropDown, m_OrbDropDown.MenuItems, new Point(m_rcOrb.X, m_rcOrb.Bottom), true);
                return;
            }
            foreach (RibbonTab tab in m_lstTabs)
            {
                if (tab.HeaderBounds.Contains(e.Location))
                {
                    m_SelTab = tab;
                    ItemChanged();
                    return;
                }
            }
            RibbonItem item = HitTest(e.Location);
            m_HoverItem = item;
            m_PressedItem = null;
            if (item == null || !item.Enabled)
            {
                return;
            }
            if (item is RibbonComboBox)
            {
                RibbonComboBox combo = (RibbonComboBox)item;
                if (combo.AllowTextEdit && TextBoxRect(combo).Contains(e.Location))
                {
                    BeginEdit(combo);
                }
                else
                {
                    ShowList(combo);
                }
            }
            else if (item is RibbonUpDown)
            {
                RibbonUpDown upDown = (RibbonUpDown)item;
                Rectangle rcArrow = TextArrowRect(upDown);
                if (rcArrow.Contains(e.Location))
                {
                    upDown.OnUpDownClicked(e.Y < rcArrow.Y + rcArrow.Height / 2, e);
                }
                else if (upDown.AllowTextEdit && TextBoxRect(upDown).Contains(e.Location))
                {
                    BeginEdit(upDown);
                }
            }
            else if (item is RibbonButton)
            {
                RibbonButton button = (RibbonButton)item;
                if (button.Style == RibbonButtonStyle.DropDown
                    || (button.Style == RibbonButtonStyle.SplitDropDown && ArrowRect(button).Contains(e.Location)))
                {
                    ShowButtonDropDown(button);
                }
                else
                {
                    m_PressedItem = button;
                    Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            RibbonItem pressed = m_PressedItem;
            m_PressedItem = null;
            if (pressed != null)
            {
                Invalidate();
                if (pressed.Enabled && pressed.Bounds.Contains(e.Location))
                {
                    ((RibbonButton)pressed).PerformClick();
                }
            }
        }

        #endregion

        #region Drop-downs

        private void ShowButtonDropDown(RibbonButton button)
        {
            button.OnDropDownShowing();
            Rectangle rc = button.Bounds;
            ShowMenu(button, button.DropDownItems, new Point(rc.X, rc.Bottom), false);
        }

        private void ShowMenu(object key, List<RibbonItem> lstItems, Point pt, bool bLargeImages)
        {
            ToolStripDropDownMenu menu = FillMenu(key, lstItems, bLargeImages);
            menu.Show(this, pt);
        }

        /// <summary>
        /// One drop-down per owner, filled again from its items each time it opens, so that
        /// Text, Enabled, Visible and Checked are always current. Clicking a button item raises
        /// its click (PerformClick); a DropDown-style item opens a sub-menu of its own items.
        /// </summary>
        private ToolStripDropDownMenu FillMenu(object key, List<RibbonItem> lstItems, bool bLargeImages)
        {
            ToolStripDropDownMenu menu;
            if (!m_dicMenus.TryGetValue(key, out menu))
            {
                menu = new ToolStripDropDownMenu();
                if (bLargeImages)
                {
                    menu.ImageScalingSize = new Size(32, 32);
                }
                m_dicMenus[key] = menu;
            }
            menu.Font = Font;
            menu.ShowImageMargin = !lstItems.Exists(i => i is RibbonHost);
            menu.Items.Clear();
            foreach (RibbonItem item in lstItems)
            {
                item.m_Owner = this;
                if (!item.Visible)
                {
                    continue;
                }
                if (item is RibbonSeparator)
                {
                    if (item.Text.Length == 0)
                    {
                        menu.Items.Add(new ToolStripSeparator());
                    }
                    else
                    {
                        ToolStripLabel label = new ToolStripLabel(item.Text);
                        label.Font = new Font(Font, FontStyle.Bold);
                        label.ForeColor = SystemColors.ControlDarkDark;
                        menu.Items.Add(label);
                    }
                }
                else if (item is RibbonHost)
                {
                    RibbonHost host = (RibbonHost)item;
                    if (host.HostedControl != null)
                    {
                        if (host.m_tsHost == null)
                        {
                            host.m_tsHost = new ToolStripControlHost(host.HostedControl);
                        }
                        host.HostedControl.Visible = true;
                        menu.Items.Add(host.m_tsHost);
                    }
                }
                else if (item is RibbonButton)
                {
                    RibbonButton button = (RibbonButton)item;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(button.Text,
                        bLargeImages ? (button.Image ?? button.SmallImage) : (button.SmallImage ?? button.Image));
                    menuItem.Enabled = button.Enabled;
                    menuItem.Checked = button.Checked;
                    if (button.Style == RibbonButtonStyle.DropDown && button.DropDownItems.Count > 0)
                    {
                        menuItem.DropDown = FillMenu(button, button.DropDownItems, false);
                        menuItem.DropDownOpening += delegate
                        {
                            button.OnDropDownShowing();
                            FillMenu(button, button.DropDownItems, false);
                        };
                    }
                    else
                    {
                        menuItem.Click += delegate { button.PerformClick(); };
                    }
                    menu.Items.Add(menuItem);
                }
            }
            return menu;
        }

        /// <summary>
        /// The combo's items in a list box, which scrolls when they are more than fit in
        /// DropDownMaxHeight. A click on an entry picks it.
        /// </summary>
        private void ShowList(RibbonComboBox combo)
        {
            if (m_ddList == null)
            {
                m_lbList = new ListBox();
                m_lbList.IntegralHeight = false;
                m_lbList.BorderStyle = BorderStyle.None;
                m_lbList.MouseClick += ListMouseClick;
                m_lbList.KeyDown += ListKeyDown;
                m_tsListHost = new ToolStripControlHost(m_lbList);
                m_tsListHost.AutoSize = false;
                m_tsListHost.Margin = Padding.Empty;
                m_tsListHost.Padding = Padding.Empty;
                m_ddList = new ToolStripDropDown();
                m_ddList.Padding = new Padding(1);
                m_ddList.Items.Add(m_tsListHost);
            }
            m_ListCombo = combo;
            m_lstListItems = combo.DropDownItems.FindAll(i => i.Visible);
            m_lbList.Font = Font;
            m_lbList.BeginUpdate();
            m_lbList.Items.Clear();
            foreach (RibbonItem item in m_lstListItems)
            {
                m_lbList.Items.Add(item.Text);
            }
            m_lbList.EndUpdate();
            int nSel = m_lstListItems.IndexOf(combo.SelectedItem);
            m_lbList.SelectedIndex = (nSel >= 0) ? nSel : m_lstListItems.FindIndex(i => i.Text == combo.TextBoxText);

            int nItemH = m_lbList.ItemHeight;
            int nMaxH = combo.DropDownMaxHeight > 0 ? combo.DropDownMaxHeight : nItemH * 20;
            int nHeight = Math.Max(nItemH, Math.Min(nMaxH, nItemH * m_lstListItems.Count + 4));
            Rectangle rcBox = Rectangle.Union(TextBoxRect(combo), TextArrowRect(combo));
            int nWidth = rcBox.Width;
            foreach (RibbonItem item in m_lstListItems)
            {
                nWidth = Math.Max(nWidth, Math.Min(400, TextWidth(item.Text) + SystemInformation.VerticalScrollBarWidth + 8));
            }
            m_lbList.Size = new Size(nWidth, nHeight);
            m_tsListHost.Size = m_lbList.Size;
            m_ddList.Show(this, new Point(rcBox.X, rcBox.Bottom));
            m_lbList.Focus();
        }

        private void PickListItem(int nIndex)
        {
            RibbonComboBox combo = m_ListCombo;
            m_ddList.Close();
            if (combo != null && nIndex >= 0 && nIndex < m_lstListItems.Count)
            {
                combo.OnDropDownItemClicked(m_lstListItems[nIndex]);
            }
        }

        private void ListMouseClick(object sender, MouseEventArgs e)
        {
            PickListItem(m_lbList.IndexFromPoint(e.Location));
        }

        private void ListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                PickListItem(m_lbList.SelectedIndex);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                m_ddList.Close();
            }
        }

        #endregion

        #region In-place text editing

        private void BeginEdit(RibbonTextBox box)
        {
            Rectangle rc = TextBoxRect(box);
            m_EditItem = null;
            m_tbEdit.Font = Font;
            m_tbEdit.Text = box.TextBoxText;
            m_tbEdit.Bounds = new Rectangle(rc.X + 2, rc.Y + (rc.Height - m_tbEdit.PreferredHeight) / 2 + 1,
                rc.Width - 3, m_tbEdit.PreferredHeight);
            m_EditItem = box;
            m_tbEdit.Visible = true;
            m_tbEdit.Focus();
            m_tbEdit.SelectAll();
        }

        /// <summary>
        /// Ends the in-place edit; with bCommit the typed text becomes TextBoxText (and raises
        /// TextBoxTextChanged once), so a value is applied when the user has finished typing it.
        /// </summary>
        private void EndEdit(bool bCommit)
        {
            RibbonTextBox box = m_EditItem;
            if (box != null)
            {
                m_EditItem = null;
                m_tbEdit.Visible = false;
                if (bCommit)
                {
                    box.TextBoxText = m_tbEdit.Text;
                }
                Invalidate();
            }
        }

        private void EditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Enter);
            }
        }

        #endregion
    }
}
