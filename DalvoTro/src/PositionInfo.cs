using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
    /// <summary>
    /// 筆記位置
    /// 這裡依支援Two-Handed Camera的多個位置，有需要變更位置的話，即記錄在此
    /// 改以 Area來紀錄位置，因為2D圖片的用法同3D影片，但仍是藉用PosStatus來記錄各狀態，及其比重
    /// 當一個位置不只有一種狀態時，可依其比重來決定介面的表現
    /// </summary>
    public class PositionInfo
    {
        /// <summary>
        /// 時間(ms)
        /// </summary>
        public int m_nTime;

        /// <summary>
        /// 相對於畫布大小的0~1之比例，紀錄此時的位置
        /// </summary>
        public Area m_rcRect;

        public PosStatus m_nStatus; //該位置是何種狀態

        /// <summary>
        /// 3D影像的旋轉角度
        /// </summary>
        public float m_f3DRotateDegree;

        /// <summary>
        /// 前一位置結束時的動畫效果
        /// </summary>
        public TypeOfNoteAni m_PrevEndAni;

        /// <summary>
        /// 該位置開始時的動畫效果
        /// </summary>
        public TypeOfNoteAni m_StartAni;

        /// <summary>
        /// 前一位置結束動畫的持續時間(ms)
        /// </summary>
        public int m_nPrevEndAniDuration;

        /// <summary>
        /// 該位置開始動畫的持續時間(ms)
        /// </summary>
        public int m_nStartAniDuration;

        public int m_nPrevEndAniOption;
        public int m_nStartAniOption;

        #region Constructor
        /// <summary>
        /// Every new position starts with the automatic multi-position effect for both its entry
        /// and the previous position's exit, each lasting 500 ms. The option values start at 0, so
        /// a position that never sets them keeps the default behaviour.
        /// </summary>
        public PositionInfo()
        {
            m_PrevEndAni = TypeOfNoteAni.AutoMultiPosEffect;
            m_StartAni = TypeOfNoteAni.AutoMultiPosEffect;
            m_nPrevEndAniDuration = 500;
            m_nStartAniDuration = 500;
            m_nPrevEndAniOption = 0;
            m_nStartAniOption = 0;
        }
        #endregion
    }
}
