/*
 * Base class for a timed note that sits in a source-space rectangle and is drawn onto a scaled,
 * offset canvas. DrawNote saves the Graphics transform, lets ModifyTransform apply a fly or zoom
 * effect, hands drawing to the overridable DrawNoteRect, then restores the transform. Hit testing
 * and the selection outline both map the source rectangle to the screen through ResizeRect. They
 * use ratios of (canvas size minus twice the offset) over source size, then build eight square
 * handles. The static m_bAnimation flag is shared by every note and gates the built-in fades and
 * all fly and zoom transforms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DalvoTro.Properties;

namespace DalvoTro.Notes
{
	public class CNoteObject
	{
		public TypeOfNote m_type;
		public string m_strAlias 
		{
			get;
			set;
		}
		public CNoteShadow m_Shadow
		{
			get;
			set;
		}
		public TypeOfHandle m_handletype;
		/// <summary>
		/// Equals the 7-pixel handle size in BasicGenerateResizeHandle, which writes the literal 7
		/// instead of using this constant.
		/// </summary>
		public const int RESIZE_HANDLE_WIDTH = 7;
		/// <summary>
		/// Times are in the same unit as lCurTime; DrawNote treats the window as start-inclusive
		/// and end-exclusive.
		/// </summary>
		public int m_nStartTime;
		public int m_nEndTime;
		/// <summary>
		/// Kept in source coordinates; screen rectangles are always derived from it through
		/// ResizeRect.
		/// </summary>
		public Area m_rcRect;
		public bool m_bSelected;
		public TypeOfNoteAni m_StartAni;
		public TypeOfNoteAni m_EndAni;
		public int m_nStartAniDuration;
		public int m_nEndAniDuration;
		public int m_nStartAniOption;
		public int m_nEndAniOption;
		public bool m_bThemeBK;
		public bool m_bLayoutObj;
		/// <summary>
		/// When non-null, DrawNote ignores the start/end window and GetCurAlpha takes its alpha
		/// from this list.
		/// </summary>
		public List<AniInfo> m_AniInfoList;
		public bool m_bVisible;
		/// <summary>
		/// Static, so toggling it affects every note at once; when false, fades return 255 and
		/// ModifyTransform does nothing.
		/// </summary>
		public static bool m_bAnimation = false;

		public int m_nID;

		/// <summary>
		/// Defaults are a 0–1000 window, a 300x220 rectangle, and 700-long fades on both ends. The
		/// shadow gets a back-reference to this note.
		/// </summary>
		internal CNoteObject(TypeOfNote type)
		{
			m_type = type;
			m_nStartTime = 0;
			m_nEndTime = 1000;
			m_rcRect = new Area(0, 0, 300, 220);
			m_bSelected = false;
			m_StartAni = TypeOfNoteAni.Fade;
			m_EndAni = TypeOfNoteAni.Fade;
			m_nStartAniDuration = 700;
			m_nEndAniDuration = 700;
			m_nStartAniOption = 0;
			m_nEndAniOption = 0;
			m_bThemeBK = false;
			m_bLayoutObj = false;
			m_strAlias = "";
			m_bVisible = true;
			m_nID = -1;
			m_Shadow = new CNoteShadow(this);
		}

		/// <summary>
		/// Each edge is mapped on its own as offset + edge * ratio, rounded half-up by Floor(x +
		/// 0.5). Example: left 11, ratio 1.5, offset 4 gives 4 + 16.5 + 0.5 = 21.
		/// </summary>
		public static void ResizeRect(Area rcSrc, ref Area rcResize, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY)
		{
			rcResize.left = (int)Math.Floor((double)((float)nOffsetX + (float)rcSrc.left * fRatioX + 0.5f));
			rcResize.right = (int)Math.Floor((double)((float)nOffsetX + (float)rcSrc.right * fRatioX + 0.5f));
			rcResize.top = (int)Math.Floor((double)((float)nOffsetY + (float)rcSrc.top * fRatioY + 0.5f));
			rcResize.bottom = (int)Math.Floor((double)((float)nOffsetY + (float)rcSrc.bottom * fRatioY + 0.5f));
		}

		/// <summary>
		/// Because width and height are scaled separately, the result keeps the rounded size.
		/// Example: X 10, Width 5, ratio 1.5, offset 0 gives left 15 and right floor(15 + 7.5 +
		/// 0.5) = 23.
		/// </summary>
		public static void ResizeRect(Rectangle rcSrc, ref Area rcResize, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY)
		{
			rcResize.left = (int)Math.Floor((double)((float)nOffsetX + (float)rcSrc.X * fRatioX + 0.5f));
			// Unlike the Area overload, right is built from the already-offset left plus the
			// scaled width. Bottom does the same with the already-offset top.
			rcResize.right = (int)Math.Floor((double)((float)rcResize.left + (float)rcSrc.Width * fRatioX + 0.5f));
			rcResize.top = (int)Math.Floor((double)((float)nOffsetY + (float)rcSrc.Y * fRatioY + 0.5f));
			rcResize.bottom = (int)Math.Floor((double)((float)rcResize.top + (float)rcSrc.Height * fRatioY + 0.5f));
		}

		/// <summary>
		/// Enum values outside the five cases keep the Pen's default dash style. The caller owns
		/// the returned Pen and must dispose it.
		/// </summary>
		public static Pen GiveMeAPen(Color clr, float fWidth, NotePenDashType nDashType)
		{
			Pen pen = new Pen(clr, fWidth);
			NotePenDashType nDashType2 = nDashType;
			switch (nDashType2)
			{
			case NotePenDashType.Solid:
				pen.DashStyle = DashStyle.Solid;
				break;
			case NotePenDashType.Dot:
				pen.DashStyle = DashStyle.Dot;
				break;
			case NotePenDashType.Dash:
				pen.DashStyle = DashStyle.Dash;
				break;
			case NotePenDashType.DashDot:
				pen.DashStyle = DashStyle.DashDot;
				break;
			case NotePenDashType.DashDotDot:
				pen.DashStyle = DashStyle.DashDotDot;
				break;
			}
			return pen;
		}

		/// <summary>
		/// HitTest numbers handles by their position in listRect, so an override must keep the
		/// order consistent with TypeOfHandle.
		/// </summary>
		protected virtual void GenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
		{
			BasicGenerateResizeHandle(rect, listRect);
		}

		/// <summary>
		/// Each handle is a 7x7 square whose top-left is 3 pixels before the point, so it is
		/// centred on that corner or edge midpoint. Handles are added clockwise from top-left,
		/// which HitTest turns into handle numbers 1 through 8.
		/// </summary>
		protected void BasicGenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
		{
			Rectangle rcTopLeft = new Rectangle(rect.Left - 3, rect.Top - 3, 7, 7);
			Rectangle rcTopRight = new Rectangle(rect.Right - 3, rect.Top - 3, 7, 7);
			Rectangle rcBottomRight = new Rectangle(rect.Right - 3, rect.Bottom - 3, 7, 7);
			Rectangle rcBottomLeft = new Rectangle(rect.Left - 3, rect.Bottom - 3, 7, 7);
			int nCenterX = (rect.Left + rect.Right) / 2;
			int nCenterY = (rect.Top + rect.Bottom) / 2;
			Rectangle rcTop = new Rectangle(nCenterX - 3, rect.Top - 3, 7, 7);
			Rectangle rcRight = new Rectangle(rect.Right - 3, nCenterY - 3, 7, 7);
			Rectangle rcBottom = new Rectangle(nCenterX - 3, rect.Bottom - 3, 7, 7);
			Rectangle rcLeft = new Rectangle(rect.Left - 3, nCenterY - 3, 7, 7);
			listRect.Add(rcTopLeft);
			listRect.Add(rcTop);
			listRect.Add(rcTopRight);
			listRect.Add(rcRight);
			listRect.Add(rcBottomRight);
			listRect.Add(rcBottom);
			listRect.Add(rcBottomLeft);
			listRect.Add(rcLeft);
		}

		protected virtual bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
		{
			return BasicPtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos);
		}

		/// <summary>
		/// GetObjPosition lets a subclass return a time-dependent position; Rectangle.Contains
		/// excludes the right and bottom edges.
		/// </summary>
		protected bool BasicPtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
		{
			Area rcResize = new Area(0, 0, 0, 0);
			ResizeRect(GetObjPosition(nCurPos), ref rcResize, nOffsetX, nOffsetY, fRatioX, fRatioY);
			Rectangle rectangle = new Rectangle(rcResize.left, rcResize.top, rcResize.right - rcResize.left, rcResize.bottom - rcResize.top);
			return rectangle.Contains(pt);
		}

		public void DrawNote(Graphics g, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, long lCurTime = -1L, int nBasicAlpha = 255)
		{
			// Thumbnail drawing shows hidden notes as well.
			if (m_bVisible || LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
			{
				// Passing -1 draws regardless of time. An attached AniInfo list also bypasses the
				// window, because visibility then comes from the list's alpha.
				if ((m_nStartTime <= lCurTime && lCurTime < m_nEndTime) || lCurTime == -1L || m_AniInfoList != null)
				{
					// The transform is saved and restored so that one note's animation transform
					// does not carry over to the next drawing call.
					Matrix transform = g.Transform;
					ModifyTransform(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
					DrawNoteRect(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nBasicAlpha);
					g.Transform = transform;
				}
			}
		}

		/// <summary>
		/// Empty in the base class; the actual rendering happens in overrides.
		/// </summary>
		public virtual void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
		{
		}

		/// <summary>
		/// In crop-image mode, crop marker images replace the resize handles.
		/// </summary>
		protected virtual void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
		{
			if (LayerWnd.m_DrawMode != NoteDrawMode.Draw_CropImage)
			{
				BasicDrawSelectOutline(g, rect, fRatio);
			}
			else
			{
				CropDrawSelectOutline(g, rect);
			}
		}

		/// <summary>
		/// Corner images are placed flush inside the rectangle's corners. Edge images sit at the
		/// midpoints, inset 6 pixels on the right and bottom edges.
		/// </summary>
		protected void CropDrawSelectOutline(Graphics g, Rectangle rect)
		{
			Pen pen = new Pen(Color.Black);
			g.DrawRectangle(pen, rect);
			g.DrawImage(Resources.NW_Crop, rect.Location);
			g.DrawImage(Resources.Horizontal_Crop, (rect.Right + rect.Left) / 2 - Resources.Vertical_Crop.Width / 2, rect.Top);
			g.DrawImage(Resources.NE_Crop, rect.Right - Resources.NE_Crop.Width, rect.Top);
			g.DrawImage(Resources.Vertical_Crop, rect.Right - 6, (rect.Top + rect.Bottom) / 2 - Resources.Vertical_Crop.Height / 2);
			g.DrawImage(Resources.SE_Crop, rect.Right - Resources.SE_Crop.Width, rect.Bottom - Resources.SE_Crop.Height);
			g.DrawImage(Resources.Horizontal_Crop, (rect.Right + rect.Left) / 2 - Resources.Vertical_Crop.Width / 2, rect.Bottom - 6);
			g.DrawImage(Resources.SW_Crop, rect.Left, rect.Bottom - Resources.SW_Crop.Height);
			g.DrawImage(Resources.Vertical_Crop, rect.Left, (rect.Bottom + rect.Top) / 2 - Resources.Vertical_Crop.Height / 2);
		}

		/// <summary>
		/// Handle outlines are drawn at width-1 and height-1 so the border stays within the 7
		/// filled pixels.
		/// </summary>
		protected void BasicDrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
		{
			Pen pen = new Pen(Color.Black);
			Brush brush = new SolidBrush(Color.White);
			g.DrawRectangle(pen, rect);
			List<Rectangle> list = new List<Rectangle>();
			GenerateResizeHandle(rect, list);
			foreach (Rectangle current in list)
			{
				g.FillRectangle(brush, current.Left, current.Top, current.Width, current.Height);
				g.DrawRectangle(pen, current.Left, current.Top, current.Width - 1, current.Height - 1);
			}
			pen.Dispose();
			brush.Dispose();
		}

		public void DrawNoteSelectOutline(Graphics g, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, long lCurTime = -1L)
		{
			if (m_bSelected)
			{
				// Example: nWidth 820, offset 10, source width 800 gives (820 - 20) / 800 = 1.0.
				// Only the X ratio is passed on to DrawSelectOutline.
				float nRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
				float nRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
				Area rcResize = new Area(0, 0, 0, 0);
				ResizeRect(GetObjPosition(lCurTime), ref rcResize, nOffsetX, nOffsetY, nRatioX, nRatioY);
				Rectangle rect = new Rectangle(rcResize.left, rcResize.top, rcResize.right - rcResize.left, rcResize.bottom - rcResize.top);
				DrawSelectOutline(g, rect, nRatioX);
			}
		}

		/// <summary>
		/// Handles are tested first and only when selected. A match returns its 1-based list
		/// position cast to TypeOfHandle. Because handles stick out 3 pixels, a press just outside
		/// the body can still hit one. Otherwise the result is All for a hit inside the body and
		/// None for a miss.
		/// </summary>
		public virtual TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos = -1)
		{
			float nRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
			float nRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
			Area rcResize = new Area(0, 0, 0, 0);
			ResizeRect(GetObjPosition(nCurPos), ref rcResize, nOffsetX, nOffsetY, nRatioX, nRatioY);
			Rectangle rectangle = new Rectangle(rcResize.left, rcResize.top, rcResize.right - rcResize.left, rcResize.bottom - rcResize.top);
			if (m_bSelected)
			{
				List<Rectangle> list = new List<Rectangle>();
				GenerateResizeHandle(rectangle, list);
				int nHandle = 1;
				foreach (Rectangle current in list)
				{
					if (current.Contains(pt))
					{
						return (TypeOfHandle)nHandle;
					}
					nHandle++;
				}
			}
			if (PtInObject(pt, nOffsetX, nOffsetY, nRatioX, nRatioY, nCurPos))
			{
				return TypeOfHandle.All;
			}
			return TypeOfHandle.None;
		}

		public virtual void NormalizeRect()
		{
			m_rcRect.NormalizeRect();
		}

		/// <summary>
		/// The base returns null, so copying yields null unless a subclass overrides this.
		/// </summary>
		public virtual CNoteObject Duplicate()
		{
			return null;
		}

		/// <summary>
		/// Selection state and m_AniInfoList are not copied. With bApplyAttribute set, this note
		/// keeps its own timing and animation settings and takes only the geometry, flags and
		/// shadow.
		/// </summary>
		public virtual void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
		{
			m_type = noteSrc.m_type;
			m_rcRect = noteSrc.m_rcRect;
			m_nID = noteSrc.m_nID;
			m_bThemeBK = noteSrc.m_bThemeBK;
			m_bLayoutObj = noteSrc.m_bLayoutObj;
			m_strAlias = noteSrc.m_strAlias;
			m_bVisible = noteSrc.m_bVisible;
			// The shadow is cloned and re-owned so that it refers to this note rather than the
			// source.
			m_Shadow = (noteSrc.m_Shadow.Clone() as CNoteShadow);
			m_Shadow.SetOwner(this);
			if (!bApplyAttribute)
			{
				m_nStartTime = noteSrc.m_nStartTime;
				m_nEndTime = noteSrc.m_nEndTime;
				m_StartAni = noteSrc.m_StartAni;
				m_EndAni = noteSrc.m_EndAni;
				m_nStartAniDuration = noteSrc.m_nStartAniDuration;
				m_nEndAniDuration = noteSrc.m_nEndAniDuration;
				m_nStartAniOption = noteSrc.m_nStartAniOption;
				m_nEndAniOption = noteSrc.m_nEndAniOption;
			}
		}

		public virtual void ClearCache()
		{
		}

		/// <summary>
		/// The base reports a 0x0 source size.
		/// </summary>
		public virtual void GetSourceSize(ref int nWidth, ref int nHeight)
		{
			nWidth = 0;
			nHeight = 0;
		}

		/// <summary>
		/// The base ignores the time; the position is fixed at m_rcRect.
		/// </summary>
		public virtual Area GetObjPosition(long lCurTime)
		{
			return m_rcRect;
		}

		public virtual void ModifyPosition(Area rcRect, int nCurPos)
		{
			m_rcRect = rcRect;
		}

		/// <summary>
		/// Checks run in this order: -1 is opaque, then the AniInfo list, then the animation flag,
		/// then the start fade, then the end fade. If the two fade windows overlap, the start fade
		/// wins. Example: start 0, duration 700, time 350 gives 350 * 255 / 700 = 127.
		/// </summary>
		protected virtual int GetCurAlpha(int nCurTime)
		{
			if (nCurTime == -1)
			{
				return 255;
			}
			if (m_AniInfoList != null)
			{
				return GetCurAlphaByAniList(nCurTime);
			}
			if (!m_bAnimation)
			{
				return 255;
			}
			if (m_StartAni == TypeOfNoteAni.Fade && m_nStartTime <= nCurTime && nCurTime < m_nStartTime + m_nStartAniDuration)
			{
				return (nCurTime - m_nStartTime) * 255 / m_nStartAniDuration;
			}
			// Example: end 1000, duration 700, time 650 gives (1000 - 650) * 255 / 700 = 127.
			if (m_EndAni == TypeOfNoteAni.Fade && m_nEndTime - m_nEndAniDuration <= nCurTime && nCurTime < m_nEndTime)
			{
				return (m_nEndTime - nCurTime) * 255 / m_nEndAniDuration;
			}
			return 255;
		}

		protected int GetCurAlphaByAniList(int nCurTime)
		{
			// Only entries acting on this exact instance are kept, compared by reference, in list
			// order.
			List<AniInfo> list = new List<AniInfo>();
			foreach (AniInfo current in m_AniInfoList)
			{
				if ((object)current.aniItem.ActObject == (object)this)
				{
					list.Add(current);
				}
			}
			if (list.Count == 0)
			{
				return 255;
			}
			int i;
			// Scanning from the end finds the last entry in list order that has started; an entry
			// with startTime -1 counts as not scheduled.
			for (i = list.Count - 1; i >= 0; i--)
			{
				if (list[i].startTime != -1 && list[i].startTime <= nCurTime)
				{
					break;
				}
			}
			int result;
			if (i >= 0)
			{
				if (list[i].aniItem.AniType == TypeOfAni.disappear)
				{
					result = 0;
				}
				else if (list[i].aniItem.AniType == TypeOfAni.fadeOut)
				{
					// Example: Duration 1000, 250 into it gives 255 - 63 = 192. The value is
					// clamped to 0 once the duration has passed.
					int nAlpha = 255 - 255 * (nCurTime - list[i].startTime) / list[i].aniItem.Duration;
					result = Math.Max(0, nAlpha);
				}
				else if (list[i].aniItem.AniType == TypeOfAni.appear)
				{
					result = 255;
				}
				else if (list[i].aniItem.AniType == TypeOfAni.fadeIn)
				{
					// Example: Duration 1000, 500 into it gives 127; the value is clamped to 255
					// after the duration.
					int nAlpha = 255 * (nCurTime - list[i].startTime) / list[i].aniItem.Duration;
					result = Math.Min(255, nAlpha);
				}
				else
				{
					result = 255;
				}
			}
			else if (list[0].aniItem.AniType == TypeOfAni.disappear || list[0].aniItem.AniType == TypeOfAni.fadeOut)
			{
				result = 255;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Only alpha is scaled and RGB is kept. Example: A 200 with ratio 128 gives 200 * 128 /
		/// 255 = 100.
		/// </summary>
		protected Color ComputeCurColor(int nAlphaRatio, Color clrBase)
		{
			return Color.FromArgb(clrBase.A * nAlphaRatio / 255, clrBase);
		}

		protected void ModifyTransform(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
		{
			if (!m_bAnimation)
			{
				return;
			}
			float nRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
			float nRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
			Area rcResize = new Area(0, 0, 0, 0);
			ResizeRect(GetObjPosition(lCurTime), ref rcResize, nOffsetX, nOffsetY, nRatioX, nRatioY);
			// Start fly, end fly, start zoom and end zoom are checked in that order, and the first
			// match returns, so at most one effect applies per frame.
			if (m_StartAni == TypeOfNoteAni.Fly && m_nStartTime <= lCurTime && lCurTime < m_nStartTime + m_nStartAniDuration)
			{
				int nFlyX = 0;
				int nFlyY = 0;
				// Options 0–3 choose the axis and distance; any other option leaves both offsets
				// zero, so no movement.
				switch (m_nStartAniOption)
				{
				case 0:
					nFlyY = rcResize.bottom;
					break;
				case 1:
					nFlyX = rcResize.left - nWidth;
					break;
				case 2:
					nFlyY = rcResize.top - nHeight;
					break;
				case 3:
					nFlyX = rcResize.right;
					break;
				}
				// Fly-in offset shrinks linearly to zero over the start animation. Example:
				// duration 700 and 350 into it moves the note back by half of nFlyX or nFlyY. With
				// option 0 that puts it rcResize.bottom pixels lower at the start. Integer math
				// divides before the float cast, so the step is whole pixels.
				g.TranslateTransform((float)(-nFlyX * (m_nStartAniDuration + m_nStartTime - lCurTime) / m_nStartAniDuration), (float)(-nFlyY * (m_nStartAniDuration + m_nStartTime - lCurTime) / m_nStartAniDuration));
				return;
			}
			if (m_EndAni == TypeOfNoteAni.Fly && m_nEndTime - m_nEndAniDuration <= lCurTime && lCurTime < m_nEndTime)
			{
				int nFlyX = 0;
				int nFlyY = 0;
				switch (m_nEndAniOption)
				{
				case 0:
					nFlyY = rcResize.bottom;
					break;
				case 1:
					nFlyX = rcResize.left - nWidth;
					break;
				case 2:
					nFlyY = rcResize.top - nHeight;
					break;
				case 3:
					nFlyX = rcResize.right;
					break;
				}
				// Fly-out offset grows linearly from zero at m_nEndTime - m_nEndAniDuration to the
				// full nFlyX or nFlyY at m_nEndTime.
				g.TranslateTransform((float)(-nFlyX * (lCurTime - (m_nEndTime - m_nEndAniDuration)) / m_nEndAniDuration), (float)(-nFlyY * (lCurTime - (m_nEndTime - m_nEndAniDuration)) / m_nEndAniDuration));
				return;
			}
			if (m_StartAni == TypeOfNoteAni.Zoom && m_nStartTime <= lCurTime && lCurTime < m_nStartTime + m_nStartAniDuration)
			{
				// Scale grows from 0 to 1 over the start window; example: 350 of 700 gives 0.5. An
				// exact 0 is replaced by 0.01 to avoid a zero scale.
				float fScale = (float)(lCurTime - m_nStartTime) / (float)m_nStartAniDuration;
				if (fScale == 0f)
				{
					fScale = 0.01f;
				}
				// Translating to the centre, scaling, then translating back makes the zoom centred
				// on the note rather than on the canvas origin.
				g.TranslateTransform((float)((rcResize.left + rcResize.right) / 2), (float)((rcResize.top + rcResize.bottom) / 2));
				g.ScaleTransform(fScale, fScale);
				g.TranslateTransform((float)(-(float)((rcResize.left + rcResize.right) / 2)), (float)(-(float)((rcResize.top + rcResize.bottom) / 2)));
				return;
			}
			if (m_EndAni == TypeOfNoteAni.Zoom && m_nEndTime - m_nEndAniDuration <= lCurTime && lCurTime < m_nEndTime)
			{
				// Scale shrinks from 1 toward 0 as lCurTime approaches m_nEndTime.
				float fScale = (float)(m_nEndTime - lCurTime) / (float)m_nEndAniDuration;
				if (fScale == 0f)
				{
					fScale = 0.01f;
				}
				g.TranslateTransform((float)((rcResize.left + rcResize.right) / 2), (float)((rcResize.top + rcResize.bottom) / 2));
				g.ScaleTransform(fScale, fScale);
				g.TranslateTransform((float)(-(float)((rcResize.left + rcResize.right) / 2)), (float)(-(float)((rcResize.top + rcResize.bottom) / 2)));
			}
		}

		/// <summary>
		/// The trimmed side moves to nTargetPos and loses its animation, so the cut edge appears or
		/// disappears without an effect. Example: trimming right at 600 on a 0–1000 note gives a
		/// 0–600 window with no end animation.
		/// </summary>
		public virtual void SplitTrim(int nTargetPos, bool bTrimRight)
		{
			if (bTrimRight)
			{
				m_nEndTime = nTargetPos;
				m_EndAni = TypeOfNoteAni.NoEffect;
			}
			else
			{
				m_nStartTime = nTargetPos;
				m_StartAni = TypeOfNoteAni.NoEffect;
			}
		}
	}
}
