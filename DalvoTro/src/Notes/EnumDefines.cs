using System;

namespace DalvoTro.Notes
{
    #region TypeOfHandle
    public enum TypeOfHandle
    {
        /// <summary>
        /// -1 means nothing was hit; 0 means the whole shape is moved.
        /// </summary>
        None = -1,
        All = 0,

        // for rect, ellipse, ellipse callout, rect callout.
        NW = 1,
        N = 2,
        NE = 3,
        E = 4,
        SE = 5,
        S = 6,
        SW = 7,
        W = 8,

        // for rounded rect
        Radius = 9,

        // for rect callout and ellipse callout
        Callout = 10,
        CalloutStart = 11,
        /// <summary>
        /// Also used by the record frame to mark its close icon.
        /// </summary>
        CalloutEnd = 12,

        // for vertex only
        Vertex = 13,

        // for vertex2 only;
        Vertex2 = 14,

        // for Text Corner Point;
        OnText = 15,
    }
    #endregion

    #region TypeOfNoteAni
    public enum TypeOfNoteAni
    {
        NoEffect = 0,
        Fade = 1,
        Fly = 2,
        Zoom = 3,
        LastOneEffect = 4,
        /// <summary>
        /// The negative values are kept apart from the ordinary effects that run 0 to
        /// LastOneEffect.
        /// </summary>
        Interpolation = -2,
        AutoMultiPosEffect = -1
    }
    public enum PosStatus
    {
        Show =0,
        Hide =1
    }
    public enum NoteAniOption
    {
        Fly_Top,
        Fly_Right,
        Fly_Bottom,
        Fly_Left,
        /// <summary>
        /// Another is 0, the same value as Fly_Top, so the two cannot be told apart once stored.
        /// </summary>
        Another = 0
    }

    #endregion                

    #region TypeOfNote
    public enum TypeOfNote
    {
        /// <summary>
        /// Values are fixed explicitly, so keep the existing ones when adding kinds.
        /// </summary>
        Text = 0,
        Line = 1,
        Rect = 2,
        Ellipse = 3,
        Mosaic = 4,

        Image = 5,
        RoundedRect = 6,
        EllipseCallout = 7,
        RectCallout = 8,  //FormRectangularCallout
        RoundedRectCallout = 9,
        TeacherVideo = 10,
        FsPlayer = 11,
        Video = 12,
        VideoPlayer = 13,
        Grid = 14,
        Triangle = 15,
        Bezier = 16,
        Group = 17,
        RightTriangle = 18,
        Diamond = 19,
        Pentagon = 20,
        Parallelogram = 21,
        Echelon = 22,
        Hexagon = 23,
        EllipseArc = 24,
        RightArrow = 25,
        DownArrow = 26,
        FreeForm = 27,

        Pen = 28,
        HighLighter = 29,
    }
    #endregion

    #region NotePenDashType
    public enum NotePenDashType
    {
        Solid = 0,
        Dot = 1,
        Dash = 2,
        DashDot = 3,
        DashDotDot = 4,
        /// <summary>
        /// Last comes after the real styles, so it can act as a count or end marker.
        /// </summary>
        Last = 5
    }
    #endregion

    #region Gradient

    /// <summary>
    /// When linear gradient-use direction.
    /// </summary>
    public enum LineadGradientDirection
    {
        /// <summary>
        /// Gradated with an angle of 45 degrees.
        /// </summary>
        LeftTop_RightBottom = 0,
        /// <summary>
        /// Gradated vertically.
        /// </summary>
        Top_Bottom = 1,
        /// <summary>
        /// Gradated with an angle of 45 degrees.
        /// </summary>
        RightTop_LeftBottom = 2,
        /// <summary>
        /// Gradated Horizontally.
        /// </summary>
        Left_Right = 3,
        /// <summary>
        /// Gradated Horizontally.
        /// </summary>
        Right_Left = 4,
        /// <summary>
        /// Gradated with an angle of 45 degrees.
        /// </summary>
        LeftBottom_RightTop = 5,
        /// <summary>
        /// Gradated vertically.
        /// </summary>
        Bottom_Top = 6,
        /// <summary>
        /// Gradated with an angle of 45 degrees.
        /// </summary>
        RightBottom_LeftTop = 7,
        /// <summary>
        /// Last follows the eight directions, so it equals 8.
        /// </summary>
        Last,
    }

    /// <summary>
    /// When Radius gradient-use direction.
    /// </summary>
    public enum RadiusGradientDirection
    {
        FromRightBottom = 0,
        FromLeftBottom = 1,
        FromCenter = 2,
        FromRightTop = 3,
        FromLeftTop = 4,
        Last,
    }

    /// <summary>
    /// Gradient Type.
    /// </summary>
    public enum GradientType
    {
        None = 0,           // none
        Linear = 1,         // linear
        Radius = 2,         // radius
        /// <summary>
        /// Last comes after the real types and equals 3.
        /// </summary>
        Last,
    }
    #endregion

    #region TypeOfPenCap
    public enum TypeOfPenCap
    {
        NoArrow = 0,
        Arrow = 1,
        OpenArrow = 2,
        OvalArrow = 3,
        StealthArrow = 4,
        DiamondArrow = 5
    }
    #endregion

    #region GridFitMethod
    public enum GridFitMethod
    {
        StretchFit = 0,
        FitHeight = 1,
        FitWidth = 2
    }
    #endregion

}
