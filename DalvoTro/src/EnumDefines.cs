/*
 * Declares enumerations for image direction, transition kinds, note alignment, view and focus
 * modes, slide navigation, screen capture methods, quiz form results and quiz kinds.
 */
using System;
using DalvoTro.Notes;

namespace DalvoTro
{
    public enum ImageDirection
    {
        Top,
        Bottom,
        Left,
        Right
    }
    internal enum TypeOfTrans
    {
        None, Fade, Push, Wipe, Split, Uncover, Cover, LastOne
    }

    public enum NoteAlignDirection
    {
        Left,
        Right,
        Top,
        Bottom,
        HorizontalCenter,
        VerticalCenter,
        HorizontalBalanced,
        VerticalBalanced

    }
    public enum TypeOfViewMode
    {
        View_Object,
        View_Track
    }
    public enum SlideWayToGo
    {
        Rewind,
        Previous,
        Next

    }
    internal enum CaptureMethod
    {
        None,
        FullScreen,
        Window,
        Region,
        FixedRegion,
        Repeat
    }
    public enum FrmQuizExitType
    {
        Add,
        Modify,
        Delete
    }
    public enum QuizType
    {
        Single,
        Multiple
    }

    #region TypeOfFocusMode
    public enum TypeOfFocusMode
    {
        /// <summary>
        /// Focus_Note and Focus_Slide have fixed values 0 and 1, so their numbers stay the same
        /// even if the members are reordered.
        /// </summary>
        Focus_Note = 0,
        Focus_Slide = 1
    }
    #endregion

}
