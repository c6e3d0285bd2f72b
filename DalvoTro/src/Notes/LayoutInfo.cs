/*
 * Defines a callout (speech-bubble pointer) and a video note. CRectCalloutInfo stores the
 * pointer's tip and its two base points as fractions of a rectangle's width and height, and adds
 * the pointer's two sides to a GraphicsPath. CNoteTeacher renders its current frame from a shared
 * player into a shared bitmap. In thumbnail mode it returns its own thumbnail instead.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Gma.UserActivityMonitor;
using System;
using AxPLAYERLib;

// 06-09 말풍선 형 텍스트 노트
namespace DalvoTro.Notes
{
    public class CRectCalloutInfo
    {
        /// <summary>
        /// Fractions of the rectangle size, measured from its left and top edges; values outside
        /// 0..1 put the point outside the rectangle, as the default tip at Y 1.2 does.
        /// </summary>
        public float m_fX;
        public float m_fY;
        public float m_fStartX;
        public float m_fStartY;
        /// <summary>
        /// Gap between the pointer's two base points along the edge, as a fraction of that edge's
        /// length.
        /// </summary>
        public float m_fOpenOffset;

        public CRectCalloutInfo()
        {
            m_fX = 0.3f;
            m_fY = 1.2f;
            m_fStartX = 0.4f;
            m_fStartY = 1.0f;
            m_fOpenOffset = 0.2f;
        }
        
        public void CopyData(CRectCalloutInfo src)
        {
            m_fX = src.m_fX;
            m_fY = src.m_fY;
            m_fStartX = src.m_fStartX;
            m_fStartY = src.m_fStartY;
            m_fOpenOffset = src.m_fOpenOffset;
        }

        // 06-09 말풍선 형 텍스트 노트
        public Point GetCalloutPoint(Rectangle rect)
        {
            // The tip is rounded, but the base points below are truncated. For rect (0,0,100,50)
            // with the defaults, the tip is (30,60).
            return new Point((int)(rect.Left + rect.Width * m_fX + 0.5f), (int)(rect.Top + rect.Height * m_fY + 0.5f));
        }
        public Point GetCalloutStartPoint(Rectangle rect)
        {
            return new Point((int)(rect.Left + rect.Width * m_fStartX), (int)(rect.Top + rect.Height * m_fStartY));
        }
        /// <summary>
        /// The edge is found from the start fractions, tested in this order: top, right, bottom,
        /// left. A point on a corner such as (1,0) therefore counts as the top edge. If no test
        /// matches, the end equals the start and the pointer has no width.
        /// </summary>
        public Point GetCalloutEndPoint(Rectangle rect)
        {
            Point pt = GetCalloutStartPoint(rect);
            if (m_fStartY == 0)
            {
                pt.X = (int)(rect.Left + rect.Width * (m_fStartX + m_fOpenOffset));
            }
            else if (m_fStartX == 1.0f)
            {
                pt.Y = (int)(rect.Top + rect.Height * (m_fStartY + m_fOpenOffset));
            }
            else if (m_fStartY == 1.0f)
            {
                // On the bottom edge the second point lies to the left. With the defaults and rect
                // (0,0,100,50): start (40,50), end (20,50).
                pt.X = (int)(rect.Left + rect.Width * (m_fStartX - m_fOpenOffset));
            }
            else if (m_fStartX == 0)
            {
                pt.Y = (int)(rect.Top + rect.Height * (m_fStartY - m_fOpenOffset));
            }
            return pt;
        }
        public void AddCallOut(Rectangle rect, GraphicsPath graphPath)
        {
            Point pt1 = GetCalloutPoint(rect);
            Point pt2 = GetCalloutStartPoint(rect);
            Point pt3 = GetCalloutEndPoint(rect);
            // Start to tip, then tip to end, forms the pointer's two sides. The rest of the bubble
            // outline comes from whatever else the caller adds to the path.
            graphPath.AddLine(pt2, pt1);
            graphPath.AddLine(pt1, pt3);
        }
    }
}

namespace DalvoTro.Notes
{
    public class CNoteTeacher : CNoteMultiPos
    {

        /// <summary>
        /// Both fields are static, so all notes share the same bitmap and player. Each call
        /// overwrites the pixels a previous caller received.
        /// </summary>
        public static Bitmap m_bmpSrc = null;
        public static AxocxPlayer fsplayer;
        public Bitmap m_bmpThumbnail;

        public CNoteTeacher(string strReferencePath = "") : base(strReferencePath, TypeOfNote.TeacherVideo)
        {
        }

        public override Bitmap GetSourceBitmap()
        {
            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
            {
                return m_bmpThumbnail;
            }
            int nWidth = 0;
            int nHeight = 0;

            fsplayer.GetCurVideoSize(ref nWidth, ref nHeight);

            // A new 24-bit bitmap is allocated only when the player's current frame size differs
            // from the cached one.
            if (m_bmpSrc == null ||
                m_bmpSrc.Width != nWidth ||
                m_bmpSrc.Height != nHeight)
            {
                m_bmpSrc = new Bitmap(
                nWidth,
                nHeight, PixelFormat.Format24bppRgb);
            }

            using (Graphics g = Graphics.FromImage(m_bmpSrc))
            {
                // ExportNoteFrame draws into the device context. The context must be released
                // before the Graphics is disposed.
                IntPtr hdc = g.GetHdc();
                fsplayer.ExportNoteFrame(hdc, 0, Global.GetTotalIndex(this));
                g.ReleaseHdc(hdc);
            }

            return m_bmpSrc;
        }

        public override CNoteObject Duplicate()
        {
            // The reference path goes to the constructor, and all other state is taken from the
            // source via CopyData.
            CNoteTeacher pNew = new CNoteTeacher(m_strReferencePath);
            pNew.CopyData(this);

            return pNew;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
        }
        public override void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            // The size is queried from the globally opened file at this note's start position, not
            // from the player.
            FsApi.fsVideoExists2(FrmMedia.m_strGolbalFsFileName, m_nSrcBeginPos, ref nWidth, ref nHeight);
        }
    }
}
