/*
 * Edits a time span in milliseconds through four text boxes (hours, minutes, seconds, tenths) and
 * a spin button. Setting TimespanInMs splits the value into the boxes via SetTimespanText, and
 * reading it sums them again in GetTimespanInMs. Entering a box makes it the focused box, stores
 * its text as the revert point and loads its field range; Up/Down keys and the spin button then
 * step that box. Every text change passes through HandleTextChanged, which either reverts the box
 * or accepts the text and raises ValueChange. The one-shot m_bSkipTextChanged flag lets
 * code-driven changes and deletions bypass that check.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DalvoTro
{
	/// <summary>
	/// Entry box for a time span, held in milliseconds, shown as hh:mm:ss.t. Each field is checked
	/// on its own range and the whole value against Minimum and Maximum.
	/// </summary>
	public class TimespanSelector : System.Windows.Forms.UserControl
	{
		private const int MIN_TIMESPAN = 0;
		/// <summary>
		/// 99 h 59 min 59.9 s = 356400000 + 3540000 + 59000 + 900 = 359999900 ms, the largest value
		/// the four fields can show.
		/// </summary>
		private const int MAX_TIMESPAN = 359999900;

		/// <summary>
		/// Bounds for the whole span in ms. The setters limit each to 0 through MAX_TIMESPAN, and
		/// HandleTextChanged reverts any edit whose total falls outside them.
		/// </summary>
		private int m_nMinimum;
		private int m_nMaximum;
		/// <summary>
		/// Step used by the Up/Down keys and the spin button, counted in units of whichever box has
		/// focus. With the default 1, a step moves one hour, one minute, one second or one tenth.
		/// </summary>
		private int m_nChangeUnit;
		/// <summary>
		/// Set just before a text change that must not be validated; the next HandleTextChanged
		/// consumes it.
		/// </summary>
		private bool m_bSkipTextChanged;

		/// <summary>
		/// Target of Up/Down and the spin button. The constructor starts it at the seconds box so
		/// stepping works before any box is entered.
		/// </summary>
		private System.Windows.Forms.TextBox m_tboxFocused;

		/// <summary>
		/// Range of the focused box, filled by GetTimeBoxRange on Enter. The constructor's 0 to 59
		/// matches the default seconds box.
		/// </summary>
		private int m_nFocusBoxMinNum;
		private int m_nFocusBoxMaxNum;
		/// <summary>
		/// Text a rejected edit is reverted to.
		/// </summary>
		private string m_strPreTimeText;

		/// <summary>
		/// Invoked only from HandleTextChanged after an edit is accepted, so values set through
		/// TimespanInMs raise no ValueChange.
		/// </summary>
		private System.EventHandler valueChangeEvent;
		#region 自訂Event區

		public event System.EventHandler ValueChange
		{
			add
			{
				this.valueChangeEvent += value;
			}
			remove
			{
				this.valueChangeEvent -= value;
			}
		}
		#endregion
		#region 自訂屬性區
		/// <summary>
		/// The four text boxes hold the focus, not the user control, so any of them having it
		/// counts.
		/// </summary>
		public override bool Focused
		{
			get
			{
				if (this.TextBoxHours.Focused || this.TextBoxMinutes.Focused || this.TextBoxSeconds.Focused || this.TextBoxDecimal.Focused)
				{
					return true;
				}
				return base.Focused;
			}
		}

		public int Minimum
		{
			get
			{
				return this.m_nMinimum;
			}
			set
			{
				if (value > TimespanSelector.MAX_TIMESPAN || value < 0)
				{
					throw new ArgumentOutOfRangeException("Minimum", "Minimum out of range (" + 0.ToString() + " - " + TimespanSelector.MAX_TIMESPAN.ToString() + ")");
				}
				this.m_nMinimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return this.m_nMaximum;
			}
			set
			{
				if (value > TimespanSelector.MAX_TIMESPAN || value < 0)
				{
					throw new ArgumentOutOfRangeException("Maximum", "Maximum out of range (" + 0.ToString() + " - " + TimespanSelector.MAX_TIMESPAN.ToString() + ")");
				}
				this.m_nMaximum = value;
			}
		}

		public int ChangeUnit
		{
			get
			{
				return this.m_nChangeUnit;
			}
			set
			{
				this.m_nChangeUnit = value;
			}
		}

		public int TimespanInMs
		{
			get
			{
				return this.GetTimespanInMs();
			}
			set
			{
				if (value > this.m_nMaximum && value < this.m_nMinimum)
				{
					throw new ArgumentOutOfRangeException("TimespanInMs", "TimespanInMs out of range (" + this.m_nMinimum.ToString() + " - " + this.m_nMaximum.ToString() + ")");
				}
				// SetTimespanText flags each box assignment, so this path skips validation and
				// raises no ValueChange.
				this.SetTimespanText(value);
			}
		}

		#endregion

		private System.Windows.Forms.Label LblDecimal;

		private System.Windows.Forms.Label LblSeparator2;

		private System.Windows.Forms.Label LblSeparator1;

		private System.Windows.Forms.TextBox TextBoxMinutes;

		private System.Windows.Forms.TextBox TextBoxSeconds;

		private System.Windows.Forms.TextBox TextBoxHours;

		private System.Windows.Forms.NumericUpDown NumUpDown;

		private System.Windows.Forms.TextBox TextBoxDecimal;

		private System.Windows.Forms.Panel PanelTimeText;

		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TimespanSelector()
		{
			this.InitializeComponent();
			this.m_nMinimum = 0;
			this.m_nMaximum = TimespanSelector.MAX_TIMESPAN;
			this.m_bSkipTextChanged = false;
			this.m_strPreTimeText = this.TextBoxSeconds.Text;
			this.m_tboxFocused = this.TextBoxSeconds;
			this.m_nChangeUnit = 1;
			this.m_nFocusBoxMinNum = 0;
			this.m_nFocusBoxMaxNum = 59;
		}

		/// <summary>
		/// Left-pads with zeros up to nFillCount, e.g. ("5", 2) gives "05". Longer strings come
		/// back unchanged, and "" becomes all zeros.
		/// </summary>
		private static string FillNumberString(string strNumber, int nFillCount)
		{
			string text = strNumber;
			for (int i = text.Length; i < nFillCount; i++)
			{
				text = "0" + text;
			}
			return text;
		}

		private int GetTimespanInMs()
		{
			// An empty box counts as 0. Example: "01", "02", "03", "4" gives 3600000 + 120000 +
			// 3000 + 400 = 3723400.
			return Convert.ToInt32(TimespanSelector.FillNumberString(this.TextBoxHours.Text, 2)) * 3600000 + Convert.ToInt32(TimespanSelector.FillNumberString(this.TextBoxMinutes.Text, 2)) * 60000 + Convert.ToInt32(TimespanSelector.FillNumberString(this.TextBoxSeconds.Text, 2)) * 1000 + Convert.ToInt32(TimespanSelector.FillNumberString(this.TextBoxDecimal.Text, 1)) * 100;
		}

		private void SetTimespanText(int value)
		{
			// Anything below 100 ms is dropped, e.g. 3723456 shows as 01:02:03.4.
			int nHours = value / 3600000;
			int nMinutes = value % 3600000 / 60000;
			int nSeconds = value % 60000 / 1000;
			int nTenths = value % 1000 / 100;
			// The flag is set before every assignment so that each TextChanged skips the range
			// check. Otherwise boxes only partly updated would be checked and could be reverted.
			this.m_bSkipTextChanged = true;
			this.TextBoxHours.Text = TimespanSelector.FillNumberString(nHours.ToString(), this.TextBoxHours.MaxLength);
			this.m_bSkipTextChanged = true;
			this.TextBoxMinutes.Text = TimespanSelector.FillNumberString(nMinutes.ToString(), this.TextBoxMinutes.MaxLength);
			this.m_bSkipTextChanged = true;
			this.TextBoxSeconds.Text = TimespanSelector.FillNumberString(nSeconds.ToString(), this.TextBoxSeconds.MaxLength);
			this.m_bSkipTextChanged = true;
			this.TextBoxDecimal.Text = TimespanSelector.FillNumberString(nTenths.ToString(), this.TextBoxDecimal.MaxLength);
			// Cleared here too, because an assignment that leaves the text unchanged raises no
			// TextChanged to consume the flag.
			this.m_bSkipTextChanged = false;
		}

		private void ChangeFocusBoxText(int nChange)
		{
			if (this.m_tboxFocused == null)
			{
				return;
			}
			// The result is written without a range check. The TextChanged it causes is validated,
			// so seconds 59 stepped +1 gives "60", which HandleTextChanged reverts to the last
			// accepted text.
			int nValue = (this.m_tboxFocused.Text == "") ? 0 : Convert.ToInt32(this.m_tboxFocused.Text);
			nValue += nChange;
			this.m_tboxFocused.Text = TimespanSelector.FillNumberString(nValue.ToString(), this.m_tboxFocused.MaxLength);
		}

		private void GetTimeBoxRange(System.Windows.Forms.TextBox tbox, ref int nTimeBoxMinNum, ref int nTimeBoxMaxNum)
		{
			string name = tbox.Name;
			if (name == null)
			{
				return;
			}
			// Ranges are looked up by control Name. An unknown name leaves both ref values
			// untouched.
			if (!(name == "TextBoxHours"))
			{
				// Minutes and seconds share one range.
				if (!(name == "TextBoxMinutes") && !(name == "TextBoxSeconds"))
				{
					if (!(name == "TextBoxDecimal"))
					{
						return;
					}
					nTimeBoxMinNum = 0;
					nTimeBoxMaxNum = 9;
				}
				else
				{
					nTimeBoxMinNum = 0;
					nTimeBoxMaxNum = 59;
				}
			}
			else
			{
				nTimeBoxMinNum = 0;
				nTimeBoxMaxNum = 99;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Empty text counts as 0, as in the other readers of the boxes.
			int nValue = (this.m_tboxFocused.Text == "") ? 0 : Convert.ToInt32(this.m_tboxFocused.Text);
			int nNewValue = 0;
			switch (keyData)
			{
			case Keys.Delete:
				// The flag is set only when a deletion will really happen. If nothing would be
				// deleted, no TextChanged follows, and a flag left set would swallow the next real
				// edit.
				if (this.m_tboxFocused.SelectionLength > 0 || this.m_tboxFocused.SelectionStart < this.m_tboxFocused.Text.Length)
				{
					this.m_bSkipTextChanged = true;
				}
				break;
			case Keys.Up:
				// Up and Down step the focused box by ChangeUnit without wrapping. A step outside
				// the box's range is ignored, and true is returned so the key goes no further.
				nNewValue = nValue + this.m_nChangeUnit;
				// Only the box range is checked here. The total against Minimum and Maximum is
				// still checked when the assignment raises TextChanged.
				if (nNewValue >= this.m_nFocusBoxMinNum && nNewValue <= this.m_nFocusBoxMaxNum)
				{
					this.m_tboxFocused.Text = TimespanSelector.FillNumberString(nNewValue.ToString(), this.m_tboxFocused.MaxLength);
				}
				return true;
			case Keys.Down:
				nNewValue = nValue - this.m_nChangeUnit;
				if (nNewValue >= this.m_nFocusBoxMinNum && nNewValue <= this.m_nFocusBoxMaxNum)
				{
					this.m_tboxFocused.Text = TimespanSelector.FillNumberString(nNewValue.ToString(), this.m_tboxFocused.MaxLength);
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void HandleKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
			// Control characters such as Backspace still pass. Text that arrives another way is
			// caught by the TryParse check in HandleTextChanged.
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
			// Backspace, like Delete, sets the skip flag when something will be deleted, so the
			// TextChanged caused by deleting runs no range check and raises no ValueChange.
			if (e.KeyChar == '\b' && (textBox.SelectionLength > 0 || textBox.SelectionStart > 0))
			{
				this.m_bSkipTextChanged = true;
			}
		}

		private void HandleEnter(object sender, EventArgs e)
		{
			System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
			// The revert point and the range are taken on Enter, so they hold for this box until
			// another box is entered.
			this.m_strPreTimeText = textBox.Text;
			this.m_tboxFocused = textBox;
			this.GetTimeBoxRange(textBox, ref this.m_nFocusBoxMinNum, ref this.m_nFocusBoxMaxNum);
		}

		private void HandleLeave(object sender, EventArgs e)
		{
			System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
			string text = TimespanSelector.FillNumberString(textBox.Text, textBox.MaxLength);
			// Pads on leaving, e.g. "5" in minutes becomes "05" and "" becomes "00". The
			// comparison avoids a TextChanged when the text is already padded. A padded assignment
			// passes validation with the same value, becomes the new revert point and raises
			// ValueChange.
			if (textBox.Text != text)
			{
				textBox.Text = text;
			}
		}

		private void HandleTextChanged(object sender, EventArgs e)
		{
			// The flag covers only one TextChanged and is reset as soon as it is used.
			if (this.m_bSkipTextChanged)
			{
				this.m_bSkipTextChanged = false;
				return;
			}
			System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
			int nParsed;
			// Text that does not parse as an integer, such as a pasted "a1", is reverted. An empty
			// box is allowed and counts as 0.
			if (textBox.Text != "" && !int.TryParse(textBox.Text, out nParsed))
			{
				this.m_bSkipTextChanged = true;
				textBox.Text = this.m_strPreTimeText;
				return;
			}
			// The other three boxes still hold accepted text. Example: with Maximum 60000 and
			// seconds "30", changing minutes from "00" to "01" gives 90000, so minutes goes back
			// to "00".
			int timespanInMs = this.GetTimespanInMs();
			if (timespanInMs > this.m_nMaximum || timespanInMs < this.m_nMinimum)
			{
				// The total is out of range, so the box goes back to its last accepted text. The
				// flag stops that revert from being checked again.
				this.m_bSkipTextChanged = true;
				textBox.Text = this.m_strPreTimeText;
				return;
			}
			int nBoxMin = 0;
			int nBoxMax = 0;
			this.GetTimeBoxRange(textBox, ref nBoxMin, ref nBoxMax);
			// Convert cannot fail here, because TryParse already accepted the text.
			int nValue = (textBox.Text == "") ? 0 : Convert.ToInt32(textBox.Text);
			// Each field also has its own range regardless of the total, e.g. seconds "75" is
			// rejected even when 75 s lies within Minimum and Maximum.
			if (nValue < nBoxMin || nValue > nBoxMax)
			{
				this.m_bSkipTextChanged = true;
				textBox.Text = this.m_strPreTimeText;
				return;
			}
			// m_strPreTimeText is first set on Enter and then follows each accepted edit, so a
			// revert always goes back to a valid value.
			this.m_strPreTimeText = textBox.Text;
			// Moves the caret to the end so that the next typed digit appends.
			textBox.SelectionStart = textBox.Text.Length;
			textBox.Refresh();
			System.EventHandler eventHandler = this.valueChangeEvent;
			if (eventHandler != null)
			{
				eventHandler(this, new EventArgs());
			}
		}

		private void NumUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			int change;
			// The spin box rests at 5. A click moves it above or below 5, which gives the
			// direction, and it is then put back at 5. That reset raises ValueChanged again, which
			// returns here.
			if (this.NumUpDown.Value == 5m)
			{
				return;
			}
			if (this.NumUpDown.Value > 5m)
			{
				change = this.m_nChangeUnit;
			}
			else
			{
				change = -this.m_nChangeUnit;
			}
			// The reset comes before the step, so the ValueChanged it raises returns at the first
			// check and applies no second step.
			this.NumUpDown.Value = 5m;
			// Spin steps reach the box unchecked and rely on HandleTextChanged to revert
			// out-of-range results.
			this.ChangeFocusBoxText(change);
		}

		protected override void OnResize(System.EventArgs e)
		{
			// The control keeps this fixed 96 x 22 size whatever size is requested.
			this.Width = 96;
			this.Height = 22;
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit Dispose, not during finalization.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 元件設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.LblDecimal = new System.Windows.Forms.Label();
			this.LblSeparator2 = new System.Windows.Forms.Label();
			this.LblSeparator1 = new System.Windows.Forms.Label();
			this.TextBoxMinutes = new System.Windows.Forms.TextBox();
			this.TextBoxSeconds = new System.Windows.Forms.TextBox();
			this.TextBoxHours = new System.Windows.Forms.TextBox();
			this.NumUpDown = new System.Windows.Forms.NumericUpDown();
			this.TextBoxDecimal = new System.Windows.Forms.TextBox();
			this.PanelTimeText = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// LblDecimal
			// 
			this.LblDecimal.AutoSize = true;
			this.LblDecimal.BackColor = System.Drawing.Color.White;
			this.LblDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.LblDecimal.Location = new System.Drawing.Point(58, 3);
			this.LblDecimal.Margin = new System.Windows.Forms.Padding(0);
			this.LblDecimal.Name = "LblDecimal";
			this.LblDecimal.Size = new System.Drawing.Size(9, 12);
			this.LblDecimal.TabIndex = 19;
			this.LblDecimal.Text = ".";
			// 
			// LblSeparator2
			// 
			this.LblSeparator2.AutoSize = true;
			this.LblSeparator2.BackColor = System.Drawing.Color.White;
			this.LblSeparator2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.LblSeparator2.Location = new System.Drawing.Point(38, 3);
			this.LblSeparator2.Name = "LblSeparator2";
			this.LblSeparator2.Size = new System.Drawing.Size(9, 12);
			this.LblSeparator2.TabIndex = 18;
			this.LblSeparator2.Text = ":";
			// 
			// LblSeparator1
			// 
			this.LblSeparator1.AutoSize = true;
			this.LblSeparator1.BackColor = System.Drawing.Color.White;
			this.LblSeparator1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.LblSeparator1.Location = new System.Drawing.Point(18, 3);
			this.LblSeparator1.Name = "LblSeparator1";
			this.LblSeparator1.Size = new System.Drawing.Size(9, 12);
			this.LblSeparator1.TabIndex = 17;
			this.LblSeparator1.Text = ":";
			// 
			// TextBoxMinutes
			// 
			this.TextBoxMinutes.BackColor = System.Drawing.Color.White;
			this.TextBoxMinutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TextBoxMinutes.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.TextBoxMinutes.Location = new System.Drawing.Point(27, 4);
			this.TextBoxMinutes.Margin = new System.Windows.Forms.Padding(0);
			this.TextBoxMinutes.MaxLength = 2;
			this.TextBoxMinutes.Name = "TextBoxMinutes";
			this.TextBoxMinutes.Size = new System.Drawing.Size(12, 15);
			this.TextBoxMinutes.TabIndex = 2;
			this.TextBoxMinutes.Text = "00";
			this.TextBoxMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextBoxMinutes.TextChanged += new System.EventHandler(this.HandleTextChanged);
			this.TextBoxMinutes.Enter += new System.EventHandler(this.HandleEnter);
			this.TextBoxMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
			this.TextBoxMinutes.Leave += new System.EventHandler(this.HandleLeave);
			// 
			// TextBoxSeconds
			// 
			this.TextBoxSeconds.BackColor = System.Drawing.Color.White;
			this.TextBoxSeconds.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TextBoxSeconds.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.TextBoxSeconds.Location = new System.Drawing.Point(47, 4);
			this.TextBoxSeconds.Margin = new System.Windows.Forms.Padding(0);
			this.TextBoxSeconds.MaxLength = 2;
			this.TextBoxSeconds.Name = "TextBoxSeconds";
			this.TextBoxSeconds.Size = new System.Drawing.Size(12, 15);
			this.TextBoxSeconds.TabIndex = 3;
			this.TextBoxSeconds.Text = "00";
			this.TextBoxSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextBoxSeconds.TextChanged += new System.EventHandler(this.HandleTextChanged);
			this.TextBoxSeconds.Enter += new System.EventHandler(this.HandleEnter);
			this.TextBoxSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
			this.TextBoxSeconds.Leave += new System.EventHandler(this.HandleLeave);
			// 
			// TextBoxHours
			// 
			this.TextBoxHours.BackColor = System.Drawing.Color.White;
			this.TextBoxHours.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TextBoxHours.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.TextBoxHours.Location = new System.Drawing.Point(7, 4);
			this.TextBoxHours.Margin = new System.Windows.Forms.Padding(0);
			this.TextBoxHours.MaxLength = 2;
			this.TextBoxHours.Name = "TextBoxHours";
			this.TextBoxHours.Size = new System.Drawing.Size(12, 15);
			this.TextBoxHours.TabIndex = 1;
			this.TextBoxHours.Text = "00";
			this.TextBoxHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextBoxHours.TextChanged += new System.EventHandler(this.HandleTextChanged);
			this.TextBoxHours.Enter += new System.EventHandler(this.HandleEnter);
			this.TextBoxHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
			this.TextBoxHours.Leave += new System.EventHandler(this.HandleLeave);
			// 
			// NumUpDown
			// 
			this.NumUpDown.DecimalPlaces = 2;
			this.NumUpDown.Location = new System.Drawing.Point(78, 0);
			this.NumUpDown.Margin = new System.Windows.Forms.Padding(0);
			this.NumUpDown.Name = "NumUpDown";
			this.NumUpDown.Size = new System.Drawing.Size(18, 22);
			this.NumUpDown.TabIndex = 5;
			this.NumUpDown.TabStop = false;
			this.NumUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.NumUpDown.ValueChanged += new System.EventHandler(this.NumUpDown_ValueChanged);
			// 
			// TextBoxDecimal
			// 
			this.TextBoxDecimal.BackColor = System.Drawing.Color.White;
			this.TextBoxDecimal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TextBoxDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.TextBoxDecimal.Location = new System.Drawing.Point(64, 4);
			this.TextBoxDecimal.Margin = new System.Windows.Forms.Padding(0);
			this.TextBoxDecimal.MaxLength = 1;
			this.TextBoxDecimal.Name = "TextBoxDecimal";
			this.TextBoxDecimal.Size = new System.Drawing.Size(12, 15);
			this.TextBoxDecimal.TabIndex = 4;
			this.TextBoxDecimal.Text = "0";
			this.TextBoxDecimal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextBoxDecimal.TextChanged += new System.EventHandler(this.HandleTextChanged);
			this.TextBoxDecimal.Enter += new System.EventHandler(this.HandleEnter);
			this.TextBoxDecimal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
			this.TextBoxDecimal.Leave += new System.EventHandler(this.HandleLeave);
			// 
			// PanelTimeText
			// 
			this.PanelTimeText.BackColor = System.Drawing.Color.White;
			this.PanelTimeText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelTimeText.Location = new System.Drawing.Point(2, 1);
			this.PanelTimeText.Margin = new System.Windows.Forms.Padding(0);
			this.PanelTimeText.Name = "PanelTimeText";
			this.PanelTimeText.Size = new System.Drawing.Size(76, 22);
			this.PanelTimeText.TabIndex = 12;
			// 
			// TimespanSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LblDecimal);
			this.Controls.Add(this.LblSeparator2);
			this.Controls.Add(this.LblSeparator1);
			this.Controls.Add(this.TextBoxMinutes);
			this.Controls.Add(this.TextBoxSeconds);
			this.Controls.Add(this.TextBoxHours);
			this.Controls.Add(this.NumUpDown);
			this.Controls.Add(this.TextBoxDecimal);
			this.Controls.Add(this.PanelTimeText);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TimespanSelector";
			this.Size = new System.Drawing.Size(96, 22);
			((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
