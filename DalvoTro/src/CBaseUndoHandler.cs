/*
 * Records and replays undo and redo steps for a slide editor. The editor has a slide list, a list
 * view showing the slides, and a stage holding the current slide. PrepareInfo takes a snapshot for
 * one kind of change. Called with a plain argument before a change, it records what the undo will
 * need; called with an existing record, it records the current state as that record's inverse.
 * Undo and Redo both build this inverse first and then apply the given record through RestoreInfo,
 * so each call returns the pack for the opposite direction. Subclasses supply thumbnail, selection
 * and empty-state updates, and may keep a cursor position through GetCurPos and SetNextCurPos.
 */
using System;
using System.Collections.Generic;
using DalvoTro;

namespace DalvoTro
{
/// <summary>
/// Base for undo handlers that holds references to the editor's slide list, list view and stage.
/// The slide list is changed in place, so the caller sees every undo and redo in its own list.
/// </summary>
internal
    abstract class CBaseUndoHandler : IUndoHandler
    {
        protected  List<Slide> m_SlideList;
        protected  Stage ucStage;
        protected  SlideListView m_SlideListView;
        /// <summary>
        /// Called with the index of each slide whose content a restore has replaced.
        /// </summary>
        protected  abstract void GenerateSlideThumbnail(int nSlideIndex);
        /// <summary>
        /// Called when a restore leaves a negative current-slide index, meaning no slide is
        /// current.
        /// </summary>
        protected  abstract void UpdateToEmptySlideStatus();
        public abstract void UpdateUndoRedoBtnStatus();
        /// <summary>
        /// Receives the positions, within the slide's note list, of the notes that were selected
        /// when the snapshot was taken.
        /// </summary>
        protected  abstract void SelectNote(List<int> listSelectedNoteIndex);

        internal CBaseUndoHandler(List<Slide> SlideList, SlideListView slideListView, Stage stage)
        {
            m_SlideList = SlideList;
            m_SlideListView = slideListView;
            ucStage = stage;
        }

        /// <summary>
        /// Builds the record for UndoType nType, and extraInfo decides the direction. A null, a
        /// List&lt;int&gt; of slide indices or an int offset means the change is about to happen. A
        /// record of the same family means that record is about to be replayed, and the result is
        /// its inverse taken from the state before the replay. nType must be one of the handled
        /// cases, because the result is cast to CUndoInfo at the end.
        /// </summary>
        public object PrepareInfo(int nType, object extraInfo)
        {
            object info = null;
            // Set only when the AddSlide branch has already chosen the cursor position for the
            // inverse record.
            bool useExtraPos = false;

