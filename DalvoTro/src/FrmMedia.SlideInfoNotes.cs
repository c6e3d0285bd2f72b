/*
 * Loads and saves the media editor's slide list to and from a project XML document and per-slide
 * note files, and keeps the note lists, animation controls and progress slider in step with the
 * selected note. LoadInfo clears the slides and rebuilds one per "item" under "Video", reading its
 * notes and thumbnails. SaveInfo first repacks the shared media.fs through AdjustFsPosition, then
 * writes each slide back and hands the names it gathered to RemoveUnUsedFile. Note files are
 * numbered by position in slideList (note001.xml for the first), so load and save both depend on
 * slide order. UpdateDalvoTroItem derives each non-video slide's PosEnd from the next slide's pos,
 * and the repacking code relies on those values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

namespace DalvoTro
{
    public partial class FrmMedia : Form
    {
        /// <summary>
        /// Rebuilds every slide from the "Video" element under root. Paths are derived from the
        /// directory holding strProjectFileName, while SaveInfo writes under Global.strWorkingPath.
        /// root must contain a Video element, and each item must carry the child elements its type
        /// reads, because SelectSingleNode results are dereferenced without checks.
        /// </summary>
        public void LoadInfo(XmlDocument doc, XmlNode root, string strProjectFileName)
        {
            // Each item's note file is picked from the index InsertSlide returns. This numbering
            // only matches SaveInfo's position-based numbering when the list starts out empty.
            DeleteAllSlide();

            FileInfo f = new FileInfo(strProjectFileName);
            // For a project file in folder P, this gives P\video\fs\media.fs. Every non-video
            // slide loaded below points at this one shared file.
            m_strGolbalFsFileName = f.Directory + "\\video\\fs\\media.fs";
            // fsFile's directory is the fs folder, so dalvotro thumbnails and notes resolve next
            // to media.fs.
            FileInfo fsFile = new FileInfo(m_strGolbalFsFileName);

            string strNoteFolder = f.Directory + "\\video\\point";
            string strFsFolder = f.Directory + "\\video\\fs";
            string strVideoFolder = f.Directory + "\\video\\video";

            XmlNode videoNode = root.SelectSingleNode("Video");

            // A missing RealCursor attribute defaults to true. SaveInfo always writes it as "True"
            // or "False", which Convert.ToBoolean reads back.
            XmlAttribute attrRealCursor = ((XmlElement)videoNode).GetAttributeNode("RealCursor");
            if (attrRealCursor != null)
            {
                m_bUseRealCursor = Convert.ToBoolean(attrRealCursor.Value);
            }
            else
            {
                m_bUseRealCursor = true;
            }
            // The player takes an int flag, so true becomes 1 and false becomes 0.
            fsplayer.RealCursor = Convert.ToInt32(m_bUseRealCursor);
            //cross file support
            string cursorFullFileName = strFsFolder + "\\icons\\cursor.gif";
            // The cursor image is optional. Without it, the player is simply not given a cursor
            // file.
            if (File.Exists(cursorFullFileName))
            {
                fsplayer.LoadCursorFile(cursorFullFileName);
            }
            // The checkbox shows the inverse of the flag: checked means the real cursor is not
            // used.
            UseDefaultCursorChk.Checked = !m_bUseRealCursor;

            #region NoteList
            XmlNodeList noteFileList = videoNode.SelectNodes("item");
            for (int i = 0; i < noteFileList.Count; ++i)
            {
                XmlElement itemEle = (XmlElement)noteFileList.Item(i);
                // A slide is inserted for every item, even one whose type matches no branch below.
                // Such a slide still gets its inwards flag, title and thumbnail from the code
                // after the branches.
                int newSldIdx = InsertSlide(-1);
                //temp offset
                if (itemEle.HasAttribute("TempOffset"))
                {
                    // TempOffset is optional here; when absent, the slide keeps whatever
                    // HoleOffset it was created with. SaveInfo always writes it.
                    this.slideList[newSldIdx].HoleOffset = Convert.ToInt32(itemEle.GetAttribute("TempOffset"));
                }
                string type = itemEle.GetAttribute("type");

                // Point and material items load the same way and differ only in the SlideType
                // assigned.
                if ((TypeOfSlide.point.ToString() == type) || (TypeOfSlide.material.ToString() == type))
                {
                    if (TypeOfSlide.point.ToString() == type)
                    {
                        this.slideList[newSldIdx].SlideType = TypeOfSlide.point;
                    }
                    else
                    {
                        this.slideList[newSldIdx].SlideType = TypeOfSlide.material;
                    }

                    // Both recdate and pos must be present. pos must also parse as an integer, or
                    // Convert.ToInt32 throws.
                    string strDate = itemEle.SelectSingleNode("recdate").InnerText;
                    string strPos = itemEle.SelectSingleNode("pos").InnerText;
                    CItemIndex item = new CItemIndex();

                    item.mediaFileName = m_strGolbalFsFileName;
                    item.pos = Convert.ToInt32(strPos);
                    item.RecDate = strDate;
                    item.title = "";
                    // fsVideoExists fills fsVideoWidth and fsVideoHeight by reference. Its return
                    // value is converted to bool, where nonzero means true.
                    item.hasFsVideo = Convert.ToBoolean(
                        FsApi.fsVideoExists(m_strGolbalFsFileName, item.pos,
                            ref item.fsVideoWidth, ref item.fsVideoHeight));
                    // Point and material slides take the fixed slide canvas size. Dalvotro slides
                    // instead read the keyframe size from media.fs.
                    item.nFsWidth = Global.nSlideCanvasWidth;
                    item.nFsHeight = Global.nSlideCanvasHeight;
                    this.slideList[newSldIdx].DalvoTroItem = item;
                    if (item.hasFsVideo)
                    {
                        // The thumbnail bitmap is sized to the embedded video frame. The player
                        // draws the frame at item.pos into the bitmap's device context. The HDC
                        // must be released before the Graphics is disposed, and the Graphics
                        // cannot be drawn on while the HDC is held.
                        fsplayer.SetFile(m_strGolbalFsFileName);
                        this.slideList[newSldIdx].BmpFSVideoThumb = 
                            new Bitmap(item.fsVideoWidth, item.fsVideoHeight,
                        System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        using (Graphics gr = Graphics.FromImage(this.slideList[newSldIdx].BmpFSVideoThumb))
                        {
                            IntPtr ipHDC = gr.GetHdc();
                            fsplayer.ExportVideoFrame(ipHDC, item.pos);
                            gr.ReleaseHdc(ipHDC);
                        }
                    }

                    // The slide index is one-based and zero-padded to three digits. For example,
                    // index 0 gives note001.xml and index 11 gives note012.xml, both in the point
                    // folder.
                    string strNoteFileName = strNoteFolder + "\\note" + (newSldIdx + 1).ToString("000") + ".xml";
                    XmlDocument noteDoc = new XmlDocument();
                    // XmlDocument.Load throws if the note file is missing, which aborts the rest
                    // of the load.
                    noteDoc.Load(strNoteFileName);

                    // ParseXmlToNote fills both the slide's NoteList and its ThemeBKList. Image
                    // references resolve against the working path plus the stage's image folder.
                    LayerWnd.ParseXmlToNote(noteDoc, this.slideList[newSldIdx].NoteList, this.slideList[newSldIdx].ThemeBKList, Global.strWorkingPath + ucStage.ImgReferencePath, "", false);
                }

                else if (TypeOfSlide.dalvotro.ToString() == type)
                {
                    string strDate = itemEle.SelectSingleNode("recdate").InnerText;
                    string strPos = itemEle.SelectSingleNode("pos").InnerText;
                    string strUrl = "";
                    // pos is compared as text, so only the exact string "-1" causes the url
                    // element to be read. UpdateDalvoTroItem later shows such a slide's length as
                    // "-".
                    if (strPos == "-1")
                    {
                        strUrl = itemEle.SelectSingleNode("url").InnerText;
                    }
                    
                    //cross file support
                    string strBKThumbFileName = fsFile.Directory + "\\thumbnails\\" + strPos + ".jpg";
                    // The thumbnail is named after pos; for example, pos 120 reads
                    // thumbnails\120.jpg under the fs folder. SaveInfo writes it back under the
                    // same name.
                    this.slideList[newSldIdx].BmpBKThumb = Global.LoadUnlockedBitmap(strBKThumbFileName);
                    this.slideList[newSldIdx].SlideType = TypeOfSlide.dalvotro;

                    CItemIndex item = new CItemIndex();

                    item.mediaFileName = m_strGolbalFsFileName;
                    item.pos = Convert.ToInt32(strPos);
                    item.RecDate = strDate;
                    item.title = "";
                    item.Url = strUrl;
                    item.hasFsVideo = Convert.ToBoolean(FsApi.fsVideoExists(m_strGolbalFsFileName, item.pos, ref item.fsVideoWidth, ref item.fsVideoHeight));
                    FsApi.GetKeyframeDim(m_strGolbalFsFileName, item.pos, ref item.nFsWidth, ref item.nFsHeight);

                    this.slideList[newSldIdx].DalvoTroItem = item;
                    if (item.hasFsVideo)
                    {
                        fsplayer.SetFile(m_strGolbalFsFileName);
                        this.slideList[newSldIdx].BmpFSVideoThumb = 
                            new Bitmap(item.fsVideoWidth,
                            item.fsVideoHeight,
                            System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        using (Graphics gr = Graphics.FromImage(this.slideList[newSldIdx].BmpFSVideoThumb))
                        {
                            IntPtr ipHDC = gr.GetHdc();
                            fsplayer.ExportVideoFrame(ipHDC, item.pos);
                            gr.ReleaseHdc(ipHDC);
                        }
                    }

                    // Dalvotro notes sit in the fs folder rather than the point folder, matching
                    // where SaveInfo writes them.
                    string strNoteFileName = fsFile.DirectoryName + "\\note" + (newSldIdx + 1).ToString("000") + ".xml";
                    XmlDocument noteDoc = new XmlDocument();
                    noteDoc.Load(strNoteFileName);

                    // For dalvotro slides, image references resolve through the layer edit
                    // window's image folder rather than the stage's.
                    LayerWnd.ParseXmlToNote(noteDoc, this.slideList[newSldIdx].NoteList, this.slideList[newSldIdx].ThemeBKList, Global.strWorkingPath + m_LayerEditWnd.ImgReferencePath, "", false);

                    // The fs objects in the notes are updated to the keyframe size read above.
                    Global.UpdateFsObjectSrcSize(this.slideList[newSldIdx].NoteList, item.nFsWidth, item.nFsHeight);
                }
                else if (TypeOfSlide.video.ToString() == type)
                {
                    this.slideList[newSldIdx].SlideType = TypeOfSlide.video;

                    XmlElement videoFileEle = (XmlElement)itemEle.SelectSingleNode("File");
                    // The File element stores only the file name. The full path is rebuilt inside
                    // the project's video folder, which mirrors SaveInfo storing Path.GetFileName.
                    this.slideList[newSldIdx].VideoFileName = strVideoFolder + "\\" + videoFileEle.InnerText;

                    // GetAttribute returns an empty string for a missing attribute, and
                    // Convert.ToInt32 rejects it. All three attributes must therefore be present
                    // and numeric.
                    this.slideList[newSldIdx].VideoSrcWidth = Convert.ToInt32(videoFileEle.GetAttribute("srcWidth"));
                    this.slideList[newSldIdx].VideoSrcHeight = Convert.ToInt32(videoFileEle.GetAttribute("srcHeight"));
                    this.slideList[newSldIdx].VideoDuration = Convert.ToInt32(videoFileEle.GetAttribute("srcDuration"));

                    //cross file support
                    string strBKThumbFileName = strVideoFolder + "\\thumbnails\\" +
                        Path.GetFileNameWithoutExtension(this.slideList[newSldIdx].VideoFileName) + ".jpg";
                    // The thumbnail is keyed by the video's base name; for example, clip.mp4 maps
                    // to thumbnails\clip.jpg in the video folder.
                    this.slideList[newSldIdx].BmpBKThumb = Global.LoadUnlockedBitmap(strBKThumbFileName);

                    string strNoteFileName = strVideoFolder + "\\note" + (newSldIdx + 1).ToString("000") + ".xml";
                    XmlDocument noteDoc = new XmlDocument();
                    noteDoc.Load(strNoteFileName);

                    LayerWnd.ParseXmlToNote(noteDoc, this.slideList[newSldIdx].NoteList, this.slideList[newSldIdx].ThemeBKList, Global.strWorkingPath + m_VideoPlayerWnd.ImgReferencePath, "", false);

                    // Video-player note objects are updated to the source video's width and
                    // height.
                    Global.UpdateVideoPlayerObjectSrcSize(this.slideList[newSldIdx].NoteList, this.slideList[newSldIdx].VideoSrcWidth, this.slideList[newSldIdx].VideoSrcHeight);
                }
                // The inwards element is read for every item type, so it must be present in each
                // item.
                this.slideList[newSldIdx].Inwards = Convert.ToBoolean(itemEle.SelectSingleNode("inwards").InnerText);
                {
                    string title = itemEle.SelectSingleNode("title").InnerText;
                    if (this.slideList[newSldIdx].Inwards)
                    {
                        // Inward titles are saved with a "..." prefix (see SaveInfo), which is
                        // stripped here. For example, "...Intro" becomes "Intro". A stored title
                        // shorter than three characters would make Substring throw.
                        title = title.Substring("...".Length);
                    }
                    this.slideList[newSldIdx].Title = title;
                    //Dot NOT use ListView.InserItem, it lead to redrawing of listview many time, slow
                    m_SlideListView.Items[newSldIdx].Text = this.slideList[newSldIdx].Title;
                    // The thumbnail is generated after the notes and title are in place, so it
                    // reflects them.
                    GenerateSlideThumbnail(newSldIdx);
                }
            }
            // This runs only after all slides exist, because it works backward and takes each
            // slide's end from the next slide's start.
            UpdateDalvoTroItem();

            // The first slide is selected only when something was loaded, since Items[0] does not
            // exist on an empty list.
            if (noteFileList.Count > 0)
            {
                m_SlideListView.Items[0].Selected = true;
            }
            #endregion
            UpdateSlideInfo();
        }

        /// <summary>
        /// Writes a Video element under appendRoot with one item per slide, and writes each slide's
        /// notes and thumbnail into folders under Global.strWorkingPath\video. The order of steps
        /// matters: AdjustFsPosition runs first because it can rewrite pos values, note times and
        /// media.fs itself; the loop then saves the updated values; finally the current slide is
        /// reselected.
        /// </summary>
        public void SaveInfo(XmlDocument doc, XmlNode appendRoot)
        {
            // If no point, material or dalvotro slide remains, this deletes media.fs and nulls its
            // name. Otherwise it may rebuild the file and shift positions so that the saved pos
            // values match it.
            AdjustFsPosition();

            
            XmlElement videoEle = doc.CreateElement("Video");
            appendRoot.AppendChild(videoEle);
            // bool.ToString yields "True" or "False", which LoadInfo reads back with
            // Convert.ToBoolean.
            videoEle.SetAttribute("RealCursor", m_bUseRealCursor.ToString());
            
            // Each folder and thumbnail subfolder is created only if it is missing, so saving into
            // an existing project reuses it.
            string strProjFolder = Global.strWorkingPath +
                "\\video";
            if (!Directory.Exists(strProjFolder))
            {
                Directory.CreateDirectory(strProjFolder);
            }

            string strNoteFolder = strProjFolder + "\\point";
            if (!Directory.Exists(strNoteFolder))
            {
                Directory.CreateDirectory(strNoteFolder);
            }
            // This list collects names for the point folder and is later passed to
            // RemoveUnUsedFile.
            List<string> listPointNote = new List<string>();

            string strFsFolder = strProjFolder + "\\fs";
            if (!Directory.Exists(strFsFolder))
            {
                Directory.CreateDirectory(strFsFolder);
            }
            // This list collects names for the fs folder and is later passed to RemoveUnUsedFile.
            List<string> listFsNote = new List<string>();

            //Save Thumnails into Fs folder, need compatible with the project version 1.0
            string strFsCreenshotFolder = strFsFolder + "\\thumbnails";
            if (!Directory.Exists(strFsCreenshotFolder))
            {
                Directory.CreateDirectory(strFsCreenshotFolder);
            }
            
            string strVideoFolder = strProjFolder + "\\video";
            if (!Directory.Exists(strVideoFolder))
            {
                Directory.CreateDirectory(strVideoFolder);
            }
            List<string> listVideo = new List<string>();

            //Save Thumnails into video folder, need compatible with the project version 1.0
            string strVideoCreenshotFolder = strVideoFolder + "\\thumbnails";
            if (!Directory.Exists(strVideoCreenshotFolder))
            {
                Directory.CreateDirectory(strVideoCreenshotFolder);
            }

            // The counter starts at -1 and is incremented first, so the first slide is 0 and
            // writes note001.xml. This matches LoadInfo's newSldIdx + 1.
            int slideNum = -1;

            foreach (Slide item in slideList)
            {
                slideNum++;


                XmlElement itemEle = doc.CreateElement("item");
                videoEle.AppendChild(itemEle);

                // The enum name written here is the string that LoadInfo compares against
                // TypeOfSlide names.
                itemEle.SetAttribute("type", item.SlideType.ToString());
                //temp offset
                itemEle.SetAttribute("TempOffset", item.HoleOffset.ToString());
                XmlElement inwardsEle = doc.CreateElement("inwards");
                itemEle.AppendChild(inwardsEle);
                inwardsEle.InnerText = item.Inwards.ToString();
                XmlElement titleEle = doc.CreateElement("title");
                itemEle.AppendChild(titleEle);
                // This adds the prefix that LoadInfo strips; for example, "Intro" is stored as
                // "...Intro".
                if (item.Inwards)
                {
                    titleEle.InnerText = "..." + item.Title;
                }
                else
                {
                    titleEle.InnerText = item.Title;
                }

                switch (item.SlideType)
                {
                    case TypeOfSlide.point:
                    case TypeOfSlide.material:
                        {
                            XmlElement analysisFileEle = doc.CreateElement("recdate");
                            itemEle.AppendChild(analysisFileEle);
                            analysisFileEle.InnerText = item.DalvoTroItem.RecDate;

                            XmlElement posEle = doc.CreateElement("pos");
                            itemEle.AppendChild(posEle);
                            posEle.InnerText = item.DalvoTroItem.pos.ToString();

                            //cross file support
                            string strNoteOutput = strNoteFolder + "\\note" + (slideNum + 1).ToString("000") + ".xml";
                            // The note file number comes from the slide's position in the list, so
                            // reordering slides renames their note files on the next save.
                            Slide.SaveNoteToXmlFile(item, strNoteOutput, false, true, -1, false);

                            // The note list and listPointNote go to GetUsedFileName. The list is
                            // used once the loop ends.
                            GetUsedFileName(item.NoteList, listPointNote);
                            break;

                        }

                    case TypeOfSlide.dalvotro:
                        {
                            XmlElement analysisFileEle = doc.CreateElement("recdate");
                            itemEle.AppendChild(analysisFileEle);
                            analysisFileEle.InnerText = item.DalvoTroItem.RecDate;

                            XmlElement posEle = doc.CreateElement("pos");
                            itemEle.AppendChild(posEle);
                            posEle.InnerText = item.DalvoTroItem.pos.ToString();


                            //Save Thumnails into Fs folder, need compatible with the project version 1.0
                            string strBKthumbnailFileName = strFsCreenshotFolder + "\\" + posEle.InnerText + ".jpg";
                            // Any existing thumbnail with this pos name is removed before the JPEG
                            // is written. The backslashes are then converted to the platform
                            // separator for the save call.
                            if (File.Exists(strBKthumbnailFileName))
                            {
                                File.Delete(strBKthumbnailFileName);
                            }
                            // Dalvotro and video slides must have a BmpBKThumb here, because it is
                            // saved without a null check.
                            item.BmpBKThumb.Save(strBKthumbnailFileName.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Jpeg);

                            //cross file version
                            string strNoteOutput = strFsFolder + "\\note" + (slideNum + 1).ToString("000") + ".xml";
                            Slide.SaveNoteToXmlFile(item, strNoteOutput, false, true, -1, false);

                            GetUsedFileName(item.NoteList, listFsNote);
                            
                            break;
                        }

                    case TypeOfSlide.video:
                        {
                            XmlElement videoFileEle = doc.CreateElement("File");
                            itemEle.AppendChild(videoFileEle);
                            // Only the file name is stored; LoadInfo rejoins it with the video
                            // folder.
                            videoFileEle.InnerText = Path.GetFileName(item.VideoFileName);
                            listVideo.Add(videoFileEle.InnerText);
                            videoFileEle.SetAttribute("srcWidth", item.VideoSrcWidth.ToString());
                            videoFileEle.SetAttribute("srcHeight", item.VideoSrcHeight.ToString());
                            videoFileEle.SetAttribute("srcDuration", item.VideoDuration.ToString());

                            //Save Thumnails into Video folder, need compatible with the project version 1.0
                            string strBKthumbnailFileName = strVideoCreenshotFolder + "\\" +
                                Path.GetFileNameWithoutExtension(item.VideoFileName) + ".jpg";
                            // This follows the same replace-then-save pattern as the fs
                            // thumbnails, keyed by the video's base name.
                            if (File.Exists(strBKthumbnailFileName))
                            {
                                File.Delete(strBKthumbnailFileName);
                            }
                            item.BmpBKThumb.Save(strBKthumbnailFileName.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Jpeg);

                            //cross file version
                            string strNoteOutput = strVideoFolder + "\\note" + (slideNum + 1).ToString("000") + ".xml";
                            Slide.SaveNoteToXmlFile(item, strNoteOutput, false, true, -1, false);
                            
                            GetUsedFileName(item.NoteList, listVideo);
                            
                            break;
                        }
                }

            }
            //cross file support
            RemoveUnUsedFile(strNoteFolder, listPointNote);
            // Each folder is cleaned with the names gathered for that folder alone.
            RemoveUnUsedFile(strFsFolder, listFsNote);
            RemoveUnUsedFile(strVideoFolder, listVideo);

            // For a non-video slide, m_nNextCurPos is the slider's offset within its range plus
            // the slide's possibly shifted pos. For example, MinValue 120 and Value 135 give
            // offset 15; if repacking moved pos to 40, the result is 55. The value is held only
            // while the selection is cleared and set again, then reset to -1.
            if (ucStage.CurrSlide != null)
            {
                if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
                {
                    //Do nothing
                }
                else
                {
                    // The slide on stage must be in slideList, since its index is used to reselect
                    // the list item.
                    int curSldNum = slideList.IndexOf(ucStage.CurrSlide);                
                    int inSldPos = progressSlider.Value - progressSlider.MinValue;
                    m_nNextCurPos = inSldPos + ucStage.CurrSlide.DalvoTroItem.pos;
                    // don't call => OnSymbolicPointSelected
                    m_SlideListView.SelectedItems.Clear();
                    m_SlideListView.Items[curSldNum].Selected = true;
                    m_nNextCurPos = -1;
                }
            }
        }
        /// <summary>
        /// Walks the slides from last to first, starting from media.fs's total length. Each
        /// non-video slide with pos &gt;= 0 ends where the following one starts. For example, with
        /// length 300 and pos values 0, 120 and 200, PosEnd becomes 120, 200 and 300, and Length
        /// becomes "120sec", "80sec" and "100sec". Slides with pos &lt; 0 get "-" and do not move
        /// the running end, and video slides are skipped.
        /// </summary>
        private void UpdateDalvoTroItem()
        {
            // It's redundant, the information already preserve in project file (.xml)
            // But what if the project file has been destroyed?
            // The thumbnail and the name can not be restored if mediaInfo hasn't been updated
            int endnPos = FsApi.GetLength(m_strGolbalFsFileName);
            for (int nIdx = slideList.Count - 1; nIdx >= 0; --nIdx)
            {
                if (slideList[nIdx].SlideType != TypeOfSlide.video)
                {
                    CItemIndex item = slideList[nIdx].DalvoTroItem;
                    if (item.pos < 0)
                    {
                        item.Length = "-";
                    }
                    else
                    {

                        item.PosEnd = endnPos;
                        item.Length = (item.PosEnd - item.pos).ToString() + "sec";
                        endnPos = item.pos;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true when no slide is of type dalvotro, point or material, including when the
        /// list is empty. AdjustFsPosition then deletes media.fs.
        /// </summary>
        private bool IsNoFsSegment()
        {
            foreach (Slide slide in slideList)
            {
                if (slide.SlideType == TypeOfSlide.dalvotro ||
                    slide.SlideType == TypeOfSlide.point ||
                    slide.SlideType == TypeOfSlide.material)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Returns false only when the non-video slides tile media.fs back to back from 0 and the
        /// last one ends at the file length. For example, segments [0,120), [120,200) and [200,300)
        /// with length 300 return false; removing the middle slide returns true, because 200 !=
        /// 120. A slide with pos -1 never equals the running start, so any such slide also returns
        /// true.
        /// </summary>
        private bool IsNeedAdjustFsPosition()
        {
            int nNextStart = 0;
            foreach (Slide s in slideList)
            {
                if (s.SlideType != TypeOfSlide.video)
                {
                    //It's free form
                    if (s.DalvoTroItem.pos != nNextStart)
                    {
                        return true;
                    }
                    nNextStart = s.DalvoTroItem.PosEnd;
                }
            }

            //The last one
            if (nNextStart != FsApi.GetLength(m_strGolbalFsFileName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rewrites media.fs so its segments follow the current slide order with no gaps. It
        /// collects the items of the non-video slides, has FrmExtract build a new file from them,
        /// renumbers pos and PosEnd, shifts note times by the same amounts, and replaces media.fs.
        /// It relies on PosEnd values set by UpdateDalvoTroItem.
        /// </summary>
        private void AdjustFsPosition()
        {
            // With no fs file set, or none on disk, there is nothing to repack.
            if ((m_strGolbalFsFileName == null) || (!File.Exists(m_strGolbalFsFileName)))
            {
                return;
            }
            if (IsNoFsSegment())
            {
                File.Delete(m_strGolbalFsFileName);
                // The name is nulled so that later calls return at the check above.
                m_strGolbalFsFileName = null;
                return;
            }
            if (!IsNeedAdjustFsPosition())
            {
                return;
            }

            // The list is built in current slide order, which sets the segment order of the
            // rebuilt file.
            List<CItemIndex> NewOrderList = new List<CItemIndex>();
            foreach (Slide s in SlideList)
            {
                if (s.SlideType != TypeOfSlide.video)
                {
                    NewOrderList.Add(s.DalvoTroItem);
                }
            }

            // Any leftover "_fs1" folder under the temp path is removed before extraction starts.
            if (Directory.Exists(Path.GetTempPath() + "_fs1"))
            {
                Directory.Delete(Path.GetTempPath() + "_fs1", true);
            }

            FileInfo fsInfo = new FileInfo(m_strGolbalFsFileName);
            // ShowDialog blocks until the dialog closes. The new file's path is read afterward
            // from GetOutputFsPath.
            FrmExtract ExtractCutFs = new FrmExtract(true);
            ExtractCutFs.ListItemIndex = NewOrderList;
            ExtractCutFs.StrSrcFolder = fsInfo.DirectoryName;
            ExtractCutFs.ShowDialog();

            // Packs the segments from 0 in slide order. For example, slides [120,200) and [0,120)
            // in that order get shifts of -120 and +80, becoming [0,80) and [80,200). Slides with
            // pos < 0 are skipped.
            int nNextStart = 0;
            int nShift;
            foreach (Slide s in SlideList)
            {
                if (s.SlideType != TypeOfSlide.video &&
                    s.DalvoTroItem.pos >= 0)
                {
                    int nDuration = s.DalvoTroItem.PosEnd -
                        s.DalvoTroItem.pos;

                    nShift = nNextStart -
                        s.DalvoTroItem.pos;

                    s.DalvoTroItem.pos += nShift;
                    s.DalvoTroItem.PosEnd += nShift;

                    // Notes and theme backgrounds use absolute times, so they move by the same
                    // shift as their segment.
                    Global.ShiftNoteTime(s.NoteList, nShift);
                    Global.ShiftNoteTime(s.ThemeBKList, nShift);
                    nNextStart += nDuration;
                }
            }
              

            File.Delete(m_strGolbalFsFileName);
            File.Copy(ExtractCutFs.GetOutputFsPath(),
                m_strGolbalFsFileName);
            // Undo history is cleared because its recorded positions no longer match the rebuilt
            // file.
            Global.FrmMediaUndoMgr.Reset();
        }

        /// <summary>
        /// At least one slide must be selected, since SelectedIndices[0] is read. The undo entry is
        /// checked in before any move. The selected slides move from the lowest index upward; for
        /// example, with 2 and 3 selected, 2 moves to 1 and then 3 moves to 2, so the block stays
        /// together.
        /// </summary>
        private void MoveSlideUpBtn_Click(object sender, EventArgs e)
        {
            int toPos = m_SlideListView.SelectedIndices[0];
            Global.WriteLog("Act: Move Slide " + toPos.ToString() + " up");
            int nStep = -1;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.MoveSlide,
                nStep);
            List<int> idxList = new List<int>();
            foreach (int nIdx in m_SlideListView.SelectedIndices)
            {
                idxList.Add(nIdx);
            }
            m_SlideListView.BeginUpdate();
            for (int i = 0; i < idxList.Count; ++i)
            {
                // Each selected slide moves one step toward the top.
                Global.MoveSlide(idxList[i], idxList[i] + nStep, slideList, m_SlideListView);
            }
            m_SlideListView.EndUpdate();

            // This scrolls to the slide shown on stage, whose index may have changed.
            int currSlideNo = slideList.IndexOf(ucStage.CurrSlide);
            m_SlideListView.Items[currSlideNo].EnsureVisible();
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// This mirrors the move-up handler but walks the selection from the highest index down.
        /// For example, with 2 and 3 selected, 3 moves to 4 before 2 moves to 3, so neither move
        /// lands on a slide that has not moved yet.
        /// </summary>
        private void MoveSlideDownBtn_Click(object sender, EventArgs e)
        {
            int toPos = m_SlideListView.SelectedIndices[0];
            Global.WriteLog("Act: Move Slide " + toPos.ToString() + " down");
            int nStep = 1;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.MoveSlide,
                nStep);
            List<int> idxList = new List<int>();
            foreach (int nIdx in m_SlideListView.SelectedIndices)
            {
                idxList.Add(nIdx);
            }
            m_SlideListView.BeginUpdate();
            for (int i = idxList.Count - 1; i >= 0; --i)
            {
                Global.MoveSlide(idxList[i], idxList[i] + nStep, slideList, m_SlideListView);
            }
            m_SlideListView.EndUpdate();
            int currSlideNo = slideList.IndexOf(ucStage.CurrSlide);
            m_SlideListView.Items[currSlideNo].EnsureVisible();

            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Only the X coordinate changes. For example, a stage width of 800 and a VCR panel width
        /// of 300 place the panel at X 250, leaving Y as it was.
        /// </summary>
        private void StagePanel_Resize(object sender, EventArgs e)
        {
            UpdatePreviewCanvasSize();

            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.Invalidate();
            }

            Point FsPanelLocation = VCRPanel.Location;
            Size StagePanelSize = StagePanel.ClientSize;
            FsPanelLocation.X = (StagePanelSize.Width - VCRPanel.ClientSize.Width) / 2;
            VCRPanel.Location = FsPanelLocation;
        }

        /// <summary>
        /// Both object lists are rebuilt only while ObjectListBtn is checked. Each row is tagged
        /// with its CNoteObject, so selection changes map back by reference. The label is the
        /// localized name of the note type, and the subitem is "start/end". Selection syncing runs
        /// even when the lists are hidden.
        /// </summary>
        private void UpdateNoteList()
        {
            if (ObjectListBtn.Checked)
            {
                NoteObjListView.Items.Clear();
                if ((ucStage != null) && (ucStage.CurrSlide != null))
                {
                    foreach (CNoteObject obj in ucStage.CurrSlide.NoteList)
                    {
                        ListViewItem item;
                        item = new ListViewItem(Lang.GetResource(Name, obj.m_type.ToString(), ""));
                        item.SubItems.Add(obj.m_nStartTime.ToString() + "/" + obj.m_nEndTime.ToString());
                        item.Tag = obj;
                        NoteObjListView.Items.Add(item);
                    }
                }

                ThemeBKObjListView.Items.Clear();
                if ((ucStage != null) && (ucStage.CurrSlide != null))
                {
                    foreach (CNoteObject obj in ucStage.CurrSlide.ThemeBKList)
                    {
                        ListViewItem item;
                        item = new ListViewItem(Lang.GetResource(Name, obj.m_type.ToString(), ""));
                        item.SubItems.Add(obj.m_nStartTime.ToString() + "/" + obj.m_nEndTime.ToString());
                        item.Tag = obj;
                        ThemeBKObjListView.Items.Add(item);
                    }
                }
            }

            UpdateNoteSelection();
        }
        /// <summary>
        /// Time fields are enabled only when exactly one note is selected. Times are shown relative
        /// to the slider's MinValue; for example, MinValue 120 and a start of 125 show 5.
        /// Multi-position notes keep their time fields disabled, while their animation buttons stay
        /// enabled.
        /// </summary>
        private void UpdateAnimationTab()
        {
            CNoteObject note = null;
            bool bIsMulti = false;
            if (m_CurEditWnd != null)
            {
                note = m_CurEditWnd.GetSelectedNote();
                bIsMulti = m_CurEditWnd.IsMultiSel();
            }

            if ((note != null) && (!bIsMulti))
            {
                // The flag is saved and restored rather than cleared, so a caller that already set
                // it keeps it set afterward.
                bool bOldValue = m_bUpdatingSpinTime;
                m_bUpdatingSpinTime = true;

                StartTimeSpinEdit.Enabled = note is CNoteMultiPos ? false : true;
                StartTimeSpinEdit.Minimum = 0;
                StartTimeSpinEdit.Maximum = progressSlider.MaxValue - progressSlider.MinValue;
                StartTimeSpinEdit.TimespanInMs = note.m_nStartTime - progressSlider.MinValue;

                StartAniSettingBtn.Enabled = true;
                StartAniSettingBtn.Text = Global.GetAniEffectName(note.m_StartAni, true);

                EndTimeSpinEdit.Enabled = note is CNoteMultiPos ? false : true;
                EndTimeSpinEdit.Minimum = 0;
                EndTimeSpinEdit.Maximum = progressSlider.MaxValue - progressSlider.MinValue;
                EndTimeSpinEdit.TimespanInMs = note.m_nEndTime - progressSlider.MinValue;

                EndAniSettingBtn.Enabled = true;
                EndAniSettingBtn.Text = Global.GetAniEffectName(note.m_EndAni, false);
                m_bUpdatingSpinTime = bOldValue;
            }
            else
            {
                StartTimeSpinEdit.Enabled = false;
                StartAniSettingBtn.Enabled = false;

                EndTimeSpinEdit.Enabled = false;
                EndAniSettingBtn.Enabled = false;
            }

            UpdateStartEndSpinBoundary();
        }

        /// <summary>
        /// While m_bUpdatingNoteObjListView is set, the list's SelectedIndexChanged handler returns
        /// early, so copying the editor's selection into the lists does not feed back into the
        /// editor. Rows are matched to notes by reference.
        /// </summary>
        private void UpdateNoteSelection()
        {
            UpdateSliderNote();
            UpdateAnimationTab();
            if (ObjectListBtn.Checked)
            {
                m_bUpdatingNoteObjListView = true;
                NoteObjListView.SelectedItems.Clear();
                if (ucStage.CurrSlide != null)
                {
                    foreach (CNoteObject obj in ucStage.CurrSlide.NoteList)
                    {
                        foreach (ListViewItem item in NoteObjListView.Items)
                        {
                            if (obj == (CNoteObject)item.Tag)
                            {
                                item.Selected = obj.m_bSelected;
                            }
                        }
                    }
                }
                ThemeBKObjListView.SelectedItems.Clear();
                if (ucStage.CurrSlide != null)
                {
                    foreach (CNoteObject obj in ucStage.CurrSlide.ThemeBKList)
                    {
                        foreach (ListViewItem item in ThemeBKObjListView.Items)
                        {
                            if (obj == (CNoteObject)item.Tag)
                            {
                                item.Selected = obj.m_bSelected;
                            }
                        }
                    }
                }
                m_bUpdatingNoteObjListView = false;
            }
        }

        /// <summary>
        /// This refreshes the start/end text of NoteObjListView rows only. It relies on each row
        /// having the one subitem added by UpdateNoteList.
        /// </summary>
        private void UpdateNoteListText()
        {
            foreach (ListViewItem item in NoteObjListView.Items)
            {
                CNoteObject obj = (CNoteObject)item.Tag;
                item.SubItems[1].Text = obj.m_nStartTime.ToString() + "/" + obj.m_nEndTime.ToString();
            }
        }

        /// <summary>
        /// Passing -1,-1 clears the slider's object range. Video-player notes are passed without a
        /// range.
        /// </summary>
        private void UpdateSliderNote()
        {
            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note == null)
                {
                    progressSlider.SetObjectPos(-1, -1, null);
                }
                else if (note is CNoteVideoPlayer)
                {
                    progressSlider.SetObjectPos(-1, -1, note);
                }
                else
                {
                    progressSlider.SetObjectPos(note.m_nStartTime, note.m_nEndTime, note);
                }
            }
            else
            {
                progressSlider.SetObjectPos(-1, -1, null);
            }
        }

        /// <summary>
        /// The slide thumbnail is regenerated only when the selected note starts within 100 of the
        /// slide's start. That start is pos for non-video slides and 0 for video slides; for
        /// example, with pos 120, starts from 120 to 220 qualify. m_CurEditWnd must be set.
        /// </summary>
        private void CheckNeedGenerateThumbnail()
        {
            CNoteObject note = m_CurEditWnd.GetSelectedNote();

            int offsetTime = 0;

            if ((ucStage.CurrSlide != null) && (ucStage.CurrSlide.SlideType != TypeOfSlide.video))
            {
                offsetTime = ucStage.CurrSlide.DalvoTroItem.pos;
            }

            if ((note != null) && (ucStage.CurrSlide != null) && (offsetTime <= note.m_nStartTime) &&
                (note.m_nStartTime <= offsetTime + 100))
            {
                int nCurIdx = slideList.IndexOf(ucStage.CurrSlide);
                GenerateSlideThumbnail(nCurIdx);
                m_SlideListView.RedrawItems(nCurIdx, nCurIdx, false);
            }
        }

        private void OnNoteAdd(object sender, EventArgs e)
        {
            UpdateNoteList();
            UpdateRibbon();
            CheckNeedGenerateThumbnail();
            // After a note is placed, every object tool button is unchecked, so the next click
            // does not add another note.
            foreach (RibbonItem ri in ObjBtnList.GetItems())
            {
                if (ri is RibbonButton)
                {
                    ((RibbonButton)ri).Checked = false;
                }
            }
            FrmMain.ProjectDirty = true;
        }

        private void OnNoteAddCancel(object sender, EventArgs e)
        {
            foreach (RibbonItem ri in ObjBtnList.GetItems())
            {
                if (ri is RibbonButton)
                {
                    ((RibbonButton)ri).Checked = false;
                }
            }
        }

        /// <summary>
        /// Unlike adding a note, removing one always regenerates the current slide's thumbnail.
        /// </summary>
        private void OnNoteRemove(object sender, EventArgs e)
        {
            UpdateNoteList();
            UpdateRibbon();
            UpdatePreviewCanvasSize();
            int nCurIdx = slideList.IndexOf(ucStage.CurrSlide);
            GenerateSlideThumbnail(nCurIdx);
            m_SlideListView.RedrawItems(nCurIdx, nCurIdx, false);
            FrmMain.ProjectDirty = true;
        }

        private void OnNoteSelectChange(object sender, EventArgs e)
        {
            UpdateNoteSelection();
            UpdateRibbon();
        }

        private void OnNoteAdjusting(object sender, EventArgs e)
        {
            CheckNeedGenerateThumbnail();
            CNoteObject note = m_CurEditWnd.GetSelectedNote();
            if (note is CNoteMultiPos)
            {
                // Multi-position notes draw on the slider, so it is repainted while they are
                // adjusted.
                progressSlider.Invalidate(); 
            }
            FrmMain.ProjectDirty = true;
        }

        private void OnNoteFsObjEdited(object sender, EventArgs e)
        {
            string strChangedNoteBuff = m_LayerEditWnd.SaveNoteListBuff();
            // The layer edit window's notes are serialized and handed to the player together with
            // the fs folder and the slide's HoleOffset. true is passed as 1.
            fsplayer.SetNoteBuffer(strChangedNoteBuff,
                Path.GetDirectoryName(m_strGolbalFsFileName), Convert.ToInt32(true), ucStage.CurrSlide.HoleOffset);
            FrmMain.ProjectDirty = true;
        }

        private void OnNoteVideoAdd(object sender, EventArgs e)
        {
            string strChangedNoteBuff = m_LayerEditWnd.SaveNoteListBuff();
            fsplayer.SetNoteBuffer(strChangedNoteBuff,
                Path.GetDirectoryName(m_strGolbalFsFileName), Convert.ToInt32(true), ucStage.CurrSlide.HoleOffset);
            FrmMain.ProjectDirty = true;
            // This matches the fs-edit handler and also disables the video tool button.
            VideoToolBtn.Enabled = false;
        }

        /// <summary>
        /// The handler is shared by both object lists. It rebuilds the editor's selection from the
        /// selected rows of both lists together. The early return stops it while
        /// UpdateNoteSelection is copying selection into the lists.
        /// </summary>
        private void NoteObjListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingNoteObjListView || m_CurEditWnd == null)
            {
                return;
            }
            Global.WriteLog("Act: NoteObjList select changed -> NoteObjListView_SelectedIndexChanged");
            m_CurEditWnd.UnSelectAll();
            {
                if (NoteObjListView.SelectedItems.Count > 0 ||
                    ThemeBKObjListView.SelectedItems.Count > 0)
                {
                    List<CNoteObject> items = new List<CNoteObject>();
                    foreach (ListViewItem item in NoteObjListView.SelectedItems)
                    {
                        items.Add((CNoteObject)item.Tag);
                    }
                    foreach (ListViewItem item in ThemeBKObjListView.SelectedItems)
                    {
                        items.Add((CNoteObject)item.Tag);
                    }
                    m_CurEditWnd.SelectItem(items);
                }
            }
            UpdateAnimationTab();
            m_CurEditWnd.Invalidate();
            UpdateSliderNote();
            UpdateRibbon();
        }

        /// <summary>
        /// Video slides add their duration; other slides add their segment length plus HoleOffset.
        /// For example, a video of 50 and a segment [0,120) with offset 10 give 180.
        /// </summary>
        private int GetTotalDuration()
        {
            int nTotalDuration = 0;
            foreach (Slide s in slideList)
            {
                if (s.SlideType == TypeOfSlide.video)
                {
                    nTotalDuration += s.VideoDuration;
                }
                else
                {
                    nTotalDuration += s.DalvoTroItem.PosEnd - s.DalvoTroItem.pos + s.HoleOffset;
                }               
            }
            return nTotalDuration;
        }

        #region  Transit in the Whole Object Code: Start 
        /// <summary>
        /// Acts only when exactly one row is selected. It seeks the slider and the active view to
        /// the note's start time. Dalvotro and point/material slides bound the range at PosEnd +
        /// HoleOffset, while video slides use 0 to the player's duration.
        /// </summary>
        private void NoteObjListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (NoteObjListView.SelectedItems.Count == 1)
            {
                CNoteObject obj = (CNoteObject)NoteObjListView.SelectedItems[0].Tag;
                int nTime = obj.m_nStartTime;

                progressSlider.Value = nTime;
                if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
                {
                    Global.WriteLog("Act: Double click Obj, DalvoTro Seek to " + nTime.ToString());
                    fsplayer.SetPos(nTime);
                    m_LayerEditWnd.SetCurPos(nTime, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
                }
                else if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
                {
                    Global.WriteLog("Act: Double click Obj, Video Seek to " + nTime.ToString());
                    m_VideoPlayerWnd.SetCurPos(nTime, 0, m_VideoPlayerWnd.GetDuration());
                }
                else
                {
                    Global.WriteLog("Act: Double click Obj, Point Seek to " + nTime.ToString());
                    fsplayer.SetPos(nTime);
                    ucStage.SetCurPos(nTime, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
                    ucStage.Invalidate();
                }

                UpdateTimeTextInfo();
            }
        }
        #endregion
    }
}
