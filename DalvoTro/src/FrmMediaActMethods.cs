/*
 * Adds slides to the slide list in two ways: by importing a video file as one new slide, or by
 * importing chosen slides from another project's "media.fs" and merging that media into the
 * current project's media file. It also holds the helpers these imports share: theme assignment,
 * the resolution prompt, checks on the import files, audio re-encoding with a progress window, and
 * stage layout. Both import handlers choose an insert index from the current selection and check
 * in an undo record. They then call InsertSlide, fill in the new slides, and apply themes relative
 * to the slide before each one. Finally they regenerate thumbnails, select the new slides and set
 * FrmMain.ProjectDirty. slideList and m_SlideListView are kept parallel by index, and
 * m_strGolbalFsFileName names the project's single merged media file once one exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DalvoTro
{
    public partial class FrmMedia
    {
        /// <summary>
        /// Builds a Slide from slideMaster with a blank white thumbnail of Global.SlideThumbSize
        /// and inserts it at the same index into both slideList and the list view, so the two stay
        /// parallel. It then links the list item to the slide through Tag and returns the index
        /// used. Passing -1 appends. The title comes from the item count, not the position: with 3
        /// items, inserting at 0 still names the slide "Slide 4".
        /// </summary>
        private int InsertSlide(int nInsertBefore = -1)
        {
            int nPos = nInsertBefore;
            if (nInsertBefore == -1)
                nPos = m_SlideListView.Items.Count;
            Slide rSlide = new Slide(slideMaster);
            System.Drawing.Bitmap newThumb = new System.Drawing.Bitmap(Global.SlideThumbSize.Width, Global.SlideThumbSize.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newThumb))
            {
                g.FillRectangle(System.Drawing.Brushes.White, 0, 0, newThumb.Width, newThumb.Height);
            }
            rSlide.BmpThumb = newThumb;

            string name = "Slide " + (m_SlideListView.Items.Count + 1).ToString();
            rSlide.Title = name;

            // Inserting at the current count is handled as an append, because Insert is only used
            // for positions inside the list.
            if (m_SlideListView.Items.Count == nPos)
            {
                slideList.Add(rSlide);
                m_SlideListView.Items.Add(name);
            }
            else
            {
                slideList.Insert(nPos, rSlide);
                m_SlideListView.Items.Insert(nPos, name); 
            }

            m_SlideListView.ListViewItemSorter = new listViewItemComparer();
            m_SlideListView.Sorting = System.Windows.Forms.SortOrder.Ascending;

            // The Tag is how code working from a list item gets back to its Slide object.
            m_SlideListView.Items[nPos].Tag = rSlide;
            return nPos;
        }

        /// <summary>
        /// Imports one video file as a new video slide placed after the last selected slide, or at
        /// the end when nothing is selected. The form stays disabled from the file dialog until the
        /// slide is fully set up, and it is re-enabled on cancel as well as at the end. The video
        /// is copied into the project folder, so the slide refers to the copy and not to the source
        /// file.
        /// </summary>
        private void ImportVideoBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: ImportVideo: ");
            string strSrcFile = "";
            string strSrcFileName = "";
            int nSrcWidth = 0;
            int nSrcHeight = 0;
            int nSrcDuration = 0;
            Bitmap bmpSrcThumb = null;
            this.Enabled = false;
            // SelectVideoToImport fills the source path, size, duration, thumbnail and display
            // name through ref parameters and returns false when the user cancels.
            if (!Global.SelectVideoToImport(ref strSrcFile, ref nSrcWidth, ref nSrcHeight, ref nSrcDuration, ref bmpSrcThumb, ref strSrcFileName))
            {
                this.Enabled = true;
                return; // canceled
            }

            //  find the position to insert
            int nSlideInsertIndex = 0;
            // The new slide goes one past the last entry of SelectedIndices; for example, with
            // indices 1 and 4 selected it is inserted at 5.
            if (m_SlideListView.SelectedItems.Count > 0)
                nSlideInsertIndex = m_SlideListView.SelectedIndices[m_SlideListView.SelectedItems.Count - 1] + 1;
            else
                nSlideInsertIndex = m_SlideListView.Items.Count;

            //  check resolution
            if (NeedCheckResolutionChange())
            {
                // The video may only reset the canvas size while the project has no slides (see
                // NeedCheckResolutionChange).
                AskResolutionChange(nSrcWidth, nSrcHeight, "msgVideoChangeSlideResolution");
            }

            // The status window is shown and refreshed at once so it paints before the blocking
            // file copy below.
            FrmStatus frmStatus = new FrmStatus(Lang.GetResource("NoteEditor", "ImportingVideo"), true);
            frmStatus.Show();
            frmStatus.Refresh();

            //  undo
            List<int> rInsertSlideIndexes = new List<int>();
            rInsertSlideIndexes.Add(nSlideInsertIndex);
            // The undo record is checked in before the slide exists, using the index the slide is
            // about to take.
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.AddSlide, rInsertSlideIndexes);

            //  insert slide
            nSlideInsertIndex = InsertSlide(nSlideInsertIndex);
            if (nSlideInsertIndex < 0)
            {
                MessageBox.Show("InsertSlide error!");
            }
            // The background thumbnail is the frame returned by the video selection dialog.
            slideList[nSlideInsertIndex].BmpBKThumb = bmpSrcThumb;

            //  copy file
            string strVideoPath = Global.strWorkingPath + m_VideoPlayerWnd.ImgReferencePath + @"\";

            // Videos are stored under the working path in the player's ImgReferencePath folder,
            // which is created on first use.
            if (!Directory.Exists(strVideoPath))
            {
                Directory.CreateDirectory(strVideoPath);
            }

            // The copy is named "video" plus the source extension. If that name is taken, the loop
            // tries video(0), video(1) and so on; for example, with video.mp4 and video(0).mp4
            // present the copy becomes video(1).mp4.
            string strDstFile = strVideoPath + "video" + Path.GetExtension(strSrcFile);
            int nRecursion = 0;
            while (File.Exists(strDstFile))
            {
                strDstFile = strVideoPath + "video" + "(" + (nRecursion).ToString() + ")" + Path.GetExtension(strSrcFile);
                ++nRecursion;
            }
            
            File.Copy(strSrcFile, strDstFile);

            //  setup slide
            slideList[nSlideInsertIndex].SlideType = TypeOfSlide.video;
            // The slide keeps the path of the copy inside the project, not the user's source file.
            slideList[nSlideInsertIndex].VideoFileName = strDstFile;
            slideList[nSlideInsertIndex].VideoSrcWidth = nSrcWidth;
            slideList[nSlideInsertIndex].VideoSrcHeight = nSrcHeight;
            slideList[nSlideInsertIndex].VideoDuration = nSrcDuration;
            // The title is the file-name part of the display name returned by the dialog, and the
            // list item text is updated to match.
            slideList[nSlideInsertIndex].Title = Path.GetFileName(strSrcFileName);
            m_SlideListView.Items[nSlideInsertIndex].Text = slideList[nSlideInsertIndex].Title;

            //  Theme
            if (nSlideInsertIndex >= 1)
            {
                // The new slide follows the template of the slide before it, and a previous index
                // of -1 is treated as template 1. For example, a previous slide on template 3
                // passes 3, while one with no template passes 1.
                int nPrevInfoIndex = (slideList[nSlideInsertIndex - 1].CurrTemplateIndex == -1) ?
                    1 : slideList[nSlideInsertIndex - 1].CurrTemplateIndex;
                ApplyThemeToNewSlide(nSlideInsertIndex, nPrevInfoIndex);
            }
            else
            {
                ApplyThemeToNewSlide(nSlideInsertIndex);
            }

            // The thumbnail is regenerated after the theme is applied so it shows the templated
            // slide.
            GenerateSlideThumbnail(nSlideInsertIndex);

            //  Clear selected, select newly inserted slide
            if (m_SlideListView.SelectedItems.Count != 0)
            {
                // Only SelectedItems[0] is deselected here before the new slide is selected.
                m_SlideListView.SelectedItems[0].Selected = false;
            }
            m_SlideListView.Items[nSlideInsertIndex].Selected = true;

            m_SlideListView.Focus();

            UpdateSlideInfo();
            UpdateRibbon();

            // The project is marked modified so closing or saving will take the import into
            // account.
            FrmMain.ProjectDirty = true;
            this.Enabled = true;

            // The status window is closed only after all slide updates and UI refreshes are done.
            frmStatus.Close();
        }

        /// <summary>
        /// Applies the current theme by fixed position. Slide 0 gets template 0, and every other
        /// slide gets template 1, or template 0 when the theme has only one. The chosen index is
        /// stored in CurrTemplateIndex. For example, with a theme of 3 templates, slide 4 gets
        /// template 1.
        /// </summary>
        private void ApplyThemeToSlide(int slideIndex)
        {
            // Short-circuit order matters: InitThemeMgr is only called when no manager exists yet,
            // and the method does nothing if that initialization fails.
            if (Global.m_ThemeMgr == null && !Global.InitThemeMgr(false))
                return;

            if (Global.m_ThemeMgr.m_CurrThemeInfo == null)
                return;

            ThemeInfo rThemeInfo = Global.m_ThemeMgr.m_CurrThemeInfo;

            TemplateInfo fTemplateInfo = rThemeInfo.m_listTemplateInfo[0];
            int nBKIndex = rThemeInfo.m_listTemplateInfo.Count < 2 ? 0 : 1;
            TemplateInfo bTemplateInfo = rThemeInfo.m_listTemplateInfo[nBKIndex];

            if (slideIndex == 0)
            {
                LayerWnd.UpdateSlideTemplate(slideList[slideIndex], rThemeInfo, fTemplateInfo);
                slideList[slideIndex].CurrTemplateIndex = 0;
            }
            else
            {
                LayerWnd.UpdateSlideTemplate(slideList[slideIndex], rThemeInfo, bTemplateInfo);
                slideList[slideIndex].CurrTemplateIndex = nBKIndex;
            }
        }

        /// <summary>
        /// Same position rule as ApplyThemeToSlide for indexes 0 and 1. From index 2 on, the slide
        /// follows the template index passed in, clamped to the last template of the current theme,
        /// and nothing is applied when that index is negative. For example, a previous index of 3
        /// with a two-template theme gives Math.Min(3, 1) = 1.
        /// </summary>
        private void ApplyThemeToNewSlide(int slideIndex, int nPrevSlideThemeInfoIndex = -1)
        {
            if (Global.m_ThemeMgr == null && !Global.InitThemeMgr(false))
                return;

            if (Global.m_ThemeMgr.m_CurrThemeInfo == null)
                return;

            ThemeInfo rThemeInfo = Global.m_ThemeMgr.m_CurrThemeInfo;

            //  insert within first 2 slide
            if (slideIndex == 0)
            {
                // First template
                TemplateInfo rTemplateInfo = rThemeInfo.m_listTemplateInfo[0];
                LayerWnd.UpdateSlideTemplate(slideList[slideIndex], rThemeInfo, rTemplateInfo);
                slideList[slideIndex].CurrTemplateIndex = 0;
            }
            else if (slideIndex == 1)
            {
                int nBKIndex = rThemeInfo.m_listTemplateInfo.Count < 2 ? 0 : 1;
                TemplateInfo rTemplateInfo = rThemeInfo.m_listTemplateInfo[nBKIndex];
                LayerWnd.UpdateSlideTemplate(slideList[slideIndex], rThemeInfo, rTemplateInfo);
                slideList[slideIndex].CurrTemplateIndex = nBKIndex;
            }
            //  others
            else
            {
                if (nPrevSlideThemeInfoIndex >= 0)
                {
                    nPrevSlideThemeInfoIndex = Math.Min(nPrevSlideThemeInfoIndex, rThemeInfo.m_listTemplateInfo.Count - 1);
                    TemplateInfo rTemplateInfo = rThemeInfo.m_listTemplateInfo[nPrevSlideThemeInfoIndex];
                    LayerWnd.UpdateSlideTemplate(slideList[slideIndex], rThemeInfo, rTemplateInfo);
                    slideList[slideIndex].CurrTemplateIndex = nPrevSlideThemeInfoIndex;
                }
            }
        }

        /// <summary>
        /// Returns true only while the main form reports all slides empty and slideList is empty,
        /// so only the first import into an empty project can change the canvas size.
        /// </summary>
        private bool NeedCheckResolutionChange()
        {
            if (mainForm.IsAllSlidesEmpty() && slideList.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Compares the source size with the slide canvas. If both sides are within 2 pixels, the
        /// source size is adopted without asking; otherwise the user is asked through the localized
        /// message. On adoption the canvas globals and thumbnail size are updated and the status
        /// bar and main form are refreshed. For example, with a 1280x720 canvas, 1282x719 is
        /// adopted silently and 1920x1080 prompts.
        /// </summary>
        private void AskResolutionChange(int nSrcWidth, int nSrcHeight, string strMessageName)
        {
            if (nSrcWidth != Global.nSlideCanvasWidth || nSrcHeight != Global.nSlideCanvasHeight)
            {
                bool bSilence = Math.Abs(nSrcWidth - Global.nSlideCanvasWidth) <= 2 && Math.Abs(nSrcHeight - Global.nSlideCanvasHeight) <= 2;

                // The format string is looked up under this form's Name with the given key. Its
                // six arguments are the source width and height, the canvas width and height, and
                // then the source width and height again.
                string strFormat = Lang.GetResource(this.Name, strMessageName);
                string strFinal = string.Format(strFormat, nSrcWidth.ToString(), nSrcHeight.ToString(),
                    Global.nSlideCanvasWidth.ToString(), Global.nSlideCanvasHeight.ToString(),
                    nSrcWidth.ToString(), nSrcHeight.ToString());

                if (bSilence || MessageBox.Show(strFinal, "DalvoTro Point", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Global.nSlideCanvasWidth = nSrcWidth;
                    Global.nSlideCanvasHeight = nSrcHeight;
                    Global.UpdateSlideThumbSize();

                    UpdateResolution();
                    mainForm.UpdateResolution();
                }
            }
        }

        /// <summary>
        /// Only refreshes the resolution shown in the status bar; the canvas size itself lives in
        /// Global.
        /// </summary>
        public void UpdateResolution()
        {
            m_StatusBar.UpdateResolution();
        }

        /// <summary>
        /// Imports chosen slides from another project. It validates the chosen ".fsp" file and its
        /// sibling "media.fs", lets the user pick slides, and extracts their ranges into a new
        /// media file. It then inserts one dalvotro slide per picked item and merges the extracted
        /// media into the project's media file, shifting the time positions of affected slides.
        /// Finally it adds cursor notes, applies themes and selects the new slides.
        /// </summary>
        private void ImportDalvoTroBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: ImportDalvoTro:");
            // -1 is only a starting value; both branches below overwrite it.
            int nSlideInsertIndex = -1;
            // -1 means no non-video slide follows the insert point, so the imported media is
            // appended after the existing media.
            int nNextDalvoTroPos = -1;
            if (m_SlideListView.SelectedItems.Count > 0)
            {
                ///  find the position to insert
                int nFinalSelected = m_SlideListView.SelectedIndices[m_SlideListView.SelectedItems.Count - 1];

                // The split point is the DalvoTro position of the first non-video slide after the
                // selection. It stays -1 when only video slides follow, which means appending.
                for (int i = nFinalSelected + 1; i < slideList.Count; ++i)
                {
                    // Walks forward from the slide after the selection to find the split point
                    // described below.
                    Slide rSlide = slideList[i];
                    if (rSlide.SlideType != TypeOfSlide.video)
                    {
                        nNextDalvoTroPos = rSlide.DalvoTroItem.pos;
                        break;
                    }
                }
                // The imported slides start right after the last selected slide.
                nSlideInsertIndex = nFinalSelected + 1;
            }
            else
            {
                nSlideInsertIndex = m_SlideListView.Items.Count;
            }
            
            ///  check if it is inserting at last
            if (nSlideInsertIndex != m_SlideListView.Items.Count && Global.FrmMediaUndoMgr.CanUndo())
            {
                // Reached when the import would not go at the end and the undo manager has steps
                // to undo; the import stops after showing the message.
                MessageBox.Show(Lang.GetResource("frmEditor", "msgImportSave"));
                return;
            }

            // Stops playback first; in the code shown this check always returns true.
            if (!StatusReadyForImportDalvoTro())
                return;

            // FileName is cleared so that an empty name after ShowDialog means the user cancelled;
            // the dialog result itself is not checked.
            dlgOpenProj.FileName = "";
            dlgOpenProj.Filter = "DalvoTro Project (*.fsp)|*.fsp";
            dlgOpenProj.Title = "Open DalvoTro Project";
            dlgOpenProj.ShowDialog();

            if (dlgOpenProj.FileName == "")
                return;

            //  check if legal project file
            if (!FspCanImport(dlgOpenProj.FileName))
                return;
            
            Global.WriteLog("Act: ImportDalvotro " + dlgOpenProj.FileName);

            FileInfo file = new FileInfo(dlgOpenProj.FileName);
            // The media file is expected next to the ".fsp" file under the fixed name "media.fs".
            string FsFileToImport = file.DirectoryName + @"\media.fs";

            //  check if the "media.fs" (a.k.a FsFileToImport) is legal
            if (!FsCanImport(FsFileToImport))
                return;

            // FrmImportFsp loads the project and lets the user mark slides; the marked state is
            // read back through getFsp and each item's Selected flag.
            FrmImportFsp frmFspDlg = new FrmImportFsp();

            frmFspDlg.setFspFileName(dlgOpenProj.FileName);
            if (frmFspDlg.ShowDialog() != DialogResult.OK)
                return;

            //  clear the buffer
            if (Directory.Exists(System.IO.Path.GetTempPath() + "_fs1"))
            {
                // Both temporary folders are removed recursively so old files cannot mix into the
                // extraction or into the merge, which uses _fs2 below.
                Directory.Delete(System.IO.Path.GetTempPath() + "_fs1", true);
            }
            if (Directory.Exists(System.IO.Path.GetTempPath() + "_fs2"))
            {
                Directory.Delete(System.IO.Path.GetTempPath() + "_fs2", true);
            }

            // extract each slides from FsFileToImport and load its thumb into ImageList
            CProjectFile tmpProjfile = frmFspDlg.getFsp();
            // The selected index items are collected in project order; the extraction, the undo
            // record and the cursor-note loop all use this list.
            List<CItemIndex> fspSelSlides = new List<CItemIndex>();

            foreach (CItemIndex item in tmpProjfile.IndexItem)
            {
                if (item.Selected)
                    fspSelSlides.Add(item);
            }

            // FrmExtract(true) cuts the selected ranges out of the source media; the result is
            // read through GetOutputFsPath.
            FrmExtract frmExtr = new FrmExtract(true);
            frmExtr.ListItemIndex = fspSelSlides;
            frmExtr.StrSrcFolder = file.DirectoryName;
            frmExtr.ShowDialog();

            //  check resolution
            if (NeedCheckResolutionChange())
            {
                // For an empty project, the canvas size offered is the one stored in the header of
                // the extracted media.
                int nFsW = 0, nFsH = 0;
                FsApi.GetFileHeaderDim(frmExtr.GetOutputFsPath(), ref nFsW, ref nFsH);
                AskResolutionChange(nFsW, nFsH, "msgChangeSlideResolution");
            }

            // The undo record lists consecutive indexes from the insert point; for example, 3
            // slides inserted at 5 give 5, 6 and 7.
            List<int> rInsertSlideIndexes = new List<int>();
            for (int i = 0; i < fspSelSlides.Count; ++i)
                rInsertSlideIndexes.Add(nSlideInsertIndex + i);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.AddSlide, rInsertSlideIndexes);

            // emItem is reused below as the loop item and later as a handle on each slide's index
            // item while positions are shifted.
            CItemIndex emItem = new CItemIndex();
            string strThumbMediaPath = null;

            // create Items / Slides in DalvoTro Point
            {
                // Counts the slides created, so the newly added range can be selected at the end.
                int nTotalAdded = 0;
                string strTmpMediaPath = null;
                // The player is pointed at the source "media.fs" so ExportVideoFrame below reads
                // frames from the imported project.
                fsplayer.SetFile(FsFileToImport);
                for (int i = 0; i < tmpProjfile.IndexItem.Count; i++)
                {
                    emItem = tmpProjfile.IndexItem[i];
                    if (emItem.Selected == false)
                        continue;

                    // Each slide goes in at the running index, which is advanced at the end of the
                    // loop so the imported slides keep project order.
                    nSlideInsertIndex = InsertSlide(nSlideInsertIndex);
                    if (nSlideInsertIndex < 0)
                    {
                        MessageBox.Show("InsertSlide error!");
                    }
                    // Keeps the media name of the imported items; later it is compared against
                    // each slide's mediaFileName to recognize the slides added by this import.
                    strTmpMediaPath = emItem.mediaFileName;
                    FileInfo file_tmp = new FileInfo(emItem.mediaFileName);

                    {
                        string strThumb;
                        do
                        {
                            // A random ".jpg" name in m_strFsThumbPath is retried until no file
                            // with that name exists.
                            strThumb = m_strFsThumbPath + @"\" + Path.GetRandomFileName() + @".jpg";
                        } while (File.Exists(strThumb));

                        // A 160x90 frame is taken at the item's start position. It is loaded
                        // through LoadUnlockedBitmap so the temporary file can be deleted right
                        // away.
                        FsApi.CreateThumbNail(strTmpMediaPath, strThumb, emItem.pos, 160, 90);
                        slideList[nSlideInsertIndex].BmpBKThumb = Global.LoadUnlockedBitmap(strThumb);
                        if (File.Exists(strThumb))
                        {
                            File.Delete(strThumb);
                        }
                    }

                    if (emItem.hasFsVideo)
                    {
                        // For items with a video overlay, a 24-bit bitmap of the overlay size is
                        // filled by drawing the player frame at the item's position into its
                        // device context. The context is released before the Graphics is disposed.
                        slideList[nSlideInsertIndex].BmpFSVideoThumb = new Bitmap(emItem.fsVideoWidth, emItem.fsVideoHeight, PixelFormat.Format24bppRgb);
                        Graphics g = Graphics.FromImage(slideList[nSlideInsertIndex].BmpFSVideoThumb);
                        try
                        {
                            IntPtr hdc = g.GetHdc();
                            this.fsplayer.ExportVideoFrame(hdc, emItem.pos);
                            g.ReleaseHdc(hdc);
                        }
                        finally
                        {
                            if (g != null) ((IDisposable)g).Dispose();
                        }
                    }

                    // A title starting with "..." marks the slide as Inwards, and the prefix is
                    // removed before display; for example, "...Intro" becomes "Intro" with Inwards
                    // set.
                    if (String.Compare(emItem.title, 0, "...", 0, "...".Length) == 0)
                    {
                        slideList[nSlideInsertIndex].Inwards = true;
                        emItem.title = emItem.title.Substring("...".Length);
                    }
                    m_SlideListView.Items[nSlideInsertIndex].Text = emItem.title;
                    slideList[nSlideInsertIndex].SlideType = TypeOfSlide.dalvotro;
                    slideList[nSlideInsertIndex].DalvoTroItem = emItem;
                    ++nSlideInsertIndex;
                    ++nTotalAdded;
                }
                // The loop leaves the index one past the last new slide; the decrement makes it
                // point at that last slide for the selection step below.
                --nSlideInsertIndex;

                Global.UpdatePos(fspSelSlides);

                // The project has no usable media file yet (null, empty or missing), so the
                // extracted output becomes the project media as it is, with no merging.
                if (m_strGolbalFsFileName == null || m_strGolbalFsFileName == "" || !File.Exists(m_strGolbalFsFileName))
                {
                    // Over the size limit the undo check-in is cancelled and the import stops.
                    if (!Global.CheckMediaSize(frmExtr.GetOutputFsPath()))
                    {
                        MessageBox.Show(Lang.GetResource("FrmMedia", "msgMaxFsSize"));
                        Global.FrmMediaUndoMgr.CancelCheckIn();
                        return;
                    }

					{
						// The project media lives in the working path's video\fs folder, and the
						// application's icons folder is copied next to it.
						string strMediaPath = mainForm.StrWorkingPath + @"\video\fs";

					    if (!Directory.Exists(strMediaPath))
					    {
					        Directory.CreateDirectory(strMediaPath);
					    }

					    Global.CopyDirectory(Global.AppPath + "\\icons", strMediaPath + "\\icons", false);
					    strMediaPath += @"\media.fs";

					    File.Copy(frmExtr.GetOutputFsPath(), strMediaPath);
					    m_strGolbalFsFileName = strMediaPath;
					}

                    int itmp2 = -1;
                    // Imported slides are repointed to the new project media file; their positions
                    // stay as they are because that file is the extracted output unchanged.
                    foreach (Slide item in slideList)
                    {
                        ++itmp2;
                        if (item.SlideType != TypeOfSlide.dalvotro) continue;
                        if (item.DalvoTroItem.mediaFileName == strTmpMediaPath)
                        {
                            emItem = item.DalvoTroItem;
                            item.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                        }
                    }
                }
                else
                {
                    // A project media file already exists, so the extracted output must be merged
                    // into it.
                    string ConvertFs = frmExtr.GetOutputFsPath();

					{
						// The audio bitrates must match before merging. If they differ, the
						// extracted file is re-encoded to the project's bitrate into
						// media_reencode.fs, which then replaces it.
						int nFsAudioBitRate = FsApi.GetAudioBitrate(m_strGolbalFsFileName);
						if (FsApi.GetAudioBitrate(ConvertFs) != nFsAudioBitRate)
						{

							FileInfo tmp_f = new FileInfo(ConvertFs);

							if (!AudioReEncode(ConvertFs, tmp_f.DirectoryName + @"\media_reencode.fs", nFsAudioBitRate))
							{
								MessageBox.Show("AudioReEncodeFail");
								Global.FrmMediaUndoMgr.CancelCheckIn();
								return;
							}

							File.Delete(ConvertFs);
							Global.fsMoveFile(tmp_f.DirectoryName + @"\media_reencode.fs", ConvertFs, true);
						}
					}

                    // Update file to new (add at end or insert at middle)
                    int nOldFsEndToBeInsert = fspSelSlides[fspSelSlides.Count - 1].PosEnd;
                    // nOldFsEndToBeInsert, the end position of the last selected source item, is
                    // the amount later slides are shifted by. nFsLength is the length of the
                    // current project media and is the offset used when appending.
                    int nFsLength = FsApi.GetLength(m_strGolbalFsFileName);
                    string strDstFolder = Path.GetTempPath() + @"\_fs2";
                    // A second FrmExtract, constructed with false, is used to join files.
                    // ListMergedFiles gives the join order inside its tmp folder, and
                    // ListItemIndex lists the ranges to cut, if any.
                    frmExtr = new FrmExtract(false);
                    FileInfo fileInfoFs = new FileInfo(m_strGolbalFsFileName);
                    frmExtr.StrSrcFolder = fileInfoFs.DirectoryName;
                    frmExtr.StrDstFolder = strDstFolder;
                    frmExtr.ListMergedFiles.Clear();
                    frmExtr.ListItemIndex = null;

                    // The extracted import is moved into the merge folder under the name the merge
                    // list expects.
                    Global.fsMoveFile(ConvertFs, frmExtr.StrDstFolder + @"\tmp\import.fs", true);

                    // A positive split point means the current media is cut at nNextDalvoTroPos
                    // into 0.fs and "<pos>.fs", and the imported media is merged in between. The
                    // ranges are 0..nNextDalvoTroPos and nNextDalvoTroPos..nFsLength.
                    if (nNextDalvoTroPos > 0)
                    {
                        // For example, with a split point of 30000 and a media length of 90000,
                        // the parts are 0.fs (0..30000), then import.fs, then 30000.fs
                        // (30000..90000).
                        CItemIndex item1 = new CItemIndex();
                        CItemIndex item2 = new CItemIndex();
                        List<CItemIndex> list = new List<CItemIndex>();
                        item1.pos = 0;
                        item1.PosEnd = nNextDalvoTroPos;
                        item2.pos = nNextDalvoTroPos;
                        item2.PosEnd = nFsLength;
                        list.Add(item1);
                        list.Add(item2);

                        frmExtr.ListItemIndex = list;
                        frmExtr.ListMergedFiles.Add("0.fs");
                        frmExtr.ListMergedFiles.Add("import.fs");
                        frmExtr.ListMergedFiles.Add(nNextDalvoTroPos.ToString() + ".fs");
                    }
                    else if (nNextDalvoTroPos == 0)
                    {
                        // Split at 0: the imported media goes before all existing media, so the
                        // join order is import.fs, then a copy of the project media as src.fs.
                        System.IO.File.Copy(m_strGolbalFsFileName, frmExtr.StrDstFolder + @"\tmp\src.fs");

                        frmExtr.ListMergedFiles.Add("import.fs");
                        frmExtr.ListMergedFiles.Add("src.fs");
                    }
                    else
                    {
                        // No split point: the imported media is appended after a copy of the
                        // project media.
                        System.IO.File.Copy(m_strGolbalFsFileName, frmExtr.StrDstFolder + @"\tmp\src.fs");

                        frmExtr.ListMergedFiles.Add("src.fs");
                        frmExtr.ListMergedFiles.Add("import.fs");
                    }

                    // The merge runs inside the dialog; the size limit is checked on its output
                    // before anything is replaced.
                    frmExtr.ShowDialog();
                    if (!Global.CheckMediaSize(frmExtr.GetOutputFsPath()))
                    {
                        MessageBox.Show(Lang.GetResource("FrmMedia", "msgMaxFsSize"));
                        Global.FrmMediaUndoMgr.CancelCheckIn();
                        return;
                    }

                    // The old project media file is deleted and replaced by the merged output
                    // under the same path.
                    if (System.IO.File.Exists(m_strGolbalFsFileName))
                    {
                        System.IO.File.Delete(m_strGolbalFsFileName);
                    }
                    System.IO.File.Copy(frmExtr.GetOutputFsPath(), m_strGolbalFsFileName);

                    //  Reset the pos of the existed Item
                    int itmp = -1;
                    // Re-bases the index items for the chosen merge layout. Video slides have no
                    // index item and are skipped. Imported slides are recognized by
                    // strTmpMediaPath, and existing ones by the project media name.
                    foreach (Slide item in slideList)
                    {
                        ++itmp;

                        if (item.SlideType == TypeOfSlide.video) continue;
                        emItem = item.DalvoTroItem;
                        if (nNextDalvoTroPos > 0)
                        {
                            if (item.DalvoTroItem.mediaFileName == strTmpMediaPath)
                            {
                                // Split case: imported positions move to start at the split point;
                                // for example, an imported item at 0..5000 with a split at 30000
                                // becomes 30000..35000.
                                emItem.pos += nNextDalvoTroPos;
                                emItem.PosEnd += nNextDalvoTroPos;
                                item.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                            else if (item.DalvoTroItem.mediaFileName == m_strGolbalFsFileName && item.DalvoTroItem.pos >= nNextDalvoTroPos)
                            {
                                // Existing slides at or after the split move behind the inserted
                                // media, by nOldFsEndToBeInsert, and their note and
                                // theme-background times move with them.
                                emItem.pos += nOldFsEndToBeInsert;
                                emItem.PosEnd += nOldFsEndToBeInsert;
                                Global.ShiftNoteTime(item.NoteList, nOldFsEndToBeInsert);
                                Global.ShiftNoteTime(item.ThemeBKList, nOldFsEndToBeInsert);
                            }
                        }
                        else if (nNextDalvoTroPos == 0)
                        {
                            if (item.DalvoTroItem.mediaFileName == m_strGolbalFsFileName)
                            {
                                // Split at 0: every existing slide moves behind the imported
                                // media, along with its note and theme-background times.
                                emItem.pos += nOldFsEndToBeInsert;
                                emItem.PosEnd += nOldFsEndToBeInsert;
                                Global.ShiftNoteTime(item.NoteList, nOldFsEndToBeInsert);
                                Global.ShiftNoteTime(item.ThemeBKList, nOldFsEndToBeInsert);
                            }
                            else if (item.DalvoTroItem.mediaFileName == strTmpMediaPath)
                            {
                                // The imported slides already start at 0 in this layout, so only
                                // their media name changes.
                                item.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                        }
                        else
                        {
                            if (item.DalvoTroItem.mediaFileName == strTmpMediaPath)
                            {
                                // Append case: imported positions are offset by the old media
                                // length; for example, with a length of 90000, an item at 0..5000
                                // becomes 90000..95000.
                                emItem.pos += nFsLength;
                                emItem.PosEnd += nFsLength;
                                item.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                        }
                    }
                }

                //  Create the files needed those export to different path from working path
                {
                    // The source project's cursor image overwrites the one in the project icons
                    // folder and is then loaded into the player.
                    string strFsCursor = mainForm.StrWorkingPath + @"\video\fs\icons\cursor.gif";
                    File.Copy(file.DirectoryName + @"\icons\cursor.gif", strFsCursor, true);
                    fsplayer.LoadCursorFile(strFsCursor);
                }

                //  Add cursor note into each slide 
                foreach (Slide item in slideList)
                {
                    // Each slide from this import that has a video overlay gets a note spanning
                    // its time range, anchored at the top-right of the canvas with the overlay's
                    // size. For example, a 1280-wide canvas and a 320x240 overlay give left 960,
                    // right 1280, top 0 and bottom 240.
                    if (item.SlideType != TypeOfSlide.dalvotro) continue;
                    if (fspSelSlides.Contains(item.DalvoTroItem) == true && item.DalvoTroItem.hasFsVideo)
                    {
                        CNoteTeacher tn = new CNoteTeacher();
                        tn.m_nStartTime = item.DalvoTroItem.pos;
                        tn.m_nEndTime = item.DalvoTroItem.PosEnd;
                        tn.m_rcRect.right = Global.nSlideCanvasWidth;
                        tn.m_rcRect.top = 0;
                        tn.m_rcRect.left = tn.m_rcRect.right - item.DalvoTroItem.fsVideoWidth;
                        tn.m_rcRect.bottom = item.DalvoTroItem.fsVideoHeight;
                        item.NoteList.Add(tn);
                    }
                }

                //  reset the slide to the firstly added DalvoTro slide
                m_SlideListView.SelectedItems.Clear();
                // Themes and thumbnails are applied slide by slide at the recorded undo indexes,
                // so each new slide can follow the template of the one before it.
                for (int i = 0; i < rInsertSlideIndexes.Count; ++i)
                {
                    int nInsertP = rInsertSlideIndexes[i];
                    if (nInsertP >= 1)
                    {
                        int nPrevInfoIndex = (slideList[nInsertP - 1].CurrTemplateIndex == -1) ?
                            1 : slideList[nInsertP - 1].CurrTemplateIndex;
                        ApplyThemeToNewSlide(nInsertP, nPrevInfoIndex);
                    }
                    else
                    {
                        ApplyThemeToNewSlide(nInsertP);
                    }

                    GenerateSlideThumbnail(nInsertP);
                }

                // Selects the added range and scrolls to its start; for example, a last index of 7
                // with 3 slides added selects 5 through 7.
                if (nSlideInsertIndex >= 0 && nSlideInsertIndex < m_SlideListView.Items.Count)
                {
                    int nFirstSel = nSlideInsertIndex - nTotalAdded + 1;
                    for (int nSel = nFirstSel; nSel <= nSlideInsertIndex; ++nSel)
                        m_SlideListView.Items[nSel].Selected = true;
                    m_SlideListView.EnsureVisible(nFirstSel);
                }
                m_SlideListView.Invalidate();

                m_SlideListView.Focus();

                UpdateSlideInfo();
                UpdateRibbon();

                FrmMain.ProjectDirty = true;
            }
        }

        /// <summary>
        /// Playback is stopped by calling the play button handler while bPlaying is set; the method
        /// then always returns true.
        /// </summary>
        private bool StatusReadyForImportDalvoTro()
        {
            if (bPlaying == true)
            {
                btnPlay_Click(this, new EventArgs());
            }

            return true;
        }

        /// <summary>
        /// Accepts a project file only when it exists, has an ".fsp" extension (case-insensitive),
        /// is not inside the current project, and has a version string starting with "7". Each
        /// refusal shows its own localized message.
        /// </summary>
        private bool FspCanImport(string strFspFile)
        {
            if (!File.Exists(strFspFile))
            {
                MessageBox.Show(Lang.GetResource("frmImport", "msgNotProjectFile"));
                return false;
            }

            FileInfo file = new FileInfo(strFspFile);

            if (String.Compare(file.Extension, ".fsp", true) != 0)
            {
                MessageBox.Show(Lang.GetResource("frmImport", "msgNotProjectFile"));
                return false;
            }

            // The folder two levels above the one holding the ".fsp" file is compared with the
            // working path; for example, W\a\b\x.fsp is refused when the working path is W.
            if (file.Directory.Parent != null && file.Directory.Parent.Parent != null
                && String.Compare(file.Directory.Parent.Parent.FullName, mainForm.StrWorkingPath, true) == 0)
            {
                MessageBox.Show(Lang.GetResource("frmImport", "msgCurrentProject"));
                return false;
            }

            string strFspVer = CProjectFile.GetFspVer(strFspFile);
            // Only the first character of the version string is compared.
            if (strFspVer.Substring(0, 1) != "7")
            {
                MessageBox.Show(Lang.GetResource("frmImport", "msgVersionError"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the media file in this order: it exists, has a compatible format version, is not
        /// protected, fits in the temp folder, and passes a whole-file verification. The first
        /// failure returns false.
        /// </summary>
        private bool FsCanImport(string strFsFile)
        {
            //  check if the fs file exists?
            if (!File.Exists(strFsFile))
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgImportFsNotExist"));
                return false;
            }

            //  check if any encrypt
            if (!IsFsFmtCompatible(strFsFile))
            {
                return false;
            }
            // Per the branches below, 1 means protected and -1 means the state could not be read;
            // any other value passes.
            int nTmp = FsApi.GetECTState(strFsFile);

            if (nTmp == 1) // Can't import encrypt
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgImportEncrypt", "Failed to import protected file!"));
                return false;
            }
            else if (nTmp == -1) // error
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgImportEncryptStateError"));
                return false;
            }

            //  check whether free space is enough
            long nBufferNeeded = 0;
            FileInfo tmpFile = new FileInfo(strFsFile);

            // to be import + current media.fs
            nBufferNeeded = tmpFile.Length;
            // The space needed is the import file plus the current project media, if there is one,
            // and the check asks for twice that; for example, 100 MB plus 300 MB requires 800 MB
            // free in the temp folder.
            if (m_strGolbalFsFileName != null && File.Exists(m_strGolbalFsFileName))
            {
                FileInfo tmpFile2 = new FileInfo(m_strGolbalFsFileName);
                nBufferNeeded += tmpFile2.Length;
            }

            if (!Global.CheckFreeSpace(System.IO.Path.GetTempPath(), nBufferNeeded * 2)) // *2 to make sure enough space
            {
                return false;
            }

            //  check if every time stamp is right
            if (!VerifyFile(strFsFile, true, false))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The format version packs the major number in the high byte and the minor number in the
        /// low byte, and only 7.0 is accepted; for example, 1793 is 7*256+1, which reads as 7.1 and
        /// is rejected.
        /// </summary>
        private bool IsFsFmtCompatible(string strFsFile)
        {
            int nFileFormatVer = 0;
            int nMajorVer = 0;
            int nMinorVer = 0;

            nFileFormatVer = FsApi.GetFileFormatVersion(strFsFile);
            nMajorVer = nFileFormatVer / 256;
            nMinorVer = nFileFormatVer % 256;

            // Incompatible file format version
            if (nMajorVer != 7 || nMinorVer > 0)
            {
                string strFinalVer = nMajorVer + "." + nMinorVer;
                string strMsg = Lang.GetResource("frmCommon", "msgIncompatibleFsFmtVer", "Incompatible file format version (%s)! Please upgrade your DalvoTro Point.");

                // The "%s" in the localized message is replaced by the "major.minor" text.
                strMsg = strMsg.Replace("%s", strFinalVer);
                MessageBox.Show(strMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verifies a media file while showing a status window. bLastRecFailed takes precedence
        /// over bWhole when choosing the caption and the error message. bWhole selects the
        /// whole-file verification instead of the quicker one. A result of 0 means failure.
        /// </summary>
        private bool VerifyFile(string strFsFile, bool bWhole = false, bool bLastRecFailed = false)
        {
            if (!File.Exists(strFsFile))
            {
                MessageBox.Show("File " + strFsFile + " not exist!");
                return false;
            }

            string strMessageCaption = "";
            if (bLastRecFailed)
            {
                strMessageCaption = Lang.GetResource("frmCommon", "msgLastRecFailed", "Recording was not completed successfully. Please wait while checking files.");
            }
            else if (bWhole)
            {
                strMessageCaption = Lang.GetResource("frmCommon", "msgVerifyWholeFs", "Verifying whole \"media.fs\". Please wait.");
            }
            else
            {
                strMessageCaption = Lang.GetResource("frmCommon", "msgVerifyFs", "Verifying \"media.fs\" ...");
            }

            FrmStatus frmStatus = new FrmStatus(strMessageCaption, false);
            frmStatus.Show();
            // DoEvents lets the status window paint before the blocking verification call.
            Application.DoEvents();

            int nVerifySut = 0;
            if (bWhole)
            {
                nVerifySut = FsApi.verifyWholeFsFile(strFsFile);
            }
            else
            {
                nVerifySut = FsApi.verifyFsFile(strFsFile);
            }
            frmStatus.Close();

            if (nVerifySut == 0)
            {
                if (bLastRecFailed == true)
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgRecFailedAndFsErr", "File format error!"));
                }
                else
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyFsErr", "Verify media.fs error!"));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the re-encode and then polls its state every 100 ms, with the form disabled and a
        /// progress window open. A state of -1 means finished and anything below -1 means failure.
        /// Any other value is the position reached, shown as a share of the source length. For
        /// example, with a length of 60000 and a state of 15000, the bar shows 25 and the text
        /// shows 25.00.
        /// </summary>
        private bool AudioReEncode(string strSrcFile, string strDstFile, int nTargetBitRate)
        {
            string strMsgAudioReEncode = Lang.GetResource(this.Name, "msgAudioReEncode");
            string strMsgAudioReEncodeStatus = Lang.GetResource(this.Name, "msgAudioReEncodeStatus");
            FrmProgress frmProgress = new FrmProgress(false);

            frmProgress.SetTitle(strMsgAudioReEncode);

            frmProgress.SetProgress(0);
            frmProgress.Show(this);
            this.Enabled = false;
            Application.DoEvents();
            System.DateTime t = DateTime.Now;
            TimeSpan escape = TimeSpan.Zero;
            int nSrcLen = FsApi.GetLength(strSrcFile);

            // A start result of 0 means the re-encode could not begin; the form is re-enabled and
            // the window closed before the error message.
            if (FsApi.fsAudioReEncode(strSrcFile, strDstFile, nTargetBitRate) == 0)
            {
                this.Enabled = true;
                frmProgress.Close();
                MessageBox.Show(Lang.GetResource("frmEditor", "msgReEncErr", "Failed to import projects! (An error occurred while re-encoding audio)"));
                return false;
            }

            while (true)
            {
                int nTran = FsApi.fsGetAudioReEncodeState();
                if (nTran == -1) break;
                if (nTran < -1)
                {
                    this.Enabled = true;
                    frmProgress.Close();
                    MessageBox.Show(Lang.GetResource("frmEditor", "msgReEncErr", "Failed to import projects! (An error occurred while re-encoding audio)"));
                    return false;
                }

                escape = DateTime.Now - t;

                float nPercentage = nTran * 100.0f / nSrcLen;
                int nPercentageInt = (int)nPercentage;
                frmProgress.SetProgress(nPercentageInt);

                // "%s" in the status text becomes the percentage with two decimals, and "%d"
                // becomes the elapsed time since the start.
                string strMsgShow = strMsgAudioReEncodeStatus.Replace("%s", nPercentage.ToString("00.00"));
                strMsgShow = strMsgShow.Replace("%d", Global.GetDurationStr(escape));
                frmProgress.SetStatus(strMsgShow);

                // DoEvents keeps the progress window painting during polling, and Sleep spaces the
                // polls 100 ms apart.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            this.Enabled = true;
            frmProgress.Close();

            return true;
        }

        // return true if hscrollbar or vscrollbar visible state is changed, return false otherwise
        private bool UpdateScrollBarVisible(Rectangle editRect = new Rectangle())
        {
            // The previous visibility is kept so the return value can report whether either bar
            // changed. With no stage or slide, both bars are hidden. Otherwise a bar shows when
            // the edit rectangle is larger than the stage panel on that axis, so the default empty
            // rectangle hides both.
            bool bHScrollVisible = this.hScrollBar.Visible;
            bool bVScrollVisible = this.vScrollBar.Visible;

            if (this.ucStage == null || this.ucStage.CurrSlide == null)
            {
                this.hScrollBar.Visible = false;
                this.vScrollBar.Visible = false;
            }
            else
            {
                this.hScrollBar.Visible = editRect.Width > this.StagePanel.Size.Width;
                this.vScrollBar.Visible = editRect.Height > this.StagePanel.Size.Height;
            }

            if (this.hScrollBar.Visible != bHScrollVisible || this.vScrollBar.Visible != bVScrollVisible)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Computes where the slide is drawn inside the stage. The stage rectangle is first inset
        /// by 20 pixels on each side. In fit mode, the larger size that keeps the canvas aspect
        /// ratio is chosen and written back as the zoom percent. The canvas is then scaled by the
        /// zoom through ResizeRect and centered in the inset rectangle.
        /// </summary>
        private Rectangle CalcSlideRect(Rectangle stageRect)
        {
            int nSlideCanvasWidth = Global.nSlideCanvasWidth;
            int nSlideCanvasHeight = Global.nSlideCanvasHeight;
            float fSlideRatio = (float)nSlideCanvasWidth / (float)nSlideCanvasHeight;

            Rectangle physicalRect = stageRect;
            physicalRect.Inflate(-20, -20);
            float fPhysicalRatio = (float)physicalRect.Width / (float)physicalRect.Height;

            int newWidth, newHeight;

            if (m_StatusBar.fsZoomCtrl.FitMode == true)
            {
                // For example, a 1000x600 stage gives an inset of 960x560 (ratio 1.71) against a
                // 1280x720 canvas (ratio 1.78). Width limits the fit, giving 960x540 and a zoom of
                // 960*100/1280 = 75.
                if (fPhysicalRatio >= fSlideRatio)
                {
                    newHeight = physicalRect.Height;
                    newWidth = (newHeight * nSlideCanvasWidth) / nSlideCanvasHeight;
                }
                else
                {
                    newWidth = physicalRect.Width;
                    newHeight = (newWidth * nSlideCanvasHeight) / nSlideCanvasWidth;
                }
                m_StatusBar.fsZoomCtrl.Value = newWidth * 100 / nSlideCanvasWidth;
            }

            Area editRect = new Area(0, 0, nSlideCanvasWidth, nSlideCanvasHeight);
            float scaleX = m_StatusBar.fsZoomCtrl.Value / 100.0f;
            float scaleY = scaleX;
            Area destRect = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(editRect, ref destRect, 0, 0, scaleX, scaleY);
            newWidth = destRect.right - destRect.left;
            newHeight = destRect.bottom - destRect.top;

            // Centering offsets by half the leftover space; for example, a 960x540 slide inside a
            // 960x560 inset rectangle moves down by 10.
            physicalRect.Offset((physicalRect.Width - newWidth) / 2, (physicalRect.Height - newHeight) / 2);
            physicalRect.Width = newWidth;
            physicalRect.Height = newHeight;

            return physicalRect;
        }
    }
}
