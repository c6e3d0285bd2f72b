/*
 * Runs an external program behind a borderless modal form that has no taskbar entry and a
 * transparent Control-coloured background, so the caller of Start is blocked until that program
 * exits. Start builds the form and shows it as a dialog. Load switches on a timer, and the timer's
 * first tick launches the process, waits for it while pumping messages, and then closes the form.
 * Each time this form is activated while the program runs, the program's main window is brought to
 * the top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmExecCmd : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Timer TmrExec;

        private string _execFile;	// 執行檔
        private string _param;	// 參數

        /// <summary>
        /// Holds the running process while the tick handler waits on it, and is cleared once the
        /// program exits or fails. The Activated handler reads it.
        /// </summary>
        private System.Diagnostics.Process _exeProcess = null;	// 儲存執行中的程式

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TmrExec = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // TmrExec
            // 
            this.TmrExec.Tick += new System.EventHandler(this.TmrExec_Tick);
            // 
            // FrmExecCmd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmExecCmd";
            this.ShowInTaskbar = false;
            this.Text = "FrmExecCmd";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Activated += new System.EventHandler(this.FrmExecCmd_Activated);
            this.Load += new System.EventHandler(this.FrmExecCmd_Load);
            this.ResumeLayout(false);
        }

        //建構
        private FrmExecCmd(string execFile, string param)
        {
            InitializeComponent();

            this._execFile = execFile;
            this._param = param;
        }

        private void FrmExecCmd_Load(object sender, System.EventArgs e)
        {
            //啟動Timer
            TmrExec.Enabled = true;
        }

        private void TmrExec_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so the launch happens only once. The wait loop below pumps messages,
            // which would otherwise let this tick run again and start a second copy.
            TmrExec.Enabled = false;

            try
            {
                //執行外部程式
                _exeProcess = new System.Diagnostics.Process();
                _exeProcess.StartInfo.FileName = _execFile;
                _exeProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                _exeProcess.StartInfo.Arguments = _param;
                _exeProcess.EnableRaisingEvents = true;
                _exeProcess.Start();
                try
                {
                    _exeProcess.WaitForInputIdle();
                }
                catch (InvalidOperationException) { }	// 無圖形介面的程式沒有訊息迴圈
                // Polls every 200 ms and calls Application.DoEvents between polls. This keeps the
                // modal form handling messages, including Activated, while the program runs.
                while (!_exeProcess.WaitForExit(200))	//判斷是否結束
                    Application.DoEvents();
                _exeProcess = null;	//執行完畢，傳回null
                this.Close();
            }
            catch (Exception ex)
            {
                // Covers failures from Start or the waits, such as a missing file. Only the
                // file-name part of the path is shown.
                MessageBox.Show("Failed to execute \"" + System.IO.Path.GetFileName(_execFile) + "\"! (" + ex.Message + ")");
                _exeProcess = null;//執行失敗，撤消本次執行的程式
                this.Close();//關閉Form
            }
        }

        /// <summary>
        /// 執行外部exe
        /// </summary>
        /// <param name="execFile">執行檔路徑</param>
        /// <param name="param">欲傳入的參數</param>
        public static void Start(string execFile, string param)
        {
            FrmExecCmd f = new FrmExecCmd(execFile, param);
            // ShowDialog returns only after the form closes, which happens once the program has
            // exited or failed to start.
            f.ShowDialog();
        }
        private void FrmExecCmd_Activated(object sender, EventArgs e)
        {
            IntPtr insAfter = new IntPtr(0);  //置於最上層
            try
            {
                // MainWindowHandle is zero for a program with no main window, and any exception
                // from the query or from SetWindowPos is ignored. The flags change only the
                // z-order, not the position or size.
                if (_exeProcess != null && _exeProcess.MainWindowHandle != IntPtr.Zero)
                    Win32API.SetWindowPos(_exeProcess.MainWindowHandle, insAfter, 0, 0, 0, 0, Win32API.SWP_NOMOVE | Win32API.SWP_NOSIZE);
            }
            catch { }
        }
    }
}
