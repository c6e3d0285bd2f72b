/*
 * Holds the content and drawing settings of one piece of note text: string, color, font,
 * alignment, padding, shadow and border. The bold, italic and underline flags are stored as
 * separate booleans and are packed into a FontStyle on demand, and the vertical flag and two
 * alignments are turned into a new StringFormat on each read. CopyData copies every setting from
 * another instance and clones its shadow, and it can keep the current string when only the look is
 * copied.
 */
using System.Xml.Linq;
using System.Drawing;

namespace DalvoTro.Notes
{
    /// <summary>
    /// テキスト elementクラス
    /// </summary>
    public class CNoteText
    {
        /// <summary>
        /// 表示文字列
        /// </summary>
        public string m_strText;

        /// <summary>
        /// 文字色
        /// </summary>
        public Color m_clrColor;

        /// <summary>
        /// テキストの影
        /// </summary>
        public CNoteTextShadow m_TextShadow { get; set; }

        /// <summary>
        /// 横(X)位置
        /// </summary>
        public StringAlignment m_Alignment;

        /// <summary>
        /// 縦(Y)位置
        /// </summary>
        public StringAlignment m_LineAlignment;

        /// <summary>
        /// フォントファミリー
        /// </summary>
        public FontFamily m_fontFamily;

        /// <summary>
        /// 文字サイズ
        /// </summary>
        public float m_fFontSize;
        public Area m_rcPadding;

        /// <summary>
        /// 文字を太く表示（ボールド／太字）
        /// </summary>
        public bool m_bBold;

        /// <summary>
        /// 文字を傾斜させて表示（イタリック／斜体）
        /// </summary>
        public bool m_bItalic;

        /// <summary>
        /// テキストに下線を付ける
        /// </summary>
        public bool m_bUnderline;

        /// <summary>
        /// 文字列の方向を縦書きか否かを指定
        /// </summary>
        public bool m_bVertical;

        /// <summary>
        /// テキストの種類（通常／太字／斜体／下線）
        /// </summary>
        public FontStyle m_fontStyle
        {
            get
            {
                // Flags are combined with OR starting from Regular, so all three flags off gives
                // Regular (0) and bold plus underline gives 1 | 4 = 5.
                FontStyle ret = FontStyle.Regular;

                if (m_bBold)
                {
                    ret |= FontStyle.Bold;
                }
                if (m_bItalic)
                {
                    ret |= FontStyle.Italic;
                }
                if (m_bUnderline)
                {
                    ret |= FontStyle.Underline;
                }

                return ret;
            }
            set
            {
                // Each flag is read on its own from the value; for example Bold | Underline sets
                // bold and underline and clears italic, and flags such as Strikeout are dropped
                // because no field stores them.
                m_bBold = (((int)value & (int)FontStyle.Bold) > 0) ? true : false;
                m_bItalic = (((int)value & (int)FontStyle.Italic) > 0) ? true : false;
                m_bUnderline = (((int)value & (int)FontStyle.Underline) > 0) ? true : false;
            }
        }

        /// <summary>
        /// テキストの表示スタイル（縦書き／横書き）
        /// </summary>
        public StringFormat m_StringFormat
        {
            get
            {
                // A new StringFormat is built on every read, so changes to the fields show up on
                // the next read and the caller owns the returned object.
                StringFormat ret = new StringFormat();

                if (m_bVertical)
                {
                    // Vertical text sets both flags, so lines run top to bottom and follow each
                    // other from right to left.
                    ret.FormatFlags |= StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                }

                ret.Alignment = m_Alignment;
                ret.LineAlignment = m_LineAlignment;

                return ret;
            }
        }

        /// <summary>
        /// テキストを囲む線の太さ
        /// </summary>
        public int m_nBorderWidth;

        /// <summary>
        /// テキストを囲む線の色
        /// </summary>
        public Color m_clrBorderColor;

        /// <summary>
        /// テキストを囲む線の種類
        /// </summary>
        public NotePenDashType m_BorderDashType;

        #region "コンストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CNoteText()
        {
            m_strText = "";
            m_clrColor = Color.Black;
            m_Alignment = StringAlignment.Center;
            m_LineAlignment = StringAlignment.Center;

            // The shadow is not set here: the shape that owns the text sets it.
            m_rcPadding = new Area(0, 0, 0, 0);
            // A new text element starts at 16 points in the system default font family, centred
            // both ways, with border width 0.
            m_fFontSize = 16;
            m_bBold = false;
            m_bItalic = false;
            m_bUnderline = false;
            m_bVertical = false;
            m_fontFamily = SystemFonts.DefaultFont.FontFamily;
            m_nBorderWidth = 0;
            m_clrBorderColor = Color.White;
            m_BorderDashType = NotePenDashType.Solid;
        }

        #endregion

        /// <summary>
        /// 他のテキスト element データで上書き
        /// </summary>
        public void CopyData(CNoteText textSrc, bool bApplyAttribute = false)
        {
            m_clrColor = textSrc.m_clrColor;
            m_Alignment = textSrc.m_Alignment;
            m_LineAlignment = textSrc.m_LineAlignment;

            m_fontFamily = textSrc.m_fontFamily;

            m_rcPadding = textSrc.m_rcPadding;


            m_fFontSize = textSrc.m_fFontSize;
            m_bBold = textSrc.m_bBold;
            m_bItalic = textSrc.m_bItalic;
            m_bUnderline = textSrc.m_bUnderline;
            m_bVertical = textSrc.m_bVertical;

            // The source's shadow must already be set, because Clone is called on it; the result
            // is an own copy rather than a shared reference.
            m_TextShadow = textSrc.m_TextShadow.Clone() as CNoteTextShadow;

            m_nBorderWidth = textSrc.m_nBorderWidth;
            m_clrBorderColor = textSrc.m_clrBorderColor;
            m_BorderDashType = textSrc.m_BorderDashType;

            // 属性のみコピーの場合は表示文字列のみ上書きしない
            //
            if (bApplyAttribute == false)
            {
                m_strText = textSrc.m_strText;
            }

        }
    }
}