            switch ((UndoType)nType)
            {
                case UndoType.EditTheme:
                    {
                        var Info = new CEditThemeInfo();
                        // The current theme is kept by reference, while each slide is copied
                        // through the Slide copy constructor, so later edits to the live slides
                        // leave this record unchanged.
                        Info.m_ThemeInfo = Global.m_ThemeMgr.m_CurrThemeInfo;
                        foreach (Slide s in m_SlideList)
                        {
                            Info.m_SlideList.Add(new Slide(s));
                        }
                        info = (object)Info;
                    }
                    break;
                case UndoType.NoteAdjust:
                    {
                        var Info = new CNoteAdjInfo();
                        Slide currSlide = null;
                        // Before a change, the stage's current slide is recorded. When building an
                        // inverse, the slide index comes from the replayed record, so the snapshot
                        // covers the slide that the replay will overwrite. One of the two must be
                        // present.
                        if (extraInfo == null && ucStage.CurrSlide != null)
                        {
                            Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                            currSlide = ucStage.CurrSlide;
                        }
                        else if (extraInfo != null)
                        {
                            var extra = (CNoteAdjInfo)extraInfo;
                            Info.m_nCurrSlide = extra.m_nCurrSlide;
                            currSlide = m_SlideList[extra.m_nCurrSlide];
                        }

                        // j counts positions in NoteList, so the selection is stored as indices,
                        // and these still apply to the duplicated notes.
                        int j = 0;
                        foreach (CNoteObject n in currSlide.NoteList)
                        {
                            Info.m_listNote.Add(n.Duplicate());
                            if (n.m_bSelected)
                                Info.m_listSelectedNoteIndex.Add(j);
                            j++;
                        }

                        foreach (CNoteObject n in currSlide.ThemeBKList)
                        {
                            Info.m_listThemeBK.Add(n.Duplicate());
                        }

                        // Animations point at note objects, so each one is rebuilt against the
                        // copy at the same position. For example, an animation on NoteList[3]
                        // becomes one on Info.m_listNote[3]. Every animation target must be in
                        // NoteList.
                        foreach (Animation ani in currSlide.AniList)
                        {
                            int index = currSlide.NoteList.IndexOf(ani.ActObject);
                            Animation anim = new Animation(Info.m_listNote[index]);
                            anim.SetAttribute(ani.AniType, ani.StartType, ani.Duration, ani.AniOption);
                            Info.m_aniList.Add(anim);
                        }

                        Info.m_nHoleOffset = currSlide.HoleOffset;

                        info = Info;
                        break;
                    }
                case UndoType.AddSlide:
                    {
                        var Info = new CAddRemoveSlideInfo();
                        // A list of indices means slides were just added at those positions; only
                        // the indices are kept, since undo removes the slides there.
                        if (extraInfo is List<int>)
                        {
                            if (ucStage.CurrSlide != null)
                            {
                                Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                            }

                            var selectedIndex = (List<int>)extraInfo;
                            Info.m_nType = UndoType.AddSlide;
                            foreach (int nSelectedIndex in selectedIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                            }
                        }
                        else if (extraInfo is CAddRemoveSlideInfo)
                        {
                            // Inverse of an add: the slides at the recorded indices are about to
                            // be removed, so the result is a RemoveSlide record that keeps the
                            // Slide objects themselves for reinsertion.
                            var extra = (CAddRemoveSlideInfo)extraInfo;
                            // The cursor position is taken here rather than at the end: from the
                            // live editor when a slide is current, otherwise copied from the
                            // replayed record.
                            if (ucStage.CurrSlide != null)
                            {
                                Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                                Info.m_nCurPos = GetCurPos();
                            }
                            else
                            {
                                Info.m_nCurrSlide = extra.m_nCurrSlide;
                                Info.m_nCurPos = extra.m_nCurPos;
                            }

                            useExtraPos = true;

                            Info.m_nType = UndoType.RemoveSlide;
                            foreach (int nSelectedIndex in extra.m_nSelectedSlideIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                                Info.m_SelectedSlide.Add(m_SlideList[nSelectedIndex]);
                            }
                        }

                        info = Info;
                        break;
                    }
                case UndoType.RemoveSlide:
                    {
                        var Info = new CAddRemoveSlideInfo();
                        // Before a removal, the Slide objects are kept along with their indices so
                        // they can be put back; the indices must still be valid in m_SlideList at
                        // this point.
                        if (extraInfo is List<int>)
                        {
                            if (ucStage.CurrSlide != null)
                            {
                                Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                            }

                            var selectedIndex = (List<int>)extraInfo;
                            Info.m_nType = UndoType.RemoveSlide;
                            foreach (int nSelectedIndex in selectedIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                                Info.m_SelectedSlide.Add(m_SlideList[nSelectedIndex]);
                            }
                        }
                        else if (extraInfo is CAddRemoveSlideInfo)
                        {
                            // Inverse of a removal: the slides are about to be put back, so an
                            // AddSlide record with the same indices is enough to remove them
                            // again.
                            var extra = (CAddRemoveSlideInfo)extraInfo;
                            if (ucStage.CurrSlide != null)
                            {
                                Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                            }

                            Info.m_nType = UndoType.AddSlide;
                            foreach (int nSelectedIndex in extra.m_nSelectedSlideIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                            }
                        }

                        info = Info;
                        break;
                    }
                case UndoType.MoveSlide:
                    {
                        var Info = new CMoveSlideInfo();
                        // An int extraInfo is the offset the selected slides are about to move by.
                        if (extraInfo is int)
                        {
                            Info.m_nOffset = (int)extraInfo;
                            foreach (int nSelectedIndex in m_SlideListView.SelectedIndices)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                            }
                        }
                        else if (extraInfo is CMoveSlideInfo)
                        {
                            // The inverse moves the slides back. A move of slides 2 and 3 by +1
                            // leaves them at 3 and 4, so the inverse records indices 3 and 4 with
                            // offset -1.
                            var extra = (CMoveSlideInfo)extraInfo;
                            Info.m_nOffset = -extra.m_nOffset;
                            foreach (int nSelectedIndex in extra.m_nSelectedSlideIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex + extra.m_nOffset);
                            }
                        }

