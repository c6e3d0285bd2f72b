/*
 * Converts the current project into an MP4 in a fresh temp folder and uploads it to YouTube
 * through the hidden ActiveX control axscip21, with a title, keywords, description, category and
 * privacy setting. Load localizes the captions, adjusts the layout, disables both action buttons
 * and restores any remembered credentials. The login button runs YtLogin and then YtGetCategory,
 * and success enables Start Upload, which runs ConvertToVideo, a size check and YtUpload in that
 * order; the control's OnPutFileFinished event then reads the reply, shows the link and closes the
 * form. BtnExit.Text doubles as a mode flag: while it equals m_strCancel, Exit only sets m_bCancel
 * and FormClosing refuses to close, and the polling loops call Application.DoEvents so that click
 * gets processed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DalvoTro
{
    public partial class FrmYtUpload : Form
    {
        /// <summary>
        /// Temp folder that holds media.mp4; null until ConvertToVideo runs, and
        /// Directory.Exists(null) is false, so closing before any conversion deletes nothing.
        /// </summary>
        string m_strVideoFolder;
        /// <summary>
        /// Set by BtnExit_Click in cancel mode and checked on each pass of the conversion and
        /// upload polling loops.
        /// </summary>
        bool   m_bCancel;
        /// <summary>
        /// Localized Exit and Cancel captions; comparing BtnExit.Text with them tells whether work
        /// is in progress.
        /// </summary>
        string m_strExit;
        string m_strCancel;
        bool   m_bUseRealCursor;
        /// <summary>
        /// Bit rate handed to Ept2mp4: 0 for "Default", otherwise the parsed quality string, e.g.
        /// "800" gives 800.
        /// </summary>
        int    m_nBitRate;
        /// <summary>
        /// Denominator for the conversion percentage; a status position of 250 with the default
        /// 1000 shows 25.00%.
        /// </summary>
        int m_nTotalDuration;

        public FrmYtUpload(bool bUseRealCursor = false, string strQuality = "Default", decimal lEstimateSize = 0, int nTotalDuration = 1000)
        {
            InitializeComponent();
            m_bCancel = false;            
            m_strExit = Lang.GetResource("frmCommon", "btnExit", "Exit");
            m_strCancel = Lang.GetResource("frmCommon", "btnCancel", "Cancel");
            m_bUseRealCursor = bUseRealCursor;
            if (strQuality == "Default")
            {
                m_nBitRate = 0;
            }
            else
            {
                m_nBitRate = Convert.ToInt32(strQuality);
            }
            m_nTotalDuration = nTotalDuration;
        }

        //load string resource based on profile
        private void InitialText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmYtUpload", "");
            GrpInfo.Text = Lang.GetResource(this.Name, "frameInfo", "");
            LblTitle.Text = Lang.GetResource(this.Name, "lTitle", "");
            LblKeyword.Text = Lang.GetResource(this.Name, "lKeyword", "");
            LblDescription.Text = Lang.GetResource(this.Name, "lDescription", "");
            GrpServer.Text = Lang.GetResource(this.Name, "frameServer", "");
            LblUrl.Text = Lang.GetResource(this.Name, "lUrl", "");
            ChkRemUser.Text = Lang.GetResource(this.Name, "chkRemUser", "");
            LblAccount.Text = Lang.GetResource(this.Name, "lAccount", "");
            LblPassword.Text = Lang.GetResource(this.Name, "lPassword", "");
            LblCategory.Text = Lang.GetResource(this.Name, "lCategory", "");
            BtnRefresh.Text = Lang.GetResource(this.Name, "cmdLogIn", "");
            LblServer.Text = Lang.GetResource(this.Name, "lServer", "");
            BtnStartUpload.Text = Lang.GetResource(this.Name, "cmdStartUpload", "");
            BtnExit.Text = Lang.GetResource(this.Name, "cmdExit", "");
            LblStatus.Text = Lang.GetResource(this.Name, "lStatus", "");
            LblPrivacy.Text = Lang.GetResource(this.Name, "lPrivacy", "");
            RdoPublic.Text = Lang.GetResource(this.Name, "optPublic", "");
            RdoPrivate.Text = Lang.GetResource(this.Name, "optPrivate", "");
        }
        private void FrmYtUpload_Load(object sender, EventArgs e)
        {
            // Must run before the layout code below: LblPrivacy is AutoSize, so its width, and the
            // radio button positions computed from it, depend on the localized text.
            InitialText();

            //adjust control 
            TxtPassword.Location = new System.Drawing.Point(LblPassword.Right + 7, TxtPassword.Location.Y);
            // Stretches the password box so its right edge lines up with the title box's right
            // edge.
            TxtPassword.Size = new System.Drawing.Size(TxtTitle.Right - TxtPassword.Left, TxtPassword.Size.Height);
            // Login stays disabled until TxtAccount_TextChanged sees both fields filled; Start
            // Upload only after a successful login.
            BtnRefresh.Enabled = false;
            BtnStartUpload.Enabled = false;
 
            RdoPublic.Location = new System.Drawing.Point(LblPrivacy.Right + 25, RdoPublic.Location.Y);
            RdoPrivate.Location = new System.Drawing.Point(RdoPublic.Right + 25, RdoPublic.Location.Y);

            // Last, because filling the account and password boxes fires TxtAccount_TextChanged,
            // which enables the login button when both are non-empty.
            LoadConfig();
        }
        private void FrmYtUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refused while work runs; every code path that calls Close first puts the caption
            // back to Exit.
            if (BtnExit.Text == m_strCancel)
            {
                e.Cancel = true;
                return;
            }

            // Saves when remembering is off, which clears stored values, or when it is on and a
            // login succeeded (caption switched to Refresh); if checked but never logged in, the
            // stored values are left as they were.
            if ((BtnRefresh.Text == Lang.GetResource(Name, "cmdRefresh", "Refresh") && ChkRemUser.Checked) || !ChkRemUser.Checked)
            {
                SaveConfig();
            }

            //delete temp file
            if(Directory.Exists(m_strVideoFolder))
            { 
                Global.DelFolderRecursive(m_strVideoFolder, true);
            }
        }

        //UI event
        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            LblRefresh.Text = Lang.GetResource(this.Name, "msgLoggingIn", "Logging in, please wait ...");
            // Short-circuit: categories are fetched only after a successful login.
            if (!YtLogin() || !YtGetCategory())
            {
                LblRefresh.Text = "";                
                return;
            }
            // The Refresh caption marks a successful login for FormClosing; any edit to account or
            // password sets it back to Log in.
            BtnRefresh.Text = Lang.GetResource(this.Name, "cmdRefresh", "Refresh");
            LblRefresh.Text = "";
            BtnStartUpload.Enabled = true;
            SaveConfig();
        }
        private void BtnStartUpload_Click(object sender, EventArgs e)
        {
            // Enters cancel mode before the long conversion and upload so Exit becomes a cancel
            // request.
            BtnStartUpload.Enabled = false;
            BtnExit.Text = m_strCancel;

            if (!ConvertToVideo())
            {
                BtnExit.Text = m_strExit;
                Close();
                return;
            }

            //check file size limit    
            FileInfo file = new FileInfo(m_strVideoFolder + @"\media.mp4");
            // 2147483648 bytes is 2^31, i.e. 2 GiB; files at or above that are rejected.
            if (file.Length >= 2147483648)
            {
                // The text is reset to Exit on this path, so FormClosing allows the Close call
                // below.
                MessageBox.Show(Lang.GetResource(this.Name, "msg2GLimit", ""));
                BtnExit.Text = m_strExit;
                Close();
                return;
            }

            // On success the form stays open in cancel mode; axscip21_OnPutFileFinished resets the
            // caption and closes it.
            if (!YtUpload())
            {
                BtnExit.Text = m_strExit;
                Close();
                return;
            }
        }
        private void axscip21_OnPutFileFinished(object sender, EventArgs e)
        {
            XmlDocument videoRec = new XmlDocument();
            // The control's reply is parsed as XML; an errInfo child of the root means failure, in
            // which case no link is shown but the form still closes.
            string strContext = axscip21.YouTubeReponse.Trim();
            videoRec.LoadXml(strContext.Trim());

            // fetch url
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(videoRec.NameTable);
            // Binds the media prefix to whatever URI the root declares, so the XPath below matches
            // the reply's own namespace.
            nsmgr.AddNamespace("media", videoRec.DocumentElement.GetAttribute("xmlns:media"));
            XmlNode errInfo = videoRec.DocumentElement.SelectSingleNode("errInfo");
            string strUrl="";
            if (errInfo == null)
            {
                // Missing player node or url attribute yields an empty URL and no dialog.
                XmlElement pNode = (XmlElement)videoRec.DocumentElement.SelectSingleNode("media:group/media:player", nsmgr);
                XmlAttribute pUrl = pNode != null ? pNode.GetAttributeNode("url") : null;
                strUrl = pUrl != null ? pUrl.InnerText : "";

                if (strUrl != "")
                {
                    FrmMsgLink f = new FrmMsgLink(Lang.GetResource(this.Name, "msgComplete", "") + " " + Lang.GetResource(this.Name, "msgUrl", ""), strUrl, false);
                    f.ShowDialog(this);
                }
            }
            BtnExit.Text = m_strExit;            
            Close();
        }
        private void BtnExit_Click(object sender, EventArgs e)
        {
            // In cancel mode the click only raises the flag; the conversion loop notices it within
            // about 100 ms and the upload loop within about 300 ms.
            if (BtnExit.Text == m_strCancel)
            {
                m_bCancel = true;
                return;
            }
            Close();
        }

        //Internal function
        private bool YtLogin()
        {
            // Status is reset to 0 and then polled until the control sets it nonzero; 2 means
            // wrong credentials, -1 means no connection, and any other nonzero value counts as
            // success.
            axscip21.ExecStatus = 0;
            axscip21.LoginYouTube(TxtAccount.Text.Trim(), TxtPassword.Text);
            int nStatus = 0;
            while (nStatus == 0)
            {
                nStatus = axscip21.ExecStatus;
            }

            // handle
            if (nStatus == 2)
            {
                // account or password incorrect
                MessageBox.Show(Lang.GetResource(this.Name, "msgLoginFailed", "Wrong account or password!"));
                // Clearing the password fires TxtAccount_TextChanged, which disables the login
                // button again.
                TxtPassword.Text = "";
                return false;
            }
            else if (nStatus == -1)
            {
                // server disabled
                MessageBox.Show(Lang.GetResource(this.Name, "msgConnectionFailed", "Can't connect to server, possibly because:\n    1. Internet is not available.\n    2. The server is temporarily disabled.\n"));
                return false;
            }
            
            // success
            return true;
        }
        private bool YtGetCategory()
        {
            // Same status protocol as YtLogin, but here only -1 is treated as failure; the reply
            // string is taken from the call itself.
            axscip21.ExecStatus = 0;
            string strReply = axscip21.GetYouTubeCategoryList();
            int nStatus = 0;
            while (nStatus == 0)
            {
                nStatus = axscip21.ExecStatus;
            }

            if (nStatus == -1)
            {
                // server disabled
                MessageBox.Show(Lang.GetResource(this.Name, "msgConnectionFailed", "Can't connect to server, possibly because:\n    1. Internet is not available.\n    2. The server is temporarily disabled.\n"));
                return false;
            }

            // build the xmldocument
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(strReply);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            // Prefixes are bound to the namespace URIs declared on the root element so the XPath
            // queries match the feed.
            nsmgr.AddNamespace("app", xmlDoc.DocumentElement.GetAttribute("xmlns:app"));
            nsmgr.AddNamespace("atom", xmlDoc.DocumentElement.GetAttribute("xmlns:atom"));
            nsmgr.AddNamespace("yt", xmlDoc.DocumentElement.GetAttribute("xmlns:yt"));

            // find valid category
            XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("atom:category", nsmgr);
            CmbCategory.Items.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes.Item(i);
                XmlNode attr = node.SelectSingleNode("yt:assignable", nsmgr);
                if (attr != null)
                {
                    String strCategory = ((XmlElement)node).GetAttribute("term");
                    CmbCategory.Items.Add(strCategory);
                }
            }
            CmbCategory.SelectedIndex = 0;

            return true;
        }
        private bool YtUpload()
        {
           if (TxtTitle.Text.Trim() == "")
            {
              // The '/' in the format string is replaced by the current culture's date separator.
              TxtTitle.Text = "DalvoTro Point Presentation, " + DateTime.Now.ToString("yyyy/MM/dd");
            }

            // The control takes privacy as an integer: 1 private, 0 public.
            int nPrivate = RdoPrivate.Checked ? 1 : 0;
            axscip21.PutYouTubeFile(CmbCategory.Text, TxtTitle.Text, TxtKeyword.Text, TxtDescription.Text, m_strVideoFolder + @"\media.mp4", nPrivate);

            int nPercent = 0;
            LblStatus.Text = Lang.GetResource(this.Name, "msgUploading", "Uploading to YouTube ...");
            // Polls every 300 ms until progress reads exactly 100; PBarStatus keeps its default 0
            // to 100 range, so the percentage is used directly.
            while (nPercent != 100)
			{
                nPercent = axscip21.YouTubeUploadingProgress;
                PBarStatus.Value = nPercent;
                LblStatus.Text = Lang.GetResource(this.Name, "msgUploading", "Uploading to YouTube ... ") + "(" + nPercent + "%)";
                Application.DoEvents();
                System.Threading.Thread.Sleep(300);

                if (m_bCancel)
                {
                    axscip21.CancelPutFile();
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCancel", "Upload has been canceled!"));
                    return false;
                }
			}

            // Reaching 100% is not the end: the video link arrives later through
            // OnPutFileFinished.
            LblStatus.Text = Lang.GetResource(this.Name, "msgGettingURL", "Getting URL from YouTube ...");
            return true;
        }
        private bool ConvertToVideo()
        {
            // create folder
            do
            {
                // Random names are drawn until one does not already exist, so each run writes into
                // a new, empty folder.
                m_strVideoFolder = Path.GetTempPath() + "\\_ept2mp4_" + Path.GetRandomFileName();
            } while (Directory.Exists(m_strVideoFolder));
            Directory.CreateDirectory(m_strVideoFolder);

            // setup input file            
            string strFileName = Global.GetProjectFile("");

            float nFrameRate = Global.GetSuitableFrameRate(Global.mediaForm.SlideList);
            // Writes media.mp4 into the temp folder; a nonzero return leads to the polling loop
            // below, while zero goes straight to the completion text.
            int nResult = FsApi.Ept2mp4(strFileName, Global.AppPath, 2,
                            FsApi.GetFreeTag(FrmMedia.m_strGolbalFsFileName), Convert.ToInt32(m_bUseRealCursor), m_nBitRate,
                            nFrameRate, m_strVideoFolder + "\\media.mp4", 0, 0);

            if (nResult != 0)
            {
                int pos = FsApi.GetEpt2mp4Status();
                // A non-negative status is a position measured against m_nTotalDuration; ratios
                // outside 0 to 100 are not displayed, and "00.00" formats 5 as "05.00".
                while (pos >= 0)
                {
                    float nRatio = pos * 100.0f / m_nTotalDuration;
                    if (nRatio >= 0.0 && nRatio <= 100.0)
                    {
                        LblStatus.Text = "Convert media file ... " + nRatio.ToString("00.00") + "%";
                    }

                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);

                    if (this.m_bCancel == true)
                    {
                        FsApi.stopEpt2mp4();
                        this.LblStatus.Text = Lang.GetResource("frmPointUpload", "msgConvertCancel", "");
                        MessageBox.Show(this.LblStatus.Text);
                        return false;
                    }

                    pos = FsApi.GetEpt2mp4Status();
                }
                // The loop ends at the first negative status; -256 is reported as too large, and
                // any other negative value falls through to success.
                if (pos == -256)
                {
                    // max overflow
                    this.LblStatus.Text = Lang.GetResource("FrmMedia", "msgUploadTooBig2", "");
                    MessageBox.Show(this.LblStatus.Text);
                    return false;
                }
            }

            LblStatus.Text = Lang.GetResource(this.Name, "msgConversionComplete", "Conversion complete!") + " ...(100%)";
            return true;
        }
        private void LoadConfig()
        {
            TxtTitle.Text =  Global.PrjAbs.Title;
            // "1" marks remembered credentials; the password is stored protected and is decrypted
            // here.
            string strRemUser = FsReg.GetRegValue("configure", "yt_chkRemUser", "0");
            if (strRemUser == "1")
            {
                ChkRemUser.Checked = true;
                TxtAccount.Text = FsReg.GetRegValue("configure", "yt_account", "");
                TxtPassword.Text = UnprotectPassword(FsReg.GetRegValue("configure", "yt_password", ""));
            }
            else
            {
                ChkRemUser.Checked = false;
            }          
        }
        private void SaveConfig()
        {     
            // With remembering off, the stored account and password are overwritten with empty
            // strings.
            if(ChkRemUser.Checked)
            { 
                FsReg.SetRegValue("configure", "yt_account", TxtAccount.Text);
                FsReg.SetRegValue("configure", "yt_password", ProtectPassword(TxtPassword.Text));
                FsReg.SetRegValue("configure", "yt_chkRemUser", "1");
            }
            else
            {
                FsReg.SetRegValue("configure", "yt_account", "");
                FsReg.SetRegValue("configure", "yt_password", "");
                FsReg.SetRegValue("configure", "yt_chkRemUser", "0");
            }
        }
        private static string ProtectPassword(string strPassword)
        {
            if (string.IsNullOrEmpty(strPassword))
            {
                return "";
            }
            // DPAPI with CurrentUser scope, so only the same Windows user can decrypt it; Base64
            // turns the bytes into a string that the registry value can hold.
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(strPassword), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }
        private static string UnprotectPassword(string strStored)
        {
            if (string.IsNullOrEmpty(strStored))
            {
                return "";
            }
            // A value that is not Base64 or cannot be decrypted is returned unchanged and used as
            // the password itself.
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(strStored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return strStored;
            }
            catch (CryptographicException)
            {
                return strStored;
            }
        }
        private void TxtAccount_TextChanged (object sender, EventArgs e)
        {
            // Shared by both boxes, so the login button is enabled only when neither account nor
            // password is empty.
            if (TxtAccount.Text == "" || TxtPassword.Text == "")
            {
                BtnRefresh.Enabled = false;
            }
            else
            {
                BtnRefresh.Enabled = true;
            }
            BtnRefresh.Text = Lang.GetResource(Name, "cmdLogIn", "Log in");
        }
        private void TxtAccount_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter in either box triggers login; PerformClick does nothing while the button is
            // disabled.
            if (e.KeyCode == Keys.Return)
            {
                BtnRefresh.PerformClick();
            }
        }
    }
}
