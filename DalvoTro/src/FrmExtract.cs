/*
 * Runs as a small modal progress dialog that cuts a media.fs file into pieces and joins back the
 * pieces belonging to items with an empty Url into one output file. The caller sets ListItemIndex
 * and StrSrcFolder before showing the form. On load a timer fires once, SplitFile and then
 * MergeFile run, and the form closes; GetOutputFsPath then gives the result path. Both the split
 * and the append run inside the hidden fsEditor control, and each is awaited by a loop that polls
 * a flag, which the control's finish event clears, while pumping messages.
 */
namespace DalvoTro
{
    using AxFSEDITORLib;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class FrmExtract : Form
    {
        /// <summary>
        /// Set true just before an append or split starts and cleared only by the matching fsEditor
        /// finish event; the polling loops wait on them.
        /// </summary>
        private bool bAppending;
        private bool bSpliting;
        private IContainer components = null;
        private ProgressBar ProgressBar1;
        private Label labelStatus;
        private AxEditor fsEditor;
        private bool m_bOptimizeSplitPoint;
        private List<CItemIndex> m_listItemIndex;
        /// <summary>
        /// Cut positions in ascending order without duplicates, kept that way by SplitPos_Add.
        /// </summary>
        private List<int> m_listSplitPos;
        /// <summary>
        /// Names of pieces to join, in item order; CreateSplitTxt fills it with "&lt;pos&gt;.fs" to
        /// match the names written to split.txt.
        /// </summary>
        private List<string> m_listMergedFiles;
        private string m_strDstFolder;
        private string m_strSrcFolder;
        private System.Windows.Forms.Timer timer1;

        public FrmExtract(bool bOptimizeSplitPoint)
        {
            this.InitializeComponent();
            this.bAppending = false;
            this.bSpliting = false;
            this.m_bOptimizeSplitPoint = bOptimizeSplitPoint;
            this.m_listSplitPos = new List<int>();
            this.m_listMergedFiles = new List<string>();
            // Goes through the property setter so the folder and its tmp and thumbnails subfolders
            // exist from the start.
            this.StrDstFolder = System.IO.Path.GetTempPath() + @"\_fs1";
        }

        private void FrmExtract_Load(object sender, EventArgs e)
        {
            this.ProgressBar1.Value = 0;
            this.timer1.Enabled = true;
            IntPtr systemMenu = Win32API.GetSystemMenu(base.Handle, false);
            // Disables an item of the window's system menu so the dialog cannot be dismissed from
            // it while work runs.
            Win32API.EnableMenuItem(systemMenu, 0xf060, 1);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the work runs only once; it starts from the tick rather than in
            // Load so the dialog is already shown while it runs.
            this.timer1.Enabled = false;
            if ((this.m_listItemIndex != null) && (this.m_listItemIndex.Count > 0))
            {
                this.SplitFile();
            }
            if (this.m_listMergedFiles.Count > 0)
            {
                this.MergeFile();
            }
            base.Close();
        }

        private void fsEditor_OnAppendFinish(object sender, EventArgs e)
        {
            this.bAppending = false;
        }

        private void fsEditor_OnSplitFinished(object sender, EventArgs e)
        {
            this.bSpliting = false;
        }

        private void SplitFile()
        {
            string resource = Lang.GetResource("frmEditor", "msgSpliting", "");
            // Set before calling Split so a finish event raised during the call is not overwritten
            // by a later assignment, which would leave the loop spinning.
            this.bSpliting = true;
            this.CreateSplitTxt();
            this.fsEditor.Split(this.m_strSrcFolder + @"\media.fs", this.m_strDstFolder + @"\tmp\split.txt");
            this.labelStatus.Text = resource;
            int length = FsApi.GetLength(this.m_strSrcFolder + @"\media.fs");
            while (this.bSpliting)
            {
                int splitFrameTime = this.fsEditor.SplitFrameTime;
                if (splitFrameTime > 0)
                {
                    // SplitFrameTime is scaled against the source length, e.g. 2500 of 10000 gives
                    // 25.
                    this.ProgressBar1.Value = (splitFrameTime * 100) / length;
                    this.labelStatus.Text = resource + this.ProgressBar1.Value.ToString() + "%";
                }
                // DoEvents lets the control's OnSplitFinished handler run and clear bSpliting;
                // without it the loop could not end.
                Application.DoEvents();
                Thread.Sleep(300);
            }
            this.ProgressBar1.Value = 100;
            this.labelStatus.Text = resource + "100%";
            Application.DoEvents();
        }

        private void CreateSplitTxt()
        {
            this.m_listSplitPos.Clear();
            bool bKeptSeen = false;
            bool bFirstKept = false;
            int nIndex = -1;
            // Items with a non-empty Url add no cut positions and no merge name, so their range
            // only ends up in a piece that is not joined back when another item supplies its
            // bounds.
            foreach (CItemIndex index in this.m_listItemIndex)
            {
                nIndex++;
                if (string.IsNullOrEmpty(index.Url))
                {
                    this.m_listMergedFiles.Add(index.pos.ToString() + ".fs");
                    if (this.m_bOptimizeSplitPoint)
                    {
                        // bFirstKept is true only for the first kept item.
                        if (!bKeptSeen)
                        {
                            bKeptSeen = true;
                            bFirstKept = true;
                        }
                        else
                        {
                            bFirstKept = false;
                        }
                        if (!modMediaFs.IsKeyframe(index.pos, bFirstKept, this.m_strSrcFolder))
                        {
                            this.SplitPos_Add(index.pos);
                        }
                        if (index.pos != Global.PrevFsPosEnd(nIndex, this.m_listItemIndex))
                        {
                            this.SplitPos_Add(index.pos);
                        }
                        if (index.PosEnd != Global.NextFsPos(nIndex, this.m_listItemIndex))
                        {
                            this.SplitPos_Add(index.PosEnd);
                        }
                    }
                    else
                    {
                        this.SplitPos_Add(index.pos);
                        this.SplitPos_Add(index.PosEnd);
                    }
                }
            }
            // 0 and the file length bound the first and last pieces.
            this.SplitPos_Add(0);
            this.SplitPos_Add(FsApi.GetLength(this.m_strSrcFolder + @"\media.fs"));
            using (StreamWriter writer = new StreamWriter(this.m_strDstFolder + @"\tmp\split.txt"))
            {
                for (int i = 0; i < (this.m_listSplitPos.Count - 1); i++)
                {
                    // One line per gap between consecutive positions, e.g. positions 0, 100, 250,
                    // 400 give "0,100,…\tmp\0.fs", "100,250,…\tmp\100.fs" and
                    // "250,400,…\tmp\250.fs".
                    writer.WriteLine(this.m_listSplitPos[i].ToString() + "," + this.m_listSplitPos[i + 1].ToString() + "," + this.m_strDstFolder + @"\tmp\" + this.m_listSplitPos[i].ToString() + ".fs");
                }
            }
        }

        /// <summary>
        /// Linear scan that skips a value already present or inserts it before the first larger
        /// one, e.g. [0,100,400] plus 250 gives [0,100,250,400]. Returning right after Insert keeps
        /// the foreach from continuing over a changed list.
        /// </summary>
        private void SplitPos_Add(int nAddPos)
        {
            int index = 0;
            foreach (int nPos in this.m_listSplitPos)
            {
                if (nPos == nAddPos)
                {
                    return;
                }
                if (nPos > nAddPos)
                {
                    this.m_listSplitPos.Insert(index, nAddPos);
                    return;
                }
                index++;
            }
            this.m_listSplitPos.Add(nAddPos);
        }

        private void MergeFile()
        {
            string strMerging = Lang.GetResource("frmEditor", "msgMerging", "") + " ";
            this.labelStatus.Text = strMerging;
            int nDone = -1;
            string strOriFile = null;
            foreach (string strName in this.m_listMergedFiles)
            {
                nDone++;
                // Pieces named here may be absent when optimisation left no cut at that item's
                // pos; such names are skipped.
                string strPath = this.m_strDstFolder + @"\tmp\" + strName;
                if (File.Exists(strPath))
                {
                    if (strOriFile == null)
                    {
                        // The first existing piece is moved to become the output; each later one
                        // is appended to it.
                        strOriFile = this.m_strDstFolder + @"\tmp\media.fs";
                        Global.fsMoveFile(strPath, strOriFile, true);
                    }
                    else
                    {
                        this.AppendFile(strOriFile, strPath);
                    }
                }
                // nDone counts pieces handled before this one, so with 4 names the bar shows 0,
                // 25, 50, 75; the final 100 is never reached here.
                this.ProgressBar1.Value = (nDone * 100) / this.m_listMergedFiles.Count;
                this.labelStatus.Text = strMerging + this.ProgressBar1.Value.ToString() + "%";
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Joins strAppendFile onto strOriFile through tmp.fs, then deletes both inputs and moves
        /// tmp.fs back to strOriFile, so the next call again finds the running result at that same
        /// path.
        /// </summary>
        private void AppendFile(string strOriFile, string strAppendFile)
        {
            string dstFile = this.m_strDstFolder + @"\tmp\tmp.fs";
            if (File.Exists(dstFile))
            {
                File.Delete(dstFile);
            }
            this.bAppending = true;
            this.fsEditor.Append(strOriFile, strAppendFile, dstFile);
            while (this.bAppending)
            {
                Application.DoEvents();
                Thread.Sleep(300);
            }
            File.Delete(strOriFile);
            File.Delete(strAppendFile);
            Global.fsMoveFile(dstFile, strOriFile, true);
        }

        /// <summary>
        /// Where MergeFile leaves the joined file.
        /// </summary>
        public string GetOutputFsPath()
        {
            return (this.m_strDstFolder + @"\tmp\media.fs");
        }

        public List<CItemIndex> ListItemIndex
        {
            get
            {
                return this.m_listItemIndex;
            }
            set
            {
                this.m_listItemIndex = value;
            }
        }

        public string StrSrcFolder
        {
            get
            {
                return this.m_strSrcFolder;
            }
            set
            {
                this.m_strSrcFolder = value;
            }
        }

        public string StrDstFolder
        {
            get
            {
                return this.m_strDstFolder;
            }
            // Directory.CreateDirectory does nothing for folders that already exist, so setting
            // the same path twice does not fail.
            set
            {
                this.m_strDstFolder = value;
                Directory.CreateDirectory(this.m_strDstFolder);
                Directory.CreateDirectory(this.m_strDstFolder + @"\tmp");
                Directory.CreateDirectory(this.m_strDstFolder + @"\thumbnails");
            }
        }

        public List<string> ListMergedFiles
        {
            get
            {
                return this.m_listMergedFiles;
            }
            set
            {
                this.m_listMergedFiles = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// fsEditor is hidden and zero-sized; it is placed on the form only to host the split and
        /// append work and to raise the two finish events wired below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmExtract));
            this.ProgressBar1 = new ProgressBar();
            this.labelStatus = new Label();
            this.fsEditor = new AxEditor();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((ISupportInitialize) this.fsEditor).BeginInit();
            base.SuspendLayout();
            this.ProgressBar1.Location = new Point(12, 54);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new Size(454, 23);
            this.ProgressBar1.TabIndex = 0;
            this.labelStatus.Location = new Point(12, 9);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(454, 42);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.fsEditor.Enabled = true;
            this.fsEditor.Location = new Point(0, 0);
            this.fsEditor.Name = "fsEditor";
            this.fsEditor.OcxState = (AxHost.State) resources.GetObject("fsEditor.OcxState");
            this.fsEditor.Size = new Size(0, 0);
            this.fsEditor.TabIndex = 2;
            this.fsEditor.TabStop = false;
            this.fsEditor.Visible = false;
            this.fsEditor.OnSplitFinished += new EventHandler(this.fsEditor_OnSplitFinished);
            this.fsEditor.OnAppendFinish += new EventHandler(this.fsEditor_OnAppendFinish);
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(478, 89);
            base.Controls.Add(this.fsEditor);
            base.Controls.Add(this.labelStatus);
            base.Controls.Add(this.ProgressBar1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmExtract";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EditSave";
            base.Load += new EventHandler(this.FrmExtract_Load);
            ((ISupportInitialize) this.fsEditor).EndInit();
            base.ResumeLayout(false);
        }
    }
}
