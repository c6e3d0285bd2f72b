/*
 * Provides in-place editing of a note shape's text string: it keeps a selection as two character
 * indices, maps mouse points and arrow, Home and End keys to new indices, applies typed
 * characters, deletions and clipboard cut/paste, and paints either an inverted caret or
 * highlighted selection rectangles. Every position lookup goes through MeasureCharacterRanges,
 * which re-measures the whole string with GDI+ and returns one region per character. HitTest,
 * GetIBeamRect and the Find helpers read those regions. A caller must call SetTarget and
 * InitTextInfo, and set m_hWndParent, before hit testing or key navigation, because those create
 * their Graphics from that window handle. Cut and paste set m_bNeedChecking, so the next typed
 * character or single Delete checks in one undo state through m_curUndoMgr before changing the
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    // This class is a good example of a 'friend' class of CNote
    public class TextEditor
    {
        /// <summary>
        /// Anchor of the selection, and the caret position when it equals m_SelEnd; -1 means no
        /// selection. It may be larger than m_SelEnd, so code that edits text first orders the pair
        /// with Math.Min and Math.Max.
        /// </summary>
        int m_SelBegin;
        /// <summary>
        /// Moving end of the selection, changed by mouse drags and by Shift with the arrow, Home
        /// and End keys.
        /// </summary>
        int m_SelEnd;
        /// <summary>
        /// When true, the caret is drawn at the right edge of the character before m_SelBegin
        /// rather than at the left edge of the character at m_SelBegin. This places the caret at
        /// the end of a wrapped visual line instead of at the start of the next one, although both
        /// are the same string index.
        /// </summary>
        bool m_bFromPrevCharEnd;
        CNoteShape m_noteTarget;
        Font m_Font;
        /// <summary>
        /// Layout rectangle and format passed to every measurement, so the returned character
        /// regions are in the same coordinates as this rectangle.
        /// </summary>
        RectangleF m_rcLayout;
        StringFormat m_sfFormat;
        /// <summary>
        /// Partially transparent fill used to highlight each line of a selection.
        /// </summary>
        Brush m_brushSelBK;
        Pen m_penSelBorder;
        /// <summary>
        /// True from HandleMouseDown until HandleMouseUp; HandleMouseMove does nothing unless it is
        /// set.
        /// </summary>
        bool m_bDragSel;
        /// <summary>
        /// Horizontal pixel position kept across repeated Up/Down presses so the caret keeps its
        /// column while crossing shorter lines; any value at or below -1000 means no column is
        /// stored.
        /// </summary>
        int m_UpDownBeginXPos;
        /// <summary>
        /// Window handle from which HitTest and key navigation create the Graphics they measure
        /// with.
        /// </summary>
        public IntPtr m_hWndParent;
        /// <summary>
        /// DrawIBeam paints nothing while this is false; key handling, character input and
        /// SetTarget set it back to true, and nothing shown here sets it to false.
        /// </summary>
        public bool m_bDrawIBream;
        // fields external set
        public CUndoMgr m_curUndoMgr;
        /// <summary>
        /// One-shot undo flag: when true, the next HandleAddChar or single-character Delete checks
        /// in an undo state and clears it. Cut and paste set it after their own check-in.
        /// </summary>
        public bool m_bNeedChecking;

        /// <summary>
        /// Starts with no selection (-1), so DrawSelectionText paints nothing until a target is set
        /// and a position chosen, and with no stored Up/Down column.
        /// </summary>
        public TextEditor()
        {
            m_brushSelBK = new SolidBrush(Color.FromArgb(102, 90, 128, 178));
            m_penSelBorder = new Pen(Color.FromArgb(94, 255, 255, 255));
            m_SelBegin = -1;
            m_SelEnd = -1;
            m_bFromPrevCharEnd = false;
            m_UpDownBeginXPos = -1000;
            m_bDrawIBream = true;
            m_curUndoMgr = null;
            m_bNeedChecking = false;
        }

        public bool IsEditing()
        {
            return (m_noteTarget != null);
        }

        /// <summary>
        /// Casting both sides to object forces a reference comparison, so any == operator defined
        /// on the note types is not used.
        /// </summary>
        public bool IsOwned(CNoteObject noteShape)
        {
            return (((object)m_noteTarget == (object)noteShape));
        }

        /// <summary>
        /// Switching targets clears the selection and the stored column; the caret stays hidden
        /// until SelectLastChar or a mouse click gives it a position.
        /// </summary>
        public void SetTarget(CNoteShape noteShape)
        {
            m_noteTarget = noteShape;
            m_SelBegin = -1;
            m_SelEnd = -1;
            m_bFromPrevCharEnd = false;
            m_UpDownBeginXPos = -1000;
            m_bDrawIBream = true;
        }

        /// <summary>
        /// Puts the caret after the last character, e.g. index 5 for a five-character text;
        /// requires a target to be set.
        /// </summary>
        public void SelectLastChar()
        {
            m_SelBegin = m_noteTarget.m_ntNoteText.m_strText.Length;
            m_SelEnd = m_SelBegin;
        }

        public void InitTextInfo(Font font, RectangleF rcLayout, StringFormat sfFormat)
        {
            m_Font = font;
            m_rcLayout = rcLayout;
            m_sfFormat = sfFormat;
        }

        // key : When begin a new paragraph, the MeasureCharacterRanges return the last
        // character's bounds is a combination of the last pargraph's bounds and the new
        // paragraph.
        // Same reason for the start of a paragraph
        System.Collections.Generic.List<Region> MeasureCharacterRanges(Graphics g)
        {
            // Result has one region per character of the string, in string order. When the text
            // ends with a newline it has one extra entry for the appended space.
            System.Collections.Generic.List<Region> rgnList = new System.Collections.Generic.List<Region>();

            string strMeasure = m_noteTarget.m_ntNoteText.m_strText;
            if (strMeasure.Length > 0)
            {
                // A trailing newline gets a space after it, so the position after the final
                // newline has a region on the new empty line for the caret and hit testing to use.
                if (strMeasure[strMeasure.Length - 1] == '\n')
                {
                    strMeasure += " ";
                }
            }

            int i, j;
            StringFormat format;
            CharacterRange[] chrRanges;
            // GDI+ accepts at most 32 measurable ranges per StringFormat, so the string is
            // measured in batches. For 70 characters the batches cover indices 0-31, 32-63 and
            // 64-69 (j = 6).
            for (i = 0; i < strMeasure.Length; i += 32) // max 32
            {
                j = Math.Min(strMeasure.Length - i, 32);
                format = new StringFormat(m_sfFormat);
                // Assigning FormatFlags replaces any flags copied from m_sfFormat with
                // MeasureTrailingSpaces alone, so spaces at a line end are measured with real
                // width.
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                chrRanges = new CharacterRange[j];
                for (int k = 0; k < j; ++k)
                {
                    // Ranges use absolute indices because the full string is measured in every
                    // batch; only the ranges change.
                    chrRanges[k].First = i + k;
                    chrRanges[k].Length = 1;
                }
                format.SetMeasurableCharacterRanges(chrRanges);

                Region[] rgns = g.MeasureCharacterRanges(strMeasure, m_Font, m_rcLayout, format);
                foreach (Region rgn in rgns)
                {
                    rgnList.Add(rgn);
                }
            }

            // Second pass, paragraph by paragraph (split on '\n'): it shifts regions right for
            // centred or far-aligned text. index is the start of the current paragraph in
            // strMeasure and skips one newline per step.
            String[] ss = strMeasure.Split(new char[] { '\n' });
            int index = 0;
            foreach (String s in ss)
            {
                int end = index + s.Length;
                if (end < strMeasure.Length)
                {
                    // For a paragraph followed by a newline, the paragraph's last visual line,
                    // including the newline's own region, is moved right by the newline region's
                    // full width (Far) or half of it (Center). The backward walk stops at the
                    // first region lying wholly above the newline's line. With an 8-pixel newline
                    // and centred text, each of those regions moves 4 pixels.
                    if (strMeasure[end] == '\n')
                    {
                        RectangleF rect = rgnList[end].GetBounds(g);
                        float fTop = rect.Top;
                        for (int i1 = end; i1 >= index; --i1)
                        {
                            RectangleF rect2 = rgnList[i1].GetBounds(g);
                            if (rect2.Bottom <= fTop)
                                break;

                            if (m_sfFormat.Alignment == StringAlignment.Center)
                            {
                                rgnList[i1].Translate(rect.Width / 2, 0);
                            }
                            else if (m_sfFormat.Alignment == StringAlignment.Far)
                            {
                                rgnList[i1].Translate(rect.Width, 0);
                            }
                        }
                    }
                }

                if (s.Length > 0)
                {
                    // A paragraph ending in spaces has its last visual line shifted by the summed
                    // width of those trailing spaces, or half of it for centred text. For "ab  "
                    // right-aligned with two 5-pixel spaces, fTrail is 10 and the line moves 10
                    // pixels right.
                    if (s[s.Length - 1] == ' ')
                    {
                        float fTrail = 0;
                        for (int trail = s.Length - 1; trail >= 0; --trail)
                        {
                            if (s[trail] != ' ')
                                break;
                            fTrail += rgnList[index + trail].GetBounds(g).Width;
                        }

                        int iRgn = index + s.Length - 1;
                        RectangleF rect = rgnList[iRgn].GetBounds(g);
                        float fTop = rect.Top;
                        // The walk starts at end, which is the following newline or one past the
                        // string; the past-the-end case is skipped because rgnList has no entry
                        // there.
                        for (int i1 = end; i1 >= index; --i1)
                        {
                            if (i1 >= strMeasure.Length)
                                continue;
                            RectangleF rect2 = rgnList[i1].GetBounds(g);
                            if (rect2.Bottom <= fTop)
                                break;

                            if (m_sfFormat.Alignment == StringAlignment.Center)
                            {
                                rgnList[i1].Translate(fTrail / 2, 0);
                            }
                            else if (m_sfFormat.Alignment == StringAlignment.Far)
                            {
                                rgnList[i1].Translate(fTrail, 0);
                            }
                        }
                    }
                }

                // The +1 steps over the '\n' that Split removed, keeping index aligned with
                // strMeasure.
                index += s.Length + 1;
            }

            return rgnList;
        }

        /// <summary>
        /// Highlights the characters in [min, max) of the two selection ends by merging their
        /// regions into one rectangle per visual line. A character whose top is at or below the
        /// previous character's bottom starts a new line; the rectangle collected so far is then
        /// filled and outlined.
        /// </summary>
        void DrawSelection(Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            Region rgnMerge = new Region();
            rgnMerge.MakeEmpty();
            float fCurBotton = 0;
            int chrBegin = Math.Min(m_SelBegin, m_SelEnd);
            int chrEnd = Math.Max(m_SelBegin, m_SelEnd);
            for (int i = chrBegin; i <= chrEnd - 1; ++i)
            {
                if (rgnMerge.IsEmpty(g))
                {
                    // Cloned so the Union calls below change the merged copy, not the region
                    // stored in the list.
                    rgnMerge = (Region)rgnList[i].Clone();
                    fCurBotton = rgnMerge.GetBounds(g).Bottom;
                }
                else
                {
                    RectangleF rc = rgnList[i].GetBounds(g);
                    if (fCurBotton <= rc.Top) // a new line
                    {
                        RectangleF rcRgn = rgnMerge.GetBounds(g);
                        g.FillRectangle(m_brushSelBK, rcRgn);
                        g.DrawRectangle(m_penSelBorder, rcRgn.X, rcRgn.Y, rcRgn.Width, rcRgn.Height);
                        rgnMerge = (Region)rgnList[i].Clone();
                    }
                    else
                    {
                        rgnMerge.Union(rgnList[i]);
                    }
                    fCurBotton = rc.Bottom;
                }
            }

            // The final line's rectangle is drawn after the loop, because the loop only draws a
            // line when the next one begins.
            RectangleF rcLast = rgnMerge.GetBounds(g);
            {
                g.FillRectangle(m_brushSelBK, rcLast);
                g.DrawRectangle(m_penSelBorder, rcLast.X, rcLast.Y, rcLast.Width, rcLast.Height);
            }
        }

        /// <summary>
        /// Reports whether nIndex begins a visual line. Index 0 does, and so does any index whose
        /// region starts at or below the previous character's bottom. Indices past the last region
        /// return false, so a caret after the text is treated as part of the last line.
        /// </summary>
        bool IsFirstText(int nIndex, Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            if (nIndex == 0)
                return true;
            if (nIndex >= rgnList.Count)
                return false;

            RectangleF rect1 = rgnList[nIndex].GetBounds(g);
            RectangleF rect2 = rgnList[nIndex - 1].GetBounds(g);
            if (rect1.Top >= rect2.Bottom)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the index of the first character on the visual line containing nIndex. It walks
        /// back until it finds a region ending above that line and returns the index after it. If
        /// line two holds characters 10-19 and nIndex is 15, the walk stops at 9 and returns 10.
        /// </summary>
        int FindFirstText(int nIndex, Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            if (nIndex == 0)
                return 0;

            // Clamping lets a caret past the end (nIndex == Count) use the last character's line.
            nIndex = Math.Min(rgnList.Count - 1, nIndex);
            RectangleF rectTemplate = rgnList[nIndex].GetBounds(g);
            while (nIndex >= 0)
            {
                RectangleF rectCurrent = rgnList[nIndex].GetBounds(g);
                if (rectCurrent.Bottom <= rectTemplate.Top)
                    return nIndex + 1;
                --nIndex;
            }

            return 0;
        }

        /// <summary>
        /// Returns the index of the last character on the visual line containing nIndex, or the
        /// text length when nIndex is at or past the end or the line runs to the last region. For a
        /// line holding characters 10-19, the walk stops at 20, whose top is at the line's bottom,
        /// and returns 19.
        /// </summary>
        int FindLastText(int nIndex, Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            if (nIndex >= m_noteTarget.m_ntNoteText.m_strText.Length)
                return m_noteTarget.m_ntNoteText.m_strText.Length;
            
            nIndex = Math.Max(0, nIndex);
            RectangleF rectTemplate = rgnList[nIndex].GetBounds(g);
            while (nIndex < rgnList.Count)
            {
                RectangleF rectCurrent = rgnList[nIndex].GetBounds(g);
                if (rectCurrent.Top >= rectTemplate.Bottom)
                    return nIndex - 1;
                ++nIndex;
            }

            return m_noteTarget.m_ntNoteText.m_strText.Length;
        }

        /// <summary>
        /// Computes the 2-pixel-wide caret rectangle for insertion index nIndex from the measured
        /// regions, in the layout's coordinates.
        /// </summary>
        Rectangle GetIBeamRect(int nIndex, Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            Rectangle rect = new Rectangle();

            // Empty text has no regions, so a single "A" is measured to get the line height and
            // aligned position, and the caret is centred on it. For an "A" at X = 100 with width
            // 10, the caret X is 100 + (10 - 2) / 2 = 104.
            if (m_noteTarget.m_ntNoteText.m_strText.Length == 0)
            {
                StringFormat format = new StringFormat(m_sfFormat);
                CharacterRange[] chrRanges = new CharacterRange[1];
                chrRanges[0].First = 0;
                chrRanges[0].Length = 1;
                format.SetMeasurableCharacterRanges(chrRanges);
                Region[] rgns = g.MeasureCharacterRanges("A", m_Font, m_rcLayout, format);
                RectangleF rcFirst = rgns[0].GetBounds(g);
                rect.Width = 2;
                rect.Height = (int)rcFirst.Height;
                rect.Y = (int)rcFirst.Y;
                rect.X = (int)(rcFirst.X + ((rcFirst.Width - rect.Width) / 2.0f));
                return rect;
            }

            // Caret at the end of a wrapped line: it sits on the right edge of the previous
            // character and extends one pixel above and below it.
            if (m_bFromPrevCharEnd)
            {
                int index = nIndex - 1;
                index = Math.Min(rgnList.Count - 1, index);
                RectangleF temp = rgnList[index].GetBounds(g);
                rect = new Rectangle((int)temp.Right - 1, (int)temp.Y - 1, 2, (int)temp.Height + 2);
            }
            else
            {
                int index = nIndex;
                // An index at or past the last region means the caret follows all measured
                // characters, so it goes to the right edge of the last region instead of a left
                // edge.
                bool bFromRight = (nIndex >= rgnList.Count);
                index = Math.Min(rgnList.Count - 1, index);
                // The vertical position comes from the character itself when it starts a visual
                // line, and otherwise from the character before it. Past the end, IsFirstText is
                // false, so the last character's line is used.
                int temp = (IsFirstText(nIndex, g, rgnList)) ? nIndex : (nIndex - 1);
                temp = Math.Max(0, temp);
                temp = Math.Min(rgnList.Count - 1, temp);
                RectangleF tempIndex = rgnList[index].GetBounds(g);
                RectangleF tempTemp = rgnList[temp].GetBounds(g);
                rect = new Rectangle((int)tempIndex.X - 1, (int)tempTemp.Y - 1, 2, (int)tempTemp.Height + 2);

                if (bFromRight)
                {
                    rect.X = (int)tempIndex.Right - 1;
                }
            }

            return rect;
        }

        /// <summary>
        /// Draws the caret by inverting the screen pixels under its rectangle, so it stays visible
        /// on any background.
        /// </summary>
        void DrawIBeam(Graphics g, System.Collections.Generic.List<Region> rgnList)
        {
            if (!m_bDrawIBream)
                return;

            Rectangle rect = GetIBeamRect(m_SelBegin, g, rgnList);

            // notice memory bitmap here
            using (Bitmap bmpMem = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics gMem = Graphics.FromImage(bmpMem))
                {
                    Win32API.POINT ptOld;
                    System.Drawing.Drawing2D.Matrix matrix = g.Transform.Clone();
                    // GDI calls on the HDC do not apply the GDI+ world transform, so the viewport
                    // origin is moved by the transform's translation before BitBlt copies the
                    // pixels, and moved back right after.
                    IntPtr hDC = g.GetHdc();
                    IntPtr hDCMem = gMem.GetHdc();
                    Win32API.OffsetViewportOrgEx(hDC, (int)matrix.OffsetX, (int)matrix.OffsetY, out ptOld);
                    Win32API.BitBlt(hDCMem, 0, 0, rect.Width, rect.Height, hDC, rect.X, rect.Y, Win32API.CONSTANTS_SRC.SRCCOPY);
                    Win32API.OffsetViewportOrgEx(hDC, -(int)matrix.OffsetX, -(int)matrix.OffsetY, out ptOld);
                    // Both HDCs are released before the Graphics objects are used again; GDI+
                    // calls on a Graphics fail while its HDC is held.
                    gMem.ReleaseHdc();
                    g.ReleaseHdc();
                }

                // notice process bitmap here
                System.Drawing.Imaging.BitmapData bmd = bmpMem.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpMem.PixelFormat);
                // Stride already includes any row padding, so the copied buffer covers the whole
                // locked area.
                int nbytes = bmd.Stride * bmd.Height;
                byte[] edit_argbValues = new byte[nbytes];
                System.Runtime.InteropServices.Marshal.Copy(bmd.Scan0, edit_argbValues, 0, nbytes);

                for (int i = 0; i < nbytes; ++i)
                {
                    // 255 - v gives the negative of each colour channel; in a 24-bit bitmap every
                    // byte is a channel or padding.
                    edit_argbValues[i] = Convert.ToByte(255 - edit_argbValues[i]);
                }
                System.Runtime.InteropServices.Marshal.Copy(edit_argbValues, 0, bmd.Scan0, nbytes);
                bmpMem.UnlockBits(bmd);

                // draw mem bitmap to disp
                g.DrawImage(bmpMem, rect);
            }
        }

        /// <summary>
        /// Caret mode is an empty, valid selection; -1 means nothing is selected.
        /// </summary>
        public bool IsIBeamMode()
        {
            return (m_SelBegin >= 0 && m_SelBegin == m_SelEnd);
        }
        /// <summary>
        /// Paint entry point: it re-measures the text on every call, then draws either the caret or
        /// the selection highlight.
        /// </summary>
        public void DrawSelectionText(Graphics g)
        {
            if (m_SelBegin == -1)
                return;

            System.Collections.Generic.List<Region> rgnList = MeasureCharacterRanges(g);
            if (IsIBeamMode())
            {
                DrawIBeam(g, rgnList);
            }
            else
            {
                DrawSelection(g, rgnList);
            }
        }

        /// <summary>
        /// Maps a point, in the same untransformed coordinates as the layout rectangle, to an
        /// insertion index from 0 to the text length. It also sets m_bFromPrevCharEnd when the
        /// point lies to the right of a wrapped line's last character.
        /// </summary>
        int HitTest(Point pt)
        {
            m_bFromPrevCharEnd = false;

            if (m_noteTarget.m_ntNoteText.m_strText.Length == 0)
                return 0;

            using (Graphics g = Graphics.FromHwnd(m_hWndParent))
            {
                System.Collections.Generic.List<Region> rgnList = MeasureCharacterRanges(g);
                RectangleF rcFirst = rgnList[0].GetBounds(g);
                float fNewLineY = rcFirst.Bottom;
                // A point left of the first character, within the first line's height, maps to
                // index 0.
                if (pt.X < rcFirst.X && pt.Y < rcFirst.Bottom)
                {
                    return 0;
                }

                int index = 0;
   
                for (int i = 0; i < rgnList.Count; ++i)
                {
                    RectangleF rc = rgnList[i].GetBounds(g);
                    // The first region that ends below the point and right of it is the hit
                    // character. A newline returns its own index, so the caret stays before the
                    // break. Otherwise the nearer edge decides: for a character spanning X 40-50
                    // and pt.X = 47, the right edge is closer (3 < 7), so i + 1 is returned.
                    if (pt.Y < rc.Bottom && pt.X < rc.Right)
                    {
                        if (i < m_noteTarget.m_ntNoteText.m_strText.Length && m_noteTarget.m_ntNoteText.m_strText[i] == '\n')
                        {
                            return i;
                        }
                        if (Math.Abs(pt.X - rc.Left) < Math.Abs(pt.X - rc.Right))
                        {
                            return i;
                        }
                        return i + 1;
                    }
                    else
                    {
                        // new line
                        if (fNewLineY <= rc.Top)
                        {
#region // maybe next line
                            int prev = i - 1;
                            RectangleF rcPrev = rgnList[prev].GetBounds(g);
                            // A point right of the previous line's last character and within that
                            // line's height puts the caret at the end of that line: before its
                            // newline, or after its last character with the flag set so the caret
                            // is drawn on that line.
                            if (pt.X >= rcPrev.Right && pt.Y < rcPrev.Bottom)
                            {
                                if (m_noteTarget.m_ntNoteText.m_strText[prev] == '\n')
                                {
                                    return prev;
                                }
                                else
                                {
                                    m_bFromPrevCharEnd = true;
                                    return prev + 1;
                                }
                            }
#endregion
                            // Remembers where the latest visual line passed starts, for the
                            // fallback scan below.
                            index = i;
                        }
                    }

                    fNewLineY = rc.Bottom;
                }

                // we cannot found, just way back
                for (int i = index; i < rgnList.Count; ++i)
                {
                    RectangleF rc = rgnList[i].GetBounds(g);
                    if (pt.X < rc.Right)
                    {
                        if (Math.Abs(pt.X - rc.Left) < Math.Abs(pt.X - rc.Right))
                        {
                            return i;
                        }
                        return i + 1;
                    }
                }
            }

            return m_noteTarget.m_ntNoteText.m_strText.Length;
        }

        /// <summary>
        /// Starts a drag with anchor and caret both at the hit index, and drops any stored Up/Down
        /// column.
        /// </summary>
        public void HandleMouseDown(Point pt)
        {
            m_bDragSel = true;
            m_SelBegin = HitTest(pt);
            m_SelEnd = m_SelBegin;
            m_UpDownBeginXPos = -1000;
        }

        /// <summary>
        /// Expands the selection to the word around it, where words are bounded by spaces and
        /// newlines. Both ends must be within [0, length]. For "ab cd" with the caret at 4, the
        /// backward scan stops at the space at 2 and sets m_SelBegin to 3. The forward scan reaches
        /// 'd', the last character, and sets m_SelEnd to 5, selecting "cd".
        /// </summary>
        public void HandleMouseDoubleClick()
        {
            if (m_SelBegin >= 0 && m_SelBegin <= m_noteTarget.m_ntNoteText.m_strText.Length &&
                m_SelEnd >= 0 && m_SelEnd <= m_noteTarget.m_ntNoteText.m_strText.Length)
            {
                for (int i = m_SelBegin; i >= 0; --i)
                {
                    m_SelBegin = i;
                    // An index equal to the length has no character to test, so the scan moves on
                    // to the previous one; reaching 0 without a separator leaves the start at 0.
                    if (m_SelBegin < m_noteTarget.m_ntNoteText.m_strText.Length)
                    {
                        if (m_noteTarget.m_ntNoteText.m_strText[i] == ' ' ||
                            m_noteTarget.m_ntNoteText.m_strText[i] == '\n')
                        {
                            ++m_SelBegin;
                            break;
                        }
                    }
                }

                // The end stops on the first space or newline, which is left out, or one past the
                // last character when the word runs to the end of the text.
                for (int i = m_SelEnd; i < m_noteTarget.m_ntNoteText.m_strText.Length; ++i)
                {
                    m_SelEnd = i;
                    if (m_noteTarget.m_ntNoteText.m_strText[i] == ' ')
                    {
                        break;
                    }
                    else if (m_noteTarget.m_ntNoteText.m_strText[i] == '\n')
                    {
                        break;
                    }
                    else if (i == m_noteTarget.m_ntNoteText.m_strText.Length - 1)
                    {
                        ++m_SelEnd;
                    }
                }
            }
        }

        /// <summary>
        /// Extends the selection to the point while dragging; it returns true only when the moving
        /// end changed.
        /// </summary>
        public bool HandleMouseMove(Point pt)
        {
            if (!m_bDragSel)
                return false;

            int index = HitTest(pt);
            if (m_SelEnd != index)
            {
                m_SelEnd = index;
                return true;
            }

            return false;
        }

        public void HandleMouseUp()
        {
            m_bDragSel = false;
        }

        /// <summary>
        /// Expects nSelBegin &lt;= nSelEnd, both within the text.
        /// </summary>
        void CopySelectText(int nSelBegin, int nSelEnd)
        {
            string strCopy = m_noteTarget.m_ntNoteText.m_strText.Substring(nSelBegin, nSelEnd - nSelBegin);
            System.Windows.Forms.Clipboard.SetText(strCopy);
        }

        /// <summary>
        /// Removes [nSelBegin, nSelEnd) and collapses the selection to nSelBegin; it checks in no
        /// undo state itself.
        /// </summary>
        public void DelSelectedText(int nSelBegin, int nSelEnd)
        {
            m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Remove(nSelBegin, nSelEnd - nSelBegin);

            m_SelBegin = nSelBegin;
            m_SelEnd = nSelBegin;
        }

        /// <summary>
        /// Handles navigation, deletion and clipboard keys and returns true when the key was
        /// consumed. The switch matches exact key-plus-modifier combinations, so Ctrl+Shift+Up, for
        /// example, reaches default and returns false. nSelBegin/nSelEnd are the ordered ends,
        /// taken before any change.
        /// </summary>
        public bool HandleKeyDown(Keys keys)
        {
            int nSelBegin = Math.Min(m_SelBegin, m_SelEnd);
            int nSelEnd = Math.Max(m_SelBegin, m_SelEnd);

            if ((keys & Keys.Up) != 0 && (keys & Keys.Down) != 0)
            {
                m_UpDownBeginXPos = -1000;
            }
            // Any key handled here makes the caret visible again.
            m_bDrawIBream = true;

            switch (keys)
            {
                // Select all: anchor at 0, moving end at the text length.
                case Keys.A | Keys.Control:
                    {
                        m_SelBegin = 0;
                        m_SelEnd = m_noteTarget.m_ntNoteText.m_strText.Length;
                        return true;
                    }

                case Keys.Up:
                case Keys.Up | Keys.Shift:
                    {
                        using (Graphics g = Graphics.FromHwnd(m_hWndParent))
                        {
                            List<Region> rgnList = MeasureCharacterRanges(g);

                            Rectangle rcIBeam = new Rectangle();
                            // Shift extends from the moving end; a plain Up starts from the start
                            // of the selection.
                            if ((keys & Keys.Shift) != 0)
                            {
                                rcIBeam = GetIBeamRect(m_SelEnd, g, rgnList);
                            }
                            else
                            {
                                rcIBeam = GetIBeamRect(nSelBegin, g, rgnList);
                            }

                            // The column is stored on the first Up/Down press as the caret's
                            // centre, e.g. X = 104 with width 2 gives 105. Later presses reuse it.
                            if (m_UpDownBeginXPos <= -1000)
                                m_UpDownBeginXPos = rcIBeam.X + rcIBeam.Width / 2;

                            // Hit-tests 10 pixels above the caret's top to land on the line above.
                            // An unchanged index clears the stored column.
                            int index = HitTest(new Point(m_UpDownBeginXPos, rcIBeam.Y - 10));
                            if (index == nSelBegin)
                                m_UpDownBeginXPos = -1000;

                            if ((keys & Keys.Shift) != 0)
                            {
                                m_SelEnd = index;
                            }
                            else
                            {
                                m_SelBegin = index;
                                m_SelEnd = m_SelBegin;
                            }
                        }
                        return true;
                    }

                case Keys.Down:
                case Keys.Down | Keys.Shift:
                    {
                        using (Graphics g = Graphics.FromHwnd(m_hWndParent))
                        {
                            // Same scheme as Up, but a plain Down starts from the end of the
                            // selection and probes 10 pixels below the caret's bottom.
                            List<Region> rgnList = MeasureCharacterRanges(g);

                            Rectangle rcIBeam = new Rectangle();
                            if ((keys & Keys.Shift) != 0)
                            {
                                rcIBeam = GetIBeamRect(m_SelEnd, g, rgnList);
                            }
                            else
                            {
                                rcIBeam = GetIBeamRect(nSelEnd, g, rgnList);
                            }

                            if (m_UpDownBeginXPos <= -1000)
                                m_UpDownBeginXPos = rcIBeam.X + rcIBeam.Width / 2;

                            int index = HitTest(new Point(m_UpDownBeginXPos, rcIBeam.Bottom + 10));
                            if (index == nSelEnd)
                                m_UpDownBeginXPos = -1000;

                            if ((keys & Keys.Shift) != 0)
                            {
                                m_SelEnd = index;
                            }
                            else
                            {
                                m_SelBegin = index;
                                m_SelEnd = m_SelBegin;
                            }
                        }
                        return true;
                    }

                case Keys.Right:
                case Keys.Right | Keys.Shift:
                    {
                        // Shift moves the moving end one place right, capped at the text length.
                        // Without Shift, an existing selection collapses to its right edge;
                        // otherwise the caret moves one place, capped at the length.
                        if ((keys & Keys.Shift) != 0)
                        {
                            m_SelEnd++;
                            m_SelEnd = Math.Min(m_noteTarget.m_ntNoteText.m_strText.Length, m_SelEnd);
                        }
                        else if (nSelBegin != nSelEnd)
                        {
                            m_SelBegin = m_SelEnd = nSelEnd;
                        }
                        else
                        {
                            m_SelBegin = nSelBegin + 1;
                            m_SelBegin = Math.Min(m_noteTarget.m_ntNoteText.m_strText.Length, m_SelBegin);
                            m_SelEnd = m_SelBegin;
                        }
                        return true;
                    }

                case Keys.Left:
                case Keys.Left | Keys.Shift:
                    {
                        // Mirror of Right: the moving end or caret steps one place left, floored
                        // at 0, and a plain Left collapses a selection to its left edge.
                        if ((keys & Keys.Shift) != 0)
                        {
                            m_SelEnd--;
                            m_SelEnd = Math.Max(0, m_SelEnd);
                        }
                        else if (nSelBegin != nSelEnd)
                        {
                            m_SelBegin = m_SelEnd = nSelBegin;
                        }
                        else
                        {
                            m_SelBegin = nSelBegin - 1;
                            m_SelBegin = Math.Max(0, m_SelBegin);
                            m_SelEnd = m_SelBegin;
                        }
                        return true;
                    }

                case Keys.Delete:
                    {
                        // A selection is removed by going through HandleAddChar with a backspace,
                        // which also handles the pending undo check-in.
                        if (m_SelBegin != m_SelEnd)
                        {
                            HandleAddChar((char)Keys.Back);
                        }
                        else if (m_SelBegin >= 0 && m_SelBegin != m_noteTarget.m_ntNoteText.m_strText.Length)
                        {
                            if (m_bNeedChecking)
                            {
                                m_bNeedChecking = false;
                                if (m_curUndoMgr != null)
                                {
                                    m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                                }
                            }
                            m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Remove(m_SelBegin, 1);
                        }

                        // After a deletion, a target that is a CNoteTextBox has FitTextArea called
                        // on it.
                        if (m_noteTarget as CNoteTextBox != null)
                        {
                            ((CNoteTextBox)m_noteTarget).FitTextArea();
                        }
                        return true;
                    }

                case Keys.Home:
                case Keys.Home | Keys.Shift:
                    {
                        using (Graphics g = Graphics.FromHwnd(m_hWndParent))
                        {
                            List<Region> rgnList = MeasureCharacterRanges(g);
                            if ((keys & Keys.Shift) != 0)
                            {
                                // When the caret is drawn at the end of a wrapped line, the index
                                // is reduced by one so the line searched is the one the caret
                                // appears on. With a line of characters 0-9 and the caret at 10
                                // under this flag, index 9 is used and Home goes to 0.
                                if (m_bFromPrevCharEnd)
                                {
                                    m_SelEnd = FindFirstText(m_SelEnd > 0 ? m_SelEnd - 1 : m_SelEnd, g, rgnList);
                                }
                                else
                                {
                                    m_SelEnd = FindFirstText(m_SelEnd, g, rgnList);
                                }
                            }
                            else
                            {
                                if (m_bFromPrevCharEnd)
                                {
                                    m_SelBegin = FindFirstText(nSelBegin > 0 ? nSelBegin - 1 : nSelBegin, g, rgnList);
                                }
                                else
                                {
                                    m_SelBegin = FindFirstText(nSelBegin, g, rgnList);
                                }
                                m_SelEnd = m_SelBegin;
                            }
                            // The caret now sits at a line start, so it is drawn at the left edge
                            // of its character.
                            m_bFromPrevCharEnd = false;
                        }
                        return true;
                    }

                case Keys.End:
                case Keys.End | Keys.Shift:
                    {
                        using (Graphics g = Graphics.FromHwnd(m_hWndParent))
                        {
                            List<Region> rgnList = MeasureCharacterRanges(g);
                            if ((keys & Keys.Shift) != 0)
                            {
                                if (m_bFromPrevCharEnd)
                                {
                                    m_SelEnd = FindLastText(m_SelEnd > 0 ? m_SelEnd - 1 : m_SelEnd, g, rgnList);
                                }
                                else
                                {
                                    m_SelEnd = FindLastText(m_SelEnd, g, rgnList);
                                }

                                // If the line's last character is not a newline, the caret goes
                                // after it with the flag set so it is drawn at that line's right
                                // edge. If it is a newline, the caret stays before it. For a line
                                // of characters 10-19 ending in 'x', the result is 20 with the
                                // flag set.
                                if (m_SelEnd < m_noteTarget.m_ntNoteText.m_strText.Length && m_noteTarget.m_ntNoteText.m_strText[m_SelEnd] != '\n')
                                {
                                    m_SelEnd++;
                                    m_bFromPrevCharEnd = true;
                                }
                                else
                                {
                                    m_bFromPrevCharEnd = false;
                                }
                            }
                            else
                            {
                                // The plain End starts from the end of the selection, then
                                // collapses the selection to the new position.
                                if (m_bFromPrevCharEnd)
                                {
                                    m_SelBegin = FindLastText(nSelEnd > 0 ? nSelEnd - 1 : nSelEnd, g, rgnList);
                                }
                                else
                                {
                                    m_SelBegin = FindLastText(nSelEnd, g, rgnList);
                                }

                                if (m_SelBegin < m_noteTarget.m_ntNoteText.m_strText.Length && m_noteTarget.m_ntNoteText.m_strText[m_SelBegin] != '\n')
                                {
                                    m_SelBegin++;
                                    m_bFromPrevCharEnd = true;
                                }
                                else
                                {
                                    m_bFromPrevCharEnd = false;
                                }
                                m_SelEnd = m_SelBegin;
                            }
                        }
                        return true;
                    }

                case Keys.X | Keys.Control:
                    {
                        if (nSelBegin != nSelEnd)
                        {
                            // The undo state is checked in before the text changes.
                            // m_bNeedChecking is then set so the next typed character checks in
                            // another one.
                            if (m_curUndoMgr != null)
                            {
                                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                            }

                            CopySelectText(nSelBegin, nSelEnd);
                            DelSelectedText(nSelBegin, nSelEnd);
                            m_bNeedChecking = true;
                        }
                        return true;
                    }

                case Keys.C | Keys.Control:
                    {
                        if (nSelBegin != nSelEnd)
                        {
                            CopySelectText(nSelBegin, nSelEnd);
                        }
                        return true;
                    }

                case Keys.V | Keys.Control:
                    {
                        // Paste accepts plain or Unicode clipboard text and replaces any
                        // selection. The text is inserted at m_SelBegin, which DelSelectedText has
                        // set to the selection start. The caret ends after the pasted text:
                        // pasting "xyz" at 4 leaves it at 7.
                        if (Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText))
                        {
                            if (m_curUndoMgr != null)
                            {
                                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                            }

                            if (nSelBegin != nSelEnd)
                            {
                                DelSelectedText(nSelBegin, nSelEnd);
                            }

                            string strPaste = Clipboard.GetText();
                            m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Insert(m_SelBegin, strPaste);
                            m_SelBegin += strPaste.Length;
                            m_SelEnd = m_SelBegin;

                            if (m_noteTarget as CNoteTextBox != null)
                            {
                                ((CNoteTextBox)m_noteTarget).FitTextArea();
                            }
                            m_bNeedChecking = true;
                        }
                        return true;
                    }

                // Unhandled keys return false so the caller can pass them on, for example typed
                // characters to HandleAddChar.
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Decides whether HandleAddChar will act. It refuses characters other than backspace while
        /// Global.IsCtrlKeyDown reports true, and it requires both selection ends to lie within [0,
        /// text length].
        /// </summary>
        public bool WillHasOperation(char cAdd)
        {
            if (Global.IsCtrlKeyDown() && cAdd != (char)Keys.Back)
            {
                return false;
            }
            else if (m_SelBegin >= 0 && m_SelBegin <= m_noteTarget.m_ntNoteText.m_strText.Length &&
                m_SelEnd >= 0 && m_SelEnd <= m_noteTarget.m_ntNoteText.m_strText.Length)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Applies a typed character or backspace at the selection and returns false when
        /// WillHasOperation refuses it. Any selection is removed first.
        /// </summary>
        public bool HandleAddChar(char cAdd)
        {
            if (!WillHasOperation(cAdd))
            {
                return false;
            }

            // if we are editing key, we check in once here
            if (m_bNeedChecking)
            {
                m_bNeedChecking = false;
                if( m_curUndoMgr != null )
                {
                    m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);                
                }
            }

            bool bRemove = false;
            // Working copies of the ordered ends; the fields are written back only after the text
            // has changed.
            int nSelBegin = Math.Min(m_SelBegin, m_SelEnd);
            int nSelEnd = Math.Max(m_SelBegin, m_SelEnd);
            if (nSelBegin != nSelEnd)
            {
                m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Remove(nSelBegin, nSelEnd - nSelBegin);
                nSelEnd = nSelBegin;
                bRemove = true;
            }

            if (cAdd == (char)Keys.Back)
            {
                // Backspace removes the character before the caret only when no selection was just
                // removed and the caret is not at 0. With "abc" and the caret at 2, the result is
                // "ac" with the caret at 1.
                if (!bRemove && nSelBegin > 0)
                {
                    m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Remove(nSelBegin - 1, 1);
                    --nSelBegin;
                    --nSelEnd;
                }
            }else{
                // Return is stored as '\n', the paragraph separator that measurement and hit
                // testing split on. Typing 'x' over selection 1-3 of "abcd" gives "axd" with the
                // caret at 2.
                if(cAdd==(char)Keys.Return)
                {
                    cAdd ='\n';
                }
                m_noteTarget.m_ntNoteText.m_strText = m_noteTarget.m_ntNoteText.m_strText.Insert(nSelBegin, cAdd.ToString());
                nSelBegin += cAdd.ToString().Length;
                nSelEnd = nSelBegin;
            }

            m_SelBegin = nSelBegin;
            m_SelEnd = nSelEnd;

            m_bDrawIBream = true;

            // After any change, a target that is a CNoteTextBox has FitTextArea called on it.
            if (m_noteTarget as CNoteTextBox != null)
            {
                ((CNoteTextBox)m_noteTarget).FitTextArea();
            }

            return true;
        }
    }

    /// <summary>
    /// Event data carrying one template index, readable by anyone but set only through the
    /// constructor.
    /// </summary>
    class TemplateIndexEventArgs : EventArgs
    {
        public int TemplateIndex { get; private set; }
        public TemplateIndexEventArgs(int nTemplateIndex)
        {
            TemplateIndex = nTemplateIndex;
        }
    }
}