                        info = Info;
                        break;
                    }
                case UndoType.InOutwardsSlide:
                    {
                        var Info = new CInOutwardsSlideInfo();
                        if (extraInfo == null) //记录开始进入时的信息
                        {
                            foreach (int nSelectedIndex in m_SlideListView.SelectedIndices)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                                Info.m_listInwards.Add(m_SlideList[nSelectedIndex].Inwards);
                            }
                        }
                        else //记录进入动画设置之后的信息
                        {
                            // The same indices are read again, so the inverse holds the flags as
                            // they are now, before the replay sets them back.
                            var extra = (CInOutwardsSlideInfo)extraInfo;
                            foreach (int nSelectedIndex in extra.m_nSelectedSlideIndex)
                            {
                                Info.m_nSelectedSlideIndex.Add(nSelectedIndex);
                                Info.m_listInwards.Add(m_SlideList[nSelectedIndex].Inwards);
                            }
                        }

                        info = Info;
                        break;
                    }
                case UndoType.EditSlideTitle:
                    {
                        var Info = new CEditSlideTitleInfo();
                        Slide currSlide = null;
                        // Same slide choice as NoteAdjust: the stage's current slide before an
                        // edit, or the replayed record's index for an inverse.
                        if (extraInfo == null && ucStage.CurrSlide != null)
                        {
                            Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                            currSlide = ucStage.CurrSlide;
                        }
                        else if (extraInfo != null)
                        {
                            var extra = (CEditSlideTitleInfo)extraInfo;
                            Info.m_nCurrSlide = extra.m_nCurrSlide;
                            currSlide = m_SlideList[extra.m_nCurrSlide];
                        }

                        Info.m_strTitle = currSlide.Title;
                        info = Info;
                        break;
                    }
                case UndoType.SplitSlide:
                    {
                        // Split and merge put new slides in place of old ones, so the list of
                        // slides as it is now is the whole record.
                        var Info = new CSplitMergeSlideInfo();
                        // IndexOf returns -1 if the current slide is not in the list, and
                        // RestoreInfo calls UpdateToEmptySlideStatus for any negative index.
                        if (ucStage.CurrSlide != null)
                        {
                            Info.m_nCurrSlide = m_SlideList.IndexOf(ucStage.CurrSlide);
                        }
                        // Only the Slide references are copied into a new list, so later clears
                        // and rebuilds of m_SlideList leave this record intact.
                        Info.m_SlideList.AddRange(m_SlideList);
                        info = Info;
                        break;
                    }
            }

            // An inverse keeps the cursor position of the record it came from; a fresh record asks
            // GetCurPos, which returns -1 unless a subclass overrides it.
            if (!useExtraPos)
            {
                if (extraInfo is CUndoInfo)
                {
                    ((CUndoInfo)info).m_nCurPos = ((CUndoInfo)extraInfo).m_nCurPos;
                }
                else
                {
                    ((CUndoInfo)info).m_nCurPos = GetCurPos();
                }
            }

            return info;
        }

        /// <summary>
        /// Applies a record to the slide list, the list view and, for note changes, the slide
        /// content. The record's cursor position is handed to SetNextCurPos for the duration of the
        /// restore and replaced by -1 at the end.
        /// </summary>
        void RestoreInfo(CUndoInfo info)
        {
            SetNextCurPos(info.m_nCurPos);

            switch (info.m_nType)
            {
                case UndoType.EditTheme:
                    {
                        var EditTheme = (CEditThemeInfo)info;
                        // Walks the live slides by index, so the slide count must equal the count
                        // when the record was taken. Only each slide's theme background list is
                        // replaced, not its notes.
                        for (int i = 0; i < m_SlideList.Count; i++)
                        {
                            Slide slide = m_SlideList[i];
                            Slide slideInfo = EditTheme.m_SlideList[i];
                            slide.ThemeBKList.Clear();
                            foreach (CNoteObject noteobj in slideInfo.ThemeBKList)
                            {
                                slide.ThemeBKList.Add(noteobj.Duplicate());
                            }
                            GenerateSlideThumbnail(i);
                        }

                        Global.m_ThemeMgr.m_CurrThemeInfo = EditTheme.m_ThemeInfo;

                        // The current selection is copied out, cleared and set again item by item
                        // between BeginUpdate and EndUpdate, so the same slides stay selected
                        // after the theme change.
                        var selectedIndex = new List<int>();
                        foreach (int nIndex in m_SlideListView.SelectedIndices)
                        {
                            selectedIndex.Add(nIndex);
                        }
                        m_SlideListView.SelectedItems.Clear();
                        m_SlideListView.BeginUpdate();
                        foreach (int nIndex in selectedIndex)
                        {
                            m_SlideListView.Items[nIndex].Selected = true;
                        }
                        m_SlideListView.EndUpdate();
                        break;
                    }
                case UndoType.NoteAdjust:
                    {
                        var NoteAdj = (CNoteAdjInfo)info;

                        // Notes are duplicated again, so the live slide and the record never share
                        // note objects.
                        m_SlideList[NoteAdj.m_nCurrSlide].NoteList.Clear();
                        foreach (CNoteObject noteobj in NoteAdj.m_listNote)
                        {
                            m_SlideList[NoteAdj.m_nCurrSlide].NoteList.Add(noteobj.Duplicate());
                        }

                        m_SlideList[NoteAdj.m_nCurrSlide].ThemeBKList.Clear();
                        foreach (CNoteObject noteobj in NoteAdj.m_listThemeBK)
                        {
                            m_SlideList[NoteAdj.m_nCurrSlide].ThemeBKList.Add(noteobj.Duplicate());
                        }

                        m_SlideList[NoteAdj.m_nCurrSlide].AniList.Clear();
                        foreach (Animation ani in NoteAdj.m_aniList)
                        {
                            // Stored animations target objects in m_listNote, so IndexOf finds
                            // their position, and the same position holds the matching note in the
                            // rebuilt NoteList.
                            int index = NoteAdj.m_listNote.IndexOf(ani.ActObject);
                            Animation anim = new Animation(m_SlideList[NoteAdj.m_nCurrSlide].NoteList[index]);
                            anim.SetAttribute(ani.AniType, ani.StartType, ani.Duration, ani.AniOption);
                            m_SlideList[NoteAdj.m_nCurrSlide].AniList.Add(anim);
                        }

                        m_SlideList[NoteAdj.m_nCurrSlide].HoleOffset = NoteAdj.m_nHoleOffset;

                        GenerateSlideThumbnail(NoteAdj.m_nCurrSlide);

                        // The restored slide becomes the only selected item, then the notes
                        // selected at snapshot time are selected by position.
                        m_SlideListView.SelectedItems.Clear();
                        m_SlideListView.Items[NoteAdj.m_nCurrSlide].Selected = true;
                        SelectNote(NoteAdj.m_listSelectedNoteIndex);
                        break;
                    }
                case UndoType.AddSlide:
                    {
                        var AddInfo = (CAddRemoveSlideInfo)info;
                        // Removal runs from the last recorded index to the first. With ascending
                        // indices such as 2 and 5, slide 5 is removed before slide 2, so removing
                        // 2 does not shift the position still to be removed.
                        for (int i = AddInfo.m_nSelectedSlideIndex.Count - 1; i >= 0; i--)
                        {
                            int nSelectedIndex = AddInfo.m_nSelectedSlideIndex[i];
                            m_SlideListView.Items.RemoveAt(nSelectedIndex);
                            m_SlideList.RemoveAt(nSelectedIndex);
                        }
                        if (AddInfo.m_nCurrSlide >= 0)
                        {
                            m_SlideListView.SelectedItems.Clear();
                            m_SlideListView.Items[AddInfo.m_nCurrSlide].Selected = true;
                        }
                        else
                            UpdateToEmptySlideStatus();
                        break;
                    }
                case UndoType.RemoveSlide:
                    {
                        var RemoveInfo = (CAddRemoveSlideInfo)info;
                        // Insertion runs from the first index up. With ascending indices 2 and 5,
                        // the first slide goes to 2, after which 5 is the correct final position
                        // for the second.
                        for (int i = 0; i < RemoveInfo.m_nSelectedSlideIndex.Count; i++)
                        {
                            int nSelectedIndex = RemoveInfo.m_nSelectedSlideIndex[i];
                            var slide = RemoveInfo.m_SelectedSlide[i];

                            m_SlideList.Insert(nSelectedIndex, slide);
                            m_SlideListView.Items.Insert(nSelectedIndex, slide.Title);
                            m_SlideListView.Items[nSelectedIndex].Tag = slide;
                        }
                        // The kept Slide objects are live again, so the record drops its
                        // references to them.
                        RemoveInfo.m_SelectedSlide.Clear();
                        m_SlideListView.SelectedItems.Clear();
                        // m_nCurrSlide is an index into the full list, so it is selected only
                        // after every slide is back.
                        if (RemoveInfo.m_nCurrSlide >= 0)
                        {
                            m_SlideListView.Items[RemoveInfo.m_nCurrSlide].Selected = true;
                        }
                        foreach (int nSelectedIndex in RemoveInfo.m_nSelectedSlideIndex)
                        {
                            m_SlideListView.Items[nSelectedIndex].Selected = true;
                        }
                        break;
                    }
                case UndoType.MoveSlide:
                    {
                        var MoveInfo = (CMoveSlideInfo)info;
                        m_SlideListView.BeginUpdate();
                        // Each recorded slide sits at index + offset and is passed to
                        // Global.MoveSlide together with its recorded index. For a positive offset
                        // the slides are taken in recorded order, for a negative one in reverse.
                        // For example, indices 2 and 3 with offset +1 give the calls (3, 2) then
                        // (4, 3).
                        if (MoveInfo.m_nOffset > 0)
                        {
                            for (int i = 0; i < MoveInfo.m_nSelectedSlideIndex.Count; i++)
                            {
                                Global.MoveSlide(MoveInfo.m_nSelectedSlideIndex[i] + MoveInfo.m_nOffset, MoveInfo.m_nSelectedSlideIndex[i], m_SlideList, m_SlideListView);
                            }
                        }
                        else if (MoveInfo.m_nOffset < 0)
                        {
                            for (int i = MoveInfo.m_nSelectedSlideIndex.Count - 1; i >= 0; i--)
                            {
                                Global.MoveSlide(MoveInfo.m_nSelectedSlideIndex[i] + MoveInfo.m_nOffset, MoveInfo.m_nSelectedSlideIndex[i], m_SlideList, m_SlideListView);
                            }
                        }
                        m_SlideListView.EndUpdate();
                        break;
                    }
                case UndoType.InOutwardsSlide:
                    {
                        var InOutInfo = (CInOutwardsSlideInfo)info;
                        m_SlideListView.SelectedItems.Clear();
                        for (int i = 0; i < InOutInfo.m_nSelectedSlideIndex.Count; i++)
                        {
                            int nSelectedIndex = InOutInfo.m_nSelectedSlideIndex[i];
                            bool bInwards = InOutInfo.m_listInwards[i];

                            // Flags and indices were recorded together, so m_listInwards[i]
                            // belongs to the slide at m_nSelectedSlideIndex[i].
                            m_SlideList[nSelectedIndex].Inwards = bInwards;
                            m_SlideListView.Items[nSelectedIndex].Selected = true;
                        }
                        break;
                    }
                case UndoType.EditSlideTitle:
                    {
                        var editTitleInfo = (CEditSlideTitleInfo)info;
                        // The list view text and the slide title are both set to the stored string
                        // in one assignment chain.
                        m_SlideListView.Items[editTitleInfo.m_nCurrSlide].Text = m_SlideList[editTitleInfo.m_nCurrSlide].Title = editTitleInfo.m_strTitle;
                        break;
                    }
                case UndoType.SplitSlide:
                    {
                        var splitInfo = (CSplitMergeSlideInfo)info;
                        m_SlideListView.SelectedItems.Clear();
                        // The list and the view are rebuilt from the stored references, and each
                        // view item is tagged with its slide.
                        m_SlideListView.Items.Clear();
                        m_SlideList.Clear();
                        foreach (Slide slide in splitInfo.m_SlideList)
                        {
                            m_SlideList.Add(slide);
                            m_SlideListView.Items.Add(slide.Title).Tag = slide;
                        }
                        if (splitInfo.m_nCurrSlide >= 0)
                            m_SlideListView.Items[splitInfo.m_nCurrSlide].Selected = true;
                        else
                            UpdateToEmptySlideStatus();
                        break;
                    }
            }
            SetNextCurPos(-1);
        }

        /// <summary>
        /// The redo pack must be taken before RestoreInfo runs, because it records the state the
        /// undo is about to overwrite and uses the record's indices to find it.
        /// </summary>
        public object Undo(object undoPack)
        {
            var info = (CUndoInfo)undoPack;
            var redoPack = PrepareInfo((int)info.m_nType, info);
            RestoreInfo(info);

            return redoPack;
        }

        /// <summary>
        /// Works like Undo with the roles swapped: the returned pack undoes this redo.
        /// </summary>
        public object Redo(object redoPack)
        {
            var info = (CUndoInfo)redoPack;
            var undoPack = PrepareInfo((int)info.m_nType, info);

            RestoreInfo(info);

            return undoPack;
        }

        /// <summary>
        /// Default cursor position of -1, copied into new records; a subclass can override this to
        /// save a real position.
        /// </summary>
        protected  virtual int GetCurPos()
        {
            return -1;
        }

        /// <summary>
        /// Receives a record's position before a restore and -1 after it; does nothing here.
        /// </summary>
        protected  virtual void SetNextCurPos(int nCurPos)
        {
        }
    }
}
