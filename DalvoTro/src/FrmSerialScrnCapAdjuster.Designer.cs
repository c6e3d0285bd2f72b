namespace DalvoTro
{
    partial class FrmSerialScrnCapAdjuster
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSerialScrnCapAdjuster));
            this.keyFrameListView = new DalvoTro.SlideListView();
            this.thumbnailsList = new System.Windows.Forms.ImageList(this.components);
            this.showBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.blocksListView = new ListViewNF();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.ExportBtn = new System.Windows.Forms.Button();
            this.checkBoxEYE = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.showBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // keyFrameListView
            // 
            this.keyFrameListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keyFrameListView.HideSelection = false;
            this.keyFrameListView.LargeImageList = this.thumbnailsList;
            this.keyFrameListView.Location = new System.Drawing.Point(5, 5);
            this.keyFrameListView.m_nDropIndex = 0;
            this.keyFrameListView.Margin = new System.Windows.Forms.Padding(5);
            this.keyFrameListView.Name = "keyFrameListView";
            this.keyFrameListView.OwnerDraw = true;
            this.keyFrameListView.Size = new System.Drawing.Size(230, 733);
            this.keyFrameListView.TabIndex = 0;
            this.keyFrameListView.UseCompatibleStateImageBehavior = false;
            this.keyFrameListView.SelectedIndexChanged += new System.EventHandler(this.keyFrameListView_SelectedIndexChanged);
            // 
            // thumbnailsList
            // 
            this.thumbnailsList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.thumbnailsList.ImageSize = new System.Drawing.Size(180, 120);
            this.thumbnailsList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // showBox
            // 
            this.showBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showBox.Location = new System.Drawing.Point(245, 5);
            this.showBox.Margin = new System.Windows.Forms.Padding(5);
            this.showBox.Name = "showBox";
            this.showBox.Size = new System.Drawing.Size(719, 733);
            this.showBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.showBox.TabIndex = 4;
            this.showBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 254F));
            this.tableLayoutPanel1.Controls.Add(this.keyFrameListView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.showBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1223, 743);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.blocksListView, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cancelBtn, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ExportBtn, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(972, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(248, 737);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // blocksListView
            // 
            this.blocksListView.BackColor = System.Drawing.Color.White;
            this.blocksListView.CheckBoxes = true;
            this.blocksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.blocksListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blocksListView.FullRowSelect = true;
            this.blocksListView.GridLines = true;
            this.blocksListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.blocksListView.HideSelection = false;
            this.blocksListView.Location = new System.Drawing.Point(3, 3);
            this.blocksListView.m_nDropIndex = 0;
            this.blocksListView.Name = "blocksListView";
            this.blocksListView.ShowGroups = false;
            this.blocksListView.Size = new System.Drawing.Size(242, 614);
            this.blocksListView.StateImageList = this.checkBoxEYE;
            this.blocksListView.TabIndex = 7;
            this.blocksListView.UseCompatibleStateImageBehavior = false;
            this.blocksListView.View = System.Windows.Forms.View.Details;
            this.blocksListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.blocksListView_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "全部螢幕擷圖";
            this.columnHeader1.Width = 237;
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelBtn.Location = new System.Drawing.Point(3, 623);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(242, 39);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "取消";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // ExportBtn
            // 
            this.ExportBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExportBtn.Location = new System.Drawing.Point(3, 668);
            this.ExportBtn.Name = "ExportBtn";
            this.ExportBtn.Size = new System.Drawing.Size(242, 66);
            this.ExportBtn.TabIndex = 2;
            this.ExportBtn.Text = "匯至Point";
            this.ExportBtn.UseVisualStyleBackColor = true;
            this.ExportBtn.Click += new System.EventHandler(this.ExportBtn_Click);
            // 
            // checkBoxEYE
            // 
            this.checkBoxEYE.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("checkBoxEYE.ImageStream")));
            this.checkBoxEYE.TransparentColor = System.Drawing.Color.Transparent;
            this.checkBoxEYE.Images.SetKeyName(0, "check_box.png");
            this.checkBoxEYE.Images.SetKeyName(1, "check_eye.png");
            // 
            // FrmSerialScrnCapAdjuster
            // 
            this.AcceptButton = this.ExportBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(1223, 743);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimizeBox = false;
            this.Name = "FrmSerialScrnCapAdjuster";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "連續擷圖調整";
            this.Load += new System.EventHandler(this.FrmSerialScrnCapAdjuster_Load);
            ((System.ComponentModel.ISupportInitialize)(this.showBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private readonly int maxKeyFrames = 50;
        private SerialScreenCapture m_serialCapture;
        private bool bInitialize = true;
        private bool bSyncing = false;
        private SlideListView keyFrameListView;
        private System.Windows.Forms.PictureBox showBox;
        private System.Windows.Forms.ImageList thumbnailsList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ListViewNF blocksListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button ExportBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ImageList checkBoxEYE;

    }
}
