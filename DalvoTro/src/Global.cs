using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Collections.Generic;
using System.IO;

namespace DalvoTro
{
    /*class Global.cs
	在整个工程里面的公共方法，公共变量，公共资源的定义等
    */
    public interface IUndoHandler
    {
        /// <summary>
        /// Builds the data an undo step needs; nType selects the kind of change and extraInfo holds
        /// whatever that kind needs.
        /// </summary>
        object PrepareInfo(int nType, object extraInfo);

        /// <summary>
        /// Takes a pack that PrepareInfo or an earlier Redo built and returns the pack that Redo
        /// will later need to reverse it.
        /// </summary>
        object Undo(object undoPack);

        /// <summary>
        /// Mirror of Undo: takes a pack that Undo returned and returns the pack for the next Undo.
        /// </summary>
        object Redo(object redoPack);

        /// <summary>
        /// Called after the undo or redo stack changes so the buttons match what can still be
        /// undone or redone.
        /// </summary>
        void UpdateUndoRedoBtnStatus();
    }

    /// <summary>
    /// 笔记移动的方向类型
    /// </summary>
    public enum EDirection
    {
        ToChild,    // 向子孙移动
        ToSibling,  // 向兄弟移动
        ToParent    // 向父移动
    }

    /// <summary>
    /// 形状流作为缓存的结构 
    /// </summary>
    public class CShapCache
    {
        private Bitmap m_bmpCache;
        private Color m_clrBKColor;
        private GradientType m_gtGradientType;
        private Color m_clrGradientEnd;
        private int m_nGradientDirection;
        private CShapeExtraData m_ExtraData;

        public CShapCache()
        {
            m_bmpCache = null;
            // These defaults only matter while m_bmpCache is null, and GetCache returns before
            // comparing them in that case.
            m_clrBKColor = Color.Yellow;
            m_gtGradientType = GradientType.None;
            m_clrGradientEnd = Color.Black;
            m_nGradientDirection = 0;
            m_ExtraData = new CShapeExtraData();
        }


        /// <summary>
        /// Returns the cached bitmap only if every style input matches and the size is within 1
        /// pixel. Otherwise it disposes the cached bitmap and returns null, so the caller must
        /// redraw and call SetCache.
        /// </summary>
        public Bitmap GetCache(Rectangle rcCur,
                               Color clrBKColor,
                               GradientType gtGradientType,
                               Color clrGradientEnd,
                               int nGradientDirection,
                               CShapeExtraData ExtraData)
        {
            if (m_bmpCache == null)
            {
                return null;
            }

            // Colors are compared by ARGB value, so a named color and the same color built from
            // numbers count as equal.
            if (clrBKColor.ToArgb() != m_clrBKColor.ToArgb() ||
                gtGradientType != m_gtGradientType ||
                clrGradientEnd.ToArgb() != m_clrGradientEnd.ToArgb() ||
                nGradientDirection != m_nGradientDirection ||
                !m_ExtraData.IsDataTheSame(ExtraData))
            {
                // The cache owns this bitmap, so it is freed here. A caller that still holds the
                // returned reference from an earlier call must not use it after this.
                m_bmpCache.Dispose();
                m_bmpCache = null;
                return null;
            }

            // A difference of up to 1 pixel is tolerated. For example, a cached width of 100 is
            // reused for 99 to 101, but at 102 it is discarded.
            if (Math.Abs(rcCur.Width - m_bmpCache.Width) >= 2 ||
                Math.Abs(rcCur.Height - m_bmpCache.Height) >= 2)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
                return null;
            }
            return m_bmpCache;
        }

