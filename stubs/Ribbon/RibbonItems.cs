// Stand-in for the third-party WinForms ribbon control (its item classes), which no package
// registry serves. Written from the program's callers only (FrmMedia*.cs, Global.cs,
// ImageButton.cs): the tabs, panels, items, their collections, events and enums they use.
// The control that lays them out, paints them and takes the clicks is in Ribbon.cs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonElementSizeMode
    {
        Compact,
        Medium,
        Large
    }

    public enum RibbonButtonStyle
    {
        Normal,
        DropDown,
        SplitDropDown,
        DropDownListItem
    }

    public enum RibbonArrowDirection
    {
        Down,
        Left
    }

    public enum RibbonOrbStyle
    {
        Office_2010
    }

    public enum RibbonPanelFlowDirection
    {
        Bottom,
        Right
    }

    public class RibbonItemEventArgs : EventArgs
    {
        private RibbonItem m_Item;

        public RibbonItemEventArgs(RibbonItem item)
        {
            m_Item = item;
        }

        public RibbonItem Item
        {
            get { return m_Item; }
        }
    }

    /// <summary>
    /// Base of everything that sits in a panel, a group, a list or a drop-down. Every change that
    /// alters the look tells the ribbon that shows the item, which lays itself out again.
    /// </summary>
    public abstract class RibbonItem : Component
    {
        // Declared here so that RibbonComboBox.RibbonItemEventHandler and
        // RibbonButtonList.RibbonItemEventHandler both name it.
        public delegate void RibbonItemEventHandler(object sender, RibbonItemEventArgs e);

        internal Ribbon m_Owner;
        internal Rectangle Bounds { get; set; }
        internal RibbonElementSizeMode m_LayoutMode;

        private string m_strText = "";
        private bool m_bEnabled = true;
        private bool m_bVisible = true;
        private string m_strToolTip = "";
        private RibbonElementSizeMode m_MaxSizeMode = RibbonElementSizeMode.Large;
        private RibbonElementSizeMode m_MinSizeMode = RibbonElementSizeMode.Compact;

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value ?? ""; Changed(); }
        }

        public virtual bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; Changed(); }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; Changed(); }
        }

        public string ToolTip
        {
            get { return m_strToolTip; }
            set { m_strToolTip = value ?? ""; }
        }

        public RibbonElementSizeMode MaxSizeMode
        {
            get { return m_MaxSizeMode; }
            set { m_MaxSizeMode = value; Changed(); }
        }

        public RibbonElementSizeMode MinSizeMode
        {
            get { return m_MinSizeMode; }
            set { m_MinSizeMode = value; Changed(); }
        }

        internal void Changed()
        {
            if (m_Owner != null)
            {
                m_Owner.ItemChanged();
            }
        }
    }

    public class RibbonButton : RibbonItem
    {
        internal RibbonButtonList m_ParentList;

        private List<RibbonItem> m_lstDropDownItems = new List<RibbonItem>();
        private Image m_Image;
        private Image m_SmallImage;
        private bool m_bChecked;
        private bool m_bCheckOnClick;
        private RibbonButtonStyle m_Style = RibbonButtonStyle.Normal;
        private RibbonArrowDirection m_DropDownArrowDirection = RibbonArrowDirection.Down;

        public event EventHandler Click;
        public event EventHandler DropDownShowing;

        public RibbonButton()
        {
        }

        public RibbonButton(string text)
        {
            Text = text;
        }

        public List<RibbonItem> DropDownItems
        {
            get { return m_lstDropDownItems; }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; Changed(); }
        }

        public Image SmallImage
        {
            get { return m_SmallImage; }
            set { m_SmallImage = value; Changed(); }
        }

        public bool Checked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; Changed(); }
        }

        public bool CheckOnClick
        {
            get { return m_bCheckOnClick; }
            set { m_bCheckOnClick = value; }
        }

        public RibbonButtonStyle Style
        {
            get { return m_Style; }
            set { m_Style = value; Changed(); }
        }

        public RibbonArrowDirection DropDownArrowDirection
        {
            get { return m_DropDownArrowDirection; }
            set { m_DropDownArrowDirection = value; }
        }

        /// <summary>
        /// What a click does: CheckOnClick toggles Checked first, then a button of a button list
        /// tells its list (whose handler unchecks the other buttons), then Click is raised, so the
        /// Click handlers read the new Checked and their edit mode is the one that stays.
        /// </summary>
        public void PerformClick()
        {
            if (m_bCheckOnClick)
            {
                Checked = !m_bChecked;
            }
            if (m_ParentList != null)
            {
                m_ParentList.OnButtonItemClicked(this);
            }
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }

        internal void OnDropDownShowing()
        {
            if (DropDownShowing != null)
            {
                DropDownShowing(this, EventArgs.Empty);
            }
        }
    }

    public class RibbonOrbMenuItem : RibbonButton
    {
    }

    public class RibbonDescriptionMenuItem : RibbonButton
    {
        private Rectangle m_rcDescriptionBounds;

        public Rectangle DescriptionBounds
        {
            get { return m_rcDescriptionBounds; }
            set { m_rcDescriptionBounds = value; }
        }
    }

    /// <summary>
    /// A line between items; in a drop-down a text makes it a header row.
    /// </summary>
    public class RibbonSeparator : RibbonItem
    {
    }

    /// <summary>
    /// A strip of compact items side by side. Enabled is handed down to every item.
    /// </summary>
    public class RibbonItemGroup : RibbonItem
    {
        private List<RibbonItem> m_lstItems = new List<RibbonItem>();

        public List<RibbonItem> Items
        {
            get { return m_lstItems; }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                foreach (RibbonItem item in m_lstItems)
                {
                    item.Enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// A grid of buttons, ItemsWideInLargeMode to a row. Enabled is handed down to every button,
    /// and a click on any of them raises ButtonItemClicked.
    /// </summary>
    public class RibbonButtonList : RibbonItem
    {
        private List<RibbonButton> m_lstButtons = new List<RibbonButton>();
        private RibbonElementSizeMode m_ButtonsSizeMode = RibbonElementSizeMode.Large;
        private bool m_bFlowToBottom = true;
        private Size m_szItemsInDropDownMode = new Size(3, 3);
        private int m_nItemsWideInLargeMode = 3;

        public event RibbonItemEventHandler ButtonItemClicked;

        public List<RibbonButton> Buttons
        {
            get { return m_lstButtons; }
        }

        public RibbonElementSizeMode ButtonsSizeMode
        {
            get { return m_ButtonsSizeMode; }
            set { m_ButtonsSizeMode = value; Changed(); }
        }

        public bool FlowToBottom
        {
            get { return m_bFlowToBottom; }
            set { m_bFlowToBottom = value; Changed(); }
        }

        // The name is spelt as the callers spell it.
        public Size ItemsSizeInDropwDownMode
        {
            get { return m_szItemsInDropDownMode; }
            set { m_szItemsInDropDownMode = value; }
        }

        public int ItemsWideInLargeMode
        {
            get { return m_nItemsWideInLargeMode; }
            set { m_nItemsWideInLargeMode = value; Changed(); }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                foreach (RibbonButton button in m_lstButtons)
                {
                    button.Enabled = value;
                }
            }
        }

        public IEnumerable<RibbonItem> GetItems()
        {
            return m_lstButtons;
        }

        internal void OnButtonItemClicked(RibbonButton button)
        {
            if (ButtonItemClicked != null)
            {
                ButtonItemClicked(this, new RibbonItemEventArgs(button));
            }
        }
    }

    /// <summary>
    /// A label (Text, left out in compact size) and a text box of TextBoxWidth pixels.
    /// TextBoxTextChanged is raised on every change of TextBoxText, from code or from the user.
    /// </summary>
    public class RibbonTextBox : RibbonItem
    {
        private string m_strTextBoxText = "";
        private int m_nTextBoxWidth = 100;
        private bool m_bAllowTextEdit = true;

        public event EventHandler TextBoxTextChanged;

        public string TextBoxText
        {
            get { return m_strTextBoxText; }
            set
            {
                string strText = value ?? "";
                if (strText == m_strTextBoxText)
                {
                    return;
                }
                m_strTextBoxText = strText;
                if (m_Owner != null)
                {
                    m_Owner.TextBoxTextSet(this);
                }
                if (TextBoxTextChanged != null)
                {
                    TextBoxTextChanged(this, EventArgs.Empty);
                }
                Changed();
            }
        }

        public int TextBoxWidth
        {
            get { return m_nTextBoxWidth; }
            set { m_nTextBoxWidth = value; Changed(); }
        }

        public bool AllowTextEdit
        {
            get { return m_bAllowTextEdit; }
            set { m_bAllowTextEdit = value; }
        }
    }

    /// <summary>
    /// A text box with a list of items below it. Picking an item selects it (which writes its
    /// text into the text box) and raises DropDownItemClicked.
    /// </summary>
    public class RibbonComboBox : RibbonTextBox
    {
        private List<RibbonItem> m_lstDropDownItems = new List<RibbonItem>();
        private RibbonItem m_SelectedItem;
        private int m_nDropDownMaxHeight;
        private string m_strValue = "";

        public event RibbonItemEventHandler DropDownItemClicked;

        public List<RibbonItem> DropDownItems
        {
            get { return m_lstDropDownItems; }
        }

        public RibbonItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                m_SelectedItem = value;
                if (value != null)
                {
                    TextBoxText = value.Text;
                }
            }
        }

        public int DropDownMaxHeight
        {
            get { return m_nDropDownMaxHeight; }
            set { m_nDropDownMaxHeight = value; }
        }

        public string Value
        {
            get { return m_strValue; }
            set { m_strValue = value; }
        }

        internal void OnDropDownItemClicked(RibbonItem item)
        {
            SelectedItem = item;
            if (DropDownItemClicked != null)
            {
                DropDownItemClicked(this, new RibbonItemEventArgs(item));
            }
        }
    }

    /// <summary>
    /// A text box with an up and a down arrow; each arrow raises its event, whose handler sets
    /// the new TextBoxText.
    /// </summary>
    public class RibbonUpDown : RibbonTextBox
    {
        public event MouseEventHandler UpButtonClicked;
        public event MouseEventHandler DownButtonClicked;

        internal void OnUpDownClicked(bool bUp, MouseEventArgs e)
        {
            MouseEventHandler handler = bUp ? UpButtonClicked : DownButtonClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// Puts a control into a drop-down. The control leaves wherever else it was placed and is
    /// shown only in the drop-down; HostCompleted closes that drop-down.
    /// </summary>
    public class RibbonHost : RibbonItem
    {
        internal ToolStripControlHost m_tsHost;

        private Control m_HostedControl;

        public Control HostedControl
        {
            get { return m_HostedControl; }
            set
            {
                m_HostedControl = value;
                m_tsHost = null;
                if (value != null)
                {
                    value.Visible = false;
                }
            }
        }

        public void HostCompleted()
        {
            if (m_tsHost != null && m_tsHost.Owner is ToolStripDropDown)
            {
                ((ToolStripDropDown)m_tsHost.Owner).Close();
            }
        }
    }

    public class RibbonTab : Component
    {
        internal Ribbon m_Owner;
        internal Rectangle HeaderBounds { get; set; }

        private List<RibbonPanel> m_lstPanels = new List<RibbonPanel>();
        private string m_strText = "";
        private bool m_bVisible = true;

        public List<RibbonPanel> Panels
        {
            get { return m_lstPanels; }
        }

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value ?? ""; Changed(); }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; Changed(); }
        }

        private void Changed()
        {
            if (m_Owner != null)
            {
                m_Owner.ItemChanged();
            }
        }
    }

    /// <summary>
    /// A titled block of items in a tab. Enabled is handed down to every item.
    /// </summary>
    public class RibbonPanel : Component
    {
        internal Ribbon m_Owner;
        internal Rectangle Bounds { get; set; }

        private List<RibbonItem> m_lstItems = new List<RibbonItem>();
        private string m_strText = "";
        private bool m_bEnabled = true;
        private bool m_bVisible = true;
        private bool m_bButtonMoreVisible = true;
        private RibbonPanelFlowDirection m_FlowsTo = RibbonPanelFlowDirection.Bottom;

        public List<RibbonItem> Items
        {
            get { return m_lstItems; }
        }

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value ?? ""; Changed(); }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                m_bEnabled = value;
                foreach (RibbonItem item in m_lstItems)
                {
                    item.Enabled = value;
                }
                Changed();
            }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; Changed(); }
        }

        public bool ButtonMoreVisible
        {
            get { return m_bButtonMoreVisible; }
            set { m_bButtonMoreVisible = value; }
        }

        public RibbonPanelFlowDirection FlowsTo
        {
            get { return m_FlowsTo; }
            set { m_FlowsTo = value; Changed(); }
        }

        private void Changed()
        {
            if (m_Owner != null)
            {
                m_Owner.ItemChanged();
            }
        }
    }

    /// <summary>
    /// The menu that the orb opens: MenuItems, shown in a drop-down below the orb.
    /// </summary>
    public class RibbonOrbDropDown : Component
    {
        private List<RibbonItem> m_lstMenuItems = new List<RibbonItem>();
        private int m_nBorderRoundness;
        private Point m_ptLocation;
        private Size m_szSize;
        private string m_strName = "";
        private int m_nTabIndex;

        public List<RibbonItem> MenuItems
        {
            get { return m_lstMenuItems; }
        }

        public int BorderRoundness
        {
            get { return m_nBorderRoundness; }
            set { m_nBorderRoundness = value; }
        }

        public Point Location
        {
            get { return m_ptLocation; }
            set { m_ptLocation = value; }
        }

        public Size Size
        {
            get { return m_szSize; }
            set { m_szSize = value; }
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public int TabIndex
        {
            get { return m_nTabIndex; }
            set { m_nTabIndex = value; }
        }
    }

    public class RibbonRenderer
    {
        /// <summary>
        /// A greyed copy of an image, for a disabled button.
        /// </summary>
        public static Image CreateDisabledImage(Image normalImage)
        {
            return ToolStripRenderer.CreateDisabledImage(normalImage);
        }
    }
}
