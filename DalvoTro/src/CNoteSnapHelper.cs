/*
 * Collects reference rectangles for one frame, then finds the smallest offset that would line up a
 * selection's edges, or its centre, with any reference within a zoom-adjusted threshold. It
 * applies that offset by moving or resizing notes and builds dashed guide lines where edges now
 * coincide. The shared state is the reference list: SetSnapReference only appends to it, so
 * ClearList must run before references are rebuilt for a new frame or drag. The six guide-line
 * objects are reused across paints; DrawSnapGuildLine resets them at the start of every call. All
 * distances and coordinates are in source units, and only the threshold and the drawing are
 * converted to view scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DalvoTro.Notes;

namespace DalvoTro
{
    /// <summary>
    /// Record the distance of snap
    /// </summary>
    class CNoteSnapHelper
    {
        /// <summary>
        /// distance to guildline
        /// </summary>
        private static readonly int m_thresholdToSnap = 8;
        /// <summary>
        /// margin on the end of drawlines
        /// </summary>
        private static readonly int m_marginOfGuildLine = m_thresholdToSnap;
        /// <summary>
        /// List of record the boundaries
        /// </summary>
        private List<Area> m_listSnapReference;
        /// <summary>
        /// used to draw lines
        /// </summary>
        private Pen penOfGuildline;
        /// <summary>
        /// direction of guide lines
        /// </summary>
        private enum LineDirection
        {
            /// <summary>
            /// Picks which coordinate DrawSnapGuildLineTool compares: Vertical lines match an x
            /// value (left, right or centre x), Horizontal lines match a y value.
            /// </summary>
            Vertical = 0,
            Horizontal = 1,
        }
        /// <summary>
        /// describe lines
        /// </summary>
        private class GuideLine
        {
            /// <summary>
            /// Reference to the owner's shared pen; the line does not create its own.
            /// </summary>
            private Pen penOfGuildline;
            /// <summary>
            /// Cleared at the start of every DrawSnapGuildLine call; the first matching reference
            /// sets it and initialises the endpoints, and later matches only widen the span.
            /// </summary>
            public bool drawn; //indicate line whether been drawed
            /// <summary>
            /// Along the line's axis, ptStart ends up holding the smaller coordinate and ptEnd the
            /// larger, because DrawSnapGuildLineTool fills them with Min and Max.
            /// </summary>
            public Point ptStart;
            public Point ptEnd;         //end point of lines
            public GuideLine(Pen pen)
            {
                drawn = false;
                penOfGuildline = pen;
            }
            /// <summary>
            /// Draw lines
            /// </summary>
            /// <param name="g"></param>
            /// <param name="fRatioX"></param>
            /// <param name="fRatioY"></param>
            public void Draw(Graphics g, float fRatioX, float fRatioY)
            {
                // Lines with no match in this pass draw nothing. The margin is added before
                // multiplying by the ratios, so at ratio 2 an 8-unit margin becomes 16 pixels at
                // each end.
                if (drawn)
                {
                    PointF start = (PointF)ptStart;
                    PointF end = (PointF)ptEnd;
                    // Equal X values are the only test for orientation, so a line whose two points
                    // coincide is also extended vertically.
                    if (ptStart.X == ptEnd.X) //vertical line, add margins
                    {
                        start.Y -= m_marginOfGuildLine;
                        end.Y += m_marginOfGuildLine;
                    }
                    else //horizontal line, add margins
                    {
                        start.X -= m_marginOfGuildLine;
                        end.X += m_marginOfGuildLine;
                    }
                    //scale
                    start.X *= fRatioX;
                    start.Y *= fRatioY;
                    end.X *= fRatioX;
                    end.Y *= fRatioY;
                    g.DrawLine(penOfGuildline, start, end); //draw line
                }
            }
        }
        /// <summary>
        /// describing the guide lines
        /// </summary>
        GuideLine LeftGuideLine, RightGuideLine, TopGuideLine, BottomGuideLine, HorizontalCenterGuideLine, VerticalCenterGuideLine;
        /// <summary>
        /// Fixed list of the six lines above; it sets the order in which they are reset and drawn.
        /// </summary>
        List<GuideLine> guideLines;
        /// <summary>
        /// Construct function, init
        /// </summary>
        public CNoteSnapHelper()
        {
            // A dashed pen one unit wide, shared by every guide line.
            penOfGuildline = new Pen(Brushes.OrangeRed, 1);
            penOfGuildline.DashStyle = DashStyle.Dash; //sets the style
            //init line objects
            LeftGuideLine = new GuideLine(penOfGuildline);
            RightGuideLine = new GuideLine(penOfGuildline);
            TopGuideLine = new GuideLine(penOfGuildline);
            BottomGuideLine = new GuideLine(penOfGuildline);
            HorizontalCenterGuideLine = new GuideLine(penOfGuildline);
            VerticalCenterGuideLine = new GuideLine(penOfGuildline);
            guideLines = new List<GuideLine>();
            //add cline objects to list
            guideLines.Add(LeftGuideLine);
            guideLines.Add(RightGuideLine);
            guideLines.Add(TopGuideLine);
            guideLines.Add(BottomGuideLine);
            guideLines.Add(VerticalCenterGuideLine);
            guideLines.Add(HorizontalCenterGuideLine);

            m_listSnapReference = new List<Area>();
        }
        /// <summary>
        /// Set curTime snap point
        /// </summary>
        /// <param name="note">need snap notes</param>
        /// <param name="currentTime">current frame time</param>
        public void SetSnapReference(CNoteObject note, long currentTime)
        {
            // The area is normalised before it is stored, while GetSelectedArea uses positions
            // without normalising them; the distance and guide-line code compares the stored
            // left/right and top/bottom values directly.
            Area area = note.GetObjPosition(currentTime);
            area.NormalizeRect();   //area need Normalize
            m_listSnapReference.Add(area);
            // A group adds its own bounds first and then recurses into each member, so both the
            // group outline and nested members can be snapped to. Identical rectangles are not
            // filtered out and are simply checked again.
            if (note is CNoteGroup) //group
            {   //recursion
                foreach (CNoteObject n in (note as CNoteGroup).m_listNote)
                {
                    SetSnapReference(n, currentTime);
                }
            }
        }
        /// <summary>
        /// Clear the list
        /// </summary>
        public void ClearList()
        {
            // Must be called before references are rebuilt, because SetSnapReference only appends.
            m_listSnapReference.Clear();
        }
        /// <summary>
        /// Define the bondary of selected objects
        /// </summary>
        public Area GetSelectedArea(List<CNoteObject> listThemeBK, List<CNoteObject> listNote, List<CNoteObject> listTopMost, long curTime)
        {
            // Int32.MaxValue acts as a "nothing yet" marker. The first selected note is detected
            // when both left and right still hold it. If nothing is selected in any list, all four
            // fields come back as Int32.MaxValue. Example: selected notes (left,top,right,bottom)
            // = (10,20,50,60) and (40,5,90,30) give (10,5,90,60).
            Area selectedArea = new Area(INITIALAREA, INITIALAREA, INITIALAREA, INITIALAREA);
            // find bondery of every class of notes selected
            foreach (CNoteObject note in listThemeBK)
            {
                if (note.m_bSelected)
                {
                    Area oriArea = note.GetObjPosition(curTime);
                    // The first selected note is copied as-is; every later one widens the box
                    // through Min/Max.
                    if (selectedArea.left == INITIALAREA && selectedArea.right == INITIALAREA)     //initial rect, just use current object
                    {
                        selectedArea.left = oriArea.left;
                        selectedArea.right = oriArea.right;
                        selectedArea.top = oriArea.top;
                        selectedArea.bottom = oriArea.bottom;
                    }
                    else    //expand rect
                    {
                        selectedArea.top = Math.Min(selectedArea.top, oriArea.top);
                        selectedArea.left = Math.Min(selectedArea.left, oriArea.left);
                        selectedArea.bottom = Math.Max(selectedArea.bottom, oriArea.bottom);
                        selectedArea.right = Math.Max(selectedArea.right, oriArea.right);
                    }
                }
            }
            // Same union step for the second list; the running box carries over, so the order of
            // the three lists does not change the result.
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    Area oriArea = note.GetObjPosition(curTime);
                    if (selectedArea.left == INITIALAREA && selectedArea.right == INITIALAREA)     //first case
                    {
                        selectedArea.left = oriArea.left;
                        selectedArea.right = oriArea.right;
                        selectedArea.top = oriArea.top;
                        selectedArea.bottom = oriArea.bottom;
                    }
                    else    //expand rect
                    {
                        selectedArea.top = Math.Min(selectedArea.top, oriArea.top);
                        selectedArea.left = Math.Min(selectedArea.left, oriArea.left);
                        selectedArea.bottom = Math.Max(selectedArea.bottom, oriArea.bottom);
                        selectedArea.right = Math.Max(selectedArea.right, oriArea.right);
                    }
                }
            }
            // Third list, same union step; a note selected in any of the lists widens the box.
            foreach (CNoteObject note in listTopMost)
            {
                if (note.m_bSelected)
                {
                    Area oriArea = note.GetObjPosition(curTime);
                    if (selectedArea.left == INITIALAREA && selectedArea.right == INITIALAREA)     //first case
                    {
                        selectedArea.left = oriArea.left;
                        selectedArea.right = oriArea.right;
                        selectedArea.top = oriArea.top;
                        selectedArea.bottom = oriArea.bottom;
                    }
                    else    //expand rect
                    {
                        selectedArea.top = Math.Min(selectedArea.top, oriArea.top);
                        selectedArea.left = Math.Min(selectedArea.left, oriArea.left);
                        selectedArea.bottom = Math.Max(selectedArea.bottom, oriArea.bottom);
                        selectedArea.right = Math.Max(selectedArea.right, oriArea.right);
                    }
                }
            }
            return selectedArea;
        }
        /// <summary>
        /// De-regular: situation when coordinates are overturned.
        /// </summary>
        /// <returns></returns>
        private Area AreaDeRegular(Area selectedArea, Area oriArea)
        {
            // If the raw note area touches the selection on the opposite side, the note has been
            // flipped by a resize. Left/right (or top/bottom) of the selection are then swapped so
            // they face the same way as the raw area. Example: raw left=100, right=50; selection
            // left=50, right=100; raw.left equals selection.right, so the result is left=100,
            // right=50.
            Area deRegularArea = selectedArea;
            // The horizontal and vertical swaps are tested independently, so a note flipped along
            // only one axis keeps the other axis unchanged.
            if (oriArea.left == selectedArea.right //if left == right or right == left
                  || oriArea.right == selectedArea.left)
            {
                deRegularArea.left = selectedArea.right;
                deRegularArea.right = selectedArea.left;
            }

            if (oriArea.top == selectedArea.bottom //if top == bottom or bottom == top
                  || oriArea.bottom == selectedArea.top)
            {
                deRegularArea.top = selectedArea.bottom;
                deRegularArea.bottom = selectedArea.top;
            }
            return deRegularArea;
        }
        /// <summary>
        /// Get horizontal distance
        /// </summary>
        /// <param name="selectedArea"></param>
        /// <param name="nWidth"></param>
        /// <param name="nSrcWidth"></param>
        /// <param name="typeOfHandle"></param>
        /// <returns></returns>
        public int GetHorizontalSnapDistance(Area selectedArea, /*for scale ratio*/
            int nWidth, int nSrcWidth, TypeOfHandle typeOfHandle)
        {
            if (0 > (int)typeOfHandle && (int)typeOfHandle > 8)
            {
                return DEFAULTDISTANCE; //default
            }
            // fRatio is view size over source size. Example: nWidth 400 and nSrcWidth 800 give
            // ratio 0.5, so diff = (int)(8 / 0.5) = 16. At ratio 3, 8/3 truncates to 2.
            float fRatio = (float)nWidth / (float)nSrcWidth;
            // Starting at DEFAULTDISTANCE (Int32.MaxValue) means any candidate within the
            // threshold replaces it; getting DEFAULTDISTANCE back means nothing is close enough to
            // snap.
            int distance = DEFAULTDISTANCE;
            //Because of the view scaled, m_thresholdToSnap should be divided.
            int diff = (int)(m_thresholdToSnap / fRatio);
            // Each reference is tested for four edge pairings plus centre alignment. The candidate
            // with the smallest absolute value is kept, and because the comparison is strict, a
            // tie replaces the earlier one. A positive result means move right. Example: selection
            // left 103 against reference right 100 with diff 8 gives -3.
            foreach (Area area in m_listSnapReference)  //Iterate to find a suitable distance
            {
                if (Math.Abs(area.left - selectedArea.left) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.left - selectedArea.left)
                        ? distance : area.left - selectedArea.left;
                if (Math.Abs(area.right - selectedArea.left) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.right - selectedArea.left)
                        ? distance : area.right - selectedArea.left;
                if (Math.Abs(area.left - selectedArea.right) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.left - selectedArea.right)
                        ? distance : area.left - selectedArea.right;
                if (Math.Abs(area.right - selectedArea.right) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.right - selectedArea.right)
                        ? distance : area.right - selectedArea.right;
                // Both centres are truncated halves. Example: reference (10,21) has centre 15 and
                // selection (30,41) has centre 35, so center = -20, which is out of range at diff
                // 16.
                int center = (area.left + area.right) / 2 - (selectedArea.left + selectedArea.right) / 2; //center
                if (Math.Abs(center) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(center)
                        ? distance : center;
            }
            return distance;
        }
        /// <summary>
        /// Get horizontal distance for modifing
        /// </summary>
        /// <param name="note"></param>
        /// <param name="selectedArea"></param>
        /// <param name="oriArea"></param>
        /// <param name="nWidth"></param>
        /// <param name="nSrcWidth"></param>
        /// <param name="typeOfHandle"></param>
        /// <returns></returns>
        public int GetHorizontalSnapDistance(CNoteObject note, Area selectedArea, Area oriArea, int nWidth, int nSrcWidth, TypeOfHandle typeOfHandle)
        {
            if (0 > (int)typeOfHandle && (int)typeOfHandle > 8)
            {
                return DEFAULTDISTANCE;
            }
            float fRatio = (float)nWidth / (float)nSrcWidth;
            int distance = DEFAULTDISTANCE;
            int diff = (int)(m_thresholdToSnap / fRatio); //view scaled
            // Lines keep the selection area as given; for other notes it is reoriented to match a
            // possibly flipped raw area before the edge checks.
            Area deRegularArea = selectedArea;
            //AreaDeRegular doesn't apply to lines
            if (!(note is CNoteLine))
            {
                deRegularArea = AreaDeRegular(selectedArea, oriArea);
            }
            // There is no centre check here, because resizing moves a single edge rather than the
            // whole box.
            foreach (Area area in m_listSnapReference)
            {
                //check left 
                //distance = left_reference - left_selected
                if (!(typeOfHandle == TypeOfHandle.E || typeOfHandle == TypeOfHandle.NE || typeOfHandle == TypeOfHandle.SE))
                {
                    // With an E, NE or SE handle only the right edge moves, so the left checks are
                    // skipped. Nearness is judged on the reoriented area, but the distance is
                    // measured from the note's raw left so it can be added straight to the stored
                    // coordinate.
                    if (Math.Abs(area.left - deRegularArea.left) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.left - oriArea.left)
                            ? distance : area.left - oriArea.left;
                    if (Math.Abs(area.right - deRegularArea.left) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.right - oriArea.left)
                            ? distance : area.right - oriArea.left;
                }
                //check right
                //distance = right_reference - right_selected
                if (!(typeOfHandle == TypeOfHandle.W || typeOfHandle == TypeOfHandle.NW || typeOfHandle == TypeOfHandle.SW))
                {
                    // The right-edge checks are skipped for W, NW and SW handles. Handles outside
                    // both sets, such as N or S, let both the left and right edges compete for the
                    // nearest snap.
                    if (Math.Abs(area.left - deRegularArea.right) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.left - oriArea.right)
                            ? distance : area.left - oriArea.right;
                    if (Math.Abs(area.right - deRegularArea.right) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.right - oriArea.right)
                            ? distance : area.right - oriArea.right;
                }
            }
            return distance;
        }
        /// <summary>
        /// Get vertical distance
        /// </summary>
        /// <param name="selectedArea"></param>
        /// <param name="nHeight"></param>
        /// <param name="nSrcHeight"></param>
        /// <param name="typeOfHandle"></param>
        /// <returns></returns>
        public int GetVerticalSnapDistance(Area selectedArea,
            int nHeight, int nSrcHeight, TypeOfHandle typeOfHandle)
        {
            if (1 > (int)typeOfHandle && (int)typeOfHandle > 8)
            {
                return DEFAULTDISTANCE; //default
            }
            float fRatio = (float)nHeight / (float)nSrcHeight;
            int distance = DEFAULTDISTANCE;
            // The same conversion as the horizontal case, using heights; at a height ratio of 2,
            // diff = 4 source units.
            int diff = (int)(m_thresholdToSnap / fRatio); //view scaled
            // Mirrors the horizontal move check on top/bottom: four edge pairings plus centre,
            // keeping the smallest absolute offset, where positive means move down.
            foreach (Area area in m_listSnapReference)
            {
                //check top 
                //distance = top_reference - top_selected
                if (Math.Abs(area.top - selectedArea.top) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.top - selectedArea.top)
                        ? distance : area.top - selectedArea.top;
                if (Math.Abs(area.bottom - selectedArea.top) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.bottom - selectedArea.top)
                        ? distance : area.bottom - selectedArea.top;
                //check bottom
                //distance = bottom_reference - bottom_selected
                if (Math.Abs(area.top - selectedArea.bottom) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.top - selectedArea.bottom)
                        ? distance : area.top - selectedArea.bottom;
                if (Math.Abs(area.bottom - selectedArea.bottom) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(area.bottom - selectedArea.bottom)
                        ? distance : area.bottom - selectedArea.bottom;
                //check center
                //distance = (top+bottom)/2 - (top+bottom)/2
                int center = (area.top + area.bottom) / 2 - (selectedArea.top + selectedArea.bottom) / 2;
                // The centre offset is only considered when it is within diff, so a far-off centre
                // never displaces a closer edge candidate.
                if (Math.Abs(center) <= diff)
                    distance = System.Math.Abs(distance) < System.Math.Abs(center)
                        ? distance : center;
            }
            return distance;
        }
        /// <summary>
        /// Get vertical distance for modifing
        /// </summary>
        /// <param name="note"></param>
        /// <param name="selectedArea"></param>
        /// <param name="oriArea"></param>
        /// <param name="nHeight"></param>
        /// <param name="nSrcHeight"></param>
        /// <param name="typeOfHandle"></param>
        /// <returns></returns>
        public int GetVerticalSnapDistance(CNoteObject note, Area selectedArea, Area oriArea, int nHeight, int nSrcHeight, TypeOfHandle typeOfHandle)
        {
            if (0 > (int)typeOfHandle && (int)typeOfHandle > 8)
            {
                return DEFAULTDISTANCE;
            }
            float fRatio = (float)nHeight / (float)nSrcHeight;
            int distance = DEFAULTDISTANCE;
            int diff = (int)(m_thresholdToSnap / fRatio); //view scaled
            Area deRegularArea = selectedArea;
            //AreaDeRegular doesn't apply to lines
            if (!(note is CNoteLine))
            {
                deRegularArea = AreaDeRegular(selectedArea, oriArea);
            }
            foreach (Area area in m_listSnapReference)
            {
                //check top
                //distance = top_reference - top_selected
                if (!(typeOfHandle == TypeOfHandle.SW || typeOfHandle == TypeOfHandle.S || typeOfHandle == TypeOfHandle.SE))
                {
                    // With an SW, S or SE handle only the bottom edge moves, so the top checks are
                    // skipped. Nearness uses the reoriented area, while the distance is taken from
                    // the raw top.
                    if (Math.Abs(area.top - deRegularArea.top) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.top - oriArea.top)
                            ? distance : area.top - oriArea.top;
                    if (Math.Abs(area.bottom - deRegularArea.top) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.bottom - oriArea.top)
                            ? distance : area.bottom - oriArea.top;
                }
                //check bottom
                //distance = bottom_reference - bottom_selected
                if (!(typeOfHandle == TypeOfHandle.NW || typeOfHandle == TypeOfHandle.N || typeOfHandle == TypeOfHandle.NE))
                {
                    // The bottom checks are skipped for NW, N and NE handles; any other handle
                    // lets both the top and bottom edges compete.
                    if (Math.Abs(area.top - deRegularArea.bottom) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.top - oriArea.bottom)
                            ? distance : area.top - oriArea.bottom;
                    if (Math.Abs(area.bottom - deRegularArea.bottom) <= diff)
                        distance = System.Math.Abs(distance) < System.Math.Abs(area.bottom - oriArea.bottom)
                            ? distance : area.bottom - oriArea.bottom;
                }
            }
            return distance;
        }
        /// <summary>
        /// horizontal move
        /// </summary>
        /// <param name="note">modified note</param>
        /// <param name="distance">distance to snap</param>
        /// <param name="curTime">frame time</param>
        public void DoHorizontalSnap(CNoteObject note, int distance, long curTime)
        {
            // Both edges shift by the same amount, so the width is kept and the note is only
            // moved.
            Area oriArea = note.GetObjPosition(curTime);
            oriArea.left += distance;
            oriArea.right += distance;
            //notice:ModifyPosition has criteria of whether left<right or top<bottom
            note.ModifyPosition(oriArea, (int)curTime);
            // Group members are shifted by the same distance, so children stay in place relative
            // to the group's own shifted bounds.
            if (note is CNoteGroup) //group， recursion
            {
                foreach (CNoteObject n in (note as CNoteGroup).m_listNote)
                {
                    DoHorizontalSnap(n, distance, curTime);
                }
            }
        }
        /// <summary>
        /// Resize form: it moves only the edge on the handle's side and scales the snap by the
        /// note's share of the edited width. It does not recurse into groups.
        /// </summary>
        public void DoHorizontalSnap(CNoteObject note, int distance,
            float curEditNoteWidth,//for scaling
            TypeOfHandle typeOfHandle,
            long curTime)
        {
            Area oriArea = note.GetObjPosition(curTime);
            float fWidth = Math.Abs((oriArea.right - oriArea.left));
            int realDistance;
            // realDistance = distance × noteWidth / editedWidth, truncated toward zero. Example:
            // distance 10, edited width 200 and note width 50 give 2.5, which becomes 2. With an
            // edited width of 0, the distance is used unscaled.
            if (curEditNoteWidth != 0)
            {
                realDistance = (int)((distance / curEditNoteWidth) * fWidth);
            }
            else    //distance can't be divided by zero
            {
                realDistance = distance;
            }

            // W-side handles move left and E-side handles move right. Any other handle leaves the
            // area unchanged, but ModifyPosition is still called.
            if (typeOfHandle == TypeOfHandle.NW ||
                typeOfHandle == TypeOfHandle.W ||
                typeOfHandle == TypeOfHandle.SW)
            {
                oriArea.left += realDistance;
            }
            else if (typeOfHandle == TypeOfHandle.NE ||
                typeOfHandle == TypeOfHandle.E ||
                typeOfHandle == TypeOfHandle.SE)
            {
                oriArea.right += realDistance;
            }
            // If the edges now coincide, right is pushed one unit past left so the stored width is
            // never zero.
            if (oriArea.left == oriArea.right)
            {
                oriArea.right = oriArea.left + 1;
            }
            note.ModifyPosition(oriArea, (int)curTime);
        }
        /// <summary>
        /// Vertical move
        /// </summary>
        /// <param name="note">modified note</param>
        /// <param name="distance">distance to snap</param>
        /// <param name="curTime">frame time</param>
        public void DoVerticalSnap(CNoteObject note, int distance, long curTime)
        {
            // Vertical counterpart of the move: top and bottom shift together, so the height is
            // kept.
            Area oriArea = note.GetObjPosition(curTime);
            oriArea.top += distance;
            oriArea.bottom += distance;
            //notice:ModifyPosition has criteria of whether left<right or top<bottom
            note.ModifyPosition(oriArea, (int)curTime);
            // Members of a group are shifted by the same vertical distance.
            if (note is CNoteGroup) //group， recursion
            {
                foreach (CNoteObject n in (note as CNoteGroup).m_listNote)
                {
                    DoVerticalSnap(n, distance, curTime);
                }
            }
        }
        public void DoVerticalSnap(CNoteObject note, int distance,
            float curEditNoteHeight,
            TypeOfHandle typeOfHandle,
            long curTime)
        {
            // Resize form for the vertical axis; it works like the horizontal resize on heights
            // and N/S handles.
            Area oriArea = note.GetObjPosition(curTime);
            float fHeight = Math.Abs((oriArea.bottom - oriArea.top));
            int realDistance;
            if (curEditNoteHeight != 0)
            {
                // Example: distance -6, edited height 120 and note height 40 give -2. With an
                // edited height of 0, the distance is applied unscaled.
                realDistance = (int)((distance / curEditNoteHeight) * fHeight);
            }
            else    //distance can't be divided by zero
            {
                realDistance = distance;
            }
            // N-side handles move top and S-side handles move bottom; W and E handles fall through
            // without changing the vertical edges.
            if (typeOfHandle == TypeOfHandle.NW ||
                typeOfHandle == TypeOfHandle.N ||
                typeOfHandle == TypeOfHandle.NE)
            {
                oriArea.top += realDistance;
            }
            else if (typeOfHandle == TypeOfHandle.SW ||
                typeOfHandle == TypeOfHandle.S ||
                typeOfHandle == TypeOfHandle.SE)
            {
                oriArea.bottom += realDistance;
            }
            // Prevents zero height by placing bottom one unit below top.
            if (oriArea.top == oriArea.bottom)
            {
                oriArea.bottom = oriArea.top + 1;
            }
            note.ModifyPosition(oriArea, (int)curTime);
        }
        /// <summary>
        /// Set lines
        /// </summary>
        private void DrawSnapGuildLineTool(GuideLine guildLine,
            Area selectedArea, int coordinate,/*area and coordinate*/
            Area recordArea, LineDirection lineDirection,/*snap reference list and direction of lines*/
            bool bcentral = false)  //for center,  align center
        {
            // The match uses exact equality, not the snap threshold, so a guide line only appears
            // once snapping has made the coordinates coincide. Centre lines (bcentral) match only
            // the reference centre; edge lines match only the reference left or right.
            if (lineDirection == LineDirection.Vertical) //vertical line
            {
                int center = (recordArea.left + recordArea.right) / 2;
                if (((coordinate == recordArea.left || coordinate == recordArea.right)//if match.horizontal
                    && !bcentral)
                    || (bcentral && coordinate == center))
                {
                    // On the first match the span covers both rectangles. Taking Min/Max over all
                    // four values keeps it correct even when a rectangle has top greater than
                    // bottom. Example: selection top 100, bottom 150 and reference top 20, bottom
                    // 60 give y from 20 to 150.
                    if (!guildLine.drawn)
                    {
                        guildLine.drawn = true;
                        guildLine.ptStart.X = coordinate;
                        guildLine.ptEnd.X = coordinate;
                        guildLine.ptStart.Y = Math.Min(selectedArea.top, recordArea.top);
                        guildLine.ptStart.Y = Math.Min(guildLine.ptStart.Y, recordArea.bottom);
                        guildLine.ptStart.Y = Math.Min(guildLine.ptStart.Y, selectedArea.bottom);
                        guildLine.ptEnd.Y = Math.Max(selectedArea.bottom, recordArea.bottom);
                        guildLine.ptEnd.Y = Math.Max(guildLine.ptEnd.Y, recordArea.top);
                        guildLine.ptEnd.Y = Math.Max(guildLine.ptEnd.Y, selectedArea.top);
                    }
                    else //line has already drawed
                    {
                        // Later matching references only stretch the existing span to include
                        // their own top and bottom.
                        guildLine.ptStart.Y = Math.Min(guildLine.ptStart.Y, recordArea.top);
                        guildLine.ptStart.Y = Math.Min(guildLine.ptStart.Y, recordArea.bottom);
                        guildLine.ptEnd.Y = Math.Max(guildLine.ptEnd.Y, recordArea.top);
                        guildLine.ptEnd.Y = Math.Max(guildLine.ptEnd.Y, recordArea.bottom);
                    }
                }
            }
            else        //horizontal lines
            {
                // Horizontal lines follow the same steps on y: they match the reference top,
                // bottom or centre, and span the rectangles' x extents.
                int center = (recordArea.top + recordArea.bottom) / 2;
                if (((coordinate == recordArea.top || coordinate == recordArea.bottom)//if match.vertical
                    && !bcentral)
                    || (bcentral && coordinate == center))
                {
                    if (!guildLine.drawn)
                    {
                        guildLine.drawn = true;
                        guildLine.ptStart.Y = coordinate;
                        guildLine.ptEnd.Y = coordinate;
                        guildLine.ptStart.X = Math.Min(selectedArea.left, recordArea.left);
                        guildLine.ptStart.X = Math.Min(guildLine.ptStart.X, recordArea.right);
                        guildLine.ptStart.X = Math.Min(guildLine.ptStart.X, selectedArea.right);
                        guildLine.ptEnd.X = Math.Max(selectedArea.right, recordArea.right);
                        guildLine.ptEnd.X = Math.Max(guildLine.ptEnd.X, recordArea.left);
                        guildLine.ptEnd.X = Math.Max(guildLine.ptEnd.X, selectedArea.left);
                    }
                    else //line has already drawed
                    {
                        guildLine.ptStart.X = Math.Min(guildLine.ptStart.X, recordArea.left);
                        guildLine.ptStart.X = Math.Min(guildLine.ptStart.X, recordArea.right);
                        guildLine.ptEnd.X = Math.Max(guildLine.ptEnd.X, recordArea.left);
                        guildLine.ptEnd.X = Math.Max(guildLine.ptEnd.X, recordArea.right);
                    }
                }
            }
        }
        /// <summary>
        /// Draw snaped lines
        /// </summary>
        public void DrawSnapGuildLine(Graphics g, Area selectedArea, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, TypeOfHandle typeOfHandle/*scale ratio and handlestyle*/)
        {
            // Guide lines are stored in source units; these ratios are only applied when the lines
            // are drawn.
            float fRatioX = (float)nWidth / (float)nSrcWidth;
            float fRatioY = (float)nHeight / (float)nSrcHeight;
            // Clearing the flags every call makes lines from the previous paint vanish when they
            // no longer match.
            foreach (GuideLine guideline in guideLines)
            {
                guideline.drawn = false;
            }
            //Does one of the list element and org element align
            foreach (Area area in m_listSnapReference)
            {
                //determine is align, set drawline
                DrawSnapGuildLineTool(LeftGuideLine, selectedArea, selectedArea.left, area, LineDirection.Vertical);
                // Each reference is tested against all four selection edges, so one reference can
                // light up several lines.
                DrawSnapGuildLineTool(RightGuideLine, selectedArea, selectedArea.right, area, LineDirection.Vertical);
                DrawSnapGuildLineTool(TopGuideLine, selectedArea, selectedArea.top, area, LineDirection.Horizontal);
                DrawSnapGuildLineTool(BottomGuideLine, selectedArea, selectedArea.bottom, area, LineDirection.Horizontal);
                //determine is center align
                if (typeOfHandle == TypeOfHandle.All)//for center, straight for existing
                {
                    // Centre alignment lines are only built when the handle is All.
                    DrawSnapGuildLineTool(VerticalCenterGuideLine, selectedArea, (selectedArea.left + selectedArea.right) / 2, area, LineDirection.Vertical, true);
                    DrawSnapGuildLineTool(HorizontalCenterGuideLine, selectedArea, (selectedArea.top + selectedArea.bottom) / 2, area, LineDirection.Horizontal, true);
                }
            }
            // Lines not matched in this pass are skipped inside Draw.
            foreach (GuideLine guideLine in guideLines)
            {
                guideLine.Draw(g, fRatioX, fRatioY);
            }
        }
        /// <summary>
        /// default value of distance
        /// </summary>
        public static int DEFAULTDISTANCE = Int32.MaxValue;
        /// <summary>
        /// default value of Area value
        /// </summary>
        private static int INITIALAREA = Int32.MaxValue;


    }
}