        /// <summary>
        /// Takes ownership of bmpCache. Any previous bitmap is disposed, so the caller must not
        /// pass in the bitmap that is already cached.
        /// </summary>
        public void SetCache(Bitmap bmpCache,
                             Color clrBKColor,
                             GradientType gtGradientType,
                             Color clrGradientEnd,
                             int nGradientDirection,
                             CShapeExtraData ExtraData)
        {
            if (m_bmpCache != null)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
            }
            m_bmpCache = bmpCache;
            m_clrBKColor = clrBKColor;
            m_gtGradientType = gtGradientType;
            m_clrGradientEnd = clrGradientEnd;
            m_nGradientDirection = nGradientDirection;
            // Stores the reference, not a copy. If the caller later changes ExtraData, the
            // comparison in GetCache sees the new values.
            m_ExtraData = ExtraData;
        }
    }

    /// <summary>
    /// CNoteDefaultValue类主要用于保存各种笔记对象的默认状态，这样用户自定义的笔记对象在绘制时就可以直接从此类中取得。
    /// </summary>
    public class CNoteDefaultValue
    {
        //各种笔记对象的默认状态都保存在一个CNoteObject对象中。
        public CNoteTextBox m_noteTextBox;//文本对象
        public CNoteShape m_noteShape; //形状对象
        public CNoteLine m_noteLine;   //线对象
        public CNoteLine m_noteArrow;  //箭头对象
        public CNoteGrid m_noteGrid;   //表格对象
        public CNoteTextBox m_noteLayoutTextBox; // 默认布局文本对象

        //初始化默认状态。
        public CNoteDefaultValue()
        {
            m_noteTextBox = new CNoteTextBox();
            // Every shape default starts out as a rectangle. The note type is restored in
            // CopyDefaultValue, so only the style is shared between shapes.
            m_noteShape = new CNoteRect(TypeOfNote.Rect);
            m_noteLine = new CNoteLine(TypeOfNote.Line);

            // An arrow is a line with m_bArrow set and an open-arrow end cap, kept apart so that
            // lines and arrows remember their styles separately.
            m_noteArrow = new CNoteLine(TypeOfNote.Line);
            m_noteArrow.m_bArrow = true;
            m_noteArrow.m_penEndCap = TypeOfPenCap.OpenArrow;

            m_noteGrid = new CNoteGrid();
            //设置布局对象默认状态
            m_noteLayoutTextBox = new CNoteTextBox();
            m_noteLayoutTextBox.m_bLayoutObj = true;
            m_noteLayoutTextBox.m_clrBorderColor = Color.White;
            m_noteLayoutTextBox.m_BorderDashType = NotePenDashType.Dash;
            m_noteLayoutTextBox.m_nBorderWidth = 1;
            // Layout text boxes get a dashed white 1-pixel border and a 28-point font so they
            // stand apart from ordinary text boxes.
            m_noteLayoutTextBox.m_ntNoteText.m_fFontSize = 28f;//布局对象的默认字体的大小
            m_noteLayoutTextBox.m_ntNoteText.m_strText = Lang.GetResource("Global", "DefaultLayoutText", "");

        }

        //根据含有默认状态属性的note对象中的属性去设置内部保存的note对象中的属性。
        public void SetDefaultValue(CNoteObject note)
        {
            if (note is CNoteTextBox)
            {
                m_noteTextBox.CopyData(note, false);
                m_noteTextBox.m_ntNoteText.m_strText = "";
            }
            else if (note is CNoteShape)
            {
                m_noteShape.CopyData(note, false);
                m_noteShape.m_ntNoteText.m_strText = "";
            }
            else if (note is CNoteLine)
            {
                if (((CNoteLine)note).m_bArrow)
                {
                    m_noteArrow.CopyData(note, false);
                }
                else
                {
                    m_noteLine.CopyData(note, false);
                }
            }
        }

        //从内部保存的note对象中获取属性并赋给传入的note对象。
        public void CopyDefaultValue(CNoteObject note)
        {
            // The type and layout flag are saved first because CopyData overwrites them with those
            // of the default object. Restoring them keeps, for example, an ellipse from turning
            // into the default Rect.
            TypeOfNote type = note.m_type;
            bool bLayout = note.m_bLayoutObj;
            if (note is CNoteTextBox)
            {
                if (note.m_bLayoutObj)
                    note.CopyData(m_noteLayoutTextBox, false);
                else
                    note.CopyData(m_noteTextBox, false);
            }
            else if (note is CNoteGrid)
            {
                note.CopyData(m_noteGrid, false);
            }
            else if (note is CNoteShape)
            {
                note.CopyData(m_noteShape, false);
            }
            else if (note is CNoteLine)
            {
                if (((CNoteLine)note).m_bArrow)
                {
                    note.CopyData(m_noteArrow, false);
                }
                else
                {
                    note.CopyData(m_noteLine, false);

                }
            }
            note.m_bLayoutObj = bLayout;
            note.m_type = type;
        }

        /// <summary>
        /// Returns false for null and for any type that SetDefaultValue does not store.
        /// </summary>
        public bool SupportSetDefualtValue(CNoteObject note)
        {
            if (note == null)
            {
                return false;
            }
            if (note is CNoteTextBox || note is CNoteShape || note is CNoteLine)
            {
                return true;
            }
            return false;
        }
    }


    public struct AVDevice
    {
        public string Category;
        public string Name;
    }

    /// <summary>
    /// P/Invoke declarations for the native capture, encoding, conversion and image libraries. Most
    /// return an int status.
    /// </summary>
    public class FsApi
    {
        #region define

        /// <summary>
        /// Playback states; 99 marks a state that is not known.
        /// </summary>
        public const int PS_STOP = 0;
        public const int PS_PLAY = 1;
        public const int PS_PAUSE = 2;
        public const int PS_END_OF_STREAM = 3;
        public const int PS_UNKNOWN = 99;


        public const int PACKET_LEN = 64;

        public struct ChromaKeyInfo
        {
            public int nChromaKey;
            public int nTolerance;
            public int nHueTolerance;
        };
        #endregion

        #region Razor Lib

        /// <summary>
        /// Fills deviceStr with up to nSize characters describing the available devices.
        /// </summary>
        [DllImport("fsLib.dll", EntryPoint = "fsQueryVideoDevice")]
        public static extern int fsQueryVideoDevice(StringBuilder deviceStr, int nSize);
        [DllImport("fsLib.dll", EntryPoint = "fsQueryAudioDevice")]
        public static extern int fsQueryAudioDevice(StringBuilder deviceStr, int nSize);

        [DllImport("fsLib.dll", EntryPoint = "fsSetVideoDevice")]
        public static extern int fsSetVideoDevice(string deviceName);
        [DllImport("fsLib.dll", EntryPoint = "fsSetAudioDevice")]
        public static extern int fsSetAudioDevice(string deviceName);

        [DllImport("fsLib.dll", EntryPoint = "fsResetAVDevice")]
        public static extern int fsResetAVDevice();

        [DllImport("fsLib.dll", EntryPoint = "CheckAudioDevice")]
        public static extern int CheckAudioDevice([In, Out] char[] lpBuffer, string fsFileStr, int nAudioBitrate);
        [DllImport("fsLib.dll", EntryPoint = "CheckAVDevice")]
        public static extern int CheckAVDevice(IntPtr hwnd, int width, int height, [In, Out] char[] lpBuffer);
        [DllImport("fsLib.dll", EntryPoint = "CloseAVDevice")]
        public static extern int CloseAVDevice();

        [DllImport("fsLib.dll", EntryPoint = "GetAudioVolume")]
        public static extern int GetAudioVolume();

        [DllImport("fsLib.dll", EntryPoint = "StartRecordAudio")]
        public static extern int StartRecordAudio();

        [DllImport("fsLib.dll", EntryPoint = "StopRecordAudio")]
        public static extern int StopRecordAudio();

        [DllImport("fsLib.dll", EntryPoint = "CloseAudioDevice")]
        public static extern int CloseAudioDevice();

        [DllImport("fsLib.dll", EntryPoint = "GetVolumeScale")]
        public static extern int GetVolumeScale();

        [DllImport("fsLib.dll", EntryPoint = "SetVolumeScale")]
        public static extern int SetVolumeScale(int nScale);

        [DllImport("fsLib.dll", EntryPoint = "MixerGet")]
        public static extern int MixerGet(int nIndex);

        [DllImport("fsLib.dll", EntryPoint = "MixerSet")]
        public static extern int MixerSet(int nIndex, int nOn);

        [DllImport("fsLib.dll", EntryPoint = "SetHardAcceleration")]
        public static extern int SetHardAcceleration(int nLevel);

        // For native editor
        [DllImport("fsLib.dll", EntryPoint = "GetFileFormatVersion")]
        public static extern int GetFileFormatVersion(string fsPath);

        [DllImport("fsLib.dll", EntryPoint = "GetECTState")]
        public static extern int GetECTState(string fsPath);

        //校验时调用
        [DllImport("fsLib.dll", EntryPoint = "verifyFsFile")]
        public static extern int verifyFsFile(string fsPath);

        [DllImport("fsLib.dll", EntryPoint = "verifyWholeFsFile")]
        public static extern int verifyWholeFsFile(string fsPath);

        [DllImport("fsLib.dll", EntryPoint = "ListIndex")]
        public static extern bool ListIndex(string txtFileName, string fsPath);

        [DllImport("fsLib.dll", EntryPoint = "GetAudioBitrate")]
        public static extern int GetAudioBitrate(string strFileName);

        [DllImport("fsLib.dll", EntryPoint = "GetLength")]
        public static extern int GetLength(string fileName);

        [DllImport("fsLib.dll", EntryPoint = "GetFreeTag")]
        public static extern int GetFreeTag(string fileName);

        [DllImport("fsLib.dll", EntryPoint = "GetFileHeaderDim")]
        public static extern int GetFileHeaderDim(string fileName, ref int width, ref int height);

        [DllImport("fsLib.dll", EntryPoint = "GetKeyframeDim")]
        public static extern int GetKeyframeDim(string fileName, int nPos, ref int nWidth, ref int nHeight);

        /// <summary>
        /// The only entry point here marked Unicode. The others use the default ANSI marshalling
        /// for strings.
        /// </summary>
        [DllImport("fsLib.dll", EntryPoint = "fsVideoExists", CharSet = CharSet.Unicode)]
        public static extern int fsVideoExists(string filename, int nPos, ref int nWidth, ref int nHeight);   // for seamless

        [DllImport("fsLib.dll", EntryPoint = "fsVideoExists2", CharSet = CharSet.Unicode)]
        public static extern int fsVideoExists2(string filename, int nPos, ref int nWidth, ref int nHeight);

        [DllImport("fsLib.dll", EntryPoint = "GetPrevFrameTs")]
        public static extern int GetPrevFrameTs(string filename, int nSrcPos);
        [DllImport("fsLib.dll", EntryPoint = "GetNextFrameTs")]
        public static extern int GetNextFrameTs(string filename, int nSrcPos);

        [DllImport("fsLib.dll", EntryPoint = "EncoderState")]
        public static extern int EncoderState();

        [DllImport("fsLib.dll", EntryPoint = "EncoderSetFilename")]
        public static extern int EncoderSetFilename(string fileName);

        [DllImport("fsLib.dll", EntryPoint = "EncoderSetFilename")]
        public static extern int EncoderSetFilename(string fileName, string prjFileName, string indexFileName);

        [DllImport("fsLib.dll", EntryPoint = "SetCaptureArea")]
        public static extern int SetCaptureArea(int left, int top, int right, int bottom);

        [DllImport("fsLib.dll", EntryPoint = "SetCaptureFrameRate")]
        public static extern int SetCaptureFrameRate(int frameRate);

        [DllImport("fsLib.dll", EntryPoint = "EncoderInitDevice")]
        public static extern int EncoderInitDevice();

        [DllImport("fsLib.dll", EntryPoint = "EncoderQueryDevice")]
        public static extern int EncoderQueryDevice();

        [DllImport("fsLib.dll", EntryPoint = "EncoderCloseDevice")]
        public static extern int EncoderCloseDevice();

        [DllImport("fsLib.dll", EntryPoint = "EncoderStart")]
        public static extern int EncoderStart(int time);

        [DllImport("fsLib.dll", EntryPoint = "EncoderStop")]
        public static extern int EncoderStop(int skipTime);

        [DllImport("fsLib.dll", EntryPoint = "EncoderSetAllWhiteFrameMode")]
        public static extern void EncoderSetAllWhiteFrameMode(bool bAllWhiteFrameMode);

        [DllImport("fsLib.dll", EntryPoint = "SetVolumeMeter")]
        public static extern int SetVolumeMeter(IntPtr hWnd);

        [DllImport("fsLib.dll", EntryPoint = "CreateThumbNail")]
        public static extern int CreateThumbNail(string fsFilename, string thumbFilename, int nKeyframePosInMs, int thumbWidth, int thumbHeight);

        // for serial screen capture
        [DllImport("fsLib.dll", EntryPoint = "FsToFrame")]
        public static extern int FsToFrame(string fsFilename, string txtFilename);

        [DllImport("fsLib.dll", EntryPoint = "GetTotalFrames")]
        public static extern int GetTotalFrames();

        [DllImport("fsLib.dll", EntryPoint = "GetFrameProcessing")]
        public static extern int GetFrameProcessing();

        [DllImport("fsLib.dll", EntryPoint = "StopFsToFrame")]
        public static extern int StopFsToFrame();

        // for advanced editor
        [DllImport("fsAdvEdit.dll", EntryPoint = "fsaGetDuration")]
        public static extern int fsaGetDuration(string fileName);

        [DllImport("fsAdvEdit.dll", EntryPoint = "fsAudioReEncode")]
        public static extern int fsAudioReEncode(string strSrcFile, string strDstFile, int nBitRate);

        [DllImport("fsAdvEdit.dll", EntryPoint = "fsGetAudioReEncodeState")]
        public static extern int fsGetAudioReEncodeState();

        // for generate mp4 file
        [DllImport("fsOptimize.dll", EntryPoint = "SetMp4Filename")]
        public static extern void SetMp4Filename(string strMp4Filename);

        [DllImport("fsOptimize.dll", EntryPoint = "SetCustomBitrate")]
        public static extern void SetCustomBitrate(int nCustomBitrate);

        [DllImport("fsOptimize.dll", EntryPoint = "fs2mp4")]
        public static extern int fs2mp4(string strFsPath, string strDstPath, string strExecPath,
                                        string strNotePath, string strEptPath, int w, int h, int pro,
                                        int freeTag, int realCursor, int endTime);

        [DllImport("fsOptimize.dll", EntryPoint = "fs2MiddleFile")]
        public static extern int fs2MiddleFile(string strFsPath, string strDstPath, string strExecPath,
                                              string strNotePath, string strEptPath, int w, int h, int pro, int freeTag,
                                              int realCursor, int endTime);

        [DllImport("fsOptimize.dll", EntryPoint = "getFs2mp4Status")]
        public static extern int getFs2mp4Status();

        [DllImport("fsOptimize.dll", EntryPoint = "stopFs2mp4")]
        public static extern int stopFs2mp4();

        [DllImport("fsOptimize.dll", EntryPoint = "Ept2mp4")]
        public static extern int Ept2mp4(string strEptPath, string strExecPath, int pro, int freeTag, int realCursor,
                                         int nBitrate, float fFrameRate, string strMp4Path, int w, int h);

        [DllImport("fsOptimize.dll", EntryPoint = "GetEpt2mp4Status")]
        public static extern int GetEpt2mp4Status();

        [DllImport("fsOptimize.dll", EntryPoint = "stopEpt2mp4")]
        public static extern int stopEpt2mp4();

        // for Spinning Image
        [DllImport("3DRotate.dll", EntryPoint = "Initialize")]
        public static extern int Initialize(int canvasWidth, int canvasHeight);

        [DllImport("3DRotate.dll", EntryPoint = "PrepareImage")]
        public static extern int PrepareImage(IntPtr image, int width, int height, int type);

        [DllImport("3DRotate.dll", EntryPoint = "TransformRotate")]
        public static extern IntPtr TransformRotate(float degree, IntPtr image);

        [DllImport("3DRotate.dll", EntryPoint = "Finalize")]
        public static extern int Finalize();

        // for MP4 seek (seek audio/video in sync)
        [DllImport("mp4GetKeyframe.dll", CharSet = CharSet.Unicode)]
        public static extern int mp4GetKeyframeW(string strMp4File, string strKeyTxtFile);

        #endregion

        // for Chroma Key
        [DllImport("ChromaKey.dll")]
        public static extern void ChromaKey(IntPtr pSrcBuff, int nSrcWidth, int nSrcHeight, int nSrcStride, int nSrcColorBits,
        IntPtr pDstBuff, ChromaKeyInfo[] nChromaKey, int nChromaKeyCount, int nColorSpaceType, IntPtr pTempResultBuff);
    }

    /// <summary>
    /// RibbonHelper类为对Ribbon的一些工具方法
    /// </summary>
    public class RibbonHelper
    {
        /// <summary>
        /// 初始化RibbonComboBox控件
        /// </summary>
        public static void InitComboBoxItem(RibbonComboBox comboBox, List<string> listItem, RibbonButtonStyle btnStyle)
        {
            comboBox.DropDownItems.Clear();
            foreach (string item in listItem)
            {
                RibbonButton rbtn = new RibbonButton(item);
                rbtn.Style = btnStyle;
                comboBox.DropDownItems.Add(rbtn);
            }
        }
    }

    /// <summary>
    /// The project's shared methods and values.
    /// </summary>
    internal static class Global
    {
        /// <summary>
        /// Set once the user has agreed to close, so the closing is not asked again.
        /// </summary>
        public static bool AppClosing;

        /// <summary>
        /// Temporary video files to delete when the program ends.
        /// </summary>
        public static List<string> listTmpVideoFile;

        public static FrmMedia mediaForm;

        public static bool DebugMode = false;

        public static string LogFilePath;

        /// <summary>
        /// Size of the slide list pictures: 160 wide, as high as the canvas proportion gives.
        /// </summary>
        public static Size SlideThumbSize = new Size(160, 90);

        public static void UpdateSlideThumbSize()
        {
            SlideThumbSize = new Size(160, 160 * nSlideCanvasHeight / nSlideCanvasWidth);
        }

        /// <summary>
        /// A new project's canvas: 1920 x 1080, the size the stage's scroll ranges are laid out for.
        /// </summary>
        public static void UpdateDefaultSlideCanvasSize()
        {
            nSlideCanvasWidth = 1920;
            nSlideCanvasHeight = 1080;
            UpdateSlideThumbSize();
        }

        /// <summary>
        /// Makes an empty working folder of its own under the temporary folder; false when less
        /// than nNeedMBytes are free there.
        /// </summary>
        public static bool GenerateWorkingFolder(ref string strPath, int nNeedMBytes)
        {
            string strTemp = System.IO.Path.GetTempPath();
            if (GetFreeSpaceInMBytes(strTemp) < nNeedMBytes)
            {
                return false;
            }
            do
            {
                strPath = System.IO.Path.Combine(strTemp, "Ept_Working_" + System.IO.Path.GetRandomFileName());
            }
            while (System.IO.Directory.Exists(strPath));
            System.IO.Directory.CreateDirectory(strPath);
            return true;
        }

        public static bool CheckFreeSpace(string strPath, long lNeedBytes)
        {
            DriveInfo drive = GetDrive(strPath);
            return (drive == null ? 0 : drive.AvailableFreeSpace) >= lNeedBytes;
        }

        public static void CopyDirectory(string strSrc, string strDst, bool bOverwrite)
        {
            System.IO.Directory.CreateDirectory(strDst);
            foreach (string strFile in System.IO.Directory.GetFiles(strSrc))
            {
                string strDstFile = System.IO.Path.Combine(strDst, System.IO.Path.GetFileName(strFile));
                if (bOverwrite || !System.IO.File.Exists(strDstFile))
                {
                    System.IO.File.Copy(strFile, strDstFile, true);
                }
            }
            foreach (string strDir in System.IO.Directory.GetDirectories(strSrc))
            {
                CopyDirectory(strDir, System.IO.Path.Combine(strDst, System.IO.Path.GetFileName(strDir)), bOverwrite);
            }
        }

        /// <summary>
        /// Moves a file, making the target folder; an existing target is replaced when
        /// bOverwrite.
        /// </summary>
        public static void fsMoveFile(string strSrc, string strDst, bool bOverwrite)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strDst));
            if (bOverwrite && System.IO.File.Exists(strDst))
            {
                System.IO.File.Delete(strDst);
            }
            System.IO.File.Move(strSrc, strDst);
        }

        /// <summary>
        /// Moves every note, and the keyframes of moving notes, by nShift in time.
        /// </summary>
        public static void ShiftNoteTime(List<CNoteObject> listNote, int nShift)
        {
            foreach (CNoteObject note in listNote)
            {
                note.m_nStartTime += nShift;
                note.m_nEndTime += nShift;
                if (note is CNoteMultiPos)
                {
                    foreach (PositionInfo info in ((CNoteMultiPos)note).m_listPosInfo)
                    {
                        info.m_nTime += nShift;
                    }
                }
            }
        }

        /// <summary>
        /// The segments as they lie once extracted into one file: end to end from 0, in list
        /// order, each as long as before.
        /// </summary>
        public static void UpdatePos(List<CItemIndex> listItem)
        {
            int nNextStart = 0;
            foreach (CItemIndex item in listItem)
            {
                int nLength = item.PosEnd - item.pos;
                item.pos = nNextStart;
                item.PosEnd = nNextStart + nLength;
                nNextStart = item.PosEnd;
            }
        }

        /// <summary>
        /// The end of the segment before item nIndex, -1 for the first.
        /// </summary>
        public static int PrevFsPosEnd(int nIndex, List<CItemIndex> listItem)
        {
            return nIndex > 0 ? listItem[nIndex - 1].PosEnd : -1;
        }

        /// <summary>
        /// The start of the segment after item nIndex, -1 for the last.
        /// </summary>
        public static int NextFsPos(int nIndex, List<CItemIndex> listItem)
        {
            return nIndex < listItem.Count - 1 ? listItem[nIndex + 1].pos : -1;
        }

        /// <summary>
        /// Recorded-screen notes take the size of the slide's recording.
        /// </summary>
        public static void UpdateFsObjectSrcSize(List<CNoteObject> listNote, int nWidth, int nHeight)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note is CNoteFsPlayer)
                {
                    ((CNoteFsPlayer)note).m_nSrcWidth = nWidth;
                    ((CNoteFsPlayer)note).m_nSrcHeight = nHeight;
                }
            }
        }

        public static void UpdateVideoPlayerObjectSrcSize(List<CNoteObject> listNote, int nWidth, int nHeight)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note is CNoteVideoPlayer)
                {
                    ((CNoteVideoPlayer)note).m_nVideoWidth = nWidth;
                    ((CNoteVideoPlayer)note).m_nVideoHeight = nHeight;
                }
            }
        }

        /// <summary>
        /// Where the player finds the note in the buffer it was given: the current slide's
        /// background notes, then its notes; -1 when the note is not there.
        /// </summary>
        public static int GetTotalIndex(CNoteObject note)
        {
            Slide slide = mediaForm.ucStage.CurrSlide;
            if (slide == null)
            {
                return -1;
            }
            int nIndex = slide.ThemeBKList.IndexOf(note);
            if (nIndex >= 0)
            {
                return nIndex;
            }
            nIndex = slide.NoteList.IndexOf(note);
            return nIndex < 0 ? -1 : slide.ThemeBKList.Count + nIndex;
        }

        public static string GetDurationStr(TimeSpan ts)
        {
            return ((int)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }

        public static void GenerateFontSizeList(List<string> listFontSize)
        {
            int[] arrSize = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 44, 48, 54, 60, 66, 72, 80, 88, 96 };
            foreach (int nSize in arrSize)
            {
                listFontSize.Add(nSize.ToString());
            }
        }

        /// <summary>
        /// The name the media form shows for a start or end effect.
        /// </summary>
        public static string GetAniEffectName(TypeOfNoteAni ani, bool bStart)
        {
            switch (ani)
            {
                case TypeOfNoteAni.Fade:
                    return Lang.GetResource("FrmMedia", bStart ? "FadeIn" : "FadeOut", "");
                case TypeOfNoteAni.Fly:
                    return Lang.GetResource("FrmMedia", bStart ? "FlyIn" : "FlyOut", "");
                case TypeOfNoteAni.Zoom:
                    return Lang.GetResource("FrmMedia", bStart ? "ZoomIn" : "ZoomOut", "");
                default:
                    return Lang.GetResource("FrmMedia", "NoEffect", "");
            }
        }

        /// <summary>
        /// Paints the colour as a bar under the letter of the font colour button.
        /// </summary>
        public static void UpdateFontColorBtnImage(RibbonButton btn, Color clr)
        {
            Bitmap bmp = btn.SmallImage == null ? new Bitmap(16, 16) : new Bitmap(btn.SmallImage);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(clr))
            {
                g.FillRectangle(brush, 0, bmp.Height - 4, bmp.Width, 4);
            }
            btn.SmallImage = bmp;
        }

        /// <summary>
        /// Alpha 0..255 as the transparency 0..100 % the property sliders show, and back.
        /// </summary>
        public static int AlphaToTransparent(int nAlpha)
        {
            return (255 - nAlpha) * 100 / 255;
        }

        public static int TransparentToAlpha(int nTransparent)
        {
            return 255 - nTransparent * 255 / 100;
        }

        /// <summary>
        /// Turns a rectangle with a negative width or height into the same area with positive
        /// ones.
        /// </summary>
        public static void NormalizeRectangle(ref Rectangle rect)
        {
            rect = Rectangle.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom),
                                      Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
        }

        public static void NormalizeRectangle(ref RectangleF rect)
        {
            rect = RectangleF.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom),
                                       Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
        }

        /// <summary>
        /// The smallest rectangle that holds both rc and pt (a callout's tail tip).
        /// </summary>
        public static Rectangle ExtentRectBound(Rectangle rc, Point pt)
        {
            return Rectangle.FromLTRB(Math.Min(rc.Left, pt.X), Math.Min(rc.Top, pt.Y),
                                      Math.Max(rc.Right, pt.X), Math.Max(rc.Bottom, pt.Y));
        }

        /// <summary>
        /// Distance in pixels, rounded down, from pt to the segment ptStart-ptEnd.
        /// </summary>
        public static int DistanceToLine(Point pt, Point ptStart, Point ptEnd)
        {
            double dx = ptEnd.X - ptStart.X;
            double dy = ptEnd.Y - ptStart.Y;
            double dLen2 = dx * dx + dy * dy;
            double t = dLen2 == 0 ? 0 : ((pt.X - ptStart.X) * dx + (pt.Y - ptStart.Y) * dy) / dLen2;
            t = Math.Max(0, Math.Min(1, t));
            double ex = ptStart.X + t * dx - pt.X;
            double ey = ptStart.Y + t * dy - pt.Y;
            return (int)Math.Sqrt(ex * ex + ey * ey);
        }

        /// <summary>
        /// Loads an image into memory and closes the file, so the file can be replaced or deleted
        /// while the bitmap is in use.
        /// </summary>
        public static Bitmap LoadUnlockedBitmap(string strFile)
        {
            using (System.IO.FileStream stream = System.IO.File.OpenRead(strFile))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Size of the slide canvas, in pixels, of the project being edited.
        /// </summary>
        public static int nSlideCanvasWidth;
        public static int nSlideCanvasHeight;

        internal static ThemeMgr m_ThemeMgr;
        public static CUndoMgr FrmMediaUndoMgr;
        public static CUndoMgr FrmMainUndoMgr;

        /// <summary>
        /// Set by Program in debug mode; WriteLog writes nothing while it is null.
        /// </summary>
        public static System.IO.StreamWriter LogFileWriter;

        public static void WriteLog(string strLog)
        {
            if (LogFileWriter != null)
            {
                LogFileWriter.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + strLog);
            }
        }

        /// <summary>
        /// Milliseconds as hh:mm:ss.t, tenths truncated, e.g. 3723456 gives 01:02:03.4.
        /// </summary>
        public static string MilliSecToHMSMTime(int nMilliSec)
        {
            return string.Format("{0:00}:{1:00}:{2:00}.{3}", nMilliSec / 3600000, nMilliSec % 3600000 / 60000, nMilliSec % 60000 / 1000, nMilliSec % 1000 / 100);
        }

        public static bool IsCtrlKeyDown()
        {
            return (Control.ModifierKeys & Keys.Control) == Keys.Control;
        }

        /// <summary>
        /// The largest rectangle of the given width:height ratio that fits in rcDest, centred in
        /// it; smaller sources are enlarged.
        /// </summary>
        public static Rectangle ComputeFitRect(Rectangle rcDest, int nSrcWidth, int nSrcHeight)
        {
            float fRatio = Math.Min((float)rcDest.Width / nSrcWidth, (float)rcDest.Height / nSrcHeight);
            int nWidth = (int)(nSrcWidth * fRatio);
            int nHeight = (int)(nSrcHeight * fRatio);
            return new Rectangle(rcDest.X + (rcDest.Width - nWidth) / 2, rcDest.Y + (rcDest.Height - nHeight) / 2, nWidth, nHeight);
        }

        /// <summary>
        /// Where a recording of nSrcWidth x nSrcHeight sits on the canvas rcCanvas: centred at its
        /// own size when it fits, otherwise shrunk to fit with its ratio kept.
        /// </summary>
        public static Rectangle CalcFsObjRulePos(Rectangle rcCanvas, int nSrcWidth, int nSrcHeight)
        {
            if (nSrcWidth > rcCanvas.Width || nSrcHeight > rcCanvas.Height)
            {
                return ComputeFitRect(rcCanvas, nSrcWidth, nSrcHeight);
            }
            return new Rectangle(rcCanvas.X + (rcCanvas.Width - nSrcWidth) / 2, rcCanvas.Y + (rcCanvas.Height - nSrcHeight) / 2, nSrcWidth, nSrcHeight);
        }

        /// <summary>
        /// A copy of the nWidth x nHeight part of bmp at (nX, nY).
        /// </summary>
        public static Bitmap GetPartOfBmp(Bitmap bmp, int nX, int nY, int nWidth, int nHeight)
        {
            Bitmap bmpPart = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(bmpPart))
            {
                g.DrawImage(bmp, new Rectangle(0, 0, nWidth, nHeight), new Rectangle(nX, nY, nWidth, nHeight), GraphicsUnit.Pixel);
            }
            return bmpPart;
        }

        /// <summary>
        /// Creates the theme manager and loads the preset, custom and project themes. When none
        /// loads, the manager stays unset so a later call tries again; bShowMsg tells the user.
        /// </summary>
        internal static bool InitThemeMgr(bool bShowMsg)
        {
            ThemeMgr themeMgr = new ThemeMgr();
            themeMgr.InitialTheme();
            if (themeMgr.m_listThemeInfo.Count == 0)
            {
                if (bShowMsg)
                {
                    MessageBox.Show(Lang.GetResource("Global", "msgNoTheme", ""));
                }
                return false;
            }
            m_ThemeMgr = themeMgr;
            return true;
        }

        /// <summary>
        /// Moves the slide at nFrom to nTo in the slide list and in its list view, so that both
        /// stay index-aligned. The items stay and their texts, tags and selections move with the
        /// slides, as under Mono the list's sorter (by item index) puts a re-inserted item back.
        /// They are handed on from nTo back to nFrom, so a moved selection is set before the old
        /// one is cleared and the stage keeps its slide.
        /// </summary>
        public static void MoveSlide(int nFrom, int nTo, List<Slide> listSlide, SlideListView slideListView)
        {
            Slide slide = listSlide[nFrom];
            listSlide.RemoveAt(nFrom);
            listSlide.Insert(nTo, slide);

            int nStep = Math.Sign(nTo - nFrom);
            string strText = slideListView.Items[nFrom].Text;
            bool bSelected = slideListView.Items[nFrom].Selected;
            for (int i = nTo; i != nFrom - nStep; i -= nStep)
            {
                ListViewItem item = slideListView.Items[i];
                string strTextHere = item.Text;
                bool bSelectedHere = item.Selected;
                item.Text = strText;
                item.Tag = listSlide[i];
                item.Selected = bSelected;
                strText = strTextHere;
                bSelected = bSelectedHere;
            }
        }

        /// <summary>
        /// Stretches img over rcDest keeping its corners: the margins (nLeft, nTop, nRight,
        /// nBottom pixels of img) are drawn at their own size, the edges are stretched along them
        /// and the middle both ways.
        /// </summary>
        public static void DrawNineGrid(Graphics g, Rectangle rcDest, Image img, int nLeft, int nTop, int nRight, int nBottom)
        {
            int[] arrSrcX = { 0, nLeft, img.Width - nRight, img.Width };
            int[] arrSrcY = { 0, nTop, img.Height - nBottom, img.Height };
            int[] arrDestX = { rcDest.Left, rcDest.Left + nLeft, rcDest.Right - nRight, rcDest.Right };
            int[] arrDestY = { rcDest.Top, rcDest.Top + nTop, rcDest.Bottom - nBottom, rcDest.Bottom };

            using (System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes())
            {
                // Tile flipping keeps the stretched edges from fading into the transparent border.
                attr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                for (int nRow = 0; nRow < 3; nRow++)
                {
                    for (int nCol = 0; nCol < 3; nCol++)
                    {
                        Rectangle rcPart = Rectangle.FromLTRB(arrDestX[nCol], arrDestY[nRow], arrDestX[nCol + 1], arrDestY[nRow + 1]);
                        if (rcPart.Width <= 0 || rcPart.Height <= 0)
                            continue;
                        g.DrawImage(img, rcPart, arrSrcX[nCol], arrSrcY[nRow], arrSrcX[nCol + 1] - arrSrcX[nCol], arrSrcY[nRow + 1] - arrSrcY[nRow], GraphicsUnit.Pixel, attr);
                    }
                }
            }
        }

        /// <summary>
        /// The descriptive fields of the project, edited by FrmAbstract.
        /// </summary>
        public static ProjectAbstract PrjAbs;

        /// <summary>
        /// Whether the snapping grid is shown (FrmGridOption).
        /// </summary>
        public static bool m_bGridVisible;

        /// <summary>
        /// The shown name of a design-mode animation effect (FrmDesignAni's effect list).
        /// </summary>
        public static string GetDesignAniEffectName(TypeOfAni aniType)
        {
            return Lang.GetResource("FrmDesignAni", aniType.ToString(), aniType.ToString());
        }

        /// <summary>
        /// Adds the option names of a fly animation to listName: the directions in the order of
        /// the note's fly option (top, right, bottom, left), from there for a fly-in and to there
        /// for a fly-out.
        /// </summary>
        public static void GetDesignAnimationOptionName(List<string> listName, TypeOfAni aniType)
        {
            string strPrefix = Animation.IsStartAni(aniType) ? "From" : "To";
            foreach (string strDir in new string[] { "Top", "Right", "Bottom", "Left" })
            {
                listName.Add(Lang.GetResource("FrmDesignAni", strPrefix + strDir, strDir));
            }
        }

        public static string strWorkingPath = "";

        /// <summary>
        /// Spacing of the grid that notes snap to, 1 to 10 (FrmGridOption).
        /// </summary>
        public static int nGridSize = 10;

        /// <summary>
        /// The default look of new notes, shared by every edit window.
        /// </summary>
        public static CNoteDefaultValue VideoDefaultNote = new CNoteDefaultValue();

        public static bool IsAltKeyDown()
        {
            return (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
        }

        public static bool IsShiftKeyDown()
        {
            return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
        }

        /// <summary>
        /// A file written by a newer version of the program cannot be read.
        /// </summary>
        public static bool CheckProjectCompatible(string strVersion)
        {
            return new Version(strVersion) <= new Version(Application.ProductVersion);
        }

        /// <summary>
        /// The dash type named in a saved border (its NotePenDashType name, in any case); Solid for
        /// a name it does not know.
        /// </summary>
        public static NotePenDashType MapPenDashType(string strDashType)
        {
            NotePenDashType dashType;
            if (Enum.TryParse(strDashType, true, out dashType))
            {
                return dashType;
            }
            return NotePenDashType.Solid;
        }

        public static bool HasFsObject(List<CNoteObject> listNote)
        {
            return listNote.Exists(note => note is CNoteFsPlayer);
        }

        public static bool HasVideoPlayerObject(List<CNoteObject> listNote)
        {
            return listNote.Exists(note => note is CNoteVideoPlayer);
        }

        public static CNoteVideo GetNoteVideoObject(List<CNoteObject> listNote)
        {
            return (CNoteVideo)listNote.Find(note => note is CNoteVideo);
        }

        /// <summary>
        /// Lets the user pick a video file, and reads its size, length and first frame; strFileName
        /// gets the name it is shown under. False when the user cancels.
        /// </summary>
        public static bool SelectVideoToImport(ref string strFile, ref int nWidth, ref int nHeight, ref int nDuration, ref Bitmap bmpThumb, ref string strFileName)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Lang.GetResource("Global", "VideoFileFilter", "") + " (*.mp4;*.mov)|*.mp4;*.mov";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            strFile = dlg.FileName;
            strFileName = System.IO.Path.GetFileName(dlg.FileName);

            using (CVideoGrabber grabber = new CVideoGrabber(strFile, IntPtr.Zero))
            {
                grabber.GetSize(ref nWidth, ref nHeight);
                grabber.GetDuration(ref nDuration);
                bmpThumb = new Bitmap(nWidth, nHeight);
                using (Graphics g = Graphics.FromImage(bmpThumb))
                {
                    IntPtr hdc = g.GetHdc();
                    grabber.SeekPos(0);
                    grabber.ExportSample(hdc);
                    g.ReleaseHdc(hdc);
                }
            }
            return true;
        }

    

        /// <summary>
        /// Caption of the program's message boxes.
        /// </summary>
        public static string MsgTitle = "DalvoTro Point";

        /// <summary>
        /// The folder of the program, where default.fsp and Lang.ini lie.
        /// </summary>
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);

        #region Folders and files

        /// <summary>
        /// Free space, in MB, of the drive that holds strPath (the mounted drive whose root is
        /// the longest start of the path); 0 when there is none.
        /// </summary>
        public static int GetFreeSpaceInMBytes(string strPath)
        {
            DriveInfo drive = GetDrive(strPath);
            return drive == null ? 0 : (int)(drive.AvailableFreeSpace / (1024 * 1024));
        }

        /// <summary>
        /// False when strPath lies on a network drive.
        /// </summary>
        public static bool CheckDriveType(string strPath)
        {
            DriveInfo drive = GetDrive(strPath);
            return drive != null && drive.DriveType != DriveType.Network;
        }

        private static DriveInfo GetDrive(string strPath)
        {
            string strFullPath = Path.GetFullPath(strPath);
            DriveInfo driveFound = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string strRoot = drive.RootDirectory.FullName;
                if (drive.IsReady && strFullPath.StartsWith(strRoot, StringComparison.OrdinalIgnoreCase)
                    && (driveFound == null || strRoot.Length > driveFound.RootDirectory.FullName.Length))
                {
                    driveFound = drive;
                }
            }
            return driveFound;
        }

        /// <summary>
        /// A .fs file may grow to 1.8 GB. True while strFile (absent counts as empty) plus
        /// nAddMBytes MB stays below that.
        /// </summary>
        public static bool CheckMediaSize(string strFile, int nAddMBytes = 0)
        {
            long nSize = File.Exists(strFile) ? new FileInfo(strFile).Length : 0;
            return nSize + (long)nAddMBytes * 1024 * 1024 < 1800L * 1024 * 1024;
        }

        /// <summary>
        /// The recorder takes 16, 24 or 32 bits per pixel.
        /// </summary>
        public static bool CheckColorDepth()
        {
            int nBits = Screen.PrimaryScreen.BitsPerPixel;
            return nBits == 16 || nBits == 24 || nBits == 32;
        }

        /// <summary>
        /// 0 when a file can be written in strFolder, -1 when not.
        /// </summary>
        public static int FolderWritable(string strFolder)
        {
            string strTestFile = Path.Combine(strFolder, Path.GetRandomFileName());
            try
            {
                File.WriteAllText(strTestFile, "");
                File.Delete(strTestFile);
            }
            catch (Exception)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Clears the read-only flag of strFolder and of everything in it.
        /// </summary>
        public static void DelFolderReadOnly(string strFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(strFolder);
            dir.Attributes &= ~FileAttributes.ReadOnly;
            foreach (FileSystemInfo info in dir.GetFileSystemInfos("*", SearchOption.AllDirectories))
            {
                info.Attributes &= ~FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// Deletes everything in strFolder, and strFolder itself when bDeleteSelf. A folder that
        /// is not there is left alone.
        /// </summary>
        public static void DelFolderRecursive(string strFolder, bool bDeleteSelf)
        {
            if (!Directory.Exists(strFolder))
            {
                return;
            }
            if (bDeleteSelf)
            {
                Directory.Delete(strFolder, true);
                return;
            }
            foreach (string strFile in Directory.GetFiles(strFolder))
            {
                File.Delete(strFile);
            }
            foreach (string strDir in Directory.GetDirectories(strFolder))
            {
                Directory.Delete(strDir, true);
            }
        }

        /// <summary>
        /// The project as the converter reads it: the editor's slides (FrmMedia.SaveInfo) and the
        /// current theme written to project.xml in strFolder ("" = the working folder, whose
        /// video\ folder SaveInfo fills). Returns the file's path.
        /// </summary>
        public static string GetProjectFile(string strFolder)
        {
            if (strFolder == "")
            {
                strFolder = strWorkingPath;
            }
            string strFileName = strFolder + "\\project.xml";
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlNode root = doc.AppendChild(doc.CreateElement("Project"));
            mediaForm.SaveInfo(doc, root);
            if (m_ThemeMgr?.m_CurrThemeInfo?.m_bThemeInProject != true) // a project's own theme is in place already
            {
                mediaForm.SaveCurrThemeToWorkingPath();
            }
            doc.Save(strFileName);
            return strFileName;
        }

        /// <summary>
        /// Frame rate for an mp4 of these slides: the highest of 10 (the rate the recorder captures
        /// at) and the rates of their recordings, each read from the spacing of the first two
        /// frames after the slide's start.
        /// </summary>
        public static float GetSuitableFrameRate(List<Slide> listSlide)
        {
            float fFrameRate = 10;
            foreach (Slide s in listSlide)
            {
                if (s.SlideType != TypeOfSlide.dalvotro)
                {
                    continue;
                }
                int nFirst = FsApi.GetNextFrameTs(s.DalvoTroItem.mediaFileName, s.DalvoTroItem.pos);
                int nSecond = FsApi.GetNextFrameTs(s.DalvoTroItem.mediaFileName, nFirst);
                if (nFirst >= 0 && nSecond > nFirst)
                {
                    fFrameRate = Math.Max(fFrameRate, 1000.0f / (nSecond - nFirst));
                }
            }
            return fFrameRate;
        }

        /// <summary>
        /// Writes the numbers of queue to strFile, one a line, leaving the queue as it was.
        /// </summary>
        public static void QueueToTxt(Queue<long> queue, string strFile)
        {
            using (StreamWriter writer = new StreamWriter(strFile))
            {
                foreach (long nValue in queue)
                {
                    writer.WriteLine(nValue);
                }
            }
        }

        /// <summary>
        /// Adds the numbers of strFile, one a line, to queue; blank lines are skipped.
        /// </summary>
        public static void TxtToQueue(string strFile, Queue<long> queue)
        {
            foreach (string strLine in File.ReadAllLines(strFile))
            {
                if (strLine.Trim() != "")
                {
                    queue.Enqueue(long.Parse(strLine));
                }
            }
        }

        #endregion

        #region Recording devices

        /// <summary>
        /// The devices fsLib offers, "audio" or "video", one name a line, as AVDevice entries whose
        /// Category is strCategory. False (and an empty array) when there is none.
        /// </summary>
        public static bool GetDeviceAry(ref AVDevice[] aryDevice, string strCategory)
        {
            StringBuilder sbDevice = new StringBuilder(4096);
            int nResult = strCategory == "audio" ? FsApi.fsQueryAudioDevice(sbDevice, sbDevice.Capacity)
                : FsApi.fsQueryVideoDevice(sbDevice, sbDevice.Capacity);
            List<AVDevice> listDevice = new List<AVDevice>();
            if (nResult != 0)
            {
                foreach (string strName in sbDevice.ToString().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    AVDevice device = new AVDevice();
                    device.Category = strCategory;
                    device.Name = strName;
                    listDevice.Add(device);
                }
            }
            aryDevice = listDevice.ToArray();
            return aryDevice.Length > 0;
        }

        /// <summary>
        /// Picks the devices to record with and hands them to fsLib. With bFromReg the names saved
        /// in DalvoTroConfig are taken first. A name not among the offered devices falls back to
        /// the first one (an empty device when none is offered). With bAudioOnly the video device
        /// is left as it is.
        /// </summary>
        public static void SetCurDevice(bool bAudioOnly, bool bFromReg, ref AVDevice curVideoDevice, ref AVDevice curAudioDevice,
            AVDevice[] aryVideoDevice, AVDevice[] aryAudioDevice)
        {
            if (bFromReg)
            {
                curAudioDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "audioDevice", curAudioDevice.Name);
                curVideoDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "videoDevice", curVideoDevice.Name);
            }
            curAudioDevice = FindDevice(curAudioDevice.Name, aryAudioDevice);
            if (!String.IsNullOrEmpty(curAudioDevice.Name))
            {
                FsApi.fsSetAudioDevice(curAudioDevice.Name);
            }
            if (bAudioOnly)
            {
                return;
            }
            curVideoDevice = FindDevice(curVideoDevice.Name, aryVideoDevice);
            if (!String.IsNullOrEmpty(curVideoDevice.Name))
            {
                FsApi.fsSetVideoDevice(curVideoDevice.Name);
            }
        }

        private static AVDevice FindDevice(string strName, AVDevice[] aryDevice)
        {
            if (aryDevice == null || aryDevice.Length == 0)
            {
                return new AVDevice();
            }
            foreach (AVDevice device in aryDevice)
            {
                if (device.Name == strName)
                {
                    return device;
                }
            }
            return aryDevice[0];
        }

        /// <summary>
        /// CheckAVDevice with the devices set now; when it fails (-1), once more after setting the
        /// audio device strAudioDevice.
        /// </summary>
        public static int DoubleCheckAVDevice(IntPtr hWnd, int nWidth, int nHeight, char[] lpBuffer, string strAudioDevice)
        {
            int nResult = FsApi.CheckAVDevice(hWnd, nWidth, nHeight, lpBuffer);
            if (nResult == -1 && !String.IsNullOrEmpty(strAudioDevice))
            {
                FsApi.fsSetAudioDevice(strAudioDevice);
                nResult = FsApi.CheckAVDevice(hWnd, nWidth, nHeight, lpBuffer);
            }
            return nResult;
        }

        /// <summary>
        /// Sets the devices saved in DalvoTroConfig (see SetCurDevice); -1 when there is no audio
        /// device, 0 otherwise.
        /// </summary>
        public static int SetDeviceFromReg(bool bAudioOnly)
        {
            AVDevice[] aryAudioDevice = null;
            AVDevice[] aryVideoDevice = null;
            AVDevice curAudioDevice = new AVDevice();
            AVDevice curVideoDevice = new AVDevice();
            GetDeviceAry(ref aryAudioDevice, "audio");
            GetDeviceAry(ref aryVideoDevice, "video");
            SetCurDevice(bAudioOnly, true, ref curVideoDevice, ref curAudioDevice, aryVideoDevice, aryAudioDevice);
            return String.IsNullOrEmpty(curAudioDevice.Name) ? -1 : 0;
        }

        #endregion

        #region Hotkeys

        /// <summary>
        /// The registered hotkeys of the program, by HotkeyID.
        /// </summary>
        public static Dictionary<short, GlobalHotkeys> HotKeysDict = new Dictionary<short, GlobalHotkeys>();

        /// <summary>
        /// Names of the hotkeys that have no key.
        /// </summary>
        public static List<string> HotKeysNotAssigned = new List<string>();

        public static bool m_bEnableHotkeys = FsReg.GetRegBoolValue("EnableHotkeys", "configure");

        /// <summary>
        /// The program's hotkeys as saved (PointConfig.SaveHotkeysSetting): the names the hotkey
        /// dialog shows, none of them assigned at first.
        /// </summary>
        public static List<MyHotKeys> m_listHotkeys = PointConfig.LoadHotkeys("Hotkeys", Keys.None, "Full Screen Capture", "Window's Screen Capture",
            "Region Screen Capture", "Fixed Region Screen Capture", "Repeat Last Screen Capture", "Start / Stop DalvoTro", "Split Record");

        /// <summary>
        /// The manual serial capture hotkey as saved; Print Screen alone at first, as the capture
        /// handler takes when none is saved.
        /// </summary>
        public static List<MyHotKeys> m_listManualCaptureHotkey = PointConfig.LoadHotkeys("ManualCaptureHotkey", Keys.Snapshot, "Manual Capture");

        /// <summary>
        /// Fills a key list: the "not assigned" entry first, then A-Z, 0-9 and F1-F12. The first
        /// entry comes first so that FindString(key, 0), which searches it last, finds the key
        /// "N" before it.
        /// </summary>
        public static void InitHotKeyComboBoxItem(ComboBox cmbKey)
        {
            cmbKey.Items.Clear();
            cmbKey.Items.Add(Lang.GetResource("frmCommon", "NotAssigned", ""));
            for (char c = 'A'; c <= 'Z'; c++)
            {
                cmbKey.Items.Add(c.ToString());
            }
            for (int i = 0; i <= 9; i++)
            {
                cmbKey.Items.Add(i.ToString());
            }
            for (int i = 1; i <= 12; i++)
            {
                cmbKey.Items.Add("F" + i.ToString());
            }
        }

        /// <summary>
        /// Registers the saved hotkeys for hWnd into HotKeysDict. Those with no key, and those
        /// whose combination is taken, are listed in HotKeysNotAssigned. With hotkeys disabled the
        /// entries stay in HotKeysDict unregistered, as the hotkey dialog leaves them.
        /// </summary>
        public static void InitializeGlobalHotKeys(IntPtr hWnd)
        {
            HotKeysNotAssigned.Clear();
            foreach (MyHotKeys hotkey in m_listHotkeys)
            {
                GlobalHotkeys gHotKey = new GlobalHotkeys();
                if (hotkey.m_nKeys != Keys.None)
                {
                    gHotKey.RegisterGlobalHotKey((int)hotkey.m_nKeys, hotkey.m_nModifiers, hotkey.m_strHotkeyName, hWnd, true);
                }
                if (gHotKey.HotkeyID == 0)
                {
                    HotKeysNotAssigned.Add(hotkey.m_strHotkeyName);
                    continue;
                }
                HotKeysDict.Add(gHotKey.HotkeyID, gHotKey);
                if (!m_bEnableHotkeys)
                {
                    gHotKey.UnregisterGlobalHotKey();
                }
            }
        }
        #endregion
    }
}
