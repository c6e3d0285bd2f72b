/*
 * Paints a WinForms button from caller-supplied bitmaps, chosen by state: disabled, pressed,
 * hovered or normal. The mouse overrides keep two flags, m_bPress and m_bHover, and call Refresh
 * so OnPaint picks the state again at once. When no hover or press bitmap is set, OnPaint draws a
 * rounded, gradient background with DrawHoverBtn or DrawPressBtn and lays the normal bitmap over
 * it. A disabled image is derived once from the normal bitmap and cached. With no bitmap for the
 * current state, painting falls back to the base Button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace DalvoTro
{
    internal class ImageButton : Button
    {
        private Bitmap m_bmpNormal;
        private Bitmap m_bmpHover;
        private Bitmap m_bmpPress;
        private Bitmap m_bmpDisable;
        /// <summary>
        /// m_bPress holds from mouse down to mouse up, and m_bHover tracks whether the pointer is
        /// over the button; the pressed look needs both.
        /// </summary>
        private bool m_bPress;
        private bool m_bHover;
        /// <summary>
        /// The Selected colors serve DrawHoverBtn and the Pressed colors serve DrawPressBtn. BgOut
        /// is the solid fill and the gradient's edge, BgCenter is the gradient's center, BorderOut
        /// and BorderIn are the two outlines, and GlossyNorth and GlossySouth are the top and
        /// bottom of the shine band.
        /// </summary>
        private Color ButtonSelectedBgOut;
        private Color ButtonSelectedBgCenter;
        private Color ButtonSelectedBorderOut;
        private Color ButtonSelectedBorderIn;
        private Color ButtonSelectedGlossyNorth;
        private Color ButtonSelectedGlossySouth;
        private Color ButtonPressedBgOut;
        private Color ButtonPressedBgCenter;
        private Color ButtonPressedBorderOut;
        private Color ButtonPressedBorderIn;
        private Color ButtonPressedGlossyNorth;
        private Color ButtonPressedGlossySouth;

        public ImageButton()
        {
	        //Hover - 按鈕
            ButtonSelectedBgOut = Color.FromArgb(255, 214, 70);
            ButtonSelectedBgCenter = Color.FromArgb(255, 234, 172);
            ButtonSelectedBorderOut = Color.FromArgb(194, 169, 120);
            ButtonSelectedBorderIn = Color.FromArgb(255, 242, 199);
            ButtonSelectedGlossyNorth = Color.FromArgb(255, 253, 219);
            ButtonSelectedGlossySouth = Color.FromArgb(255, 231, 147);
	        //Press - 按鈕
            ButtonPressedBgOut = Color.FromArgb(248, 143, 44);
            ButtonPressedBgCenter = Color.FromArgb(253, 241, 176);
            ButtonPressedBorderOut = Color.FromArgb(142, 129, 101);
            ButtonPressedBorderIn = Color.FromArgb(249, 198, 90);
            ButtonPressedGlossyNorth = Color.FromArgb(253, 213, 168);
            ButtonPressedGlossySouth = Color.FromArgb(251, 176, 98);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // BackColor is cleared first because a centered bitmap may cover only part of the
            // control.
            Brush brushBack = new SolidBrush(this.BackColor);
            pevent.Graphics.FillRectangle(brushBack, pevent.ClipRectangle);
            brushBack.Dispose();


            Bitmap bmp = null;
            if (this.Enabled == false)
            {
                // The derived image is stored in m_bmpDisable, so later disabled paints reuse it
                // rather than converting again.
                if (m_bmpDisable == null && m_bmpNormal != null)
                {
                    m_bmpDisable = (Bitmap)RibbonRenderer.CreateDisabledImage(m_bmpNormal);
                }
                bmp = m_bmpDisable;
            }
            else if (m_bPress && m_bHover) // Press
            {
                // This branch is taken only while the button is pressed and the pointer is still
                // over it.
                bmp  = m_bmpPress;
                if(bmp == null && m_bmpNormal != null)
                {
                    // The drawn background goes first so that the normal bitmap painted afterwards
                    // lands on top of it.
                    DrawPressBtn(pevent.Graphics);
                    bmp = m_bmpNormal;
                }
                
            }
            else if ( m_bHover || (m_bPress  && !m_bHover))  // Hover
            {
                // This branch is reached when hovered but not pressed, or pressed with the pointer
                // dragged off the button. For example, pressing and then moving outside gives
                // m_bPress true and m_bHover false, and the button shows the hover look.
                bmp = m_bmpHover;
                if (bmp == null && m_bmpNormal != null)
                {
                    DrawHoverBtn(pevent.Graphics);
                    bmp = m_bmpNormal;
                }
            }
            else // Normal
            {
                 bmp = m_bmpNormal;
            }

            // This point is reached when the state has no bitmap and no normal bitmap exists to
            // fall back on. base.OnPaint then draws the standard button, text included.
            if (bmp == null)
            {
                base.OnPaint(pevent);
                return;
            }

            Rectangle clientRect = this.ClientRectangle;
            // The bitmap is centered at its own size and never scaled. For example, a 100x40
            // client with a 32x32 bitmap gives the rectangle (34, 4, 32, 32).
            Rectangle rect = new Rectangle((clientRect.Width - bmp.Width) / 2, (this.ClientRectangle.Height - bmp.Height)/2, bmp.Width, bmp.Height);
            pevent.Graphics.DrawImage(bmp, rect);

            // On this bitmap path, text is drawn only for MiddleLeft alignment; any other
            // TextAlign shows no text.
            if (this.Text.Length > 0 && this.TextAlign == ContentAlignment.MiddleLeft)
            {
                Rectangle textRect = this.ClientRectangle;
                textRect.X += this.Padding.Left;
                textRect.Y += this.Padding.Top;
                // Padding shrinks the text area on each side; for example, padding 5 on a 100-wide
                // client leaves a 90-wide area starting at x 5.
                textRect.Width  = textRect.Width - this.Padding.Horizontal;
                textRect.Height = textRect.Height - this.Padding.Vertical;

                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment  = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                pevent.Graphics.DrawString(this.Text, this.Font, Brushes.Black, textRect, drawFormat);

            }
        }

        /// <summary>
        /// Builds a closed outline clockwise from the top edge, replacing each flagged corner with
        /// a quarter arc. Corners whose flag is missing stay square, so passing no flags yields a
        /// plain rectangle.
        /// </summary>
        public static GraphicsPath RoundRectangle(Rectangle r, int radius, Corners corners)
        {
            GraphicsPath gp = new GraphicsPath();

            // AddArc takes the bounding box of a full ellipse, so the box side is twice the
            // radius; radius 3 gives a 6x6 box per corner.
            int dime = radius * 2;

            int nwRad = ((corners & Corners.NorthWest) == Corners.NorthWest) ? dime : 0;
            int neRad = ((corners & Corners.NorthEast) == Corners.NorthEast) ? dime : 0;
            int seRad = ((corners & Corners.SouthEast) == Corners.SouthEast) ? dime : 0;
            int swRad = ((corners & Corners.SouthWest) == Corners.SouthWest) ? dime : 0;

            // Each straight edge stops where the neighbouring arc's box begins. Within one figure,
            // GraphicsPath joins consecutive segments, so lines and arcs form a continuous
            // outline.
            gp.AddLine(r.Left + nwRad, r.Top, r.Right - neRad, r.Top); //North Line

            if (neRad > 0) gp.AddArc(Rectangle.FromLTRB(r.Right - neRad, r.Top, r.Right, r.Top + neRad), -90, 90); //NorthEast Corner

            gp.AddLine(r.Right, r.Top + neRad, r.Right, r.Bottom - seRad); //East Line

            if (seRad > 0) gp.AddArc(Rectangle.FromLTRB(r.Right - seRad, r.Bottom - seRad, r.Right, r.Bottom), 0, 90); //SouthEast Corner

            gp.AddLine(r.Right - seRad, r.Bottom, r.Left + swRad, r.Bottom); //South Line

            if (swRad > 0) gp.AddArc(Rectangle.FromLTRB(r.Left, r.Bottom - swRad, r.Left + swRad, r.Bottom), 90, 90); //SouthWest Corner

            gp.AddLine(r.Left, r.Bottom - swRad, r.Left, r.Top + nwRad); //West Line

            if (nwRad > 0) gp.AddArc(Rectangle.FromLTRB(r.Left, r.Top, r.Left + nwRad, r.Top + nwRad), 180, 90); //NorthWest Corner

            // CloseFigure joins the final arc back to the start of the top line.
            gp.CloseFigure();

            return gp;
        } // RoundRectangle

       // Hover 
        private void DrawHoverBtn(Graphics g)
        {
            // The hover background is built in layers: a solid rounded fill, a radial glow clipped
            // to the button, the outer and inner outlines, and a shine band across the top.
            Rectangle r = this.ClientRectangle;

            // Right and Bottom are pulled in by one so that a one-pixel stroke on the outline
            // stays inside the client area, whose last pixel column is Width - 1. The inner
            // rectangle sits one pixel further in.
            Rectangle rRoundOut = Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1);
            Rectangle rRoundIn = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Bottom - 2);
            // The shine covers the top 36% of the height; for a height of 40,
            // Convert.ToInt32(14.4) is 14, so the band runs from y 1 to 14.
            Rectangle rRoundGlossy = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Top + Convert.ToInt32(r.Height * 0.36));

            Corners allCorners = Corners.All;
            using (GraphicsPath gpRoundOut = RoundRectangle(rRoundOut, 3, allCorners))
            {
                //背景
                using (SolidBrush sb = new SolidBrush(ButtonSelectedBgOut))
                {
                    g.FillPath(sb, gpRoundOut);
                }

                //背景內部一圓形圖片
                using (GraphicsPath gpEclipse = new GraphicsPath())
                {
                    // The ellipse is the control's width and twice its height, so its center falls
                    // on the bottom edge and its lower half lies outside the control.
                    gpEclipse.AddEllipse(new Rectangle(r.Left, r.Top, r.Width, r.Height * 2));
                    gpEclipse.CloseFigure();

                    using (PathGradientBrush gpBrush = new PathGradientBrush(gpEclipse))
                    {
                        gpBrush.WrapMode = WrapMode.Clamp;
                        // The gradient is centered at the bottom middle, matching the ellipse's
                        // center. BgCenter fades outward to BgOut at the ellipse edge, giving a
                        // glow that rises from the bottom.
                        gpBrush.CenterPoint = new PointF(Convert.ToSingle((r.Left + (r.Width / 2))), Convert.ToSingle(r.Bottom));
                        gpBrush.CenterColor = ButtonSelectedBgCenter;
                        gpBrush.SurroundColors = new Color[] { ButtonSelectedBgOut };

                        Blend bBlend = new Blend(3);
                        bBlend.Factors = new float[] { 0f, 0.8f, 0f };
                        bBlend.Positions = new float[] { 0.0f, 0.3f, 1f };

                        //因為需要加上超出範圍的Clip
                        Region oldClip = g.Clip;
                        // The clip is narrowed to the bounds of the rounded outline intersected
                        // with the existing clip, so the oversized ellipse cannot paint beyond
                        // them.
                        Region newClip = new Region(gpRoundOut);
                        newClip.Intersect(oldClip);
                        g.SetClip(newClip.GetBounds(g));

                        g.FillPath(gpBrush, gpEclipse);

                        // The saved clip is restored so that the outlines and shine drawn next are
                        // not restricted.
                        g.Clip = oldClip;
                    }
                }

                //外部外線
                using (Pen pen = new Pen(ButtonSelectedBorderOut))
                {
                    g.DrawPath(pen, gpRoundOut);
                }

                //內部線條

                using (GraphicsPath gpRoundIn = RoundRectangle(rRoundIn, 3, allCorners))
                {
                    using (Pen pen = new Pen(ButtonSelectedBorderIn))
                    {
                        g.DrawPath(pen, gpRoundIn);
                    }
                }

                //繪製反光

                using (GraphicsPath gpRoudnGlossy = RoundRectangle(rRoundGlossy, 3, allCorners & (Corners.NorthWest | Corners.NorthEast)))
                {
                    // At an angle of 90 degrees the gradient runs top to bottom, from GlossyNorth
                    // at the top of the band to GlossySouth at its bottom.
                    using (LinearGradientBrush gpBrush = new LinearGradientBrush(rRoundGlossy, ButtonSelectedGlossyNorth, ButtonSelectedGlossySouth, 90f))
                    {
                        gpBrush.WrapMode = WrapMode.TileFlipXY;
                        g.FillPath(gpBrush, gpRoudnGlossy);
                    }
                }
            }
        }

        // Press 
        private void DrawPressBtn(Graphics g)
        {
            // The layering is the same as DrawHoverBtn but with the Pressed colors, and a shadow
            // is added at the end.
            Rectangle r = this.ClientRectangle;

            Rectangle rRoundOut = Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1);
            Rectangle rRoundIn = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Bottom - 2);
            Rectangle rRoundGlossy = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Top + Convert.ToInt32(r.Height * 0.36));

            Corners allCorners = Corners.All;
            using (GraphicsPath gpRoundOut = RoundRectangle(rRoundOut, 3, allCorners))
            {
                //背景
                using (SolidBrush sb = new SolidBrush(ButtonPressedBgOut))
                {
                    g.FillPath(sb, gpRoundOut);
                }

                //背景內部一圓形圖片
                using (GraphicsPath gpEclipse = new GraphicsPath())
                {
                    gpEclipse.AddEllipse(new Rectangle(r.Left, r.Top, r.Width, r.Height * 2));
                    gpEclipse.CloseFigure();

                    using (PathGradientBrush gpBrush = new PathGradientBrush(gpEclipse))
                    {
                        gpBrush.WrapMode = WrapMode.Clamp;
                        gpBrush.CenterPoint = new PointF(Convert.ToSingle((r.Left + (r.Width / 2))), Convert.ToSingle(r.Bottom));
                        gpBrush.CenterColor = ButtonPressedBgCenter;
                        gpBrush.SurroundColors = new Color[] { ButtonPressedBgOut };

                        Blend bBlend = new Blend(3);
                        bBlend.Factors = new float[] { 0f, 0.8f, 0f };
                        bBlend.Positions = new float[] { 0.0f, 0.3f, 1f };

                        //因為需要加上超出範圍的Clip
                        Region oldClip = g.Clip;
                        Region newClip = new Region(gpRoundOut);
                        newClip.Intersect(oldClip);
                        g.SetClip(newClip.GetBounds(g));

                        g.FillPath(gpBrush, gpEclipse);

                        g.Clip = oldClip;
                    }
                }

                //外部外線
                using (Pen pen = new Pen(ButtonPressedBorderOut))
                {
                    g.DrawPath(pen, gpRoundOut);
                }

                //內部線條
                using (GraphicsPath gpRoundIn = RoundRectangle(rRoundIn, 3, allCorners))
                {
                    using (Pen pen = new Pen(ButtonPressedBorderIn))
                    {
                        g.DrawPath(pen, gpRoundIn);
                    }
                }

                //繪製反光

                using (GraphicsPath gpRoudnGlossy = RoundRectangle(rRoundGlossy, 3, allCorners & (Corners.NorthWest | Corners.NorthEast)))
                {
                    using (LinearGradientBrush gpBrush = new LinearGradientBrush(rRoundGlossy, ButtonPressedGlossyNorth, ButtonPressedGlossySouth, 90f))
                    {
                        gpBrush.WrapMode = WrapMode.TileFlipXY;
                        g.FillPath(gpBrush, gpRoudnGlossy);
                    }
                }
            }

            // The shadow is drawn last so it darkens the top of everything already painted.
            DrawPressedShadow(g, rRoundOut);
        } // Press

        private void DrawPressedShadow(Graphics g, Rectangle r)
        {
            // The shadow is a band 4 pixels tall along the top of the outer rounded rectangle.
            Rectangle shadowRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Top + 4);

            using (GraphicsPath gpShadow = RoundRectangle(shadowRect, 3, Corners.North))
            {
                // The band fades from black at alpha 50 at its top edge to fully transparent at
                // its bottom.
                using (LinearGradientBrush gpBrush = new LinearGradientBrush(shadowRect, Color.FromArgb(50, Color.Black), Color.FromArgb(0, Color.Black), 90f))
                {
                    gpBrush.WrapMode = WrapMode.TileFlipXY;
                    g.FillPath(gpBrush, gpShadow);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // Refresh repaints immediately, so the pressed look appears while the button is still
            // held.
            m_bPress = true;
            this.Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            m_bPress = false;
            this.Refresh();
         }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            // Only while the left button is held, hover is recomputed by hit-testing the pointer.
            // This lets dragging off and back onto the button switch between the hover and pressed
            // looks.
            if (mevent.Button == MouseButtons.Left)
            {
                bool bHover = this.ClientRectangle.Contains(mevent.X, mevent.Y);
                // The control is repainted only when hover actually changes, not on every mouse
                // move.
                if (m_bHover != bHover) 
                {
                    m_bHover = bHover;
                    this.Refresh();
                }
            }
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            // Entering sets hover; together with a press still in progress, this restores the
            // pressed look.
            m_bHover = true;
            this.Refresh();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            m_bHover = false;
            this.Refresh();
        }

        /// <summary>
        /// Setting these properties does not trigger a repaint; the change shows on the next paint.
        /// A cached disabled image is kept even after BmpNormal changes, unless BmpDisable is reset
        /// to null.
        /// </summary>
        public Bitmap BmpNormal { get { return m_bmpNormal; } set { m_bmpNormal = value; } }
        public Bitmap BmpHover { get { return m_bmpHover; } set { m_bmpHover = value; } }
        public Bitmap BmpPress { get { return m_bmpPress; } set { m_bmpPress = value; } }
        public Bitmap BmpDisable { get { return m_bmpDisable; } set { m_bmpDisable = value; } }
    }

 }
