/*
 * Exercises MP4 export and upload through the editor's media form. Each test starts the editor
 * with a recording imported and stops it afterwards. CloseDialogsWhile keeps modal windows from
 * blocking a call by closing or answering them on a timer and collecting what they showed. The
 * export test confirms the export dialog, then exports at its bitrate into a fresh temp folder.
 * The upload tests log in through LogIn, then check either the link dialog after the upload or a
 * locked upload button after a failed login.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // Export to MP4 and upload, through FrmExportMp4, FrmMedia.ExportToMp4 and FrmYtUpload, with
    // the converter and upload stand-ins. Message boxes and dialogs are closed as they come.
    [Collection("registry")]
    public class ExportUploadTests : IDisposable
    {
        /// <summary>
        /// Every test needs a running editor holding imported media, because ExportToMp4 and the
        /// upload both work on the open project.
        /// </summary>
        public ExportUploadTests()
        {
            EditorTests.Start();
            Global.mediaForm.ImportDalvoTro(ProjectTests.MakeRecording());
        }

        public void Dispose()
        {
            EditorTests.Stop();
        }

        // Runs act while a timer closes each modal window (or hands it to answer), and returns
        // what they said (a message box's text from Mono's MessageBoxForm, which draws it rather
        // than holding it in a control).
        internal static string CloseDialogsWhile(Action act, Action<Form> answer = null)
        {
            string strSeen = "";
            // A Windows Forms timer ticks on the UI thread's message loop, so it fires while act
            // shows a modal window or pumps with DoEvents; each dialog stays up for about one 200
            // ms interval before it is handled.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // ToArray snapshots the modal forms first, because closing one changes
                // Application.OpenForms while the loop is still walking it.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // Each entry is the type name, a colon, the texts of the form's direct child
                    // controls joined by "|", then the private msgbox_text field when the form has
                    // one (otherwise null, which appends nothing), and a closing ";". For example,
                    // a form with buttons OK and Cancel gives "X:OK|Cancel;".
                    strSeen += f.GetType().Name + ":" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text))
                        + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) + ";";
                    (answer ?? (g => g.Close()))(f);
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // Stopping the timer in finally means it can't go on closing windows from later
                // code if act throws.
                timer.Stop();
            }
            return strSeen;
        }

        private static void Click(Form form, string strButton)
        {
            // Calls the private handler named button + "_Click" by reflection, so the click runs
            // whether or not the form is shown or the button is enabled. For example, "BtnOK"
            // calls BtnOK_Click(null, EventArgs.Empty).
            form.GetType().GetMethod(strButton + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void ExportWritesTheNamedMp4AtTheChosenBitrate()
        {
            string strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(strDir);
            FrmExportMp4 frmExport = new FrmExportMp4(strDir, 5, 640, 360, "800");
            Click(frmExport, "BtnOK");
            Assert.Equal(DialogResult.OK, frmExport.DialogResult);
            // OK stores the chosen quality "800" in the user config and parses it into
            // CustomBitrate.
            Assert.Equal("800", PointConfig.GetUserConfig("VideoQuality"));
            Assert.Equal(800, frmExport.CustomBitrate);

            bool bDone = false;
            // Dialogs raised during the export are closed so the call returns; its bool result is
            // kept for the assert.
            CloseDialogsWhile(() => bDone = Global.mediaForm.ExportToMp4(frmExport.ExportPath + "\\lecture.mp4", frmExport.CustomBitrate));
            Assert.True(bDone);
            Assert.True(new FileInfo(Path.Combine(strDir, "lecture.mp4")).Length > 0);
            Directory.Delete(strDir, true);
        }

        private static FrmYtUpload LogIn(string strPassword, out string strSeen)
        {
            // The form is shown so its controls are live. The refresh click logs in with the two
            // text boxes' contents, and any dialog it raises is closed and reported back through
            // strSeen.
            FrmYtUpload frmUpload = new FrmYtUpload(false, "Default", 0, 5000);
            frmUpload.Show();
            frmUpload.Controls.Find("TxtAccount", true)[0].Text = "teacher";
            frmUpload.Controls.Find("TxtPassword", true)[0].Text = strPassword;
            strSeen = CloseDialogsWhile(() => Click(frmUpload, "BtnRefresh"));
            return frmUpload;
        }

        [Fact]
        public void UploadLogsInConvertsAndShowsTheLink()
        {
            string strSeen;
            FrmYtUpload frmUpload = LogIn("secret", out strSeen);
            // A successful login raises no dialog, so nothing was seen.
            Assert.Equal("", strSeen);
            Assert.Equal("Education", frmUpload.Controls.Find("CmbCategory", true)[0].Text);
            strSeen = CloseDialogsWhile(delegate
            {
                Click(frmUpload, "BtnStartUpload");
                // The upload ends with the form closing itself. The loop pumps messages for at
                // most 100 × 50 ms = 5 s, so a stuck upload fails the IsDisposed assert instead of
                // hanging the test.
                for (int i = 0; i < 100 && !frmUpload.IsDisposed; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            });
            Assert.True(frmUpload.IsDisposed);
            Assert.Contains("FrmMsgLink:", strSeen);
            Assert.Contains("/media.mp4", strSeen);
        }

        [Fact]
        public void FailedLoginKeepsUploadShut()
        {
            string strSeen;
            FrmYtUpload frmUpload = LogIn("", out strSeen);
            // An empty password makes the login raise a dialog, which was closed and recorded
            // here.
            Assert.NotEqual("", strSeen);
            Assert.False(frmUpload.Controls.Find("BtnStartUpload", true)[0].Enabled);
            Assert.Equal("Log in", frmUpload.Controls.Find("BtnRefresh", true)[0].Text);
            frmUpload.Close();
        }
    }
}
