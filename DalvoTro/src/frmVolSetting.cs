/*
 * Runs a modal dialog that prepares the audio device before recording. Once the form appears, it
 * resets and checks the device and loads the volume scale into a track bar. A timer then polls the
 * input level to feed a VolumeBar. Up to two mixer options named by the device become checkboxes.
 * Rec stores the skip choice in the registry and returns OK, and closing stops polling and closes
 * the device.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro
{
    public partial class frmVolSetting : Form
    {
        private VolumeBar _volBar;
        public frmVolSetting()
        {
            InitializeComponent();

            Lang.FormCultureLanguage(this);
            checkBox1.Visible = false;
            checkBox2.Visible = false;
            
            // The meter draws into panelVolume. The device-check label starts hidden and is
            // centered horizontally for later display.
            _volBar = new VolumeBar(panelVolume);
            lCheckDevice.Visible = false;
            lCheckDevice.Left = (this.ClientSize.Width - lCheckDevice.Width) / 2;
            // The result starts as Cancel, so only the Rec button yields OK.
            DialogResult = DialogResult.Cancel;
        }

        private void frmVolSetting_Load(object sender, EventArgs e)
        {
            // The form is disabled, and the 50 ms timer defers device setup until after the dialog
            // has been shown.
            this.Enabled = false;       // disable 
            tmrInitDevice.Enabled = true;
        }

        private void tmrInitDevice_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so setup runs once. Refresh paints the label at once
            // because SetDevice blocks the UI thread. The form is re-enabled whatever SetDevice
            // returns.
            tmrInitDevice.Enabled = false;
            lCheckDevice.Visible = true;
            lCheckDevice.Refresh();
            SetDevice();
            lCheckDevice.Visible = false;
            lCheckDevice.Refresh();
            this.Enabled = true;
        }

        private void frmVolSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Polling stops before CloseAVDevice so no further tick reads the level afterwards.
            // The sleeps add fixed pauses around the close.
            tmrGetVol.Enabled = false;
            System.Threading.Thread.Sleep(100);
            FsApi.CloseAVDevice();
            System.Threading.Thread.Sleep(50);
        }

        private void tmrGetVol_Tick(object sender, EventArgs e)
        {
            int nVol = FsApi.GetAudioVolume();
            _volBar.SetVolume(nVol);
        }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            FsApi.SetVolumeScale(trackBarVolume.Value);
        }

        private void checkBox1_Click(object sender, EventArgs e)
        {
            FsApi.MixerSet(0, checkBox1.Checked ? 1 : 0);
        }

        private void checkBox2_Click(object sender, EventArgs e)
        {
            FsApi.MixerSet(1, checkBox2.Checked ? 1 : 0);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cmdRec_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            // The checkbox means skip, so checked stores "0" and unchecked stores "1" under
            // chkSetVolBefRec.
            if (chkPrompt.Checked)
                FsReg.SetRegValue("DalvoTroConfig", "chkSetVolBefRec", "0");
            else
                FsReg.SetRegValue("DalvoTroConfig", "chkSetVolBefRec", "1");
            Close();
        }

        private bool SetDevice()
        {
            try
            {
                trackBarVolume.Enabled = true;
                tmrGetVol.Enabled = false;
                if (FsApi.fsResetAVDevice() == 0)
                {
                    MessageBox.Show("ResetAVDevice Error!");
                    return false;
                }
                if (Global.SetDeviceFromReg(true) < 0)
                {

                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""), Global.MsgTitle);
                    return false;
                }

                // The buffer is prefilled with spaces so a NUL can only come from CheckAVDevice.
                // Finding none later means no terminated text was written.
                char[] pszBuffer = new char[1024];
                int i;
                for (i = 0; i < pszBuffer.Length; i++)
                {
                    pszBuffer[i] = ' ';
                }

                int r = FsApi.CheckAVDevice(IntPtr.Zero, 160, 120, pszBuffer);
                if (r == -1)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""), Global.MsgTitle);
                    return false;
                }

                bool bZeroEnd = false;
                for (i = 0; i < pszBuffer.Length; i++)
                {
                    if (pszBuffer[i] == 0)
                    {
                        bZeroEnd = true;
                        break;
                    }
                }
                // Without a terminator, volume control is shown as unavailable, polling stays off,
                // and the method still returns true.
                if (bZeroEnd == false)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    return true;
                }

                int nVol = FsApi.GetVolumeScale();
                // A negative scale also disables the track bar, but unlike the case above, polling
                // still starts.
                if (nVol < 0)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    tmrGetVol.Enabled = true;
                    return true;
                }
                trackBarVolume.Value = nVol;
                tmrGetVol.Enabled = true;

                string strBuffer = new string(pszBuffer);
                // Text up to the first NUL is split on ';'. For example, "A;B" labels checkbox1
                // "A" and checkbox2 "B", while ";B" shows only checkbox2. Each state is read with
                // the same mixer index its click handler writes.
                strBuffer = strBuffer.Substring(0, strBuffer.IndexOf('\0'));
                string[] lines = strBuffer.Split(';');

                if (lines.Length > 0 && lines[0].Length > 0)
                {
                    checkBox1.Text = lines[0];
                    checkBox1.Checked = FsApi.MixerGet(0) == 0 ? false : true;
                    checkBox1.Visible = true;
                }
                if (lines.Length > 1 && lines[1].Length > 0)
                {
                    checkBox2.Text = lines[1];
                    checkBox2.Checked = FsApi.MixerGet(1) == 0 ? false : true;
                    checkBox2.Visible = true;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is shown in a box titled SetDevice and reported as false.
                MessageBox.Show(ex.Message, "SetDevice");
                return false;
            }
        }

        public static DialogResult ShowEx()
        {
            frmVolSetting frm = new frmVolSetting();
            DialogResult nResult = frm.ShowDialog();
            return nResult;
        }
    }
}
