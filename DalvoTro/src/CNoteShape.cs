/*
 * Draws one note as a filled shape with a border and text on top, and answers hit tests against
 * that same geometry. DrawNoteRect scales the note rectangle into view space, fills it through
 * GetCurBrush and FillShape, strokes it through DrawShape, then draws the text inside the
 * rectangle from GetResizedTextRect. Subclasses supply the geometry through the virtual hooks:
 * GetGraphicsPath, GetShapeTextArea, ExtentCallOutPos and PrepareShapeExtraData. Outside thumbnail
 * mode, radial gradient fills are rendered once at full opacity into a bitmap held by
 * m_shapeCache, then blended at the current alpha on later draws. HitTest and PtInObject reuse the
 * text rectangle and the path that drawing uses.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DalvoTro.Notes
{
    /// <summary>
    /// Base for notes that have a fill, a border and a text block; the public fields are copied one
    /// by one by CopyData.
    /// </summary>
    public class CNoteShape : CNoteObject
    {

        /// <summary>
        /// When false, DrawNoteRect skips the fill, and PtInObject tests only the outline.
        /// </summary>
        public bool         m_bFillBackground;
        /// <summary>
        /// Solid fill color; it is also the start color of either gradient.
        /// </summary>
        public Color        m_clrBKColor;
        /// <summary>
        /// Text content, font, alignment and padding; its shadow is owned by this shape.
        /// </summary>
        public CNoteText    m_ntNoteText;
        /// <summary>
        /// Border width in source units, scaled by the horizontal ratio when drawn; zero or less
        /// draws no border.
        /// </summary>
        public int          m_nBorderWidth;
        public Color        m_clrBorderColor;
        public NotePenDashType  m_BorderDashType;
        /// <summary>
        /// Chooses between a solid, linear or radial fill in GetCurBrush.
        /// </summary>
        public GradientType m_gtGradientType;
        public Color        m_clrGradientEnd;
        /// <summary>
        /// Stored as an int and cast to LineadGradientDirection or RadiusGradientDirection
        /// depending on m_gtGradientType, so one value means different directions for the two
        /// kinds.
        /// </summary>
        public int          m_nGradientDirection;

        /// <summary>
        /// Holds the last rendered radial gradient bitmap and the settings it was rendered with.
        /// </summary>
        protected CShapCache m_shapeCache;

        /// <summary>
        /// Defaults are an opaque yellow fill, a solid red border 3 units wide, no gradient and a
        /// black gradient end color.
        /// </summary>
        public CNoteShape(TypeOfNote type) : base(type)
        {
            m_bFillBackground   = true;
            int nAlpha = 255;
            m_clrBKColor = Color.FromArgb(nAlpha, 255, 255, 0);
            m_ntNoteText   = new CNoteText();
            // The shadow is built with this shape and the text block, so it must be created after
            // m_ntNoteText.
            m_ntNoteText.m_TextShadow = new CNoteTextShadow(this, m_ntNoteText);
            m_nBorderWidth  = 3;
            m_clrBorderColor = Color.Red;
            m_BorderDashType = NotePenDashType.Solid;
            m_gtGradientType = GradientType.None;
            m_clrGradientEnd = Color.FromArgb(nAlpha, Color.Black);
            m_nGradientDirection = 0;

            m_shapeCache = new CShapCache();
        }

        #region virtual utility
        /// <summary>
        /// The base uses the whole note rectangle as the text area; overrides can narrow it for
        /// shapes whose interior is smaller.
        /// </summary>
        protected virtual void  GetShapeTextArea(ref Area rcShape)
        {
            rcShape.top    = m_rcRect.top;
            rcShape.right  = m_rcRect.right;
            rcShape.bottom = m_rcRect.bottom;
            rcShape.left   = m_rcRect.left;
        }

        /// <summary>
        /// The base draws and fills the shape's path; a shape without a path shows only its text.
        /// </summary>
        protected virtual void  DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio) { GraphicsPath path = GetGraphicsPath(rect, fRatio, false); if (path != null) g.DrawPath(pen, path); }
        /// <summary>
        /// Passes true for bForFillPath so an override can return a different path for filling than
        /// for stroking; a null path fills nothing.
        /// </summary>
        protected virtual void  FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio) { GraphicsPath path = GetGraphicsPath(rect, fRatio, true); if (path != null) g.FillPath(brush, path); }
        /// <summary>
        /// Returns the rectangle that gradients and the fill cache span; the base leaves it
        /// unchanged.
        /// </summary>
        protected virtual Rectangle ExtentCallOutPos(Rectangle rc) { return rc; }
        /// <summary>
        /// Lets a subclass record extra geometry so that the fill cache can tell two renders apart.
        /// </summary>
        protected virtual void PrepareShapeExtraData(CShapeExtraData shapeExtraData) { }
        /// <summary>
        /// The base has no path, so DrawShape and FillShape draw nothing and PtInObject falls back
        /// to BasicPtInObject.
        /// </summary>
        protected virtual GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            return null;
        }
        #endregion
        #region Brush utility
        /// <summary>
        /// Builds a two-point gradient across rc whose start and end corners or edges follow the
        /// direction. Any direction value not listed yields null.
        /// </summary>
        public static Brush CreateLinearGradientBrush(Rectangle rc, Color clrGradientBegin, Color clrGradientEnd, LineadGradientDirection nGradientDirection)
        {
            int     left = rc.Left;
            int     right = rc.Right;
            int     top = rc.Top;
            int     bottom = rc.Bottom;
            Brush   brush = null;

            switch (nGradientDirection)
            {
                case LineadGradientDirection.LeftTop_RightBottom:
                    brush = new LinearGradientBrush(new Point(left, top), new Point(right, bottom), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.Top_Bottom:
                    // Vertical and horizontal cases fix the other coordinate at 0, since only the
                    // axis between the two points matters for the gradient.
                    brush = new LinearGradientBrush(new Point(0, top), new Point(0, bottom), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.RightTop_LeftBottom:
                    brush = new LinearGradientBrush(new Point(right, top), new Point(left, bottom), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.Left_Right:
                    brush = new LinearGradientBrush(new Point(left, 0), new Point(right, 0), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.Right_Left:
                    brush = new LinearGradientBrush(new Point(right, 0), new Point(left, 0), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.LeftBottom_RightTop:
                    brush = new LinearGradientBrush(new Point(left, bottom), new Point(right, top), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.Bottom_Top:
                    brush = new LinearGradientBrush(new Point(0, bottom), new Point(0, top), clrGradientBegin, clrGradientEnd);
                    break;
                case LineadGradientDirection.RightBottom_LeftTop:
                    brush = new LinearGradientBrush(new Point(right, bottom), new Point(left, top), clrGradientBegin, clrGradientEnd);
                    break;
            }

            return brush;
        }

        /// <summary>
        /// Builds a path gradient over an ellipse enlarged by √2, which passes through the
        /// rectangle's corners so the whole rectangle is covered. For a 100×50 rectangle at 0,0,
        /// the ellipse is about 141.4×70.7, placed at -20.7,-10.35.
        /// </summary>
        public static Brush CreateRadiusGradientBrush(Rectangle rc, Color clrGradientBegin, Color clrGradientEnd, RadiusGradientDirection  nGradientDirection)
        {
            GraphicsPath path = new GraphicsPath();

            float sqrt2 = (float)Math.Sqrt(2f);
            path.AddEllipse(rc.Left - (sqrt2 - 1) * rc.Width / 2,
                             rc.Top - (sqrt2 - 1) * rc.Height / 2, 
                                    sqrt2 * rc.Width,
                                    sqrt2 * rc.Height);
            PathGradientBrush brush = new PathGradientBrush(path);

            brush.CenterColor = clrGradientBegin;
            // A single surround color makes the whole ellipse edge fade to the end color.
            brush.SurroundColors = new Color[] { clrGradientEnd };

            switch (nGradientDirection)
            {
                case RadiusGradientDirection.FromRightBottom:
                    brush.CenterPoint = new PointF(rc.Right, rc.Bottom);
                    break;
                case RadiusGradientDirection.FromLeftBottom:
                    brush.CenterPoint = new PointF(rc.Left, rc.Bottom);
                    break;
                case RadiusGradientDirection.FromCenter:
                    // Integer division picks the center, so a span from 0 to 101 centers on 50; an
                    // unlisted direction keeps the brush's default center point.
                    brush.CenterPoint = new PointF((rc.Left + rc.Right) / 2, (rc.Top + rc.Bottom) / 2);
                    break;
                case RadiusGradientDirection.FromRightTop:
                    brush.CenterPoint = new PointF(rc.Right, rc.Top);
                    break;
                case RadiusGradientDirection.FromLeftTop:
                    brush.CenterPoint = new PointF(rc.Left, rc.Top);
                    break;
            }
            // The brush was built from the path, so the path can be released here, before the
            // brush is returned.
            path.Dispose();
            return brush;
        }

        /// <summary>
        /// Returns a new brush that the caller must dispose. nGlobalAlpha is applied to the colors
        /// through ComputeCurColor; DrawNoteRect passes 255 when it fills the cache bitmap.
        /// </summary>
        protected Brush GetCurBrush(int nGlobalAlpha, Rectangle rc)
        {
            if (m_gtGradientType == GradientType.Linear)
            {
                // Gradients span the extended rectangle, so a shape with an extension shows a
                // single gradient over its full extent.
                rc = ExtentCallOutPos(rc);
                Color clrGradientBegin = ComputeCurColor(nGlobalAlpha, m_clrBKColor);
                Color clrGradientEnd = ComputeCurColor(nGlobalAlpha, m_clrGradientEnd);

                return CreateLinearGradientBrush(rc, clrGradientBegin, clrGradientEnd, (LineadGradientDirection)m_nGradientDirection);
            }
            else if (m_gtGradientType == GradientType.Radius)
            {
                rc = ExtentCallOutPos(rc);
                Color clrGradientBegin = ComputeCurColor(nGlobalAlpha, m_clrBKColor);
                Color clrGradientEnd = ComputeCurColor(nGlobalAlpha, m_clrGradientEnd);

                return CreateRadiusGradientBrush(rc, clrGradientBegin, clrGradientEnd, (RadiusGradientDirection)m_nGradientDirection);
            }
            
            // Any gradient type other than Linear or Radius falls back to a solid fill in the
            // background color.
            return new SolidBrush(ComputeCurColor(nGlobalAlpha, m_clrBKColor));

        }
        #endregion
        #region Text-related functions
        /// <summary>
        /// Returns the unscaled text layout box: the shape's text area shrunk by the padding, with
        /// its vertical extent stretched by 5000 units. Only the edge that matches the line
        /// alignment stays fixed, so text can overflow the shape.
        /// </summary>
        private Area GetTextDrawArea()
        {
            Area rcShape = new Area(0, 0, 0, 0);
            GetShapeTextArea(ref rcShape);

            Area rcText = new Area(rcShape.left    + m_ntNoteText.m_rcPadding.left,
                                   rcShape.top     + m_ntNoteText.m_rcPadding.top,
                                   rcShape.right   - m_ntNoteText.m_rcPadding.right,
                                   rcShape.bottom  - m_ntNoteText.m_rcPadding.bottom);

            // Near keeps the top and sets the bottom to 5000; Far keeps the bottom and sets the
            // top to -5000; Center grows both edges by 5000 so the middle stays put.
            switch (m_ntNoteText.m_LineAlignment)
            {
                case StringAlignment.Near:
                    rcText.bottom   = 5000;
                    break;
                case StringAlignment.Center:
                    rcText.top     -= 5000;
                    rcText.bottom  += 5000;
                    break;
                case StringAlignment.Far:
                    rcText.top      = -5000;
                    break;
            }

            return rcText;
        }
        /// <summary>
        /// Maps the text layout box into view space using the same ratios as DrawNoteRect. With a
        /// view width of 1000, an offset of 100 and a source width of 400, the ratio is 800/400 =
        /// 2, so a left edge of 10 lands at 100 + 20 = 120.
        /// </summary>
        public RectangleF GetResizedTextRect(int nOffsetX, int nOffsetY, 
            int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            // calculate first rectangle position
            Area rcText = GetTextDrawArea();

            // set rectangle
            RectangleF rect;
            rect = new RectangleF();
            rect.X = nOffsetX + rcText.left * fRatioX;
            rect.Y = nOffsetY + rcText.top * fRatioY;
            rect.Width = (rcText.right - rcText.left) * fRatioX;
            rect.Height = (rcText.bottom - rcText.top) * fRatioY;
            // The scaled rectangle goes through Global.NormalizeRectangle before it is returned.
            Global.NormalizeRectangle(ref rect);

            return rect;
        }
        /// <summary>
        /// Text ending in a line break gets a trailing space so that the empty last line has
        /// content when measured and drawn; empty text is returned unchanged.
        /// </summary>
        protected string GetDrawString()
        {
            string drawString = m_ntNoteText.m_strText;
            if (drawString.Length > 0 && drawString[drawString.Length - 1] == '\n')
            {
                drawString = drawString + " ";
            }
            return drawString;
        }
        #endregion
        /// <summary>
        /// Draws in this order: fill, border, then text. nBasicAlpha scales the note's own alpha at
        /// the current time.
        /// </summary>
        public override void DrawNoteRect(Graphics g,
            long   lCurTime, int nOffsetX, int nOffsetY,
            int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            Area rcDrawPos = new Area(0, 0, 0, 0);
            ResizeRect(m_rcRect, ref rcDrawPos, nOffsetX, nOffsetY, fRatioX, fRatioY);

            // Integer math combines the two alphas; for example, 200 × 128 / 255 gives 100. A
            // result of 0 skips drawing entirely.
            int alpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            if(alpha == 0) // Not visible.
                return;

            // A rectangle with zero width or height after scaling draws nothing, not even its
            // text.
            if (rcDrawPos.right - rcDrawPos.left == 0 || rcDrawPos.bottom - rcDrawPos.top == 0)
                return ;

            // Half pixel offset is set only around the fill and restored afterwards, so the border
            // and text keep the caller's mode.
            if(m_bFillBackground)
            {
                PixelOffsetMode oldPixelOffsetMode = g.PixelOffsetMode;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                Rectangle rect = new Rectangle(rcDrawPos.left, rcDrawPos.top,
                    rcDrawPos.right - rcDrawPos.left, rcDrawPos.bottom - rcDrawPos.top);
                // Radial fills outside thumbnail mode use the bitmap cache; linear and solid fills
                // are drawn directly each time.
                if (m_gtGradientType == GradientType.Radius
                    && LayerWnd.m_DrawMode != NoteDrawMode.Draw_Thumbnail) // Support cache mechanism.
                {
                    // The cache bitmap covers the extended rectangle, which may be larger than the
                    // shape rectangle.
                    Rectangle rectCache = ExtentCallOutPos(rect);
                    Global.NormalizeRectangle(ref rectCache);
                    CShapeExtraData shapeData = new CShapeExtraData();
                    PrepareShapeExtraData(shapeData);

                    // Everything that affects the rendered pixels is passed as the cache key; a
                    // null result means the bitmap is rendered now and stored with the same
                    // values.
                    Bitmap bmpCached = m_shapeCache.GetCache(rectCache, m_clrBKColor, m_gtGradientType,
                                                             m_clrGradientEnd, m_nGradientDirection, shapeData);
                    if (bmpCached == null)
                    {
                        bmpCached = new Bitmap(rectCache.Width, rectCache.Height);
                        using (Graphics gCached = Graphics.FromImage(bmpCached))
                        {
                            gCached.SmoothingMode = SmoothingMode.AntiAlias;
                            gCached.PixelOffsetMode = PixelOffsetMode.Half;

                            // Shifts drawing so that the top-left of the extended rectangle lands
                            // on pixel 0,0 of the bitmap.
                            gCached.TranslateTransform(-rectCache.Left, -rectCache.Top);

                            // The cached bitmap is always rendered at full opacity; the alpha is
                            // applied when it is drawn, so alpha changes do not invalidate the
                            // cache.
                            Brush brushCached = GetCurBrush(255, rect);
                            FillShape(gCached, brushCached, rect, fRatioX);
                            brushCached.Dispose();

                            gCached.TranslateTransform(rectCache.Left, rectCache.Top);
                        }
                        m_shapeCache.SetCache(bmpCached, m_clrBKColor, m_gtGradientType,
                                              m_clrGradientEnd, m_nGradientDirection, shapeData);
                    }

                    if (alpha == 255)
                    {
                        g.DrawImage(bmpCached, rectCache, 0, 0, bmpCached.Width, bmpCached.Height, GraphicsUnit.Pixel);
                    }
                    else
                    {
                        ImageAttributes imgAttribute = new ImageAttributes();
                        ColorMatrix colorMatrix = new ColorMatrix();
                        // Scaling only the alpha row of the color matrix fades the cached bitmap
                        // uniformly; for example, alpha 100 gives a factor of about 0.39.
                        colorMatrix.Matrix33 = (float)alpha / 255f;
                        imgAttribute.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default,
                                                             ColorAdjustType.Bitmap);
                        g.DrawImage(bmpCached, rectCache,
                            0, 0, bmpCached.Width, bmpCached.Height, GraphicsUnit.Pixel,
                            imgAttribute);
                    }
                }
                else
                {
                    // Without the cache, the alpha is baked into the brush colors instead.
                    Brush brushFill = GetCurBrush(alpha, rect);
                    FillShape(g, brushFill, rect, fRatioX);
                    brushFill.Dispose();
                }
                g.PixelOffsetMode = oldPixelOffsetMode;
            }

            // The border is stroked with the subclass path or shape at the same draw rectangle
            // used for the fill.
            if ( m_nBorderWidth > 0 )
            {
                // The pen width scales with the horizontal ratio only, so a 3-unit border at ratio
                // 2 is 6 pixels wide.
                Pen pen = CNoteObject.GiveMeAPen(ComputeCurColor(alpha, m_clrBorderColor), m_nBorderWidth * fRatioX, m_BorderDashType);
                Rectangle rect = new Rectangle(rcDrawPos.left, rcDrawPos.top, rcDrawPos.right - rcDrawPos.left, rcDrawPos.bottom - rcDrawPos.top);
                DrawShape(g, pen, rect, fRatioX);
            }

            // The font size scales with the horizontal ratio, matching the pen width.
            Font   font   = new Font(m_ntNoteText.m_fontFamily, m_ntNoteText.m_fFontSize * fRatioX, m_ntNoteText.m_fontStyle);
            Brush  brush  = new SolidBrush(ComputeCurColor(alpha, m_ntNoteText.m_clrColor));

            // The text is laid out in the stretched text box, and the StringFormat alignment
            // places it inside that box.
            RectangleF rect2 = GetResizedTextRect(nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
            StringFormat format = new StringFormat();
            format.Alignment     = m_ntNoteText.m_Alignment;
            format.LineAlignment = m_ntNoteText.m_LineAlignment;
            bool bTextInfoShared = false;

            if (!rect2.IsEmpty)
            {
                g.DrawString(GetDrawString(), font, brush, rect2, format);

                // When the text editor owns this note, it receives the exact font, rectangle and
                // format used here, then draws its selection over the text.
                if (LayerWnd.m_DrawMode != NoteDrawMode.Draw_Thumbnail
                    && LayerWnd.m_TextEditor != null && LayerWnd.m_TextEditor.IsOwned(this))
                {
                    LayerWnd.m_TextEditor.InitTextInfo(font, rect2, format);
                    bTextInfoShared = true;
                    LayerWnd.m_TextEditor.DrawSelectionText(g);
                }
            }
            brush.Dispose();
            // The text editor may keep the font and format it was given, so they are kept alive
            // then.
            if (!bTextInfoShared)
            {
                font.Dispose();
                format.Dispose();
            }
            
            return;
        }
        #region Click Point Hit Test
        /// <summary>
        /// Refines the base handle test: when the base reports the whole object or nothing, a point
        /// over the actual text yields OnText.
        /// </summary>
        public override TypeOfHandle HitTest(Point pt,
            int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            TypeOfHandle HitState = base.HitTest(pt,nOffsetX,nOffsetY,nWidth,nHeight,nSrcWidth,nSrcHeight,nCurPos);

            if (HitState == TypeOfHandle.All || HitState == TypeOfHandle.None)
            {
                // The layout box is stretched vertically, so the drawn text extent is measured and
                // positioned with the same alignment rules to get a box that hugs the text.
                RectangleF rect = GetResizedTextRect(nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
                float      fRatio = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;

                // Creating font.
                Font       font = new Font(m_ntNoteText.m_fontFamily, m_ntNoteText.m_fFontSize * fRatio, m_ntNoteText.m_fontStyle);
                StringFormat format = new StringFormat();
                format.Alignment     = m_ntNoteText.m_Alignment;
                format.LineAlignment = m_ntNoteText.m_LineAlignment;

                // Temp Gr Object.
                Bitmap bmp = new Bitmap(1, 1);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Get string rectangle.
                    SizeF size = g.MeasureString(GetDrawString(), font, (int)rect.Width, format);
                    // The measured size starts at the layout box's top-left; the switches below
                    // shift it the way StringFormat aligns it when drawing.
                    RectangleF testingRect = new RectangleF(rect.Left, rect.Top, size.Width, size.Height);
                    switch (m_ntNoteText.m_Alignment)
                    {
                        case StringAlignment.Center:
                            testingRect.X += (rect.Width - testingRect.Width) / 2;
                            break;
                        case StringAlignment.Far:
                            testingRect.X = rect.Right - testingRect.Width;
                            break;
                        case StringAlignment.Near:
                            break;
                    }
                    switch (m_ntNoteText.m_LineAlignment)
                    {
                        case StringAlignment.Center:
                            testingRect.Y += (rect.Height - testingRect.Height) / 2;
                            break;
                        case StringAlignment.Far:
                            testingRect.Y = rect.Bottom - testingRect.Height;
                            break;
                        case StringAlignment.Near:
                            break;
                    }
                    
                    // A text hit replaces None as well as All, so clicking text outside the shape
                    // still counts.
                    if (testingRect.Contains(pt))
                    {
                        HitState = TypeOfHandle.OnText;
                    }
                }
                bmp.Dispose();
            }
            return HitState;
        }
        #endregion Click Point Hit Test
        /// <summary>
        /// Tests against the note's position at nCurPos, not m_rcRect, so a note that moves over
        /// time is hit where it is shown at that moment.
        /// </summary>
        protected override bool PtInObject(
            Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area rcDrawPos = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(nCurPos), ref rcDrawPos, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle rect = new Rectangle(rcDrawPos.left, rcDrawPos.top,
                    rcDrawPos.right - rcDrawPos.left, rcDrawPos.bottom - rcDrawPos.top);
            // Requests the fill path when the background is filled, and the stroke path otherwise.
            GraphicsPath gPath = GetGraphicsPath(rect, fRatioX, m_bFillBackground);
            if (gPath == null)
            {
                // A shape without a path uses the generic rectangle test.
                return BasicPtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos);
            }
            else if (m_bFillBackground && gPath.IsVisible(pt))
            {
                return true;
            }
            else if (gPath.IsOutlineVisible(pt, new Pen(Color.Black, m_nBorderWidth * fRatioX + 4)))
            {
                // The outline is tested with the border width plus 4 pixels, so a thin or unfilled
                // border stays clickable; a 3-unit border at ratio 2 gives a 10-pixel band.
                return true;
            }
            return false;
        }

        public override CNoteObject Duplicate()
        {
            return null;
        }
        /// <summary>
        /// Copies the base data first, then copies the shape fields only when the source is also a
        /// CNoteShape.
        /// </summary>
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteShape)
            {
                CNoteShape node = (CNoteShape)noteSrc;
                m_bFillBackground = node.m_bFillBackground;
                m_clrBKColor = node.m_clrBKColor;
                m_ntNoteText.CopyData(node.m_ntNoteText, bApplyAttribute);
                // After copying, the text shadow is re-pointed at this shape, so it does not stay
                // tied to the source.
                m_ntNoteText.m_TextShadow.SetOwner(this);
                m_nBorderWidth = node.m_nBorderWidth;
                m_clrBorderColor = node.m_clrBorderColor;
                m_BorderDashType = node.m_BorderDashType;
                m_gtGradientType = node.m_gtGradientType;
                m_clrGradientEnd = node.m_clrGradientEnd;
                m_nGradientDirection = node.m_nGradientDirection;
            }
        }
    }
}
