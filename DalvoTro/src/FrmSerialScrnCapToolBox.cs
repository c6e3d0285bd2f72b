/*
 * Runs an always-on-top tool window for serial screen capture, in one of two modes set by the
 * constructor used. In manual mode each capture button maps to a CaptureMethod passed to the
 * ManualSerialScrnCap, and each non-empty ScreenCaptured event adds a numbered item to a preview
 * list that slides open. In boundary mode the user picks a capture area, and then the
 * startSerialCapture callback is invoked. showingTimer and hidingTimer animate the height, and
 * each turns the other off so only one runs. On closing, DialogResult reports whether anything was
 * captured or started.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmSerialScrnCapToolBox : Form
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button fullScreenBtn;
        private Button windowBtn;
        private Button regionBtn;
        private Button fixedRegionBtn;
        private Button repeatBtn;
        private Button stopBtn;
        private ToolTip toolTip1;
        private Label separator;
        private Button showPreviewListBtn;
        private TableLayoutPanel tableLayoutPanel1;
        private Timer showingTimer;
        private Timer hidingTimer;
        private ImageList thumbnailsList;
        private Label Horizontalseparator;
        private Panel panel1;
        private Label noImageLabel;
        private SlideListView previewList;
        private ContextMenuStrip deleteCaptureCxtMenu;
        private ToolStripMenuItem deleteImageBtn;

        /// <summary>
        /// Height of the button strip, read after layout. The collapsed form height is
        /// MinimumHeight plus this, and the expanded height adds PreviewListHeight.
        /// </summary>
        private int ButtonPanelHeight;
        private SerialScreenCapture serialCapture;
        /// <summary>
        /// Pre-incremented before use, so items are labelled from "1". It is never decremented on
        /// delete, so labels keep rising and can skip numbers.
        /// </summary>
        private int captureCounter;
        private ScreenCaptureHelper screenCaptureHelper;
        /// <summary>
        /// Set only by the boundary-mode constructor and null in manual mode. Returns whether the
        /// capture run started.
        /// </summary>
        private SerialCaptureCallBack startSerialCapture;
        /// <summary>
        /// Set once the callback returns true, and forces DialogResult OK when the form closes.
        /// </summary>
        private bool bDalvoTroStarted;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table with a 52px button row, an 8px separator row and a fill row
        /// for the preview panel. The string Tags on the capture buttons are matched to hotkey
        /// names in InitialToolTips, and the tooltips set here are overwritten there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.fullScreenBtn = new Button();
            this.windowBtn = new Button();
            this.regionBtn = new Button();
            this.fixedRegionBtn = new Button();
            this.repeatBtn = new Button();
            this.stopBtn = new Button();
            this.separator = new Label();
            this.showPreviewListBtn = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.noImageLabel = new Label();
            this.previewList = new SlideListView();
            this.thumbnailsList = new ImageList(this.components);
            this.Horizontalseparator = new Label();
            this.showingTimer = new Timer(this.components);
            this.hidingTimer = new Timer(this.components);
            this.deleteCaptureCxtMenu = new ContextMenuStrip(this.components);
            this.deleteImageBtn = new ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.deleteCaptureCxtMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.fullScreenBtn);
            this.flowLayoutPanel1.Controls.Add(this.windowBtn);
            this.flowLayoutPanel1.Controls.Add(this.regionBtn);
            this.flowLayoutPanel1.Controls.Add(this.fixedRegionBtn);
            this.flowLayoutPanel1.Controls.Add(this.repeatBtn);
            this.flowLayoutPanel1.Controls.Add(this.stopBtn);
            this.flowLayoutPanel1.Controls.Add(this.separator);
            this.flowLayoutPanel1.Controls.Add(this.showPreviewListBtn);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(381, 52);
            this.flowLayoutPanel1.TabIndex = 1;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // fullScreenBtn
            // 
            this.fullScreenBtn.BackgroundImage = DalvoTro.Properties.Resources.capScreen_fullScreen32;
            this.fullScreenBtn.BackgroundImageLayout = ImageLayout.Center;
            this.fullScreenBtn.FlatAppearance.BorderSize = 0;
            this.fullScreenBtn.FlatStyle = FlatStyle.Flat;
            this.fullScreenBtn.Location = new Point(10, 10);
            this.fullScreenBtn.Margin = new Padding(10);
            this.fullScreenBtn.Name = "fullScreenBtn";
            this.fullScreenBtn.Size = new Size(32, 32);
            this.fullScreenBtn.TabIndex = 0;
            this.fullScreenBtn.Tag = "Full Screen Capture";
            this.toolTip1.SetToolTip(this.fullScreenBtn, "擷取全螢幕");
            this.fullScreenBtn.UseVisualStyleBackColor = true;
            // 
            // windowBtn
            // 
            this.windowBtn.BackgroundImage = DalvoTro.Properties.Resources.capScreenWindow32;
            this.windowBtn.BackgroundImageLayout = ImageLayout.Center;
            this.windowBtn.FlatAppearance.BorderSize = 0;
            this.windowBtn.FlatStyle = FlatStyle.Flat;
            this.windowBtn.Location = new Point(62, 10);
            this.windowBtn.Margin = new Padding(10);
            this.windowBtn.Name = "windowBtn";
            this.windowBtn.Size = new Size(32, 32);
            this.windowBtn.TabIndex = 1;
            this.windowBtn.Tag = "Window's Screen Capture";
            this.toolTip1.SetToolTip(this.windowBtn, "擷取視窗");
            this.windowBtn.UseVisualStyleBackColor = true;
            // 
            // regionBtn
            // 
            this.regionBtn.BackgroundImage = DalvoTro.Properties.Resources.capScreenRegion;
            this.regionBtn.BackgroundImageLayout = ImageLayout.Center;
            this.regionBtn.FlatAppearance.BorderSize = 0;
            this.regionBtn.FlatStyle = FlatStyle.Flat;
            this.regionBtn.Location = new Point(114, 10);
            this.regionBtn.Margin = new Padding(10);
            this.regionBtn.Name = "regionBtn";
            this.regionBtn.Size = new Size(32, 32);
            this.regionBtn.TabIndex = 2;
            this.regionBtn.Tag = "Region Screen Capture";
            this.toolTip1.SetToolTip(this.regionBtn, "矩形區域");
            this.regionBtn.UseVisualStyleBackColor = true;
            // 
            // fixedRegionBtn
            // 
            this.fixedRegionBtn.BackgroundImage = DalvoTro.Properties.Resources.capScreenFixedRegion32;
            this.fixedRegionBtn.BackgroundImageLayout = ImageLayout.Center;
            this.fixedRegionBtn.FlatAppearance.BorderSize = 0;
            this.fixedRegionBtn.FlatStyle = FlatStyle.Flat;
            this.fixedRegionBtn.Location = new Point(166, 10);
            this.fixedRegionBtn.Margin = new Padding(10);
            this.fixedRegionBtn.Name = "fixedRegionBtn";
            this.fixedRegionBtn.Size = new Size(32, 32);
            this.fixedRegionBtn.TabIndex = 3;
            this.fixedRegionBtn.Tag = "Fixed Region Screen Capture";
            this.toolTip1.SetToolTip(this.fixedRegionBtn, "固定區域擷取");
            this.fixedRegionBtn.UseVisualStyleBackColor = true;
            // 
            // repeatBtn
            // 
            this.repeatBtn.BackgroundImage = DalvoTro.Properties.Resources.capScreen_Refresh32;
            this.repeatBtn.BackgroundImageLayout = ImageLayout.Center;
            this.repeatBtn.FlatAppearance.BorderSize = 0;
            this.repeatBtn.FlatStyle = FlatStyle.Flat;
            this.repeatBtn.Location = new Point(218, 10);
            this.repeatBtn.Margin = new Padding(10);
            this.repeatBtn.Name = "repeatBtn";
            this.repeatBtn.Size = new Size(32, 32);
            this.repeatBtn.TabIndex = 4;
            this.repeatBtn.Tag = "Repeat Last Screen Capture";
            this.toolTip1.SetToolTip(this.repeatBtn, "重復上次擷取區域");
            this.repeatBtn.UseVisualStyleBackColor = true;
            // 
            // stopBtn
            // 
            this.stopBtn.BackgroundImage = DalvoTro.Properties.Resources.redSquare;
            this.stopBtn.BackgroundImageLayout = ImageLayout.Center;
            this.stopBtn.FlatAppearance.BorderSize = 0;
            this.stopBtn.FlatStyle = FlatStyle.Flat;
            this.stopBtn.Location = new Point(270, 10);
            this.stopBtn.Margin = new Padding(10);
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.Size = new Size(32, 32);
            this.stopBtn.TabIndex = 5;
            this.toolTip1.SetToolTip(this.stopBtn, "完成擷取");
            this.stopBtn.UseVisualStyleBackColor = true;
            this.stopBtn.Click += new EventHandler(this.stopBtn_Click);
            // 
            // separator
            // 
            this.separator.Anchor = AnchorStyles.None;
            this.separator.BorderStyle = BorderStyle.Fixed3D;
            this.separator.Location = new Point(315, 18);
            this.separator.Name = "separator";
            this.separator.Size = new Size(2, 16);
            this.separator.TabIndex = 6;
            // 
            // showPreviewListBtn
            // 
            this.showPreviewListBtn.BackgroundImage = DalvoTro.Properties.Resources.triangle_down_16;
            this.showPreviewListBtn.BackgroundImageLayout = ImageLayout.Center;
            this.showPreviewListBtn.FlatAppearance.BorderSize = 0;
            this.showPreviewListBtn.FlatStyle = FlatStyle.Flat;
            this.showPreviewListBtn.Location = new Point(330, 10);
            this.showPreviewListBtn.Margin = new Padding(10);
            this.showPreviewListBtn.Name = "showPreviewListBtn";
            this.showPreviewListBtn.Size = new Size(32, 32);
            this.showPreviewListBtn.TabIndex = 7;
            this.toolTip1.SetToolTip(this.showPreviewListBtn, "擷圖清單");
            this.showPreviewListBtn.UseVisualStyleBackColor = true;
            this.showPreviewListBtn.Click += new EventHandler(this.showCapturedListBtn_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.Horizontalseparator, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(381, 479);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // Horizontalseparator
            // 
            this.Horizontalseparator.BorderStyle = BorderStyle.FixedSingle;
            this.Horizontalseparator.Dock = DockStyle.Top;
            this.Horizontalseparator.Location = new Point(3, 52);
            this.Horizontalseparator.Name = "Horizontalseparator";
            this.Horizontalseparator.Size = new Size(375, 2);
            this.Horizontalseparator.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.noImageLabel);
            this.panel1.Controls.Add(this.previewList);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 60);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(381, 419);
            this.panel1.TabIndex = 4;
            // 
            // noImageLabel
            // 
            this.noImageLabel.AutoSize = true;
            this.noImageLabel.Location = new Point(122, 232);
            this.noImageLabel.Name = "noImageLabel";
            this.noImageLabel.Size = new Size(93, 12);
            this.noImageLabel.TabIndex = 4;
            this.noImageLabel.Text = "尚未擷取圖片唷!";
            // 
            // thumbnailsList
            // 
            this.thumbnailsList.ColorDepth = ColorDepth.Depth32Bit;
            this.thumbnailsList.ImageSize = new Size(16, 16);
            this.thumbnailsList.TransparentColor = Color.Transparent;
            // 
            // showingTimer
            // 
            this.showingTimer.Interval = 5;
            this.showingTimer.Tick += new EventHandler(this.showingTimer_Tick);
            // 
            // hidingTimer
            // 
            this.hidingTimer.Interval = 5;
            this.hidingTimer.Tick += new EventHandler(this.hidingTimer_Tick);
            // 
            // deleteCaptureCxtMenu
            // 
            this.deleteCaptureCxtMenu.Items.AddRange(new ToolStripItem[] { this.deleteImageBtn });
            this.deleteCaptureCxtMenu.Name = "deleteCaptureCxtMenu";
            this.deleteCaptureCxtMenu.Size = new Size(137, 26);
            // 
            // deleteImageBtn
            // 
            this.deleteImageBtn.Name = "deleteImageBtn";
            this.deleteImageBtn.Size = new Size(136, 22);
            this.deleteImageBtn.Text = "刪除此擷圖";
            this.deleteImageBtn.Click += new EventHandler(this.deleteCaptureCxtMenu_Click);
            // 
            // previewList
            // 
            this.previewList.BorderStyle = BorderStyle.None;
            this.previewList.Dock = DockStyle.Fill;
            this.previewList.LargeImageList = this.thumbnailsList;
            this.previewList.Location = new Point(0, 0);
            this.previewList.m_nDropIndex = 0;
            this.previewList.Margin = new Padding(0);
            this.previewList.MultiSelect = false;
            this.previewList.Name = "previewList";
            this.previewList.OwnerDraw = true;
            this.previewList.Size = new Size(381, 419);
            this.previewList.TabIndex = 3;
            this.previewList.UseCompatibleStateImageBehavior = false;
            this.previewList.KeyDown += new KeyEventHandler(this.previewList_KeyDown);
            this.previewList.MouseClick += new MouseEventHandler(this.previewList_MouseClick);
            // 
            // FrmSerialScrnCapToolBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(234, 240, 240);
            this.ClientSize = new Size(381, 479);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSerialScrnCapToolBox";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "連續擷圖工具箱";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FrmSerialScrnCap_FormClosing);
            this.Load += new EventHandler(this.FrmSerialScrnCap_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.deleteCaptureCxtMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pixels added or removed per timer tick. Opening 450px takes 22 steps of 20 to reach 440,
        /// then one tick snaps the last 10, for 23 ticks in all.
        /// </summary>
        private readonly int popSpeed = 20;
        private readonly int PreviewListHeight = 450;
        /// <summary>
        /// Caption plus frame height, i.e. the non-client part that Height includes on top of the
        /// client rows.
        /// </summary>
        private readonly int MinimumHeight = SystemInformation.ToolWindowCaptionHeight +
                                             SystemInformation.FixedFrameBorderSize.Height;

        /// <summary>
        /// Manual-mode constructor. serialCapture must be assigned before InitializeText, which
        /// checks its runtime type, and InitializeComponent must run first because every control is
        /// created there.
        /// </summary>
        public FrmSerialScrnCapToolBox(SerialScreenCapture serialCapture)
        {
            InitializeComponent();
            this.serialCapture = serialCapture;
            InitializeText();
            InitialToolTips();

            ButtonPanelHeight = flowLayoutPanel1.Height;
            // Places the window at 80% across and 20% down the primary screen; for 1920x1080 that
            // is (1536, 216). StartPosition is Manual, so this location is used.
            Location = new Point((int)(Screen.PrimaryScreen.Bounds.Width * 0.8f), (int)(Screen.PrimaryScreen.Bounds.Height * 0.2f));
            (serialCapture as ManualSerialScrnCap).m_ScreenCaptureHelper.ScreenCaptured += ImageAdded;
            fullScreenBtn.Click += ScreenCaptureButtons_Click;
            windowBtn.Click += ScreenCaptureButtons_Click;
            regionBtn.Click += ScreenCaptureButtons_Click;
            fixedRegionBtn.Click += ScreenCaptureButtons_Click;
            repeatBtn.Click += ScreenCaptureButtons_Click;
            // Repeat is offered only when the helper remembers a previous capture method.
            repeatBtn.Visible = (serialCapture as ManualSerialScrnCap).m_ScreenCaptureHelper.LastTimeCaptureMethod != CaptureMethod.None;
            repeatBtn.Enabled = true;

            if (serialCapture is ManualSerialScrnCap)
            {
                stopBtn.Visible = false;
            }

            // "Show" means the list is collapsed and the next toggle click expands it.
            showPreviewListBtn.Tag = "Show";
        }

        private void InitializeText()
        {
            if (serialCapture is ManualSerialScrnCap)
            {
                this.Text = Lang.GetResource("FrmSerialScrnCapToolBox", "manualToolBox", "");
            }
            else
            {
                this.Text = Lang.GetResource("FrmSerialScrnCapToolBox", "autoToolBox", "");
            }
            this.noImageLabel.Text = Lang.GetResource("FrmSerialScrnCapToolBox", "noImage", "");
        }

        /// <summary>
        /// Replaces the designer tooltips with localized text, then appends the matching hotkey. A
        /// button whose Tag string equals a hotkey's HotkeyName gets ", " plus that hotkey's text,
        /// and the break keeps it to one suffix. This runs before the boundary-mode constructor
        /// replaces Tags with CaptureMethod values, and before showPreviewListBtn gets its Tag.
        /// Buttons without a string Tag at this point get no suffix.
        /// </summary>
        private void InitialToolTips()
        {
            toolTip1.SetToolTip(fullScreenBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "fullScreenBtn", ""));
            toolTip1.SetToolTip(windowBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "windowBtn", ""));
            toolTip1.SetToolTip(regionBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "regionBtn", ""));
            toolTip1.SetToolTip(fixedRegionBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "fixRegionBtn", ""));
            toolTip1.SetToolTip(repeatBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "repeatBtn", ""));
            toolTip1.SetToolTip(stopBtn, Lang.GetResource("FrmSerialScrnCapToolBox", "stopBtn", ""));

            string tip = "";

            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if (control is Button)
                {
                    foreach (GlobalHotkeys gHotkeys in Global.HotKeysDict.Values)
                    {
                        if ((control.Tag is string) &&
                            (gHotkeys.HotkeyName == (string)control.Tag))
                        {
                            tip = toolTip1.GetToolTip(control);
                            tip += ", " + gHotkeys.ToString();
                            toolTip1.SetToolTip(control, tip);
                            break;
                        }
                    }
                }
            }
        }

        private void FrmSerialScrnCap_Load(object sender, EventArgs e)
        {
            UpdateFormSize(true);
            // Centres the label across the form width and within the preview height; with width
            // 400 and label 93x12, it lands at (153, 219).
            noImageLabel.Location = new Point((this.Width - noImageLabel.Width) / 2, (PreviewListHeight - noImageLabel.Height) / 2);
        }

        /// <summary>
        /// In manual mode the result is OK only if at least one block was captured. A started run
        /// then overrides to OK, and otherwise boundary mode leaves DialogResult as it was.
        /// </summary>
        private void FrmSerialScrnCap_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (serialCapture is ManualSerialScrnCap)
            {
                if (serialCapture.BlocksList.Count > 0)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }

            if (bDalvoTroStarted)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// A sender matching no button leaves CaptureMethod.None to be passed on.
        /// </summary>
        private void ScreenCaptureButtons_Click(object sender, EventArgs e)
        {
            CaptureMethod captureMethod = CaptureMethod.None;

            if (sender.Equals(fullScreenBtn))
            {
                captureMethod = CaptureMethod.FullScreen;
            }
            else if (sender.Equals(windowBtn))
            {
                captureMethod = CaptureMethod.Window;
            }
            else if (sender.Equals(regionBtn))
            {
                captureMethod = CaptureMethod.Region;
            }
            else if (sender.Equals(fixedRegionBtn))
            {
                captureMethod = CaptureMethod.FixedRegion;
            }
            else if (sender.Equals(repeatBtn))
            {
                captureMethod = CaptureMethod.Repeat;
            }

            (serialCapture as ManualSerialScrnCap).CaptureScreen(captureMethod);
        }

        private void ImageAdded(object sender, ScreenCapturedEventArgs e)
        {
            // Empty capture events change nothing in the window.
            if (e.IsEmpty)
            {
                return;
            }
            noImageLabel.Visible = false;
            repeatBtn.Visible = true;
            // Not initial, so the height is kept; only the width and thumbnail size are
            // recomputed.
            UpdateFormSize();
            ListViewItem item = new ListViewItem(Convert.ToString(++captureCounter));
            // The item carries the image in Tag; no ImageIndex is set here.
            item.Tag = e.CapturedScreen.Clone();
            previewList.Items.Add(item);
            item.Selected = true;
            // Each new capture selects the newest item and starts sliding the list open, putting
            // the toggle in its "Hide" state.
            showingTimer.Enabled = true;
            showPreviewListBtn.Tag = "Hide";
            showPreviewListBtn.BackColor = Color.Orange;
        }

        /// <summary>
        /// Called on each showingTimer tick. It grows by popSpeed until the next step would reach
        /// full height, then snaps exactly to full height, stops, and scrolls to the last item.
        /// </summary>
        private void showingCapturedList()
        {
            if (hidingTimer.Enabled)
            {
                hidingTimer.Enabled = false;
            }

            if (this.Height + popSpeed < MinimumHeight + ButtonPanelHeight + PreviewListHeight)
            {
                this.Height += popSpeed;
            }
            else
            {
                this.Height = MinimumHeight + ButtonPanelHeight + PreviewListHeight;
                showingTimer.Enabled = false;
                if (previewList.Items.Count > 0)
                {
                    previewList.EnsureVisible(previewList.Items.Count - 1);

                }
            }
        }

        /// <summary>
        /// Mirror of showingCapturedList: it shrinks until the next step would hit the collapsed
        /// height, then snaps to it and stops.
        /// </summary>
        private void hidingCapturedList()
        {
            if (showingTimer.Enabled)
            {
                showingTimer.Enabled = false;
            }

            if (this.Height - popSpeed > MinimumHeight + ButtonPanelHeight)
            {
                this.Height -= popSpeed;
            }
            else
            {
                this.Height = MinimumHeight + ButtonPanelHeight;
                hidingTimer.Enabled = false;
            }
        }

        private void showCapturedListBtn_Click(object sender, EventArgs e)
        {
            // Clicks during an animation are ignored, so the Tag and the running timer stay in
            // step.
            if (showingTimer.Enabled || hidingTimer.Enabled)
            {
                return;
            }

            if ((string)showPreviewListBtn.Tag == "Show")
            {
                showingTimer.Enabled = true;
                showPreviewListBtn.Tag = "Hide";
                showPreviewListBtn.BackColor = Color.Orange;
            }
            else
            {
                hidingTimer.Enabled = true;
                showPreviewListBtn.Tag = "Show";
                showPreviewListBtn.BackColor = Color.White;
            }
        }

        private void showingTimer_Tick(object sender, EventArgs e)
        {
            showingCapturedList();
        }

        private void hidingTimer_Tick(object sender, EventArgs e)
        {
            hidingCapturedList();
        }

        private void previewList_KeyDown(object sender, KeyEventArgs e)
        {
            // Deletes only when exactly one item is selected.
            if ((e.KeyCode == Keys.Delete) && (previewList.SelectedIndices.Count == 1))
            {
                DeleteImage();
            }
        }

        private void previewList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListView listView = (ListView)sender;
                // The menu opens only if the right-click falls inside the first selected item, and
                // appears at the cursor's screen position.
                if (listView.SelectedItems[0].Bounds.Contains(e.Location))
                {
                    deleteCaptureCxtMenu.Show(Cursor.Position);
                }
            }
        }

        private void deleteCaptureCxtMenu_Click(object sender, EventArgs e)
        {
            DeleteImage();
        }

        /// <summary>
        /// Uses the selected list index as the BlocksList index, so both collections must stay in
        /// the same order. Example: deleting index 1 of items "1".."4" renumbers ImageIndex to
        /// 0..2, while the labels stay "1","3","4".
        /// </summary>
        private void DeleteImage()
        {
            serialCapture.BlocksList.RemoveAt(previewList.SelectedIndices[0]);
            // The same index is read again; removing from BlocksList does not change the list's
            // selection.
            previewList.Items.RemoveAt(previewList.SelectedIndices[0]);

            for (int i = 0; i < previewList.Items.Count; i++)
            {
                previewList.Items[i].ImageIndex = i;
            }

            if (previewList.Items.Count == 0)
            {
                noImageLabel.Visible = true;
            }
        }

        /// <summary>
        /// The width fits the button strip plus both side borders. Thumbnails are 80% of the strip
        /// width at the primary screen's aspect ratio: a 300px strip on 1920x1080 gives 240x135.
        /// </summary>
        private void UpdateFormSize(bool initial = false)
        {
            if (initial)
            {
                this.Height = MinimumHeight + ButtonPanelHeight;
            }
            this.Width = flowLayoutPanel1.PreferredSize.Width + SystemInformation.FixedFrameBorderSize.Width * 2;

            int newWidth = (int)(flowLayoutPanel1.PreferredSize.Width * 0.8);
            int newHeight = (int)(newWidth * ((float)Screen.PrimaryScreen.Bounds.Height / (float)Screen.PrimaryScreen.Bounds.Width));
            thumbnailsList.ImageSize = new Size(newWidth, newHeight);
        }

        public delegate  bool SerialCaptureCallBack();

        /// <summary>
        /// Boundary-mode constructor. It hides repeat, the list toggle and the separator, and
        /// retags four buttons with CaptureMethod values for DecideBoundary_Click. It does not
        /// subscribe to ScreenCaptured, so the preview list stays empty.
        /// </summary>
        public FrmSerialScrnCapToolBox(SerialScreenCapture serialCapture, SerialCaptureCallBack startSerialCapture)
        {
            InitializeComponent();
            this.serialCapture = serialCapture;
            InitializeText();
            InitialToolTips();
            ButtonPanelHeight = flowLayoutPanel1.Height;
            Location = new Point((int)(Screen.PrimaryScreen.Bounds.Width * 0.8f), (int)(Screen.PrimaryScreen.Bounds.Height * 0.2f));
            repeatBtn.Visible = false;
            showPreviewListBtn.Visible = false;
            separator.Visible = false;

            fullScreenBtn.Tag = CaptureMethod.FullScreen;
            fullScreenBtn.Click += DecideBoundary_Click;
            windowBtn.Tag = CaptureMethod.Window;
            windowBtn.Click += DecideBoundary_Click;
            regionBtn.Tag = CaptureMethod.Region;
            regionBtn.Click += DecideBoundary_Click;
            fixedRegionBtn.Tag = CaptureMethod.FixedRegion;
            fixedRegionBtn.Click += DecideBoundary_Click;
            this.startSerialCapture = startSerialCapture;
        }

        /// <summary>
        /// Full screen starts at once. Window and fixed region only create and show a helper here.
        /// Region snapshots the primary screen, lets the user drag a rectangle in FrmPicPick, and
        /// only on OK builds a helper with that boundary and starts.
        /// </summary>
        private void DecideBoundary_Click(object sender, EventArgs e)
        {
            CaptureMethod captureMethod = (CaptureMethod)((Button)sender).Tag;

            switch (captureMethod)
            {
                case CaptureMethod.FullScreen:
                    screenCaptureHelper = new ScreenCaptureHelper();
                    StartCapture();
                    break;
                case CaptureMethod.Window:
                case CaptureMethod.FixedRegion:
                    screenCaptureHelper = new ScreenCaptureHelper();
                    screenCaptureHelper.Show();
                    break;
                case CaptureMethod.Region:
                    Rectangle bounds = Screen.PrimaryScreen.Bounds;
                    using (Bitmap fullScreen = new Bitmap(bounds.Width, Screen.PrimaryScreen.Bounds.Height))
                    {
                        using (Graphics g = Graphics.FromImage(fullScreen))
                        {
                            // The primary screen's origin is (0,0) in virtual screen coordinates,
                            // so this copies exactly that screen.
                            g.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);
                            FrmPicPick frmRegion = new FrmPicPick(fullScreen, true);
                            if (frmRegion.ShowDialog() == DialogResult.OK)
                            {
                                Rectangle rect = frmRegion.GetResultRect();
                                screenCaptureHelper = new ScreenCaptureHelper();
                                screenCaptureHelper.RegionBondary = new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                                screenCaptureHelper.Show();
                                // Processes pending messages so the shown helper is handled before
                                // StartCapture runs.
                                System.Windows.Forms.Application.DoEvents();
                                StartCapture();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the helper's boundary to serialCapture before invoking the callback. On success
        /// it disables the four buttons so no second start can be chosen. On failure it sets
        /// DialogResult Cancel, which closes the form when it is shown modally.
        /// </summary>
        private void StartCapture()
        {
            serialCapture.CaptureBoundary = screenCaptureHelper.RegionBondary;
            if (startSerialCapture())
            {
                fullScreenBtn.Enabled = false;
                windowBtn.Enabled = false;
                regionBtn.Enabled = false;
                fixedRegionBtn.Enabled = false;
                bDalvoTroStarted = true;
                screenCaptureHelper.BreathToggle(true);
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Stops the helper's breathing effect if a helper exists, then closes, which runs
        /// FormClosing.
        /// </summary>
        private void stopBtn_Click(object sender, EventArgs e)
        {
            if (screenCaptureHelper != null)
            {
                screenCaptureHelper.BreathToggle(false);
            }
            this.Close();
        }

    }
}
