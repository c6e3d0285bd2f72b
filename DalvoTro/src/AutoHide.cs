/*
 * Slides the owner control up off the top edge of the screen while the mouse is elsewhere, and
 * slides it back down when the mouse enters it or touches the top edge. A global mouse-move hook,
 * attached only while auto-hide is on, decides the target state. Setting that state turns one of
 * two timers on or off, and each timer tick moves the control 3 pixels and then sets the next
 * state. The state property is the only place where timers are started, so every transition must
 * go through it rather than through the field.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Gma.UserActivityMonitor;

namespace DalvoTro
{
    class AutoHide
    {
        #region properties

        // 方向
        //
        private enum HideDirection
        {
            Up, Down, Left, Right
        };

        // 状態
        //
        private enum States
        {
            // 表示している状態
            Show,

            // 現れている途中
            Entering,

            // 隠れかけている
            BeginToHide,

            // 隠れている途中
            Hiding,

            // 隠れた状態
            Hidden
        };

        /// <summary>
        /// Assigning this does more than store the value: it starts or stops the show and hide
        /// timers, so only the last assignment in a call chain decides which timer is running.
        /// </summary>
        private States m_CurrentState
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
                switch (m_status)
                {
                    // マウスが入るのを待ってる状態
                    case States.Hidden:
                        m_tmrHide.Enabled = false;
                        m_tmrShow.Enabled = false;
                        break;

                    // マウスが入ったのを感知して出現開始する状態
                    case States.Entering:
                        m_tmrHide.Enabled = false;
                        m_tmrShow.Enabled = true;
                        break;

                    // 関係ないところにマウスが行ったのでその時点から隠れ始める状態
                    case States.BeginToHide:
                    // Both states run the same hide timer; the tick handler tells them apart,
                    // using BeginToHide to spend one long delay before the fast movement starts.
                    case States.Hiding:
                        m_tmrHide.Enabled = true;
                        m_tmrShow.Enabled = false;
                        break;

                    // 完全に表示している状態
                    case States.Show:
                        // Each return to Show sets this 500 ms delay; the first hide tick drops it
                        // back to 10 ms, so the delay only applies when hiding starts from the
                        // fully shown state.
                        m_tmrHide.Interval = 500; //見えてる時は0.5秒現在の座標をキープ
                        m_tmrHide.Enabled = false;
                        m_tmrShow.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>  オートハイドのオン/オフ  </summary>
        public bool m_bIsAutoHide
        {
            get { return m_bisAutoHide; }

            set
            {
                // 設定の変化があった場合のみ処理
                //
                if (m_bisAutoHide != value)
                {
                    // 有効化時
                    //
                    if (true == value)
                    {
                        HookManager.MouseMove += new MouseEventHandler(HookManager_MouseMove);
                    }
                    // 無効化時
                    //
                    else
                    {
                        // 表示位置を戻しておく
                        //
                        ClearUp();

                        try
                        {
                            HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                    }
                    m_bisAutoHide = value;
                }
            }
        }
        private Control m_owner;
        private Timer m_tmrShow;
        private Timer m_tmrHide;
        private States m_status;
        private bool m_bisAutoHide;        // フラグ(オートハイド/HookManagerのオンオフ用)

        #endregion

        /// <summary>  オブジェクト生成  </summary>
        public AutoHide(Control owner)
        {
            m_owner = owner;

            // 表示開始用のタイマー
            m_tmrShow = new Timer();
            m_tmrShow.Interval = 10;
            m_tmrShow.Enabled = false;
            m_tmrShow.Tick += new EventHandler(m_tmrShow_Tick);

            // 隠し開始タイマー
            m_tmrHide = new Timer();
            m_tmrHide.Interval = 10;
            m_tmrHide.Enabled = false;
            m_tmrHide.Tick += new EventHandler(m_tmrHide_Tick);

            // This must come after both timers are created, because the state setter writes to
            // them.
            m_CurrentState = States.Show;
            // The field is set directly so that no hook is attached until the property is switched
            // on.
            m_bisAutoHide = false;
        }

        /// <summary>  片づける  </summary>
        private void ClearUp()
        {
            // 表示しとく
            m_CurrentState = States.Show;
            // Only Y is reset; X keeps whatever position the owner had.
            m_owner.Location = new Point(m_owner.Location.X, 0);

            // タイマーも止める
            m_tmrShow.Enabled = false;
            m_tmrHide.Enabled = false;
        }

        /// <summary>
        /// 表示開始タイマーのイベント。
        /// 隠れている状態を動かして表示する
        /// </summary>
        private void m_tmrShow_Tick(object sender, EventArgs e)
        {
            int posX, posY;

            // 現在位置を求める
            //
            Point location = m_owner.Location;
            posX = location.X;
            posY = m_owner.Location.Y;

            // 完全に表示状態になるまで位置を操作する
            //
            if (posY < 0)
            {
                // Setting Entering again on each tick keeps the show timer running until Y is no
                // longer negative.
                m_CurrentState = States.Entering;
                // At 3 pixels per 10 ms tick, a 60-pixel control hidden at Y = -60 needs 20 ticks
                // to come back to Y = 0.
                m_owner.Location = new Point(posX, posY + 3);
            }
            else
            {
                m_CurrentState = States.Show;
            }
        }

        /// <summary>  隠す動作のタイマーイベント  </summary>
        private void m_tmrHide_Tick(object sender, EventArgs e)
        {
            // 隠し始めた日時が確定する
            //
            if (m_CurrentState == States.BeginToHide)
            {
                // The first tick after the 500 ms wait ends that wait; later ticks run every 10
                // ms.
                m_CurrentState = States.Hiding;
                m_tmrHide.Interval = 10;
            }

            // 隠す処理
            //
            {
                int posX, posY;

                // 現在位置を求める
                //
                Point location = m_owner.Location;
                posX = location.X;
                posY = m_owner.Location.Y;

                // 隠れきったら操作を止める
                // ※マウスが動き次第表示開始するように
                //
                if (posY + m_owner.Bounds.Height > 0)
                {
                    m_CurrentState = States.Hiding;
                    m_owner.Location = new Point(posX, posY - 3);
                }
                else
                {
                    m_CurrentState = States.Hidden;
                }
            }
        }

        /// <summary>  マウス移動のコールバック  </summary>
        private void HookManager_MouseMove(object sender, MouseEventArgs e)
        {
            // 判定用変数の準備
            //
            Point pntMousePos = e.Location;
            // The hook's position is compared directly with Bounds, so both are treated as being
            // in the same coordinate space.
            Rectangle rctBounds = m_owner.Bounds;

            // マウスが領域内に入ったことを検知した
            //
            if ((rctBounds.Contains(pntMousePos) == true)
                || (pntMousePos.Y <= 0))
            {
                // Returning here keeps the hide check below from running; reaching Y <= 0 shows
                // the control even when the pointer is not over it.
                m_CurrentState = States.Entering;
                return;
            }

            // マウスが領域外へ移動した
            //
            if ((rctBounds.Contains(pntMousePos) == false)
                && (m_CurrentState != States.Entering))
            {
                m_CurrentState = States.BeginToHide;
            }
        }
    }
}
