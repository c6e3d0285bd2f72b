/*
 * Builds the shadow bitmap for a note's text and caches the last result. GetShadow returns the
 * cached bitmap only when UseCache finds the owner unchanged, the display ratio is equal and the
 * global alpha is at its maximum. Otherwise it snapshots the owner with Duplicate and a CNoteText
 * copy, replaces the stored source and shadow bitmaps, and rebuilds through ConvertToShadow.
 * UseCache compares the live owner and its text against that snapshot. SetOwner re-links both the
 * owner and its text, since the text references are not serialized.
 */
using System;
using System.Drawing;

namespace DalvoTro.Notes
{
    [Serializable]
    public class CNoteTextShadow : CNoteShadow
    {
        [NonSerialized]
        CNoteText m_ownerText;
        
        [NonSerialized]
        CNoteText m_displayingText;

        public CNoteTextShadow(CNoteShape ownerShape, CNoteText ownerText):base(ownerShape)
        {
            m_ownerText = ownerText;
        }

        public override void SetOwner(CNoteObject ownerObject)
        {
            m_ownerObject = ownerObject;
            m_ownerText = (ownerObject as CNoteShape).m_ntNoteText;
        }

        public override Bitmap GetShadow(Bitmap sourceBmp, float displayRatio, int nGlobalAlpha)
        {
            // Any alpha below the maximum bypasses the cache, so faded draws always rebuild.
            if (UseCache() && m_displayRatio == displayRatio && nGlobalAlpha == GLOBALALPHAMAX)
                return m_shadow;

            m_displayRatio = displayRatio;
            // The snapshot is taken at rebuild time, so later UseCache calls compare against the
            // state this shadow was made from.
            m_displayingObject = m_ownerObject.Duplicate();
            m_displayingText = new CNoteText();
            m_displayingText.CopyData((m_displayingObject as CNoteShape).m_ntNoteText, false);

            // The old bitmaps are disposed before being replaced. The source is cloned, so the
            // caller keeps ownership of sourceBmp.
            if (m_shadow != null)
                m_shadow.Dispose();
            if (m_source != null)
                m_source.Dispose();
            m_source = (Bitmap)sourceBmp.Clone();
            
            m_shadow = ConvertToShadow(m_source);
            return m_shadow;
        }


        protected override bool UseCache()
        {
            if (m_shadow == null || m_displayingText == null || m_displayingObject == null)
                return false;

            // A blur radius that differs from the snapshot's text-shadow setting forces a rebuild.
            if (m_blurRadius != m_displayingText.m_TextShadow.m_BlurRadius)
                return false;

            // Width and height changes are summed. For example, height +3 and width -2 give 5, and
            // the cache survives only if 5 is at most SIZE_DIFFERENT_THRESOULD/2 (integer
            // division).
            int sizeDiff = 0;
            sizeDiff += Math.Abs(m_ownerObject.m_rcRect.bottom - m_ownerObject.m_rcRect.top - (m_displayingObject.m_rcRect.bottom - m_displayingObject.m_rcRect.top));
            sizeDiff += Math.Abs(m_ownerObject.m_rcRect.right - m_ownerObject.m_rcRect.left - (m_displayingObject.m_rcRect.right - m_displayingObject.m_rcRect.left));
            if (sizeDiff > SIZE_DIFFERENT_THRESOULD / 2)
                return false;

            // Each text property that changes the glyph outline invalidates the cache; strings are
            // compared by value.
            if (m_ownerText.m_strText != m_displayingText.m_strText)
                return false;
            if (m_ownerText.m_fontFamily != m_displayingText.m_fontFamily)
                return false;
            if (m_ownerText.m_fFontSize != m_displayingText.m_fFontSize)
                return false;
            if (m_ownerText.m_bBold != m_displayingText.m_bBold)
                return false;
            if (m_ownerText.m_bItalic != m_displayingText.m_bItalic)
                return false;
            if (m_ownerText.m_bUnderline != m_displayingText.m_bUnderline)
                return false;
            if (m_ownerText.m_bVertical != m_displayingText.m_bVertical)
                return false;
            if (m_ownerText.m_nBorderWidth != m_displayingText.m_nBorderWidth)
                return false;
            if (m_ownerText.m_BorderDashType != m_displayingText.m_BorderDashType)
                return false;
            //不比较padding和isLocked,不影响阴影

            return true;
        }
    }
}
