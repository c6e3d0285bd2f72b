/*
 * Main prepares Windows Forms, then makes sure a working folder exists before the main window
 * opens. It reads the registration status and may show a free-version notice that the user can
 * turn off for later runs. In debug mode it opens a timestamped log file. It runs the main form,
 * opening a project file if one was passed in. Once the form closes, it deletes the working
 * folder.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace DalvoTro
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The registration status has to be read here, because the free-version check on the
            // next line uses PointConfig.Registration.
            PointConfig.CheckRegStatus();

            if (PointConfig.Registration == RegStatus.Free &&
                PointConfig.GetUserConfig("ShowFreeVersionMsg", "true") == "true")
            {
                FrmMsgLink freeDlg = new FrmMsgLink(Lang.GetResource("Global", "msgFreeVersion", ""), "", true);
                // The dialog starts with the opt-out unticked. The notice is only turned off, by
                // saving "false" to the user config, if the user ticks it before closing.
                freeDlg.NotShowNextTime = false;
                freeDlg.ShowDialog();
                if (freeDlg.NotShowNextTime)
                {
                    PointConfig.SaveUserConfig("ShowFreeVersionMsg", "false");
                }
            }

            // The path is passed by ref so GenerateWorkingFolder can set Global.strWorkingPath,
            // and it asks for 200 MB. If this fails, Main returns before any form is created.
            if (!Global.GenerateWorkingFolder(ref Global.strWorkingPath, 200))  // 200 MB for working folder
            {
                MessageBox.Show(Lang.GetResource("Global", "msgNotEnoughSpace", ""));
                return;
            }

            if (Global.DebugMode)
            {
                string strLocalPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                if (string.IsNullOrEmpty(strLocalPath))
                {
                    MessageBox.Show("No LocalApplicationData folder, something worng!?");
                }
                else
                {
                    // The file name carries a month-day-hour-minute-second stamp, so two runs in
                    // the same second would share a name. That case is caught just below.
                    Global.LogFilePath = strLocalPath + "\\EptLog_" + DateTime.Now.ToString("MMddHHmmss") + ".log";
                    if (File.Exists(Global.LogFilePath))
                    {
                        MessageBox.Show("Log file exists!! we will overwrite it!!");
                    }
                    // The false argument truncates an existing file instead of appending to it.
                    // AutoFlush makes each line reach the disk as soon as it is written.
                    Global.LogFileWriter = new StreamWriter(Global.LogFilePath, false);
                    Global.LogFileWriter.AutoFlush = true;
                    Global.LogFileWriter.WriteLine("===========================  DalvoTro Start " + DateTime.Now.ToString("MMddHHmmss") + " ===========================");
                }
            }
            
            Global.UpdateDefaultSlideCanvasSize();
            // Only one argument whose extension is exactly ".ept" (the comparison is
            // case-sensitive) is opened. Any other command line starts the form with an empty
            // path.
            if (args.Length == 1 && Path.GetExtension(args[0]) == ".ept")
            {
                Application.Run(new FrmMain(args[0]));
            }
            else
            {
                Application.Run(new FrmMain(""));
            }

            // Application.Run blocks until the main form closes, so the cleanup runs only after
            // the session ends.
            if (Directory.Exists(Global.strWorkingPath))
            {
                Global.DelFolderRecursive(Global.strWorkingPath, true);
            }
        }
    }
}
