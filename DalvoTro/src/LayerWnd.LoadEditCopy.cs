/*
 * Loads a layer's annotation objects from XML, switches the window's edit modes, and handles cut,
 * copy and delete of the selected objects. ParseXmlToNote turns each objects/object element into a
 * typed note, reading shared attributes first and then those of its kind, and splits the results
 * between a theme-background list and an ordinary list. ParseChromaKeyInfo and DumpChromaKeyInfo
 * read and write the same chromakeyinfo child elements. SetEditMode runs image and video imports
 * at once and then drops back to normal mode. Copying duplicates the selected notes into
 * m_listCopiedNote, serialises them to the clipboard and empties that buffer again; cutting copies
 * first and then removes. The window state these methods share is m_listNote, m_listThemeBK,
 * m_curEditNote and the undo manager m_curUndoMgr.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

namespace DalvoTro
{
    internal partial class LayerWnd : UserControl
    {
        #region Edit Notes

        /// <summary>
        /// Writes one chromakeyinfo child under objNode for each array entry, in array order. The
        /// colorspace attribute goes on objNode itself, and only when at least one entry was
        /// written, so a null or empty array leaves objNode unchanged. ParseChromaKeyInfo reads
        /// back exactly these attribute names.
        /// </summary>
        public static void DumpChromaKeyInfo(System.Xml.XmlDocument doc, System.Xml.XmlElement objNode, FsApi.ChromaKeyInfo[] arrayChromaKeyInfo, int nChromaKeyColorSpaceType)
        {
            if (arrayChromaKeyInfo != null && arrayChromaKeyInfo.Length > 0)
            {
                for (int j = 0; j < arrayChromaKeyInfo.Length; j++)
                {
                    System.Xml.XmlElement chromaKeyInfoNode = doc.CreateElement("chromakeyinfo");
                    // "{0:X}" gives uppercase hex without leading zeros, so 65280 becomes "FF00"
                    // and is stored as "0xFF00". A negative key is written as all eight
                    // two's-complement digits, so -16711936 becomes "FF00FF00".
                    // Convert.ToInt32(..., 16) accepts the "0x" prefix and maps "FF00FF00" back to
                    // the same negative value, so the key survives a round trip.
                    string strChromaKey = string.Format("{0:X}", arrayChromaKeyInfo[j].nChromaKey);
                    chromaKeyInfoNode.SetAttribute("chromakey", "0x" + strChromaKey);
                    chromaKeyInfoNode.SetAttribute("chromatolerance", arrayChromaKeyInfo[j].nTolerance.ToString());
                    chromaKeyInfoNode.SetAttribute("Huetolerance", arrayChromaKeyInfo[j].nHueTolerance.ToString());
                    objNode.AppendChild(chromaKeyInfoNode);
                }
                objNode.SetAttribute("colorspace", nChromaKeyColorSpaceType.ToString());
            }
        }

        /// <summary>
        /// Fills listNote and listThemeBK from the objects element found at strXPath + "objects".
        /// The prefix is joined without a separator, so a non-empty prefix must end in a slash:
        /// "theme/" gives "theme/objects". strImageReferencePath is handed to image and video notes
        /// so they can resolve their relative file names. bInitTheme stops a font fallback from
        /// marking the project dirty.
        /// </summary>
        public static void ParseXmlToNote(System.Xml.XmlDocument doc, List<CNoteObject> listNote, 
            List<CNoteObject> listThemeBK, string strImageReferencePath, string strXPath = "", bool bInitTheme=false)
        {
            // Both output lists are emptied before the version check, so a document that fails the
            // compatibility test leaves the caller with two empty lists and not with stale
            // content.
            listNote.Clear();
            listThemeBK.Clear();

            System.Xml.XmlElement objectsNode = (System.Xml.XmlElement)doc.SelectSingleNode(strXPath+"objects");
            string strSchemeVersion = "1.0.0.0";
            if (objectsNode.HasAttribute("ver"))
            {
                strSchemeVersion = objectsNode.GetAttribute("ver");
            }
            if (!Global.CheckProjectCompatible(strSchemeVersion))
            {
                return;
            }

            // Objects are read in document order, so each output list keeps the stacking order of
            // the file.
            System.Xml.XmlNodeList nodeList = doc.SelectNodes(strXPath + "objects/object");
            for (int i = 0; i < nodeList.Count; i++)
            {
                System.Xml.XmlElement eleObj = (System.Xml.XmlElement)nodeList.Item(i);
                CNoteObject noteObj = null;
                // GetAttribute returns an empty string for a missing attribute, and
                // Convert.ToInt32 throws FormatException on it. Every attribute read here without
                // a HasAttribute guard is therefore required. A type number not listed below
                // leaves noteObj null, and that element is skipped without error.
                switch (Convert.ToInt32(eleObj.GetAttribute("type")))
                {
                    case (int)TypeOfNote.Rect:
                        noteObj = new CNoteRect(TypeOfNote.Rect);
                        break;
                    case (int)TypeOfNote.Line:
                        noteObj = new CNoteLine(TypeOfNote.Line);
                        break;
                    case (int)TypeOfNote.Text:
                        noteObj = new CNoteTextBox();
                        break;
                    case (int)TypeOfNote.Ellipse:
                        noteObj = new CNoteEllipse(TypeOfNote.Ellipse);
                        break;
                    case (int)TypeOfNote.Mosaic:
                        noteObj = new CNoteMosaic();
                        break;
                    case (int)TypeOfNote.Image:
                        noteObj = new CNoteImage(strImageReferencePath);
                        break;
                    case (int)TypeOfNote.RoundedRect:
                        noteObj = new CNoteRoundedRect(TypeOfNote.RoundedRect);
                        break;
                    case (int)TypeOfNote.EllipseCallout:
                        noteObj = new CNoteEllipseCallout();
                        break;
                    case (int)TypeOfNote.RectCallout:
                        noteObj = new CNoteRectCallout();
                        break;
                    case (int)TypeOfNote.RoundedRectCallout:
                        noteObj = new CNoteRoundedRectCallout();
                        break;
                    case (int)TypeOfNote.TeacherVideo:
                        noteObj = new CNoteTeacher();
                        break;
                    case (int)TypeOfNote.FsPlayer:
                        noteObj = new CNoteFsPlayer();
                        break;
                    case (int)TypeOfNote.Video:
                        noteObj = new CNoteVideo(strImageReferencePath);
                        break;
                    case (int)TypeOfNote.VideoPlayer:
                        noteObj = new CNoteVideoPlayer();
                        break;
                    case (int)TypeOfNote.Grid:
                        noteObj = new CNoteGrid();
                        break;
                    case (int)TypeOfNote.Triangle:
                        noteObj = new CNoteTriangle(TypeOfNote.Triangle);
                        break;
                    case (int)TypeOfNote.Bezier:
                        noteObj = new CNoteBezier();
                        break;
                }

                if (noteObj != null)
                {
                    noteObj.m_nStartTime = Convert.ToInt32(eleObj.GetAttribute("start"));
                    noteObj.m_nEndTime = Convert.ToInt32(eleObj.GetAttribute("end"));
                    noteObj.m_rcRect.left = Convert.ToInt32(eleObj.GetAttribute("left"));
                    noteObj.m_rcRect.top = Convert.ToInt32(eleObj.GetAttribute("top"));
                    // The file stores width and height, while the note keeps right and bottom
                    // edges. For left 10 and width 200, right becomes 210.
                    noteObj.m_rcRect.right = Convert.ToInt32(eleObj.GetAttribute("width")) + noteObj.m_rcRect.left;
                    noteObj.m_rcRect.bottom = Convert.ToInt32(eleObj.GetAttribute("height")) + noteObj.m_rcRect.top;

                    // The enum casts do not check their range, so an unknown number is kept as an
                    // unnamed enum value.
                    noteObj.m_StartAni = (TypeOfNoteAni)Convert.ToInt32(eleObj.GetAttribute("startani"));
                    noteObj.m_EndAni = (TypeOfNoteAni)Convert.ToInt32(eleObj.GetAttribute("endani"));
                    noteObj.m_nStartAniDuration = Convert.ToInt32(eleObj.GetAttribute("startanidur"));
                    noteObj.m_nEndAniDuration = Convert.ToInt32(eleObj.GetAttribute("endanidur"));
                    noteObj.m_nStartAniOption = Convert.ToInt32(eleObj.GetAttribute("startanioption"));
                    noteObj.m_nEndAniOption = Convert.ToInt32(eleObj.GetAttribute("endanioption"));

                    // themeBK and layout are optional. When either is absent, the value set by the
                    // note's constructor stays in place.
                    if (eleObj.HasAttribute("themeBK"))
                    {
                        noteObj.m_bThemeBK = Convert.ToBoolean(eleObj.GetAttribute("themeBK"));
                    }
                    if (eleObj.HasAttribute("layout"))
                    {
                        noteObj.m_bLayoutObj = Convert.ToBoolean(eleObj.GetAttribute("layout"));
                    }



                    if (noteObj is CNoteShape)
                    {
                        CNoteShape shapeObj = (CNoteShape)noteObj;
                        {
                            // The border attribute holds three space-separated parts: a width with
                            // a px suffix, a dash name for Global.MapPenDashType, and an ARGB hex
                            // colour. For example "3px <dash> FFFF0000" gives width 3 and opaque
                            // red. An empty or missing attribute sets the width to 0.
                            string strBorder = eleObj.GetAttribute("border");
                            if (strBorder.Length > 0)
                            {
                                string[] arrayBorder = strBorder.Split(' ');
                                string strBorderWidth = arrayBorder[0].Replace("px", "");
                                shapeObj.m_nBorderWidth = Convert.ToInt32(strBorderWidth);
                                shapeObj.m_BorderDashType = Global.MapPenDashType(arrayBorder[1]);
                                shapeObj.m_clrBorderColor =
                                    Color.FromArgb(Convert.ToInt32(arrayBorder[2], 16));
                            }
                            else
                            {
                                shapeObj.m_nBorderWidth = 0;
                            }
                        }
                        {
                            // The mere presence of a background attribute turns filling on. Its
                            // value is an ARGB hex colour.
                            System.Xml.XmlAttribute attribBK = eleObj.GetAttributeNode("background");
                            if (attribBK != null)
                            {
                                shapeObj.m_clrBKColor = Color.FromArgb(Convert.ToInt32(attribBK.Value, 16));
                                shapeObj.m_bFillBackground = true;
                            }
                            else
                            {
                                shapeObj.m_bFillBackground = false;
                            }
                        }
                        // The three gradient attributes are read only when gradienttype is
                        // present. When it is, gradientdirection and gradientendcolor must be
                        // present too.
                        System.Xml.XmlAttribute attribGradient = eleObj.GetAttributeNode("gradienttype");
                        if (attribGradient != null)
                        {
                            shapeObj.m_gtGradientType = (GradientType)Convert.ToInt32(eleObj.GetAttribute("gradienttype"));
                            shapeObj.m_nGradientDirection = Convert.ToInt32(eleObj.GetAttribute("gradientdirection"));
                            shapeObj.m_clrGradientEnd = Color.FromArgb(Convert.ToInt32(eleObj.GetAttribute("gradientendcolor"), 16));
                        }

                        if (noteObj is CNoteRoundedRect)
                        {
                            ((CNoteRoundedRect)noteObj).m_nRadius = Convert.ToInt32(eleObj.GetAttribute("radius"));
                        }
                        if (noteObj is CNoteEllipseCallout)
                        {
                            CNoteEllipseCallout ellipseCallout = (CNoteEllipseCallout)noteObj;
                            // Callout point and arc angles are read as floats with the current
                            // culture's number format.
                            ellipseCallout.m_fCallOutX = Convert.ToSingle(eleObj.GetAttribute("calloutptx"));
                            ellipseCallout.m_fCallOutY = Convert.ToSingle(eleObj.GetAttribute("calloutpty"));
                            ellipseCallout.m_fStartAngle = Convert.ToSingle(eleObj.GetAttribute("startangle"));
                            ellipseCallout.m_fSweepAngle = Convert.ToSingle(eleObj.GetAttribute("sweepangle"));
                        }
                        if (noteObj is CNoteRectCallout)
                        {
                            CNoteRectCallout rectCallout = (CNoteRectCallout)noteObj;
                            // Both callout shapes keep their pointer geometry in an m_Callout
                            // member with the same five attributes, so the two blocks read
                            // identical attribute names.
                            rectCallout.m_Callout.m_fX = Convert.ToSingle(eleObj.GetAttribute("calloutptx"));
                            rectCallout.m_Callout.m_fY = Convert.ToSingle(eleObj.GetAttribute("calloutpty"));
                            rectCallout.m_Callout.m_fStartX = Convert.ToSingle(eleObj.GetAttribute("calloutstartx"));
                            rectCallout.m_Callout.m_fStartY = Convert.ToSingle(eleObj.GetAttribute("calloutstarty"));
                            rectCallout.m_Callout.m_fOpenOffset = Convert.ToSingle(eleObj.GetAttribute("calloutopenoffset"));
                        }
                        if (noteObj is CNoteRoundedRectCallout)
                        {
                            CNoteRoundedRectCallout rrectCallout = (CNoteRoundedRectCallout)noteObj;
                            rrectCallout.m_Callout.m_fX = Convert.ToSingle(eleObj.GetAttribute("calloutptx"));
                            rrectCallout.m_Callout.m_fY = Convert.ToSingle(eleObj.GetAttribute("calloutpty"));
                            rrectCallout.m_Callout.m_fStartX = Convert.ToSingle(eleObj.GetAttribute("calloutstartx"));
                            rrectCallout.m_Callout.m_fStartY = Convert.ToSingle(eleObj.GetAttribute("calloutstarty"));
                            rrectCallout.m_Callout.m_fOpenOffset = Convert.ToSingle(eleObj.GetAttribute("calloutopenoffset"));
                        }
                        if (noteObj is CNoteGrid)
                        {
                            CNoteGrid gridObj = (CNoteGrid)noteObj;
                            // Both grid attributes are optional and keep the grid's defaults when
                            // absent.
                            if (eleObj.HasAttribute("FitMethod"))
                            {
                                gridObj.m_gfmFitMethod = (GridFitMethod)Convert.ToInt32(eleObj.GetAttribute("FitMethod"));
                            }
                            if (eleObj.HasAttribute("Max1bi1"))
                            {
                                gridObj.m_bMax1bi1 = Convert.ToBoolean(eleObj.GetAttribute("Max1bi1"));
                            }
                        }
                        if (noteObj is CNoteTriangle)
                        {
                            CNoteTriangle triangleObj = (CNoteTriangle)noteObj;
                            triangleObj.m_fVertexXOffset = Convert.ToSingle(eleObj.GetAttribute("vertex"));
                        }
                        if (noteObj is CNoteTextBox)
                        {
                            CNoteTextBox textboxObj = (CNoteTextBox)noteObj;
                            if (eleObj.HasAttribute("layout"))
                            {
                                textboxObj.m_bLayoutObj = Convert.ToBoolean(eleObj.GetAttribute("layout"));
                            }
                        }

                        // The textarea child is optional. Without it, the shape keeps the text
                        // settings from its constructor.
                        System.Xml.XmlElement eleText = (System.Xml.XmlElement)eleObj.SelectSingleNode("textarea");
                        if (eleText != null)
                        {
                            try
                            {
                                // Constructing a FontFamily for a font that is not installed
                                // throws ArgumentException. The default system font is used in its
                                // place, and the project is marked dirty so the substitute gets
                                // saved, unless a theme is being loaded.
                                shapeObj.m_ntNoteText.m_fontFamily = new FontFamily(eleText.GetAttribute("font"));
                            }
                            catch
                            {
                                shapeObj.m_ntNoteText.m_fontFamily = SystemFonts.DefaultFont.FontFamily;
                                if (!bInitTheme)
                                {
                                    FrmMain.ProjectDirty = true;
                                }
                            }
                            shapeObj.m_ntNoteText.m_strText = eleText.GetAttribute("text");
                            // CR-LF pairs become single LF characters, so line breaks in the
                            // loaded text are bare newlines.
                            shapeObj.m_ntNoteText.m_strText = shapeObj.m_ntNoteText.m_strText.Replace("\r\n", "\n");
                            shapeObj.m_ntNoteText.m_clrColor =
                                Color.FromArgb(Convert.ToInt32(eleText.GetAttribute("color"), 16));
                            shapeObj.m_ntNoteText.m_fFontSize = Convert.ToSingle(eleText.GetAttribute("size"));
                            shapeObj.m_ntNoteText.m_bBold = Convert.ToBoolean(eleText.GetAttribute("bold"));
                            shapeObj.m_ntNoteText.m_bItalic = Convert.ToBoolean(eleText.GetAttribute("italic"));
                            shapeObj.m_ntNoteText.m_bUnderline = Convert.ToBoolean(eleText.GetAttribute("underline"));
                            // Only left, right and center are recognised: left maps to Near, right
                            // to Far and center to Center. Any other value leaves the
                            // constructor's alignment.
                            string strAlign = eleText.GetAttribute("align");
                            if (strAlign == "left")
                            {
                                shapeObj.m_ntNoteText.m_Alignment = StringAlignment.Near;
                            }
                            else if (strAlign == "right")
                            {
                                shapeObj.m_ntNoteText.m_Alignment = StringAlignment.Far;
                            }
                            else if (strAlign == "center")
                            {
                                shapeObj.m_ntNoteText.m_Alignment = StringAlignment.Center;
                            }
                            // The vertical setting uses the same three words: left maps to Near
                            // (top), right to Far (bottom) and center to Center.
                            string strAlignV = eleText.GetAttribute("alignV");
                            if (strAlignV == "left")
                            {
                                shapeObj.m_ntNoteText.m_LineAlignment = StringAlignment.Near;
                            }
                            else if (strAlignV == "right")
                            {
                                shapeObj.m_ntNoteText.m_LineAlignment = StringAlignment.Far;
                            }
                            else if (strAlignV == "center")
                            {
                                shapeObj.m_ntNoteText.m_LineAlignment = StringAlignment.Center;
                            }

                            System.Xml.XmlAttribute attribPadding = eleText.GetAttributeNode("padding");
                            if (attribPadding != null)
                            {
                                // Padding is written as "(top,right,bottom,left)". "(4,2,4,2)"
                                // splits on the parentheses and commas into 4, 2, 4, 2 and is
                                // assigned in that order. Empty pieces are dropped, and at most
                                // five pieces are produced.
                                char[] splitter = { '(', ',', ',', ',', ')' };
                                string[] strs = attribPadding.Value.Split(splitter, 5, StringSplitOptions.RemoveEmptyEntries);
                                shapeObj.m_ntNoteText.m_rcPadding.top = Convert.ToInt32(strs[0]);
                                shapeObj.m_ntNoteText.m_rcPadding.right = Convert.ToInt32(strs[1]);
                                shapeObj.m_ntNoteText.m_rcPadding.bottom = Convert.ToInt32(strs[2]);
                                shapeObj.m_ntNoteText.m_rcPadding.left = Convert.ToInt32(strs[3]);
                            }
                        }
                    }
                    else if (noteObj is CNoteLine)
                    {
                        CNoteLine lineObj = (CNoteLine)noteObj;
                        // Line objects keep their colour, width, dash and end caps as attributes
                        // on the object element itself and not in a border string.
                        lineObj.m_clrPenColor = Color.FromArgb(Convert.ToInt32(eleObj.GetAttribute("color"), 16));
                        lineObj.m_nPenWidth = Convert.ToInt32(eleObj.GetAttribute("penWidth"));
                        lineObj.m_nDashType = (NotePenDashType)Convert.ToInt32(eleObj.GetAttribute("penDashType"));
                        lineObj.m_penStartCap = (TypeOfPenCap)Convert.ToInt32(eleObj.GetAttribute("startpoint"));
                        lineObj.m_penEndCap = (TypeOfPenCap)Convert.ToInt32(eleObj.GetAttribute("endpoint"));
                        lineObj.m_bArrow = Convert.ToBoolean(eleObj.GetAttribute("IsArrow"));

                        // A Bezier note also takes every line attribute above, plus its control
                        // points.
                        if (noteObj is CNoteBezier)
                        {
                            CNoteBezier bezierObj = (CNoteBezier)noteObj;
                            bezierObj.m_nRelatedWidth = Convert.ToInt32(eleObj.GetAttribute("RelatedWidth"));
                            bezierObj.m_nRelatedHeight = Convert.ToInt32(eleObj.GetAttribute("RelatedHeight"));
                            // Each posinfo child adds one control point, appended in document
                            // order to whatever list the constructor created.
                            XmlNodeList PosInfoNodeList = eleObj.SelectNodes("posinfo");
                            for (int j = 0; j < PosInfoNodeList.Count; j++)
                            {
                                XmlElement elePosInfo = (XmlElement)PosInfoNodeList.Item(j);
                                Point ptPoint = new Point();
                                ptPoint.X = Convert.ToInt32(elePosInfo.GetAttribute("XPos"));
                                ptPoint.Y = Convert.ToInt32(elePosInfo.GetAttribute("YPos"));
                                bezierObj.m_listBezierPoint.Add(ptPoint);
                            }
                        }
                        
                    }
                    else if (noteObj is CNoteImage)
                    {
                        CNoteImage img = (CNoteImage)noteObj;
                        // Only the file name is stored. The note resolves it against the reference
                        // path passed to its constructor.
                        img.m_strFilePath = eleObj.GetAttribute("file");
                        img.m_nAlpha = Convert.ToInt32(eleObj.GetAttribute("imagealpha"));

                        // Unlike shapes, an image with an empty border attribute keeps its default
                        // border width.
                        string strBorder = eleObj.GetAttribute("border");
                        if (strBorder.Length > 0)
                        {
                            string[] arrayBorder = strBorder.Split(' ');
                            string strBorderWidth = arrayBorder[0].Replace("px", "");
                            img.m_nBorderWidth = Convert.ToInt32(strBorderWidth);
                            img.m_BorderDashType = Global.MapPenDashType(arrayBorder[1]);
                            img.m_clrBorderColor =
                                Color.FromArgb(Convert.ToInt32(arrayBorder[2], 16));
                        }
                        // Chroma-key data is optional; without chromakeyinfo children the image
                        // keeps its default array and colour space.
                        ParseChromaKeyInfo(eleObj, ref img.m_arrayChromaKeyInfo, ref img.m_nChromaKeyColorSpaceType);
                    }
                    else if (noteObj is CNoteMosaic)
                    {
                        CNoteMosaic mosaicObj = (CNoteMosaic)noteObj;
                        mosaicObj.BlockWidth = Convert.ToInt32(eleObj.GetAttribute("blockwidth"));

                    }

                    else if (noteObj is CNoteMultiPos)
                    {
                        // Multi-position notes carry a list of timed placements (posinfo), on top
                        // of chroma-key data and optional per-object settings.
                        CNoteMultiPos posObj = (CNoteMultiPos)noteObj;
                        ParseChromaKeyInfo(eleObj, ref posObj.m_arrayChromaKeyInfo, ref posObj.m_nChromaKeyColorSpaceType);
                        if (noteObj is CNoteVideo)
                        {
                            CNoteVideo videoObj = (CNoteVideo)noteObj;
                            videoObj.m_strFilePath = eleObj.GetAttribute("file");
                            videoObj.m_nVideoWidth = Convert.ToInt32(eleObj.GetAttribute("srcWidth"));
                            videoObj.m_nVideoHeight = Convert.ToInt32(eleObj.GetAttribute("srcHeight"));
                            videoObj.m_nVideoDuration = Convert.ToInt32(eleObj.GetAttribute("srcDuration"));
                            videoObj.m_nVideoStartPos = Convert.ToInt32(eleObj.GetAttribute("srcStarPos"));
                            videoObj.m_bUseAudio = Convert.ToBoolean(eleObj.GetAttribute("useSrcAudio"));

                            string strImgFile = videoObj.m_strReferencePath + "\\thumbnails\\" +
                                Path.GetFileNameWithoutExtension(videoObj.m_strFilePath) + ".jpg";
                            videoObj.m_bmpThumbnail = Global.LoadUnlockedBitmap(strImgFile);
                        }
                        posObj.m_nStatus = (PosStatus)Convert.ToInt32(eleObj.GetAttribute("status"));
                        if (eleObj.HasAttribute("YRotate")) // 旧方案没有
                        {
                            posObj.m_f3DRotateDegree = Convert.ToSingle(eleObj.GetAttribute("YRotate"));
                        }
                        // AudioVolume and SrcHeadOffset are optional and keep their defaults when
                        // absent.
                        if (eleObj.HasAttribute("AudioVolume"))
                        {
                            posObj.m_fAudioVolume = Convert.ToSingle(eleObj.GetAttribute("AudioVolume"));
                        }
                        if (eleObj.HasAttribute("SrcHeadOffset"))
                        {
                            posObj.m_nSrcHeadOffset = Convert.ToInt32(eleObj.GetAttribute("SrcHeadOffset"));
                        }

                        // For these notes the border is optional twice over: both a missing
                        // attribute and an empty one leave the default border untouched.
                        if (eleObj.HasAttribute("border"))
                        {
                            string strBorder = eleObj.GetAttribute("border");
                            if (strBorder.Length > 0)
                            {
                                string[] arrayBorder = strBorder.Split(' ');
                                string strBorderWidth = arrayBorder[0].Replace("px", "");
                                posObj.m_nBorderWidth = Convert.ToInt32(strBorderWidth);
                                posObj.m_BorderDashType = Global.MapPenDashType(arrayBorder[1]);
                                posObj.m_clrBorderColor = Color.FromArgb(Convert.ToInt32(arrayBorder[2], 16));
                            }
                        }

                        // Each posinfo child is one placement of the object at a point in time,
                        // together with its own status and optional rotation.
                        XmlNodeList posInfoNodeList = eleObj.SelectNodes("posinfo");
                        for (int j = 0; j < posInfoNodeList.Count; j++)
                        {
                            XmlElement elePosInfo = (XmlElement)posInfoNodeList.Item(j);
                            PositionInfo posInfo = new PositionInfo();
                            // Unlike the object element, posinfo stores absolute right and bottom
                            // edges and not width and height.
                            posInfo.m_rcRect.left = Convert.ToInt32(elePosInfo.GetAttribute("left"));
                            posInfo.m_rcRect.top = Convert.ToInt32(elePosInfo.GetAttribute("top"));
                            posInfo.m_rcRect.right = Convert.ToInt32(elePosInfo.GetAttribute("right"));
                            posInfo.m_rcRect.bottom = Convert.ToInt32(elePosInfo.GetAttribute("bottom"));
                            posInfo.m_nStatus = (PosStatus)Convert.ToInt32(elePosInfo.GetAttribute("status"));
                            posInfo.m_nTime = Convert.ToInt32(elePosInfo.GetAttribute("time"));
                            if (elePosInfo.HasAttribute("YRotate"))
                            {
                                posInfo.m_f3DRotateDegree = Convert.ToSingle(elePosInfo.GetAttribute("YRotate"));
                            }

                            // 新增于V1.9.1.2
                            if (elePosInfo.HasAttribute("PrevEndAni"))
                            {
                                // Each of the six per-placement animation fields is optional on
                                // its own and keeps the PositionInfo default when absent.
                                posInfo.m_PrevEndAni = (TypeOfNoteAni)Convert.ToInt32(elePosInfo.GetAttribute("PrevEndAni"));
                            }
                            if (elePosInfo.HasAttribute("StartAni"))
                            {
                                posInfo.m_StartAni = (TypeOfNoteAni)Convert.ToInt32(elePosInfo.GetAttribute("StartAni"));
                            }
                            if (elePosInfo.HasAttribute("PrevEndAniDuration"))
                            {
                                posInfo.m_nPrevEndAniDuration = Convert.ToInt32(elePosInfo.GetAttribute("PrevEndAniDuration"));
                            }
                            if (elePosInfo.HasAttribute("StartAniDuration"))
                            {
                                posInfo.m_nStartAniDuration = Convert.ToInt32(elePosInfo.GetAttribute("StartAniDuration"));
                            }
                            if (elePosInfo.HasAttribute("PrevEndAniOption"))
                            {
                                posInfo.m_nPrevEndAniOption = Convert.ToInt32(elePosInfo.GetAttribute("PrevEndAniOption"));
                            }
                            if (elePosInfo.HasAttribute("StartAniOption"))
                            {
                                posInfo.m_nStartAniOption = Convert.ToInt32(elePosInfo.GetAttribute("StartAniOption"));
                            }
                            
                            // Placements are appended in document order and are not sorted by time
                            // here.
                            posObj.m_listPosInfo.Add(posInfo);
                        }
                    }
                    // The themeBK flag decides the output list, so theme-background objects never
                    // appear in listNote.
                    if (noteObj.m_bThemeBK)
                    {
                        listThemeBK.Add(noteObj);
                    }
                    else
                    {
                        listNote.Add(noteObj);
                    }
                }
            }
        }

        /// <summary>
        /// Reads chromakeyinfo children back into the array by reference. The array and the colour
        /// space are replaced only when at least one child exists; otherwise both keep the values
        /// the caller passed in. Keys are parsed as hex, with or without a "0x" prefix.
        /// </summary>
        public static void ParseChromaKeyInfo(System.Xml.XmlElement xmlNode, ref FsApi.ChromaKeyInfo[] arrayChromaKeyInfo, ref int nChromaKeyColorSpaceType)
        {
            System.Xml.XmlNodeList nodeList = xmlNode.SelectNodes("chromakeyinfo");
            if (nodeList.Count > 0)
            {
                arrayChromaKeyInfo = new FsApi.ChromaKeyInfo[nodeList.Count];
            }
            for (int j = 0; j < nodeList.Count; j++)
            {
                System.Xml.XmlElement chromaKeyNode = (System.Xml.XmlElement)nodeList.Item(j);
                // Each element of the newly sized array is filled in place. Index j follows
                // document order, so keys keep the order DumpChromaKeyInfo wrote.
                arrayChromaKeyInfo[j].nChromaKey = Convert.ToInt32(chromaKeyNode.GetAttribute("chromakey"), 16);
                arrayChromaKeyInfo[j].nTolerance = Convert.ToInt32(chromaKeyNode.GetAttribute("chromatolerance"));
                arrayChromaKeyInfo[j].nHueTolerance = Convert.ToInt32(chromaKeyNode.GetAttribute("Huetolerance"));
            }
            if (nodeList.Count > 0)
            {
                // The colour space is read only together with at least one key, which mirrors
                // DumpChromaKeyInfo writing it only in that case.
                nChromaKeyColorSpaceType = Convert.ToInt32(xmlNode.GetAttribute("colorspace"));
            }
        }

        /// <summary>
        /// Returns the first CNoteTeacher in list order, or null when the list holds none. Later
        /// teacher objects are never returned.
        /// </summary>
        public static CNoteTeacher FindTeacherVideo(List<CNoteObject> listNote)
        {
            foreach (CNoteObject objNote in listNote)
            {
                if (objNote is CNoteTeacher)
                {
                    return (CNoteTeacher)objNote;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the selection and raises OnNoteSelectChange before acting on the new mode, so
        /// listeners see an empty selection. The image and video modes act at once: they import one
        /// file and switch back to Edit_Normal. Every other mode only changes the cursor.
        /// </summary>
        public void SetEditMode(LayerWndEditMode EditMode)
        {
            m_EditMode = EditMode;

            UnSelectAll();
            if (OnNoteSelectChange != null)
            {
                EventArgs ev = new EventArgs();
                OnNoteSelectChange(this, ev);
            }
            CloseAudioVolume();

            if (m_EditMode == LayerWndEditMode.Edit_AddNoteImage)
            {
                // The mode is reset before the dialog opens, so cancelling it or failing to load
                // the file still leaves the window in normal mode.
                m_EditMode = LayerWndEditMode.Edit_Normal;
                this.Cursor = Cursors.Default;

                OpenImageDialog.FileName = "";
                OpenImageDialog.Title = Lang.GetResource("FrmMedia", "ImageToolDialogTitle");
                DialogResult dr = OpenImageDialog.ShowDialog();
                if (dr != DialogResult.OK)
                    return;

                Bitmap img;
                try
                {
                    // The Bitmap constructor throws ArgumentException for a file that is not an
                    // image and OutOfMemoryException for a format GDI+ cannot decode. Both show
                    // the message and abort with nothing changed.
                    img = new Bitmap(OpenImageDialog.FileName);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is OutOfMemoryException)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }

                // The undo state is checked in only after the user confirms a file that loads, so
                // a cancelled dialog or a broken file leaves no empty undo step.
                if (m_curUndoMgr != null)
                {
                    m_curUndoMgr.CheckInUndo(1, null);
                }

                Rectangle rcImg = new Rectangle(0, 0, img.Width, img.Height);

                // The image is centred only when the source frame is strictly larger in both
                // dimensions. With a 1280x720 frame and a 400x300 image, X = 440 and Y = 210.
                // Otherwise it is placed at the origin at its native size.
                if (m_sizeSrc.Width > rcImg.Width && m_sizeSrc.Height > rcImg.Height)
                {
                    rcImg.X = (m_sizeSrc.Width - rcImg.Width) / 2;
                    rcImg.Y = (m_sizeSrc.Height - rcImg.Height) / 2;
                }
                AddImage(img, rcImg, true);
            }
            else if (m_EditMode == LayerWndEditMode.Edit_AddNoteVideo)
            {
                m_EditMode = LayerWndEditMode.Edit_Normal;
                this.Cursor = Cursors.Default;

                string strSrc = "", strScene = "";
                int nWidth = 0, nHeight = 0, nDuration = 0;
                Bitmap thumb = null;
                // The import dialog returns the source path, frame size, duration, thumbnail and
                // scene through the ref parameters. A false result aborts before any state
                // changes.
                if (!Global.SelectVideoToImport(ref strSrc, ref nWidth, ref nHeight, ref nDuration, ref thumb, ref strScene))
                {
                    return;
                }

                // The parent form is disabled while the video is copied, and its previous enabled
                // state is restored afterwards. If the copy throws, the form is restored and the
                // status window is closed before the exception goes on.
                Form parent = this.ParentForm;
                bool bPreEnable = parent.Enabled;
                parent.Enabled = false;
                // Refresh paints the status window at once, because the file copy below blocks the
                // UI thread and no other repaint would happen first.
                FrmStatus fStatus = new FrmStatus(Lang.GetResource("NoteEditor", "ImportingVideo"), true);
                fStatus.Show();
                fStatus.Refresh();

                // The undo checkpoint is taken only after a video has been chosen and before the
                // note list changes.
                if (m_curUndoMgr != null)
                {
                    m_curUndoMgr.CheckInUndo(1, null);
                }

                UnSelectAll();

                CNoteVideo videoNote = new CNoteVideo(Global.strWorkingPath + m_strImgReferencePath);
                videoNote.m_bSelected = true;
                videoNote.m_nStartTime = m_nCurPos;
                // The note's end is clipped to the stop position. Starting at 5000 with an 8000
                // duration and a stop of 10000, the end is 10000, which later triggers the
                // trimmed-video message.
                videoNote.m_nEndTime = Math.Min(m_nCurPos + nDuration, m_nStopPos);

                // copy video to resource dir
                if (!Directory.Exists(videoNote.m_strReferencePath))
                    Directory.CreateDirectory(videoNote.m_strReferencePath);
                string strSrcName = strSrc;
                string strDestName = "video";
                // The copy goes to video<ext>, then video(0)<ext>, video(1)<ext> and so on, taking
                // the first free name. If video.mp4 and video(0).mp4 exist, the result is
                // video(1).mp4.
                string strDestPath = videoNote.m_strReferencePath + "\\" +
                        strDestName + Path.GetExtension(strSrcName);
                int nCount = 0;
                while (File.Exists(strDestPath))
                {
                    strDestPath = videoNote.m_strReferencePath + "\\" +
                        strDestName + "(" + nCount.ToString() + ")" + Path.GetExtension(strSrcName);
                    ++nCount;
                }
                try
                {
                    File.Copy(strSrcName, strDestPath);
                }
                catch
                {
                    parent.Enabled = bPreEnable;
                    fStatus.Close();
                    throw;
                }

                // Only the file name is stored. It is resolved against m_strReferencePath, the
                // same way ParseXmlToNote resolves loaded video notes.
                videoNote.m_strFilePath = Path.GetFileName(strDestPath);
                videoNote.m_nVideoWidth = nWidth;
                videoNote.m_nVideoHeight = nHeight;
                videoNote.m_nVideoDuration = nDuration;
                videoNote.m_bmpThumbnail = thumb;

                videoNote.m_rcRect = GetDefaultInsertedVideoPos(videoNote);

                // The new note is the only selected object, because UnSelectAll ran above and
                // m_bSelected was set on it. It also becomes the current edit note.
                m_curEditNote = videoNote;
                m_listNote.Add(m_curEditNote);
                Invalidate();
                // OnNoteAdd fires before OnNoteVideoAdd, and both run while the parent form is
                // still disabled.
                if (OnNoteAdd != null)
                {
                    EventArgs ev = new EventArgs();
                    OnNoteAdd(this, ev);
                }
                if (OnNoteVideoAdd != null)
                {
                    OnNoteVideoAdd(this, new EventArgs());
                }

                parent.Enabled = bPreEnable;
                fStatus.Close();

                // Compares the full source duration with the time the note actually covers, which
                // is shorter only when the end was clipped.
                if (nDuration > (videoNote.m_nEndTime - videoNote.m_nStartTime))
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "msgVideoTrimmed"));
                }
            }
            else if (m_EditMode == LayerWndEditMode.Edit_Normal)
            {
                this.Cursor = Cursors.Default;
            }
            else
            {
                // Any other mode uses the small cross cursor.
                this.Cursor = m_SmallCross;
            }
            Invalidate();
        }

        #endregion Edit Notes

        #region Copy Paste

        /// <summary>
        /// Keeps a reference to the caller's list and does not copy it. CopyCurNote clears and
        /// fills this list, so it must be set before any copy.
        /// </summary>
        public void SetCopyBuffList(List<CNoteObject> listCopyBuffList)
        {
            m_listCopiedNote = listCopyBuffList;
        }

        /// <summary>
        /// True when at least one selected object is of a deletable kind. Teacher, player and
        /// video-player objects never count.
        /// </summary>
        private bool IsRemoveable(List<CNoteObject> listNote)
        {
            foreach (CNoteObject objNote in listNote)
            {
                if (objNote.m_bSelected
                    && !(objNote is CNoteTeacher) 
                    && !(objNote is CNoteFsPlayer) 
                    && !(objNote is CNoteVideoPlayer))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsRemoveable()
        {
            // Selection can span both the ordinary and the theme-background lists, so both are
            // checked.
            return IsRemoveable(m_listNote) || IsRemoveable(m_listThemeBK);
        }

        /// <summary>
        /// Selected objects are first gathered into a separate list, because removing from listNote
        /// while iterating it would throw. Protected kinds stay in place, are deselected, and show
        /// one message per object.
        /// </summary>
        private void RemoveCurNote(List<CNoteObject> listNote, bool bCur)
        {
            List<CNoteObject> listTobeRemoved = new List<CNoteObject>();
            foreach (CNoteObject objNote in listNote)
            {
                if (objNote.m_bSelected)
                {
                    listTobeRemoved.Add(objNote);
                }
            }
            foreach (CNoteObject objNote in listTobeRemoved)
            {
                if (objNote is CNoteTeacher)
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "msgNotAllowCutOrDeleteTeacherObj"));
                    objNote.m_bSelected = false;
                }
                else if (objNote is CNoteFsPlayer)
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "msgNotAllowCutOrDeleteDalvoTroObj"));
                    objNote.m_bSelected = false;
                }
                else if (objNote is CNoteVideoPlayer)
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "msgNotAllowCutOrDeleteVideoPlayerObj"));
                    objNote.m_bSelected = false;
                }
                else
                {
                    listNote.Remove(objNote);
                }
            }
            listTobeRemoved.Clear();
        }

        /// <summary>
        /// Does nothing without a current edit note. Otherwise it removes the selection from both
        /// lists and clears m_curEditNote, even when protected objects were kept. OnNoteRemove
        /// fires afterwards.
        /// </summary>
        public void RemoveCurNote(bool bCut = false)
        {
            if (m_curEditNote != null)
            {
                RemoveCurNote(m_listNote, bCut);
                RemoveCurNote(m_listThemeBK, bCut);
                
                m_curEditNote = null;
                Invalidate();
                if (OnNoteRemove != null)
                {
                    OnNoteRemove(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Multi-position objects are excluded, so a selection made only of them cannot be copied.
        /// </summary>
        private bool IsCopyable(List<CNoteObject> listNote)
        {
            foreach (CNoteObject objNote in listNote)
            {
                if (objNote.m_bSelected && !(objNote is CNoteMultiPos))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCopyable()
        {
            return IsCopyable(m_listNote) || IsCopyable(m_listThemeBK);
        }

        /// <summary>
        /// Each object is duplicated, so later edits to the originals do not affect what gets
        /// serialised.
        /// </summary>
        private void CopyCurNote(List<CNoteObject> listNote)
        {
            foreach (CNoteObject objNote in listNote)
            {
                if (objNote.m_bSelected && !(objNote is CNoteMultiPos))
                {
                    m_listCopiedNote.Add(objNote.Duplicate());
                }
            }
        }

        /// <summary>
        /// Serialises the selected copyable objects to the clipboard as XML under the custom format
        /// "DalvoTro_NoteList", stamped with the product version for the compatibility check on
        /// paste. m_listCopiedNote is only a temporary buffer and is emptied again afterwards.
        /// </summary>
        public void CopyCurNote()
        {
            if (m_curEditNote != null)
            {
                m_listCopiedNote.Clear();
                
                CopyCurNote(m_listNote);
                CopyCurNote(m_listThemeBK);

                // The clipboard is emptied before the new data is set, so no data from an earlier
                // copy remains beside the note list.
                Clipboard.Clear();

                XmlDocument xmldoc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement objectsNode = xmldoc.CreateElement("objects");

                // 保存版本到xml
                objectsNode.SetAttribute("ver", Application.ProductVersion);

                xmldoc.AppendChild(objectsNode);
                // Serialises the duplicated objects under the versioned objects element.
                // Theme-background copies come after ordinary ones because of the order in which
                // the lists were copied above.
                DumpNoteToXml(xmldoc, m_listCopiedNote, objectsNode, true, false, -1);

                // The XML is stored as a string under the custom format name, so only readers
                // asking for that format will see it.
                Clipboard.SetData("DalvoTro_NoteList",
                    xmldoc.OuterXml);

                m_listCopiedNote.Clear();
            }
        }

        /// <summary>
        /// The copy runs first, so the clipboard already holds the objects when they are removed.
        /// Protected objects are copied but not removed.
        /// </summary>
        public void CutCurNote()
        {
            CopyCurNote();
            RemoveCurNote(true);
        }

        private void CutNoteItem_Click(object sender, EventArgs e)
        {
            // While inline text editing is active, cut, copy and paste act on the text editor's
            // selection through the matching Ctrl key chord, not on whole objects.
            if (m_TextEditor.IsEditing())
            {
                m_TextEditor.HandleKeyDown(Keys.X | Keys.Control);
                Invalidate();
                return;
            }
            // Only cut takes an undo checkpoint here. Copy leaves the layer unchanged, and paste
            // is handed to PasteNote.
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }
            CutCurNote();
        }

        private void CopyNoteItem_Click(object sender, EventArgs e)
        {
            if (m_TextEditor.IsEditing())
            {
                m_TextEditor.HandleKeyDown(Keys.C | Keys.Control);
                Invalidate();
                return;
            }
            CopyCurNote();
        }

        private void PasteNoteItem_Click(object sender, EventArgs e)
        {
            if (m_TextEditor.IsEditing())
            {
                m_TextEditor.HandleKeyDown(Keys.V | Keys.Control);
                Invalidate();
                return;
            }
            PasteNote();
        }
        #endregion
    }
}
