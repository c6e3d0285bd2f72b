/*
 * A fixed-size dialog edits one Animation's trigger, effect type, option and duration. The
 * constructor duplicates the passed animation so every combo-box handler changes only the copy.
 * OkBtn_Click copies four edited fields back to the original, and cancelling leaves it untouched.
 * The previous and next animations decide, through GetAllowTypeOfAni, whether start types, end
 * types or both are offered. That same decision governs how AniNameCmb indexes map to TypeOfAni
 * values. The constructor runs before Load, which fills the lists and selects the copy's values;
 * UpdateAniOption and UpdateDuration then enable or clear the dependent combos whenever the type
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro
{
    /// <summary>
    /// Callers read the edit result from the Animation they passed in, because OK writes back into
    /// that same object.
    /// </summary>
    public class FrmDesignAni : Form
    {
        #region 成員

        /// <param name="m_Animation">編輯中之動畫</param>
        private Animation m_Animation;

        /// <param name="m_OriAnimation">原始之動畫</param>
        private Animation m_OriAnimation;

        /// <param name="m_PrevAnimation">前一個動畫</param>
        private Animation m_PrevAnimation;

        /// <param name="m_NextAnimation">後一個動畫</param>
        private Animation m_NextAnimation;

        /// <param name="m_PreChangeAniType">前一次改變之動畫類型</param>
        private TypeOfAni m_PreChangeAniType;

        /// <param name="m_AllowAniType">允許的動畫種類</param>
        private TypeOfAllowAni m_AllowAniType;

        #endregion

        /// <summary>
        /// Releases the designer container, if one exists, before the base form disposes its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 表單設計工具產生的程式碼
        /// <summary>
        /// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.AniNameLbl = new System.Windows.Forms.Label();
            this.OptionLbl = new System.Windows.Forms.Label();
            this.DurationLbl = new System.Windows.Forms.Label();
            this.AniNameCmb = new System.Windows.Forms.ComboBox();
            this.OptionCmb = new System.Windows.Forms.ComboBox();
            this.DurationCmb = new System.Windows.Forms.ComboBox();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.AniStartCmb = new System.Windows.Forms.ComboBox();
            this.AniStartLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // AniNameLbl
            // 
            this.AniNameLbl.Location = new System.Drawing.Point(12, 36);
            this.AniNameLbl.Name = "AniNameLbl";
            this.AniNameLbl.Size = new System.Drawing.Size(60, 20);
            this.AniNameLbl.TabIndex = 0;
            this.AniNameLbl.Text = "動畫";
            this.AniNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OptionLbl
            // 
            this.OptionLbl.Location = new System.Drawing.Point(12, 62);
            this.OptionLbl.Name = "OptionLbl";
            this.OptionLbl.Size = new System.Drawing.Size(60, 20);
            this.OptionLbl.TabIndex = 1;
            this.OptionLbl.Text = "內容";
            this.OptionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DurationLbl
            // 
            this.DurationLbl.Location = new System.Drawing.Point(12, 88);
            this.DurationLbl.Name = "DurationLbl";
            this.DurationLbl.Size = new System.Drawing.Size(60, 20);
            this.DurationLbl.TabIndex = 2;
            this.DurationLbl.Text = "速度";
            this.DurationLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AniNameCmb
            // 
            this.AniNameCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AniNameCmb.FormattingEnabled = true;
            this.AniNameCmb.Location = new System.Drawing.Point(78, 36);
            this.AniNameCmb.Name = "AniNameCmb";
            this.AniNameCmb.Size = new System.Drawing.Size(121, 20);
            this.AniNameCmb.TabIndex = 3;
            this.AniNameCmb.SelectionChangeCommitted += new System.EventHandler(this.AniNameCmb_SelectionChangeCommitted);
            // 
            // OptionCmb
            // 
            this.OptionCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptionCmb.FormattingEnabled = true;
            this.OptionCmb.Location = new System.Drawing.Point(78, 62);
            this.OptionCmb.Name = "OptionCmb";
            this.OptionCmb.Size = new System.Drawing.Size(121, 20);
            this.OptionCmb.TabIndex = 4;
            this.OptionCmb.SelectedIndexChanged += new System.EventHandler(this.OptionCmb_SelectedIndexChanged);
            // 
            // DurationCmb
            // 
            this.DurationCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DurationCmb.FormattingEnabled = true;
            this.DurationCmb.Location = new System.Drawing.Point(78, 88);
            this.DurationCmb.Name = "DurationCmb";
            this.DurationCmb.Size = new System.Drawing.Size(121, 20);
            this.DurationCmb.TabIndex = 5;
            this.DurationCmb.SelectedIndexChanged += new System.EventHandler(this.DurationCmb_SelectedIndexChanged);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(127, 114);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 6;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(46, 114);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 7;
            this.OkBtn.Text = "確定";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // AniStartCmb
            // 
            this.AniStartCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AniStartCmb.FormattingEnabled = true;
            this.AniStartCmb.Location = new System.Drawing.Point(78, 9);
            this.AniStartCmb.Name = "AniStartCmb";
            this.AniStartCmb.Size = new System.Drawing.Size(121, 20);
            this.AniStartCmb.TabIndex = 9;
            this.AniStartCmb.SelectedIndexChanged += new System.EventHandler(this.AniStartCmb_SelectedIndexChanged);
            // 
            // AniStartLbl
            // 
            this.AniStartLbl.Location = new System.Drawing.Point(12, 9);
            this.AniStartLbl.Name = "AniStartLbl";
            this.AniStartLbl.Size = new System.Drawing.Size(60, 20);
            this.AniStartLbl.TabIndex = 8;
            this.AniStartLbl.Text = "觸發";
            this.AniStartLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmDesignAni
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(214, 148);
            this.Controls.Add(this.AniStartCmb);
            this.Controls.Add(this.AniStartLbl);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.DurationCmb);
            this.Controls.Add(this.OptionCmb);
            this.Controls.Add(this.AniNameCmb);
            this.Controls.Add(this.DurationLbl);
            this.Controls.Add(this.OptionLbl);
            this.Controls.Add(this.AniNameLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDesignAni";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "動畫設定";
            this.Load += new System.EventHandler(this.FrmDesignAni_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label AniNameLbl;
        private System.Windows.Forms.Label OptionLbl;
        private System.Windows.Forms.Label DurationLbl;
        private System.Windows.Forms.ComboBox AniNameCmb;
        private System.Windows.Forms.ComboBox OptionCmb;
        private System.Windows.Forms.ComboBox DurationCmb;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.ComboBox AniStartCmb;
        private System.Windows.Forms.Label AniStartLbl;

        /// <summary>
        /// 建構函式
        /// </summary>
        public FrmDesignAni(Animation ani, Animation prevAni, Animation nextAni, bool bModify = false)
        {            
            InitializeComponent();
            
            m_OriAnimation = ani;
            // Working on a duplicate lets Cancel discard every change, since the handlers below
            // write only to m_Animation.
            m_Animation    = m_OriAnimation.Duplicate();
            m_PrevAnimation = prevAni;
            m_NextAnimation = nextAni;           
            
            // 取得允許的動畫種類
            m_AllowAniType = GetAllowTypeOfAni();

            // 初始前一次改變的動畫類型
            m_PreChangeAniType = m_Animation.AniType;

            // 如果是修改模式不能設定開始類型
            if (bModify)
            {
                // In modify mode the trigger row is hidden, so StartType keeps whatever value the
                // animation already had.
                AniStartLbl.Visible = false  ;
                AniStartCmb.Visible = false  ;
                
                int changeH;
                Point pt;
                
                pt      = AniStartLbl.Location;
                // changeH is negative: with the designer layout it is 9 - 36 = -27, so each
                // remaining control moves up 27 pixels and the form becomes 27 pixels shorter.
                changeH = pt.Y - AniNameLbl.Location.Y;

                AniNameLbl.Location = new Point(AniNameLbl.Location.X, AniNameLbl.Location.Y + changeH);               
                AniNameCmb.Location = new Point(AniNameCmb.Location.X, AniNameCmb.Location.Y + changeH);              
                OptionLbl.Location  = new Point(OptionLbl.Location.X, OptionLbl.Location.Y + changeH);               
                OptionCmb.Location  = new Point(OptionCmb.Location.X, OptionCmb.Location.Y + changeH);               
                DurationLbl.Location= new Point(DurationLbl.Location.X, DurationLbl.Location.Y + changeH);               
                DurationCmb.Location= new Point(DurationCmb.Location.X, DurationCmb.Location.Y + changeH);               
                OkBtn.Location      = new Point(OkBtn.Location.X, OkBtn.Location.Y + changeH);               
                CancelBtn.Location  = new Point(CancelBtn.Location.X, CancelBtn.Location.Y + changeH);              
                
                Height += changeH;
            }
            else
            {
                // A new animation gets defaults chosen from the allow value before Load widens it.
                // Duration is set to 0, which UpdateDuration later turns into 500.
                // m_PreChangeAniType is refreshed so the first real choice is compared against the
                // default type.
                SetDefaultAniAttribute(m_Animation, m_AllowAniType);
                m_PreChangeAniType = m_Animation.AniType;
            }

            // Runs after InitializeComponent so the localized strings replace the designer text.
            InitialText();
        }

        /// <summary>
        /// 設定文字資源
        /// </summary>
        private void InitialText()
        {
            Text              = Lang.GetResource(Name, Name, ""            );
            AniStartLbl.Text  = Lang.GetResource(Name, "AniStartLbl", "");
            AniNameLbl.Text   = Lang.GetResource(Name, "AniNameLbl", "");
            OptionLbl.Text    = Lang.GetResource(Name, "OptionLbl", "");
            DurationLbl.Text  = Lang.GetResource(Name, "DurationLbl", "");
        
            OkBtn.Text        = Lang.GetResource(Name, "OkBtn",    "");
            CancelBtn.Text    = Lang.GetResource(Name, "CancelBtn","");
        }

        /// <summary>
        /// Fills the combos and selects the copy's current values. The trigger items must stay in
        /// TypeOfAniStart order, because the selected index and that enum are cast into each other
        /// directly.
        /// </summary>
        private void FrmDesignAni_Load(object sender, EventArgs e)
        {
            // 觸發
            AniStartCmb.Items.Add(Lang.GetResource(Name, "click", ""));
            AniStartCmb.Items.Add(Lang.GetResource(Name, "withprev", ""));
            AniStartCmb.Items.Add(Lang.GetResource(Name, "afterprev", ""));
            
            // 如果該段筆記第一個動畫
            if (m_AllowAniType == 0)
            {
                // A zero allow value is widened to StartAndEnd here, so neither filter below
                // applies and all eight types are listed.
                m_AllowAniType = TypeOfAllowAni.StartAndEnd;
            }

            // 動畫名稱
            for (int i = 0; i <= 7; i++)
            {
                // The values 0 to 7 are tried in order. In Start or End mode the skipped types
                // shorten the list, which is why the index conversions below multiply or divide by
                // two.
                TypeOfAni aniType = (TypeOfAni)i;

                if ( ( m_AllowAniType == TypeOfAllowAni.Start ) && Animation.IsEndAni(aniType) )
                {
                    continue;
                }

                if ( ( m_AllowAniType == TypeOfAllowAni.End ) && Animation.IsStartAni(aniType) )
                {
                    continue;
                }

                AniNameCmb.Items.Add(Global.GetDesignAniEffectName(aniType));
            }

            // 持續時間   
            DurationCmb.Items.Add(Lang.GetResource(Name, "5sec",   ""));
            // Items run 5, 3, 2, 1 and 0.5 seconds, matching the index-to-milliseconds table in
            // UpdateDuration and DurationCmb_SelectedIndexChanged.
            DurationCmb.Items.Add(Lang.GetResource(Name, "3sec",   ""));
            DurationCmb.Items.Add(Lang.GetResource(Name, "2sec",   ""));
            DurationCmb.Items.Add(Lang.GetResource(Name, "1sec",   ""));
            DurationCmb.Items.Add(Lang.GetResource(Name, "0.5sec", ""));
            
            // 設定目前動畫
            AniStartCmb.SelectedIndex = (int) m_Animation.StartType;
            // Setting the index from code does not raise SelectionChangeCommitted, so the option
            // and duration combos are updated explicitly on the next two lines.
            SetAniNameCmbSelectedIndex(  m_Animation.AniType);
            UpdateAniOption();
            UpdateDuration();
        }
        
        /// <summary>
        /// 依據目前動畫選擇選項
        /// </summary>
        private void UpdateAniOption()
        {
            // Only the Fly note-animation group has options. Any other group disables the combo
            // and forces AniOption to 0.
            if ( m_Animation.GetNoteAniType() != TypeOfNoteAni.Fly )
            {
                OptionCmb.Enabled       = false;
                // Setting -1 also raises OptionCmb_SelectedIndexChanged when the index really
                // changes, and that handler writes the same 0.
                OptionCmb.SelectedIndex = -1;
                m_Animation.AniOption   = 0 ;
                return;
            }
            else
            {
                OptionCmb.Enabled = true;
            }

            List<string> optionName = new List<string>();
            // Fills optionName with the option labels for the current AniType, and the combo is
            // rebuilt from that list.
            Global.GetDesignAnimationOptionName(optionName, m_Animation.AniType);

            OptionCmb.Items.Clear();
            foreach ( string strName in optionName )
            {
                OptionCmb.Items.Add(strName);
            }
            
            // AniOption is used directly as the index, so it has to fall within the list just
            // built. After a type change it still holds the previous type's option at this point.
            OptionCmb.SelectedIndex = m_Animation.AniOption;
        }

        /// <summary>
        /// 依據目前動畫選擇持續時間
        /// </summary>
        private void UpdateDuration()
        {
            // A note-animation group of zero has no duration. The -1 index raises
            // DurationCmb_SelectedIndexChanged, which stores Duration 0.
            if (m_Animation.GetNoteAniType() == 0)
            {
                DurationCmb.Enabled       = false;
                DurationCmb.SelectedIndex = -1;
                return;
            }
            else
            {
                DurationCmb.Enabled = true;
            }

            // Zero means unset and becomes the 0.5 second default of 500.
            if (m_Animation.Duration == 0)
            {
                m_Animation.Duration = 500;
            }
            
            int duration = m_Animation.Duration;

            // Maps 5000 to index 0 down through 500 to index 4. Any other value leaves the current
            // selection and the stored Duration unchanged.
            if (duration == 5000)
            {
                DurationCmb.SelectedIndex = 0;
            }
            else if (duration == 3000)
            {
                DurationCmb.SelectedIndex = 1;
            }
            else if (duration == 2000)
            {
                DurationCmb.SelectedIndex = 2;
            }
            else if (duration == 1000)
            {
                DurationCmb.SelectedIndex = 3;
            }
            else if (duration == 500)
            {
                DurationCmb.SelectedIndex = 4;
            }
        }
        
        /// <summary>
        /// 改變該段筆記動畫觸發類型
        /// </summary>
        private void AniStartCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the item order set in Load matching TypeOfAniStart.
            m_Animation.StartType = (TypeOfAniStart)AniStartCmb.SelectedIndex;
        }
        
        /// <summary>
        /// 改變該段筆記動畫選項類型
        /// </summary>
        private void OptionCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 appears when UpdateAniOption clears the combo, and storing 0 matches what that
            // method sets.
            if (OptionCmb.SelectedIndex == -1)
            {
                m_Animation.AniOption = 0;
                return;
            }

            m_Animation.AniOption = OptionCmb.SelectedIndex;
        }
        
        /// <summary>
        /// 改變該段筆記動畫持續時間
        /// </summary>
        private void DurationCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DurationCmb.SelectedIndex == -1)
            {
                m_Animation.Duration = 0;
                return;
            }
            
            // 500 is also the result for any index outside 0 to 4. For example, index 2 gives
            // 2000.
            int duration = 500;

            switch (DurationCmb.SelectedIndex)
            {
                case 0:
                    duration = 5000;
                    break;
                case 1:
                    duration = 3000;
                    break;
                case 2:
                    duration = 2000;
                    break;
                case 3:
                    duration = 1000;
                    break;
                case 4:
                    duration = 500;
                    break;
            }

            m_Animation.Duration = duration;
        }

        /// <summary>
        /// Only AniType, StartType, Duration and AniOption are copied back, and any other state of
        /// the duplicate is dropped. Setting DialogResult before Close makes ShowDialog return OK.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // 寫回到原始動畫
            m_OriAnimation.AniType    = m_Animation.AniType;
            m_OriAnimation.StartType  = m_Animation.StartType;
            m_OriAnimation.Duration   = m_Animation.Duration;
            m_OriAnimation.AniOption  = m_Animation.AniOption;

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Esc also reaches this handler because CancelBtn is the form's CancelButton.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        
        /// <summary>
        /// [特殊型態]改變該段筆記動畫類型
        /// </summary>
        private void AniNameCmb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // This event fires only for user choices, not for the programmatic selection made in
            // Load.
            TypeOfAni aniType = GetAniNameCmbSelectedTypeOfAni();

            // Choosing the same type again changes nothing, so the option list is not rebuilt.
            if (aniType == m_PreChangeAniType)
            {
                return;
            }

            m_Animation.AniType = aniType;
            UpdateAniOption();
            UpdateDuration();
            // Recorded after the updates so the next commit compares against the type now in
            // effect.
            m_PreChangeAniType = m_Animation.AniType;
        }
        
        /// <summary>
        /// 取得允許的動畫種類
        /// </summary>
        private TypeOfAllowAni GetAllowTypeOfAni()
        {
            // Each non-null neighbour removes one kind of type: a start-type neighbour rules out
            // start types, and any other neighbour rules out end types. For example, if the
            // previous animation is a start type and the next is not, both flags end false and
            // None is returned.
            bool allowStart = true;
            bool allowEnd   = true;

            if (m_NextAnimation != null)
            {
                // 後一個動畫若為進入動畫，則不允許為進入動畫
                if ( Animation.IsStartAni(m_NextAnimation.AniType) )
                {
                    allowStart = false;
                }
                else
                {
                    allowEnd   = false;
                }
            }

            if (m_PrevAnimation != null)
            {
                // 前一個動畫若為進入動畫，則不允許為進入動畫
                if (Animation.IsStartAni(m_PrevAnimation.AniType))
                {
                    allowStart = false;
                }
                else
                {
                    allowEnd = false;
                }
            }

            if ( allowStart && allowEnd )
            {
                return TypeOfAllowAni.StartAndEnd;
            }
            else if (allowStart)
            {
                return TypeOfAllowAni.Start;
            }
            else if (allowEnd)
            {
                return TypeOfAllowAni.End;
            }
            else
            {
                return TypeOfAllowAni.None;
            }
        }
        
        /// <summary>
        /// 取得動畫類型(aniName combo)
        /// </summary>
        private TypeOfAni GetAniNameCmbSelectedTypeOfAni()
        {
            // In Start mode index i maps to type 2i, and in End mode to 2i + 1. For example, index
            // 2 gives type 4 in Start mode and type 5 in End mode.
            if (m_AllowAniType == TypeOfAllowAni.Start)
            {
                return (TypeOfAni) (AniNameCmb.SelectedIndex * 2);
            }
            else if (m_AllowAniType == TypeOfAllowAni.End)
            {
                return (TypeOfAni)(AniNameCmb.SelectedIndex * 2 + 1);
            }

            return (TypeOfAni)AniNameCmb.SelectedIndex;            
        }

        /// <summary>
        /// 設定動畫類型(aniName combo)
        /// </summary>
        private void SetAniNameCmbSelectedIndex(TypeOfAni aniType)
        {
            // The inverse of the conversion above: in End mode type 5 gives (5 - 1) / 2 = 2. Any
            // mode other than Start or End, including None, uses the type as the index directly.
            if (m_AllowAniType == TypeOfAllowAni.Start)
            {
                AniNameCmb.SelectedIndex = (int)aniType / 2;
                return;
            }
            else if (m_AllowAniType == TypeOfAllowAni.End)
            {
                AniNameCmb.SelectedIndex = ( (int) aniType - 1 ) / 2 ;
                return;
            }

            AniNameCmb.SelectedIndex = (int)aniType;            
        }

        /// <summary>
        /// 設定此次動畫的預設屬性
        /// </summary>
        private void SetDefaultAniAttribute(Animation ani, TypeOfAllowAni aniTypeAllow)
        {
            ani.StartType = TypeOfAniStart.onClick;
            // In End mode this picks type 1, which is index 0 of the End list. Every other mode
            // picks type 0.
            ani.AniType   = (TypeOfAni)(aniTypeAllow == TypeOfAllowAni.End ? 1 : 0);
            ani.Duration  = 0;
        }
    }
}
