/*
 * Imports the items of an fsp project as slides and merges the media.fs file beside it into the
 * one global fs track shared by all dalvotro slides, moving every affected item position so slides
 * still point at their own span. The rest of the file handles the timeline and edit controls:
 * slider marker and object moves, the start and end spin boxes, undo and redo buttons, theme
 * selection and theme editing, and cursor replacement. slideList and m_SlideListView are read by
 * the same index, and times on notes are absolute track times. progressSlider.MinValue is the
 * origin of every time shown to the user. m_bUpdatingSpinTime stops the spin handlers from
 * reacting while code sets their values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DalvoTro
{
    public partial class FrmMedia : Form
    {
        /// <summary>
        /// import every cam file
        /// </summary>
        /// <param name="fspPath"></param>
        public void ImportDalvoTro(string fspPath)
        {
            // Runs in steps: check the fsp and its media.fs, let the extract dialog produce an fs,
            // insert one slide per selected item, then make that fs the global file or merge it
            // into the existing one. Item positions are then shifted to match the merged track,
            // and a teacher note is added to each imported slide that has fs video. An empty path,
            // or either import check failing, returns before anything changes.
            if (string.IsNullOrEmpty(fspPath))
            {
                return;
            }

            // 1. can fsp file be imported
            if (!FspCanImport(fspPath))
            {
                return;
            }

            // 2. can fs be imported
            FileInfo fsInfo = new FileInfo(fspPath);
            // The fs file must sit in the same folder as the fsp and carry the fixed name
            // media.fs.
            string fsPath = fsInfo.DirectoryName + "\\media.fs";
            if (!FsCanImport(fsPath))
            {
                return;
            }

            // 3. load fsp file
            CProjectFile proj = new CProjectFile();
            proj.Load(fspPath);

            // list holds the same CItemIndex objects as proj.IndexItem, not copies. Step 7 relies
            // on this when it finds the imported slides by reference, and the merge reads the
            // imported length from the last entry.
            List<CItemIndex> list = new List<CItemIndex>();
            foreach (CItemIndex item in proj.IndexItem)
            {
                item.Selected = true;
                list.Add(item);
            }
            
            // 4. show extract dialog
            FrmExtract extractWnd = new FrmExtract(true);
            // The dialog is given every item, all marked selected, plus the source folder, and
            // runs modally. Its result is read later through GetOutputFsPath.
            extractWnd.ListItemIndex = list;
            extractWnd.StrSrcFolder = fsInfo.DirectoryName;            
            extractWnd.ShowDialog();
            
            // 5. insert local fs(groupa) item
            CItemIndex item1 = new CItemIndex();
            // nInsertPos is a slide index. nAfterInsertPos is a position on the global track and
            // stays -1 when no dalvotro slide follows the insertion point, which makes the merge
            // below append the import at the end of the track.
            int nInsertPos = -1;
            int nAfterInsertPos = -1;
            
            if (m_SlideListView.SelectedItems.Count > 0)
            {
                // get last selected item->find dalvotro file after this items->insert before that item
                int nLastSelectedIndex = m_SlideListView.SelectedIndices[m_SlideListView.SelectedItems.Count-1];
                // The scan starts just past the last entry of SelectedIndices and stops at the
                // first dalvotro slide it finds.
                for (int i = nLastSelectedIndex + 1; i < slideList.Count; i++)
                {
                    Slide slide = slideList[i];
                    // Only the first dalvotro slide after the last selected slide counts; its media
                    // position is where the new media must be spliced into the shared track.
                    if (slide.SlideType == TypeOfSlide.dalvotro)
                    {
                        nAfterInsertPos = slide.DalvoTroItem.pos;
                        break;
                    }
                }
                // New slides go directly after the last selected slide, even when no dalvotro
                // slide follows it.
                nInsertPos = nLastSelectedIndex + 1;
            }
            else
            {
                // With nothing selected, the slides are appended after the last list item.
                nInsertPos = m_SlideListView.Items.Count;
            }
            
            string path = null;            
            // Counts the slides actually added. The final selection range is worked out from this
            // count.
            int item_inserted_cnt = 0; // how many slide inserted
            for (int i = 0; i < proj.IndexItem.Count; i++)
            {
                item1 = proj.IndexItem[i];
                if (item1.Selected)
                {
                    // InsertSlide returns the index of the new slide, and the lines below fill
                    // that slot. nInsertPos is advanced after each item, so the imported slides
                    // keep their project order.
                    nInsertPos = InsertSlide(nInsertPos);
                    if (nInsertPos < 0)
                    {
                        MessageBox.Show("InsertSlide error!");
                    }
                    // Every pass overwrites path, so after the loop it holds the media file name
                    // of the last selected item. The merge steps use it to tell imported slides
                    // apart from slides already on the global track.
                    path = item1.mediaFileName;

                    FileInfo fi = new FileInfo(item1.mediaFileName);                    

                    string thumbFilename;
                    // Random names are retried until one is free, so an existing thumbnail is
                    // never overwritten.
                    do
                    {
                        thumbFilename = m_strFsThumbPath + "\\" + Path.GetRandomFileName() + ".jpg";
                    }
                    while (File.Exists(thumbFilename));

                    // The thumbnail is taken at the item's own start position and is 160 by 90.
                    FsApi.CreateThumbNail(path, thumbFilename, item1.pos, 160, 90);

                    slideList[nInsertPos].BmpBKThumb = Global.LoadUnlockedBitmap(thumbFilename);

                    m_SlideListView.Items[nInsertPos].Text = item1.title;
                    slideList[nInsertPos].SlideType = TypeOfSlide.dalvotro;
                    slideList[nInsertPos].DalvoTroItem = item1;
                    nInsertPos++;
                    item_inserted_cnt++;
                }                
            }
            // After the loop, nInsertPos is one past the last new slide, and the decrement points
            // it at that slide. For example, three slides inserted from index 5 leave nInsertPos
            // at 8 and then 7.
            nInsertPos--;
            
            Global.UpdatePos(list);
            
            // 6. import fs file to global fs file
            if (m_strGolbalFsFileName == null ||
                m_strGolbalFsFileName == "" ||
                !File.Exists(m_strGolbalFsFileName))
            {
                // 6.1 global fs file not exist
                string dir_fs = mainForm.StrWorkingPath + "\\video\\fs";
                // The folder is created on demand because this may be the first fs media in the
                // working path.
                if (!Directory.Exists(dir_fs))
                {
                    Directory.CreateDirectory(dir_fs);
                }
                // copy icons
                Global.CopyDirectory(Global.AppPath + "\\icons", dir_fs + "\\icons", false);

                dir_fs = dir_fs + "\\media.fs";
                // With no global track yet, the extracted fs becomes the global file as it is, so
                // imported positions need no shift. Only the file name on each slide changes.
                File.Copy(extractWnd.GetOutputFsPath(), dir_fs);

                m_strGolbalFsFileName = dir_fs;

                // reset all current slides media file name
                int ii = -1;
                foreach (Slide sld in slideList)
                {
                    ii++;
                    // Slides whose media name equals path are the ones just imported, and they are
                    // pointed at the new global file.
                    if (sld.SlideType == TypeOfSlide.dalvotro && sld.DalvoTroItem.mediaFileName == path)
                    {
                        item1 = sld.DalvoTroItem;
                        sld.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                    }
                }
            }
            else
            {
                // exist
                // append at then end of global fsfile
                string fsToAppend = extractWnd.GetOutputFsPath();
                // Both files must share one audio bitrate before they are merged. On a mismatch
                // the import is re-encoded into media_reencode.fs beside it, and that file then
                // replaces the original under the original name. A failed re-encode shows a
                // message and ends the import after the slides are inserted.
                int globalAudioBitrate = FsApi.GetAudioBitrate(m_strGolbalFsFileName);
                if (FsApi.GetAudioBitrate(fsToAppend) != globalAudioBitrate)
                {
                    FileInfo fInfo = new FileInfo(fsToAppend);
                    if (!AudioReEncode(fsToAppend, fInfo.DirectoryName + "\\media_reencode.fs", globalAudioBitrate))
                    {
                        MessageBox.Show("AudioReEncodeFail");
                        return;
                    }
                    File.Delete(fsToAppend);
                    Global.fsMoveFile(fInfo.DirectoryName+ "\\media_reencode.fs", fsToAppend, true);
                }

                // mediaRight is the end of the last imported item, which is the amount the import
                // adds to the track. Slides already on the global track that lie after the import
                // are shifted by it. For example, items spanning 0 to 15000 give a shift of 15000.
                int mediaRight = list[list.Count - 1].PosEnd;

                int global_length = FsApi.GetLength(m_strGolbalFsFileName);

                string tmpFsDir = Path.GetTempPath() + "\\_fs2";
                // This second extractor is built with false and given no index items. Only the
                // split case below sets items, asking for the global track to be cut in two.
                extractWnd = new FrmExtract(false);

                FileInfo fi = new FileInfo(m_strGolbalFsFileName);
                extractWnd.StrSrcFolder = fi.DirectoryName;
                extractWnd.StrDstFolder = tmpFsDir;
                extractWnd.ListMergedFiles.Clear();
                extractWnd.ListItemIndex = null;

                // The import is moved into the tmp subfolder of the destination as import.fs. The
                // names in ListMergedFiles refer to files there, and they are joined in the order
                // listed.
                Global.fsMoveFile(fsToAppend, extractWnd.StrDstFolder + "\\tmp\\import.fs", true);

                // A positive nAfterInsertPos means an dalvotro slide follows the insertion point:
                // the global track is cut at that position and the import is placed between the
                // two halves.
                if (nAfterInsertPos > 0)
                {
                    // item1   ///////
                    //                ///// inserted (before 2nd dalvotro)
                    // item2               //////
                    CItemIndex item21 = new CItemIndex();
                    CItemIndex item22 = new CItemIndex();
                    List<CItemIndex> itemlist2 = new List<CItemIndex>();
                    // Example: with a 60000 ms global track and the next dalvotro slide at 20000,
                    // the pieces are 0-20000 and 20000-60000, merged as 0.fs, import.fs, 20000.fs.
                    item21.pos = 0;
                    item21.PosEnd = nAfterInsertPos;
                    item22.pos = nAfterInsertPos;
                    item22.PosEnd = global_length;

                    itemlist2.Add(item21);
                    itemlist2.Add(item22);
                    extractWnd.ListItemIndex = itemlist2;

                    extractWnd.ListMergedFiles.Add("0.fs");
                    extractWnd.ListMergedFiles.Add("import.fs");
                    extractWnd.ListMergedFiles.Add(nAfterInsertPos.ToString() + ".fs");
                }
                else if (nAfterInsertPos == 0)
                {
                    // inserted //////
                    //               /////
                    File.Copy(m_strGolbalFsFileName, extractWnd.StrDstFolder + "\\tmp\\src.fs");                    
                    // Zero means the next dalvotro slide starts at the very beginning of the
                    // global track, so the import is placed before the whole existing track.
                    extractWnd.ListMergedFiles.Add("import.fs");
                    extractWnd.ListMergedFiles.Add("src.fs");
                }
                else
                {
                    // A negative value means no dalvotro slide follows the insertion point, so the
                    // import is appended after the existing track.
                    File.Copy(m_strGolbalFsFileName, extractWnd.StrDstFolder + "\\tmp\\src.fs");                    
                    extractWnd.ListMergedFiles.Add("src.fs");
                    extractWnd.ListMergedFiles.Add("import.fs");
                }
                
                // The modal dialog performs the merge. Its output then replaces the global file
                // under the same name, so every slide that already points at m_strGolbalFsFileName
                // stays valid.
                extractWnd.ShowDialog();
                if (File.Exists(m_strGolbalFsFileName))
                {
                    File.Delete(m_strGolbalFsFileName);
                }
                File.Copy(extractWnd.GetOutputFsPath(), m_strGolbalFsFileName);


                // update item pos in current dalvotro items
                int i2 = -1;
                // Rewrites positions to match the merge order chosen above. Only dalvotro slides
                // are visited, and each one is shifted at most once, because the first matching
                // branch also points imported slides at the global file.
                foreach (Slide sld in slideList)
                {
                    i2++;
                    if (sld.SlideType == TypeOfSlide.dalvotro)
                    {
                        item1 = sld.DalvoTroItem;
                        // 1.
                        // item1   ///////
                        //                ///// inserted before 2nd dalvotro
                        // item2               //////

                        // 2.
                        // inserted //////
                        //               /////

                        if (nAfterInsertPos > 0)
                        {
                            // Imported items were counted from 0 in their own fs. After the split
                            // they start at the cut point, so an item at 0 to 5000 with a cut at
                            // 20000 moves to 20000 to 25000.
                            if (sld.DalvoTroItem.mediaFileName == path)
                            {
                                // item1
                                item1.pos += nAfterInsertPos;
                                item1.PosEnd += nAfterInsertPos;
                                sld.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                            else if (sld.DalvoTroItem.mediaFileName == m_strGolbalFsFileName &&
                                sld.DalvoTroItem.pos >= nAfterInsertPos) // item2
                            {
                                // item1 is the same object as sld.DalvoTroItem, so shifting it
                                // updates the slide directly.
                                item1.pos += mediaRight;
                                item1.PosEnd += mediaRight;

                                // update note position->this fixed bug of HoleOffset
                                foreach (CNoteObject note in sld.NoteList)
                                {
                                    // Notes hold absolute track times, so they move by the same
                                    // amount as the item under them.
                                    note.m_nStartTime += mediaRight;
                                    note.m_nEndTime += mediaRight;
                                }
                            }
                        }
                        else if (nAfterInsertPos == 0)
                        {
                            // Every slide already on the global track moves right by the imported
                            // length. Imported slides keep their positions from 0, which matches
                            // the import being placed first, and are pointed at the global file.
                            if (sld.DalvoTroItem.mediaFileName == path)
                            {
                                // Imported items keep their positions unchanged because the import
                                // now occupies the start of the track.
                                sld.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                            else if (sld.DalvoTroItem.mediaFileName == m_strGolbalFsFileName) // item2
                            {
                                // Existing slides move right by the imported length. For example,
                                // an item at 3000 to 8000 with mediaRight 15000 becomes 18000 to
                                // 23000.
                                item1.pos += mediaRight;
                                item1.PosEnd += mediaRight;

                                // update note position->this fixed bug of HoleOffset
                                foreach (CNoteObject note in sld.NoteList)
                                {
                                    note.m_nStartTime += mediaRight;
                                    note.m_nEndTime += mediaRight;
                                }
                            }
                        }
                        else
                        {
                            // Only imported slides move in the append case. Each moves by the old
                            // track length, so an item at 0 to 5000 on a 60000 track becomes 60000
                            // to 65000. Existing slides keep their positions.
                            if (sld.DalvoTroItem.mediaFileName == path)
                            {
                                // item2
                                item1.pos += global_length;
                                item1.PosEnd += global_length;
                                sld.DalvoTroItem.mediaFileName = m_strGolbalFsFileName;
                            }
                        }
                    }
                }
            }
            
            // 7. check if copied file has frame
            foreach (Slide sld in slideList)
            {
                // list.Contains compares references, so only the slides created by this import
                // match.
                if (sld.SlideType == TypeOfSlide.dalvotro && list.Contains(sld.DalvoTroItem))
                {
                    if (sld.DalvoTroItem.hasFsVideo)
                    {
                        // add fsplayer note
                        CNoteTeacher wnd = new CNoteTeacher();
                        // The added teacher note spans the item's time range and is anchored to
                        // the top right of the canvas. With a canvas width of 1280 and a video
                        // width of 320, it runs from 960 to 1280, and from the top edge down to
                        // the video height.
                        wnd.m_nStartTime = sld.DalvoTroItem.pos;
                        wnd.m_nEndTime = sld.DalvoTroItem.PosEnd;
                        wnd.m_rcRect.right = Global.nSlideCanvasWidth;
                        wnd.m_rcRect.top = 0;
                        wnd.m_rcRect.left = wnd.m_rcRect.right - sld.DalvoTroItem.fsVideoWidth;
                        wnd.m_rcRect.bottom = sld.DalvoTroItem.fsVideoHeight;                        
                        sld.NoteList.Add(wnd);
                    }
                }
            }

            m_SlideListView.SelectedItems.Clear();
            if (nInsertPos >= 0 && nInsertPos < m_SlideListView.Items.Count)
            {
                // Works out the first new slide from the last one and the count. Last index 7 with
                // 3 inserted gives 5, so items 5 to 7 are selected.
                int nFirstSelectedItemIndex = nInsertPos - item_inserted_cnt + 1;
                for (int j = nFirstSelectedItemIndex; j <= nInsertPos; j++)
                {
                    m_SlideListView.Items[j].Selected = true;
                }
                // Scrolls the list so that the first new slide is on screen.
                m_SlideListView.EnsureVisible(nFirstSelectedItemIndex);
            }
            m_SlideListView.Invalidate();
            m_SlideListView.Focus();
            FrmMain.ProjectDirty = true;
        }

        #region control event

        /// <summary>
        /// When a marker is deleted, the edit window is repainted. If the selected note is an fs
        /// player note, the fs edit handler is also run.
        /// </summary>
        void progressSlider_MarkerDeleted(object sender, EventArgs e)
        {
            
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Delete Marker");
                m_CurEditWnd.Invalidate();
                if (m_CurEditWnd.GetSelectedNote() is CNoteFsPlayer)
                {
                    OnNoteFsObjEdited(this, new EventArgs());
                }
            }
        }

        void progressSlider_MarkerPosChange(object sender, EventArgs e)
        {
            
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Move Marker");
                
                m_CurEditWnd.Invalidate();
                // Video slides do not send the note buffer to the player. Other slides do, using
                // the global fs folder and the slide's hole offset.
                if (ucStage.CurrSlide!=null &&
                    ucStage.CurrSlide.SlideType != TypeOfSlide.video)
                {
                    string strNoteBuff = m_CurEditWnd.SaveNoteListBuff();
                    // Convert.ToInt32(false) passes 0 as the third argument.
                    fsplayer.SetNoteBuffer(strNoteBuff,
                        Path.GetDirectoryName(m_strGolbalFsFileName),
                        Convert.ToInt32(false),
                        ucStage.CurrSlide.HoleOffset);
                }
                UpdateTimeFromProgressSlider();
            }
        }

        /// <summary>
        /// Handles a note being dragged on the slider. Multi-position notes take the new start and
        /// end from the slider, and their recorded position times move by the same offset. A
        /// teacher note and an fs player note on the same slide are kept in step. Any other note
        /// type goes to progressSlider_ObjPosChange instead.
        /// </summary>
        void progressSlider_MoveObjPos(object sender, EventArgs e)
        {
            
            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note != null)
                {
                    if (note is CNoteMultiPos)
                    {
                        int nStartTime = 0;
                        int nEndTime = 0;
                        progressSlider.GetObjectPos(ref nStartTime, ref nEndTime);
                        // nOffset is how far the start moved. For example, an old start of 2000
                        // with the slider now reporting 2500 to 6500 gives 500, and every position
                        // time grows by 500.
                        int nOffset = nStartTime - note.m_nStartTime;
                        note.m_nStartTime = nStartTime;
                        note.m_nEndTime = nEndTime;
                        CNoteMultiPos multiNote = (CNoteMultiPos)note;
                        foreach (PositionInfo info in multiNote.m_listPosInfo)
                        {
                            info.m_nTime += nOffset;
                        }
                        // A teacher note and its fs player partner share one time range. The
                        // partner gets the same start, the same end and the same offset on its
                        // position times.
                        if (note is CNoteTeacher)
                        {
                            // teacher and student note should be moved and sync
                            foreach (CNoteObject note2 in ucStage.CurrSlide.NoteList)
                            {
                                if (note2 is CNoteFsPlayer)
                                {
                                    note2.m_nStartTime = note.m_nStartTime;
                                    note2.m_nEndTime = note.m_nEndTime;
                                    
                                    //descendent pos list time
                                    CNoteFsPlayer fsnote =(CNoteFsPlayer)note2;
                                    foreach (PositionInfo info in fsnote.m_listPosInfo)
                                    {
                                        info.m_nTime += nOffset;
                                    }
                                    // Only the first partner note found is synced.
                                    break;
                                }                                    
                            }

                            // The slider value is held at or below this limit. For an end of 1000,
                            // 1000 / 64 is 15 in integer division, so the limit is (15 - 1) * 64 =
                            // 896.
                            int nLastViewFrame = (note.m_nEndTime / 64-1)*64;
                            if (progressSlider.Value > nLastViewFrame)
                            {
                                // fileter end
                                progressSlider.Value = nLastViewFrame;
                            }
                        }
                        else if (note is CNoteFsPlayer)
                        {
                            foreach (CNoteObject note2 in ucStage.CurrSlide.NoteList)
                            {
                                if (note2 is CNoteTeacher)
                                {
                                    note2.m_nStartTime = note.m_nStartTime;
                                    note2.m_nEndTime = note.m_nEndTime;

                                    //descendent pos list time
                                    CNoteTeacher teachernote = (CNoteTeacher)note2;
                                    foreach (PositionInfo info in teachernote.m_listPosInfo)
                                    {
                                        info.m_nTime += nOffset;
                                    }
                                    break;
                                }
                            }

                            int nLastViewFrame = (note.m_nEndTime / 64 - 1) * 64;
                            if (progressSlider.Value > nLastViewFrame)
                            {
                                // fileter end
                                progressSlider.Value = nLastViewFrame;
                            }
                        }
                        

                        // For non-video notes, the slide's hole offset is recomputed from the new
                        // start, the note's source head offset and the slider origin.
                        if (!(note is CNoteVideo))
                        {
                            ucStage.CurrSlide.HoleOffset = note.m_nStartTime - multiNote.m_nSrcHeadOffset - progressSlider.MinValue;
                        }                        

                        // The rest runs only when the start moved. A drag that changes only the
                        // end skips the refresh below.
                        if (nOffset != 0)
                        {
                            progressSlider.Refresh();
                            // The guard flag keeps the spin handlers from writing back into the
                            // note. The bounds are widened first, the new values are set relative
                            // to the slider origin, and then the bounds are narrowed around the
                            // note again.
                            m_bUpdatingSpinTime = true;
                            ResetStartEndSpinBoundary();

                            StartTimeSpinEdit.TimespanInMs = note.m_nStartTime - progressSlider.MinValue;
                            StartTimeSpinEdit.Refresh();

                            EndTimeSpinEdit.TimespanInMs = note.m_nEndTime - progressSlider.MinValue;
                            EndTimeSpinEdit.Refresh();
                
                            m_bUpdatingSpinTime = false;
                            UpdateStartEndSpinBoundary();

                            // The buffer sent to the player here comes from m_LayerEditWnd, not
                            // m_CurEditWnd.
                            string strNoteBuff = m_LayerEditWnd.SaveNoteListBuff();
                            fsplayer.SetNoteBuffer(strNoteBuff,
                                Path.GetDirectoryName(m_strGolbalFsFileName),
                                Convert.ToInt32(false),
                                ucStage.CurrSlide.HoleOffset);

                            UpdateTimeFromProgressSlider();
                            UpdatePreviewCanvasSize();
                            m_CurEditWnd.Invalidate();
                            FrmMain.ProjectDirty = true;
                            int nIndex = slideList.IndexOf(ucStage.CurrSlide);
                            // The slide's thumbnail is regenerated and its list row redrawn,
                            // because the note times on the slide changed.
                            GenerateSlideThumbnail(nIndex);
                            m_SlideListView.RedrawItems(nIndex, nIndex, false);
                        }
                    }
                    else
                    {
                        progressSlider_ObjPosChange(sender, e);
                    }
                }
            }
        }
        
        /// <summary>
        /// When a drag ends on a multi-position note, the slider range is recomputed, since the
        /// hole offset may have changed.
        /// </summary>
        private void progressSlider_MoveObjPosEndChange(object sender, EventArgs e)
        {
            CNoteObject note = m_CurEditWnd.GetSelectedNote();
            if (note is CNoteMultiPos)
            {
                UpdateProgressSlideRange();
            }
        }

        // call this, after slide's hole offset change, and media.fs len change
        void UpdateProgressSlideRange()
        {
            // The new end of the timeline is the item end plus the hole offset for animated slide
            // types, and the video duration plus the hole offset for video slides. Background
            // notes and grid notes that ended exactly at the old maximum are set to the new end.
            // Any other note is only cut back if it runs past the new end. Notes left with end not
            // after start are then removed. Slide types not listed skip straight to the cursor
            // update.
            int index = 0;
            switch (ucStage.CurrSlide.SlideType)
            {
                case TypeOfSlide.point:
                case TypeOfSlide.material:
                case TypeOfSlide.dalvotro:
                    foreach (CNoteObject note in ucStage.CurrSlide.ThemeBKList)
                    {
                        if (note.m_nEndTime==progressSlider.MaxValue)
                        {
                            // Sticking to the old maximum lets a full-length background note grow
                            // or shrink with the track.
                            note.m_nEndTime = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                        }
                        else if (note.m_nEndTime > ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                        }
                    }
                    foreach (CNoteObject note in ucStage.CurrSlide.NoteList)
                    {
                        // In NoteList only grid notes follow the old maximum. Other notes are only
                        // clipped, so a note from 22000 to 25000 with a new end of 21000 becomes
                        // 22000 to 21000 and is removed below.
                        if (note is CNoteGrid && note.m_nEndTime == progressSlider.MaxValue)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                        }
                        else if (note.m_nEndTime > ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                        }
                    }
                    // MaxValue is updated only after the notes are compared with the old value.
                    progressSlider.MaxValue = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                    progressSlider.Invalidate();
                    // The loop runs backwards so that removing an entry does not skip the one
                    // after it.
                    for (index = ucStage.CurrSlide.ThemeBKList.Count - 1; index >= 0; index--)
                    {
                        CNoteObject note = ucStage.CurrSlide.ThemeBKList[index];
                        if (note.m_nEndTime <= note.m_nStartTime)
                        {
                            ucStage.CurrSlide.ThemeBKList.Remove(note);
                        }
                    }
                    for (index = ucStage.CurrSlide.NoteList.Count - 1; index >= 0; index--)
                    {
                        CNoteObject note = ucStage.CurrSlide.NoteList[index];
                        if (note.m_nEndTime <= note.m_nStartTime)
                        {
                            ucStage.CurrSlide.NoteList.Remove(note);
                        }
                    }
                    break;
                // Video slides use the same rules, but the end comes from the video duration
                // instead of the dalvotro item.
                case TypeOfSlide.video:
                    foreach (CNoteObject note in ucStage.CurrSlide.ThemeBKList)
                    {
                        if (note.m_nEndTime == progressSlider.MaxValue)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset;
                        }
                        else if (note.m_nEndTime > ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset;
                        }
                    }
                    foreach (CNoteObject note in ucStage.CurrSlide.NoteList)
                    {
                        if (note is CNoteGrid && note.m_nEndTime == progressSlider.MaxValue)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset;
                        }
                        else if (note.m_nEndTime > ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset)
                        {
                            note.m_nEndTime = ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset;
                        }
                    }
                    progressSlider.MaxValue = ucStage.CurrSlide.VideoDuration + ucStage.CurrSlide.HoleOffset;
                    progressSlider.Invalidate();
                    for (index = ucStage.CurrSlide.ThemeBKList.Count - 1; index >= 0; index--)
                    {
                        CNoteObject note = ucStage.CurrSlide.ThemeBKList[index];
                        if (note.m_nEndTime <= note.m_nStartTime)
                        {
                            ucStage.CurrSlide.ThemeBKList.Remove(note);
                        }
                    }
                    for (index = ucStage.CurrSlide.NoteList.Count - 1; index >= 0; index--)
                    {
                        CNoteObject note = ucStage.CurrSlide.NoteList[index];
                        if (note.m_nEndTime <= note.m_nStartTime)
                        {
                            ucStage.CurrSlide.NoteList.Remove(note);
                        }
                    }
                    break;
            }
            // The edit window gets the new slider range so that its cursor matches the timeline.
            if (m_CurEditWnd!=null)
            {
                m_CurEditWnd.SetCurPos(progressSlider.Value,
                    progressSlider.MinValue,
                    progressSlider.MaxValue);
            }
            // A slider value at or past the new maximum is pulled back to it, and the shown time
            // is updated.
            if (progressSlider.Value >= progressSlider.MaxValue)
            {
                progressSlider.Value = progressSlider.MaxValue;                
                UpdateTimeFromProgressSlider();
            }
            UpdateNoteList();
            UpdateTimeTextInfo();
        }
        #region sub window
        
        #region note/animation edit 
        private void SlideListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            
        }

        /// <summary>
        /// An undo point is recorded before the dialog opens, so the animation change it makes can
        /// be undone.
        /// </summary>
        private void StartAniSettingBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: open Start Animation Setting");
                Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);

                FrmAniSetting wnd = new FrmAniSetting(true, m_CurEditWnd.GetSelectedNote());
                Point p = RightPanel.PointToScreen(StartAniSettingBtn.Location);
                p.Y += StartAniSettingBtn.Size.Height + 5;
                // Puts the dialog 5 pixels below the button with its right edge lined up with the
                // button's right edge. A button at screen x 800 that is 100 wide, with a dialog
                // 300 wide, places the dialog at x 600.
                p.X += StartAniSettingBtn.Size.Width - wnd.Width;
                wnd.Location = p;
                wnd.ShowDialog();
                // refresh animation idx
                UpdateAnimationTab();
            }
        }

        private void EndAniSettingBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: open End Animation Setting");
                Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);

                FrmAniSetting wnd = new FrmAniSetting(false, m_CurEditWnd.GetSelectedNote());
                Point p = RightPanel.PointToScreen(EndAniSettingBtn.Location);
                p.Y += EndAniSettingBtn.Size.Height + 5;
                p.X += EndAniSettingBtn.Size.Width - wnd.Width;
                wnd.Location = p;
                wnd.ShowDialog();
                // refresh animation idx
                UpdateAnimationTab();
            }
        }

        /// <summary>
        /// Sets both spin boxes to their widest range before new values are written.
        /// UpdateStartEndSpinBoundary narrows them again afterwards.
        /// </summary>
        void ResetStartEndSpinBoundary()
        {
            StartTimeSpinEdit.Minimum = 0;
            StartTimeSpinEdit.Maximum = 36000000;
            EndTimeSpinEdit.Minimum = 0;
            EndTimeSpinEdit.Maximum = 36000000;
        }

        void UpdateStartEndSpinBoundary()
        {
            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note != null)
                {
                    m_bUpdatingSpinTime = true;

                    // Keeps at least 100 between start and end, with values relative to the slider
                    // origin. With a slider of 1000 to 31000 and a note of 5000 to 9000: start max
                    // is 7900, end max is 30000, and end min is 4100. End min is capped at one
                    // below end max.
                    StartTimeSpinEdit.Minimum = 0;
                    StartTimeSpinEdit.Maximum = Math.Max(note.m_nEndTime - 100 - progressSlider.MinValue, 0);

                    EndTimeSpinEdit.Maximum = progressSlider.MaxValue - progressSlider.MinValue;
                    EndTimeSpinEdit.Minimum = Math.Min(note.m_nStartTime + 100 - progressSlider.MinValue, EndTimeSpinEdit.Maximum - 1);

                    m_bUpdatingSpinTime = false;
                }
            }
        }

        /// <summary>
        /// Ignored while code is setting the spin values. Otherwise an undo point is recorded, the
        /// relative value is turned back into an absolute start by adding the slider origin, and
        /// the end box's bounds are worked out again.
        /// </summary>
        private void StartTimeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingSpinTime) return;
            
            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note != null)
                {
                    Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                    note.m_nStartTime = StartTimeSpinEdit.TimespanInMs + progressSlider.MinValue;
                    Global.WriteLog("Act: Start Time Spin value change to " + note.m_nStartTime);
                    UpdateStartEndSpinBoundary();
                    m_CurEditWnd.Invalidate();
                    UpdateSliderNote();

                    FrmMain.ProjectDirty = true;
                }
            }
        }

        private void EndTimeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingSpinTime) return;

            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note != null)
                {
                    Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                    // Same as the start handler, but writes the note's end time.
                    note.m_nEndTime = EndTimeSpinEdit.TimespanInMs + progressSlider.MinValue;
                    Global.WriteLog("Act: End Time Spin value change to " + note.m_nEndTime);
                    UpdateStartEndSpinBoundary();
                    UpdateSliderNote();
                    m_CurEditWnd.Invalidate();

                    FrmMain.ProjectDirty = true;
                }
            }            
        }        

        #endregion

        #region undo/redo

        void UndoBtn_Click(object sender, EventArgs e)
        {            
            Global.FrmMediaUndoMgr.Undo();
        }

        void RedoBtn_Click(object sender, EventArgs e)
        {
            Global.FrmMediaUndoMgr.Redo();
        }

        /// <summary>
        /// Both buttons stay disabled during playback. Otherwise they follow what the undo manager
        /// reports.
        /// </summary>
        public void UpdateUndoRedoBtnStatus()
        {
            if (bPlaying)
            {
                UndoBtn.Enabled = false;
                RedoBtn.Enabled = false;
            }
            else
            {
                UndoBtn.Enabled = Global.FrmMediaUndoMgr.CanUndo();
                RedoBtn.Enabled = Global.FrmMediaUndoMgr.CanRedo();
            }
        }

        #endregion undo/redo        

        #region layer edit
        public void CheckSelect()
        {
            // When no slide is current and slides exist, the first list item is selected.
            if (ucStage.CurrSlide == null && (slideList.Count > 0))
            {
                m_SlideListView.Items[0].Selected = true;
            }
        }

        public void SelectNote(List<int> listSelectedNoteIndex)
        {
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.SelectNote(listSelectedNoteIndex);
            }
        }
        #endregion layer edit

        #endregion

        public int GetCurPos()
        {
            return progressSlider.Value;
        }

        public void SetNextCurPos(int nNextCurPos)
        {
            // Only stores the value, in m_nNextCurPos.
            m_nNextCurPos = nNextCurPos;            
        }

        private void AboutItem_Click(object sender, EventArgs e)
        {
            FrmAbout wnd = new FrmAbout();
            wnd.ShowDialog();
        }

        

        private void ExitItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void labelTime_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide == null)
            {
                return;
            }
            // The dialog works in times relative to the slider origin: its range is 0 to the
            // slider span, and it opens at the current offset.
            FrmSetPos frmSetPos = new FrmSetPos(0, progressSlider.MaxValue - progressSlider.MinValue, progressSlider.Value - progressSlider.MinValue);
            frmSetPos.TimespanChanged += new EventHandler(frmSetPos_TimespanChanged);
            frmSetPos.ShowDialog(this);
        }

        private void frmSetPos_TimespanChanged(object sender, EventArgs e)
        {
            // The origin is added back to turn the dialog's relative time into a slider value.
            progressSlider.Value = progressSlider.MinValue + ((FrmSetPos)sender).Timespan;
            UpdateTimeFromProgressSlider();
        }

        private void SelectThemeItem_Click(object sender, EventArgs e)
        {
            // initial theme mgr
            if (Global.m_ThemeMgr == null && !Global.InitThemeMgr(true))
            {
                return;
            }

            // open select theme dialog
            FrmSelectTheme wnd = new FrmSelectTheme(true);
            // The theme manager is set up on first use. Cancelling its setup or the dialog leaves
            // the project unchanged.
            DialogResult dr = wnd.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }

            // check width     
            float aspectRatioTheme = (float)wnd.m_ThemeInfo.m_nSlideWidth / (float)wnd.m_ThemeInfo.m_nSlideHeight;
            float aspectRatioClass = (float)Global.nSlideCanvasWidth/ (float)Global.nSlideCanvasHeight;
            // Warns when the theme's aspect ratio differs from the canvas by more than 0.2. A
            // 1920x1080 theme (1.78) on a 1024x768 canvas (1.33) differs by 0.44, so the user is
            // asked. A 1280x800 canvas (1.6) differs by 0.18 and passes without a prompt.
            float diff = Math.Abs(aspectRatioTheme - aspectRatioClass);
            if (diff > 0.2f)
            {
                DialogResult dlgr = MessageBox.Show(Lang.GetResource(this.Name, "msgAspectRatioDifferent", ""), "",
                            MessageBoxButtons.YesNo);
                if (dlgr != DialogResult.Yes)
                {
                    return;
                }
            }

            // The undo point is recorded before any theme state changes.
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.EditTheme, null);

            if (wnd.m_bSetDefaultTheme)
            {
                ThemeMgr.SaveDefaultThemeGuid(wnd.m_ThemeInfo.m_strGuid);
                Global.m_ThemeMgr.m_strDefaultThemeGuid = wnd.m_ThemeInfo.m_strGuid;
            }

            // The chosen theme becomes current and is applied to every slide.
            Global.m_ThemeMgr.m_CurrThemeInfo = wnd.m_ThemeInfo;
            ApplyTheme();

            FrmMain.ProjectDirty = true;
            m_SlideListView.Invalidate();
        }

        private void ApplyTheme()
        {
            // Each slide is re-themed and gets a new thumbnail, and then the preview canvas is
            // resized once.
            for (int i=0; i< slideList.Count; i++)
            {
                ApplyThemeToSlide(i);
                GenerateSlideThumbnail(i);
            }
            UpdatePreviewCanvasSize();
        }
        
        private void ChangeCursorLbl_Click(object sender, EventArgs e)
        {
            // can't change cursor if no animi
            bool bHasAnimi=false;
            // A cursor can only be changed once at least one dalvotro, point or material slide
            // exists.
            foreach (Slide sld in slideList)
            {
                if (sld.SlideType == TypeOfSlide.dalvotro ||
                    sld.SlideType == TypeOfSlide.point ||
                    sld.SlideType == TypeOfSlide.material)
                {
                    bHasAnimi = true;
                    break;
                }
            }
            if (!bHasAnimi)
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgImportFsFirst", ""));
                return;
            }

            // open dlg            
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "";
            dlg.Filter = Lang.GetResource(this.Name, "OpenCursorDlgFilter", "") + " (*.gif)|*.gif";
            dlg.Title = Lang.GetResource(this.Name, "OpenCursorDlgTitle", "");
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // copy file
            string strCursorFile = mainForm.StrWorkingPath + "\\video\\fs\\icons\\cursor.gif";

            // copy file
            File.Copy(dlg.FileName, strCursorFile, true);

            // The chosen gif overwrites cursor.gif in the working fs icons folder, and the player
            // reloads it from that path.
            fsplayer.LoadCursorFile(strCursorFile);

            // Only slide types that show the cursor need a repaint.
            if (m_CurEditWnd != null && ucStage.CurrSlide != null)
            {
                if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro ||
                    ucStage.CurrSlide.SlideType == TypeOfSlide.point ||
                    ucStage.CurrSlide.SlideType == TypeOfSlide.material)
                {
                    m_CurEditWnd.Invalidate();
                }
            }

            FrmMain.ProjectDirty = true;
        }

        private void EditThemeItem_Click(object sender, EventArgs e)
        {
            // save current project first
            if (!mainForm.AskSave())
            {
                // Editing a theme replaces the open project, so the user is first asked to save,
                // and a refusal stops the switch.
                return;
            }
            if (Global.m_ThemeMgr == null && !Global.InitThemeMgr(true))
            {
                return;
            }

            // open select theme dialog
            FrmSelectTheme wnd = new FrmSelectTheme(false);
            DialogResult dr = wnd.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }

            // reset media.fs project
            if (!mainForm.ResetEditor())
            {
                // A failed editor reset stops the switch before the project path or canvas size
                // changes.
                return;
            }
           
            mainForm.StrProjectPath = wnd.m_ThemeInfo.m_strThemeDirPath;
            InitialEditThemeUI(wnd.m_ThemeInfo.m_strAlias);

            // reset width
            Global.nSlideCanvasWidth = wnd.m_ThemeInfo.m_nSlideWidth;
            // The canvas takes the theme's slide size, and both forms recompute their resolution
            // from it.
            Global.nSlideCanvasHeight = wnd.m_ThemeInfo.m_nSlideHeight;
            Global.UpdateSlideThumbSize();
            UpdateResolution();            
            mainForm.UpdateResolution();

            // create fake media file            
            string dir_fs = mainForm.StrWorkingPath + "\\video\\fs";
            if (!Directory.Exists(dir_fs))
            {
                Directory.CreateDirectory(dir_fs);
            }
            m_strGolbalFsFileName = dir_fs + "\\media.fs";
            // fake_media.fs is copied in as the global track, so theme slides have an fs file to
            // point at.
            File.Copy(Global.AppPath + "\\fake_media.fs", m_strGolbalFsFileName);
            // add default theme slide
            foreach (TemplateInfo info in wnd.m_ThemeInfo.m_listTemplateInfo)
            {
                // One slide is inserted per template. Each gets Duplicate() of the template's
                // layout notes and background notes, and then a thumbnail.
                int nInsertPos = InsertThemeSlide(-1, info.m_strAlias);

                foreach (CNoteObject note in info.m_listNoteLayout)
                {
                    slideList[nInsertPos].NoteList.Add(note.Duplicate());
                }

                foreach (CNoteObject note in info.m_listTemplateBK)
                {
                    slideList[nInsertPos].ThemeBKList.Add(note.Duplicate());
                }
                GenerateSlideThumbnail(nInsertPos);
            }
            // The first slide is selected once all templates are added.
            m_SlideListView.Items[0].Selected = true;
        }
        #endregion control event
    }
}
