/*
 * Defines the JSON shape of a slide template, the enums for draw targets, volume and edit modes,
 * and the LayerWnd user control's state, events and startup. Constructing a LayerWnd first runs
 * InitializeComponent, which builds the right-click menu with its submenus, the image open dialog
 * and the 500 ms timer, and wires click, paint, mouse and key handlers to methods of this partial
 * class. The constructor then fills in starting state: positions, mouse and drag values, edit
 * mode, cursors and note defaults. The draw mode, the resize and move flags, the text editor and
 * the volume form are static, so every LayerWnd instance reads and writes the same ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Threading;

using Newtonsoft.Json;
using Microsoft.Win32;

#region 定義
/// <summary>
/// Public fields, which Newtonsoft.Json reads and writes by default without attributes.
/// </summary>
public class TemplateObject
{
	/// <summary>
	/// Field names are the JSON property names, so renaming any of them changes which keys are read
	/// and written.
	/// </summary>
	public string m_name;
	/// <summary>
	/// Width and height are floats, so the JSON may carry fractional slide sizes.
	/// </summary>
	public float m_slideWidth;
	public float m_slideHeight;	
}

/// <summary>
/// No values are given, so members number from 0 in this order and DrawMode_Auto is the default.
/// </summary>
public enum NoteDrawMode
{
	DrawMode_Auto,//自動選擇畫圖動作 (建議使用這個，與滑鼠右鍵結合使用)
	DrawMode_None, //設定為不畫
	DrawMode_Object, //畫物件
	DrawMode_Fs, //畫FS object
	DrawMode_Flash, //畫flash
	DrawMode_Image, //畫image
	DrawMode_Audio, //畫audio
	DrawMode_Video, //畫video
	DrawMode_Text, //畫文字方塊
	DrawMode_Teacher, //畫講師影片
	DrawMode_Mask, //畫全螢幕遮色片
	/// <summary>
	/// Values 11 to 14 continue the numbering after DrawMode_Mask at 10, so these rendering states
	/// share one enum with the object types above and can be held in the same m_DrawMode field.
	/// </summary>
	Draw_Normal, //投影片沒有 FS object，LayerWnd 自己畫整個畫面與游標
	Draw_FsObject, //投影片有 FS object，由它畫畫面與游標
	Draw_Thumbnail, //畫縮圖
	Draw_CropImage, //裁切圖片
}

/// <summary>
/// Mute is 0 and High is 1, so a field of this type that is never assigned reads as Mute.
/// </summary>
public enum VolumeControl
{
	Mute,
	High,
}

//layer window 編輯模式
public enum LayerWndEditMode
{
	/// <summary>
	/// Edit_Normal is 0, the default of any LayerWndEditMode field; the constructor also sets
	/// m_EditMode to it explicitly.
	/// </summary>
	Edit_Normal,
	Edit_DragSel, //拖曳框選
	Edit_EditNoteBezier, //正在畫曲線
	Edit_AddNoteText,
	Edit_AddNoteLayoutText,
	Edit_AddNoteLine,
	Edit_AddNoteArrow,
	Edit_AddNoteRect,
	Edit_AddNoteEllipse,
	Edit_AddNoteMosaic,
	Edit_AddNoteRoundedRect,
	Edit_AddNoteRectCallout,
	Edit_AddNoteRoundedRectCallout,
	Edit_AddNoteEllipseCallout,
	Edit_AddNoteGrid,
	Edit_AddNoteTriangle,
	Edit_AddNoteBezier,
	Edit_AddNoteImage,
	Edit_AddNoteVideo,
	Edit_slideshowPen //播放時用畫筆
};
#endregion

namespace DalvoTro
{
	internal partial class LayerWnd : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The constructor sets this to -1 and m_nStopPos to 0 but does not set m_nStartPos, which
		/// keeps its field default of 0.
		/// </summary>
		protected int m_nCurPos;
		protected int m_nStartPos;
		protected int m_nStopPos;
		const int DEFAULT_NOTE_DURATION = 5000;

		#region member
		#region UI member
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip mnuContextMenu;
		private System.Windows.Forms.ToolStripMenuItem BringToFrontItem;
		private System.Windows.Forms.ToolStripMenuItem SendToBackItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem BringForwardItem;
		private System.Windows.Forms.ToolStripMenuItem SendBackwardItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem ObjPropertyItem;
		private System.Windows.Forms.OpenFileDialog OpenImageDialog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem TeacherVideoHideItem;
		private System.Windows.Forms.ToolStripMenuItem TeacherVideoShowItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteTeacherKeyframeItem;
		private System.Windows.Forms.ToolStripMenuItem ResetTeacherPosition;
		private System.Windows.Forms.ToolStripMenuItem VideoObjectItem;
		private System.Windows.Forms.ToolStripMenuItem TestRotateMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SetDefaultNoteItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem FitSlideResolutionItem;
		private ToolStripMenuItem ChromaKeyItem;
		private ToolStripMenuItem AudioSourceItem;
		private ToolStripMenuItem AudioUseVideoFileItem;
		private ToolStripMenuItem AudioUseDalvoTroItem;
		private ToolStripMenuItem AudioVolumeItem;
		private ToolStripMenuItem SelectTemplateItem;
		private ToolStripMenuItem CutNoteItem;
		private ToolStripMenuItem CopyNoteItem;
		private ToolStripMenuItem PasteNoteItem;
		private ToolStripMenuItem RemoveNoteItem;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem FitModeItem;
		private ToolStripMenuItem FitWidthItem;
		private ToolStripMenuItem FitHeightItem;
		private ToolStripMenuItem StretchFitItem;
		private ToolStripMenuItem SwitchObjLayerItem;
		/// <summary>
		/// SynchronizingObject is set to this control, so Elapsed runs on the UI thread every 500
		/// ms rather than on a pool thread.
		/// </summary>
		private System.Timers.Timer IBeamTimer;
		#region draw bg shadow
		/// <summary>
		/// The shadow sits toward the lower right: 6 on the left and top, 14 on the right and
		/// bottom, 20 in total each way.
		/// </summary>
		protected const Int32 BKSHADOW_LEFT_PADDING = 6;
		protected const Int32 BKSHADOW_TOP_PADDING = 6;
		protected const Int32 BKSHADOW_RIGHT_PADDING = 14;
		protected const Int32 BKSHADOW_BOTTOM_PADDING = 14;
		/// <summary>
		/// Assigned from the shadow resource in the constructor.
		/// </summary>
		protected System.Drawing.Bitmap m_bmpShadow;
		#endregion
		#endregion

		#region note member
		//note list of write page
		public System.Collections.Generic.List<CNoteObject> m_listNote;
		//背景 note 的 list		
		public System.Collections.Generic.List<CNoteObject> m_listThemeBK;

		//目前正在編輯的 note object
		protected CNoteObject m_curEditNote;
		
		#endregion

		#region 目前操作工具
		protected TypeOfHandle m_handleType;
		public TypeOfSlide m_handleSlideType;
		// 編輯模式

		protected LayerWndEditMode m_EditMode;

		#endregion

		protected Size m_sizeSrc;		
		protected Point m_ptPreview;
		protected Size m_sizePreview;
				
		protected long m_lMouseDownX;
		protected long m_lMouseDownY;
		//render output 的 image size 跟這個 layerWnd 的 size 不一定一樣，所以要算出一個 offset 去修正
		//此offset 只有在編輯模式啟動時才需要算出
		protected int m_nGridOffsetX;
		protected int m_nGridOffsetY;

		//按鍵移動游標用
		protected bool m_bKeyEverMove;
		//滑鼠移動游標用
		protected bool m_bMouseDownOnSelObj;
		protected bool m_bMouseEverMove;
		/// <summary>
		/// Begin and end corners of the drag-selection rectangle; all four are set to 0 in the
		/// constructor.
		/// </summary>
		protected int m_nDragSelBeginX;
		protected int m_nDragSelBeginY;
		protected int m_nDragSelEndX;
		protected int m_nDragSelEndY;

		// 自訂滑鼠游標
		private System.Windows.Forms.Cursor m_CustomArrow;
		private System.Windows.Forms.Cursor m_BigCross;
		private System.Windows.Forms.Cursor m_SmallCross;

		protected bool m_bMousePress;

		//影片拖曳延伸時間參考的圖片路勁
		protected string m_strImgReferencePath;

		public Area m_rcTeacherResetPos;
		public Area m_rcFsDefaultPos;

		/// <summary>
		/// Not set in the constructor, so both stay 0 until assigned.
		/// </summary>
		public int m_nFsSrcWidth;
		public int m_nFsSrcHeight;
		
		//Copy 的 NoteObject 的 list
		protected System.Collections.Generic.List<CNoteObject> m_listCopiedNote;
		//Copy 的時候的internal member 本來的值
		protected System.Collections.Generic.List<CNoteObject> m_listOriginalNote;
		
		/// <summary>
		/// Static, so every LayerWnd shares one draw mode; until set it holds DrawMode_Auto, value
		/// 0.
		/// </summary>
		public static NoteDrawMode m_DrawMode;				// 可繪製的物件類型

		/// <summary>
		/// Set to false in the constructor.
		/// </summary>
		private bool m_bModifyFsObj;
		//是否正在調整位置大小的模式
		public static bool m_bResizingMode;
		/// <summary>
		/// Static like m_bResizingMode, so a move started in one LayerWnd is seen by every
		/// instance.
		/// </summary>
		public static bool m_bMovingMode;

		public AxPLAYERLib.AxocxPlayer fsplayer;
		/// <summary>
		/// Static, so once assigned, one text editor serves all LayerWnd instances.
		/// </summary>
		public static TextEditor m_TextEditor;

		public CNoteDefaultValue m_noteDefaultValue;

		public CUndoMgr m_curUndoMgr;
		public CNoteGrid m_curSnapGrid;

		/// <summary>
		/// One volume form is shared by all instances.
		/// </summary>
		protected static FrmAudioVolume m_frmAudioVolume;
		/// <summary>
		/// Not set in the constructor: the padding starts as all zeros and the ratio as 0.0 until
		/// assigned.
		/// </summary>
		protected System.Windows.Forms.Padding slideDisplayPadding;
		protected double slideDisplayRatio;

		/// <summary>
		/// Starts false, its field default, since the constructor does not set it.
		/// </summary>
		private bool m_bLockInvalidate;

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The context menu was created with components as its container, so disposing
			// components also disposes that menu; the null check covers the case where
			// InitializeComponent never assigned it.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// The base dispose runs on both paths, including the finalizer path where disposing is
			// false.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			mnuContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
			CutNoteItem = new System.Windows.Forms.ToolStripMenuItem();
			CopyNoteItem = new System.Windows.Forms.ToolStripMenuItem();
			PasteNoteItem = new System.Windows.Forms.ToolStripMenuItem();
			RemoveNoteItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			BringToFrontItem = new System.Windows.Forms.ToolStripMenuItem();
			SendToBackItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			BringForwardItem = new System.Windows.Forms.ToolStripMenuItem();
			SendBackwardItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			ObjPropertyItem = new System.Windows.Forms.ToolStripMenuItem();
			FitModeItem = new System.Windows.Forms.ToolStripMenuItem();
			FitWidthItem = new System.Windows.Forms.ToolStripMenuItem();
			FitHeightItem = new System.Windows.Forms.ToolStripMenuItem();
			StretchFitItem = new System.Windows.Forms.ToolStripMenuItem();
			FitSlideResolutionItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			TeacherVideoHideItem = new System.Windows.Forms.ToolStripMenuItem();
			TeacherVideoShowItem = new System.Windows.Forms.ToolStripMenuItem();
			DeleteTeacherKeyframeItem = new System.Windows.Forms.ToolStripMenuItem();
			ResetTeacherPosition = new System.Windows.Forms.ToolStripMenuItem();
			VideoObjectItem = new System.Windows.Forms.ToolStripMenuItem();
			TestRotateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			ChromaKeyItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			SetDefaultNoteItem = new System.Windows.Forms.ToolStripMenuItem();
			AudioSourceItem = new System.Windows.Forms.ToolStripMenuItem();
			AudioUseVideoFileItem = new System.Windows.Forms.ToolStripMenuItem();
			AudioUseDalvoTroItem = new System.Windows.Forms.ToolStripMenuItem();
			AudioVolumeItem = new System.Windows.Forms.ToolStripMenuItem();
			SelectTemplateItem = new System.Windows.Forms.ToolStripMenuItem();
			SwitchObjLayerItem = new System.Windows.Forms.ToolStripMenuItem();
			OpenImageDialog = new System.Windows.Forms.OpenFileDialog();
			IBeamTimer = new System.Timers.Timer();
			mnuContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(IBeamTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// mnuContextMenu
			// 
			mnuContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            CutNoteItem,
            CopyNoteItem,
            PasteNoteItem,
            RemoveNoteItem,
            toolStripSeparator1,
            BringToFrontItem,
            SendToBackItem,
            toolStripSeparator2,
            BringForwardItem,
            SendBackwardItem,
            toolStripSeparator3,
            ObjPropertyItem,
            FitModeItem,
            FitSlideResolutionItem,
            toolStripSeparator4,
            TeacherVideoHideItem,
            TeacherVideoShowItem,
            DeleteTeacherKeyframeItem,
            ResetTeacherPosition,
            VideoObjectItem,
            TestRotateMenuItem,
            ChromaKeyItem,
            toolStripSeparator5,
            SetDefaultNoteItem,
            AudioSourceItem,
            AudioVolumeItem,
            SelectTemplateItem,
            SwitchObjLayerItem});
			mnuContextMenu.Name = "ContextMenu";
			mnuContextMenu.Size = new System.Drawing.Size(209, 562);
			// 
			// CutNoteItem
			// 
			CutNoteItem.Name = "CutNoteItem";
			CutNoteItem.Size = new System.Drawing.Size(208, 22);
			CutNoteItem.Text = "Cut";
			CutNoteItem.Click += new System.EventHandler(this.CutNoteItem_Click);
			// 
			// CopyNoteItem
			// 
			CopyNoteItem.Name = "CopyNoteItem";
			CopyNoteItem.Size = new System.Drawing.Size(208, 22);
			CopyNoteItem.Text = "Copy";
			CopyNoteItem.Click += new System.EventHandler(this.CopyNoteItem_Click);
			// 
			// PasteNoteItem
			// 
			PasteNoteItem.Name = "PasteNoteItem";
			PasteNoteItem.Size = new System.Drawing.Size(208, 22);
			PasteNoteItem.Text = "Paste";
			PasteNoteItem.Click += new System.EventHandler(this.PasteNoteItem_Click);
			// 
			// RemoveNoteItem
			// 
			RemoveNoteItem.Name = "RemoveNoteItem";
			RemoveNoteItem.Size = new System.Drawing.Size(208, 22);
			RemoveNoteItem.Text = "Remove";
			RemoveNoteItem.Click += new System.EventHandler(this.RemoveNoteItem_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
			// 
			// BringToFrontItem
			// 
			BringToFrontItem.Name = "BringToFrontItem";
			BringToFrontItem.Size = new System.Drawing.Size(208, 22);
			BringToFrontItem.Text = "移到最上層";
			BringToFrontItem.Click += new System.EventHandler(this.BringToFrontItem_Click);
			// 
			// SendToBackItem
			// 
			SendToBackItem.Name = "SendToBackItem";
			SendToBackItem.Size = new System.Drawing.Size(208, 22);
			SendToBackItem.Text = "移到最下層";
			SendToBackItem.Click += new System.EventHandler(this.SendToBackItem_Click);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
			// 
			// BringForwardItem
			// 
			BringForwardItem.Name = "BringForwardItem";
			BringForwardItem.Size = new System.Drawing.Size(208, 22);
			BringForwardItem.Text = "上移一層";
			BringForwardItem.Click += new System.EventHandler(this.BringForwardItem_Click);
			// 
			// SendBackwardItem
			// 
			SendBackwardItem.Name = "SendBackwardItem";
			SendBackwardItem.Size = new System.Drawing.Size(208, 22);
			SendBackwardItem.Text = "下移一層";
			SendBackwardItem.Click += new System.EventHandler(this.SendBackwardItem_Click);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(205, 6);
			// 
			// ObjPropertyItem
			// 
			ObjPropertyItem.Name = "ObjPropertyItem";
			ObjPropertyItem.Size = new System.Drawing.Size(208, 22);
			ObjPropertyItem.Text = "物件格式";
			ObjPropertyItem.Click += new System.EventHandler(this.ObjPropertyItem_Click);
			// 
			// FitModeItem
			// 
			FitModeItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            FitWidthItem,
            FitHeightItem,
            StretchFitItem});
			FitModeItem.Name = "FitModeItem";
			FitModeItem.Size = new System.Drawing.Size(208, 22);
			FitModeItem.Text = "fit 模式";
			// 
			// FitWidthItem
			// 
			FitWidthItem.Name = "FitWidthItem";
			FitWidthItem.Size = new System.Drawing.Size(124, 22);
			FitWidthItem.Text = "對齊寬度";
			FitWidthItem.Click += new System.EventHandler(this.FitWidthItem_Click);
			// 
			// FitHeightItem
			// 
			FitHeightItem.Name = "FitHeightItem";
			FitHeightItem.Size = new System.Drawing.Size(124, 22);
			FitHeightItem.Text = "對齊高度";
			FitHeightItem.Click += new System.EventHandler(this.FitHeightItem_Click);
			// 
			// StretchFitItem
			// 
			StretchFitItem.Name = "StretchFitItem";
			StretchFitItem.Size = new System.Drawing.Size(124, 22);
			StretchFitItem.Text = "填滿";
			StretchFitItem.Click += new System.EventHandler(this.StretchFitItem_Click);
			// 
			// FitSlideResolutionItem
			// 
			FitSlideResolutionItem.Name = "FitSlideResolutionItem";
			FitSlideResolutionItem.Size = new System.Drawing.Size(208, 22);
			FitSlideResolutionItem.Text = "依比例 fit 教材解析度";
			FitSlideResolutionItem.Click += new System.EventHandler(this.FitSlideResolutionItem_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
			// 
			// TeacherVideoHideItem
			// 
			TeacherVideoHideItem.Name = "TeacherVideoHideItem";
			TeacherVideoHideItem.Size = new System.Drawing.Size(208, 22);
			TeacherVideoHideItem.Text = "消失一下吧，講師";
			TeacherVideoHideItem.Click += new System.EventHandler(this.TeacherVideoHideItem_Click);
			// 
			// TeacherVideoShowItem
			// 
			TeacherVideoShowItem.Name = "TeacherVideoShowItem";
			TeacherVideoShowItem.Size = new System.Drawing.Size(208, 22);
			TeacherVideoShowItem.Text = "出來吧，講師";
			TeacherVideoShowItem.Click += new System.EventHandler(this.TeacherVideoShowItem_Click);
			// 
			// DeleteTeacherKeyframeItem
			// 
			DeleteTeacherKeyframeItem.Name = "DeleteTeacherKeyframeItem";
			DeleteTeacherKeyframeItem.Size = new System.Drawing.Size(208, 22);
			DeleteTeacherKeyframeItem.Text = "刪除這點的講師位置設定";
			DeleteTeacherKeyframeItem.Click += new System.EventHandler(this.DeleteTeacherKeyframeItem_Click);
			// 
			// ResetTeacherPosition
			// 
			ResetTeacherPosition.Name = "ResetTeacherPosition";
			ResetTeacherPosition.Size = new System.Drawing.Size(208, 22);
			ResetTeacherPosition.Text = "ResetTeacherPosition";
			ResetTeacherPosition.Click += new System.EventHandler(this.ResetVideoPosition_Click);
			// 
			// VideoObjectItem
			// 
			VideoObjectItem.Name = "VideoObjectItem";
			VideoObjectItem.Size = new System.Drawing.Size(208, 22);
			VideoObjectItem.Text = "Fs Object";
			VideoObjectItem.Click += new System.EventHandler(this.VideoObjectItem_Click);
			// 
			// TestRotateMenuItem
			// 
			TestRotateMenuItem.Name = "TestRotateMenuItem";
			TestRotateMenuItem.Size = new System.Drawing.Size(208, 22);
			TestRotateMenuItem.Text = "想試轉看看嗎?";
			TestRotateMenuItem.Visible = false;
			TestRotateMenuItem.Click += new System.EventHandler(this.TestRotateMenuItem_Click);
			// 
			// ChromaKeyItem
			// 
			ChromaKeyItem.Name = "ChromaKeyItem";
			ChromaKeyItem.Size = new System.Drawing.Size(208, 22);
			ChromaKeyItem.Text = "去背";
			ChromaKeyItem.Click += new System.EventHandler(this.ChromaKeyItem_Click);
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new System.Drawing.Size(205, 6);
			// 
			// SetDefaultNoteItem
			// 
			SetDefaultNoteItem.Name = "SetDefaultNoteItem";
			SetDefaultNoteItem.Size = new System.Drawing.Size(208, 22);
			SetDefaultNoteItem.Text = "設為新物件的預設值";
			SetDefaultNoteItem.Click += new System.EventHandler(this.SetDefaultNoteItem_Click);
			// 
			// AudioSourceItem
			// 
			AudioSourceItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            AudioUseVideoFileItem,
            AudioUseDalvoTroItem});
			AudioSourceItem.Name = "AudioSourceItem";
			AudioSourceItem.Size = new System.Drawing.Size(208, 22);
			AudioSourceItem.Text = "設定聲音來源";
			// 
			// AudioUseVideoFileItem
			// 
			AudioUseVideoFileItem.Name = "AudioUseVideoFileItem";
			AudioUseVideoFileItem.Size = new System.Drawing.Size(153, 22);
			AudioUseVideoFileItem.Text = "插入的影片";
			AudioUseVideoFileItem.Click += new System.EventHandler(this.AudioUseVideoFileItem_Click);
			// 
			// AudioUseDalvoTroItem
			// 
			AudioUseDalvoTroItem.Name = "AudioUseDalvoTroItem";
			AudioUseDalvoTroItem.Size = new System.Drawing.Size(153, 22);
			AudioUseDalvoTroItem.Text = "DalvoTro 教材";
			AudioUseDalvoTroItem.Click += new System.EventHandler(this.AudioUseDalvoTroItem_Click);
			// 
			// AudioVolumeItem
			// 
			AudioVolumeItem.Name = "AudioVolumeItem";
			AudioVolumeItem.Size = new System.Drawing.Size(208, 22);
			AudioVolumeItem.Text = "調整聲音 (志明專用)";
			AudioVolumeItem.Click += new System.EventHandler(this.AudioVolumeItem_Click);
			// 
			// SelectTemplateItem
			// 
			SelectTemplateItem.Name = "SelectTemplateItem";
			SelectTemplateItem.Size = new System.Drawing.Size(208, 22);
			SelectTemplateItem.Text = "SelectTemplate";
			SelectTemplateItem.Click += new System.EventHandler(this.SelectTemplateItem_Click);
			// 
			// SwitchObjLayerItem
			// 
			SwitchObjLayerItem.Name = "SwitchObjLayerItem";
			SwitchObjLayerItem.Size = new System.Drawing.Size(208, 22);
			SwitchObjLayerItem.Text = "SwitchObjLayer";
			SwitchObjLayerItem.Click += new System.EventHandler(this.SwitchObjLayerItem_Click);
			// 
			// OpenImageDialog
			// 
			OpenImageDialog.Filter = "Image File (*.png;*.bmp;*.jpg;*.jpeg)|*.png;*.bmp;*.jpg;*.jpeg";
			// 
			// IBeamTimer
			// 
			IBeamTimer.Interval = 500D;
			IBeamTimer.SynchronizingObject = this;
			IBeamTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.IBeamTimer_Elapsed);
			// 
			// LayerWnd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			this.DoubleBuffered = true;
			this.Name = "LayerWnd";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LayerWnd_Paint);
			this.DoubleClick += new System.EventHandler(this.LayerWnd_DoubleClick);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LayerWnd_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LayerWnd_KeyUp);
			this.Leave += new System.EventHandler(this.LayerWnd_Leave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LayerWnd_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LayerWnd_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LayerWnd_MouseUp);
			mnuContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(IBeamTimer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//選取的 note object 改變時會激發此事件
		internal event System.EventHandler OnNoteSelectChange;

		//剛加入新的 note object 時會激發此事件
		internal event System.EventHandler OnNoteAdd;

		//取消新建 note object 時會激發此事件 (不是一加入就激發啊!!?)
		internal event System.EventHandler OnNoteAddCancel;

		internal event System.EventHandler OnNoteRemove;

		//拖曳調整 note object 中 (會激發至放開滑鼠)
		internal event System.EventHandler OnNoteAdjusting;

		//放開滑鼠表示調整 note object 完成時 (不是指加入完成))
		internal event System.EventHandler OnNoteAdjustFinished;

		//兩個 FS object 被連動時激發此事件
		internal event System.EventHandler OnNoteFsObjEdited;

		//註冊加入 影片物件 的事件 ?? -.-
		internal event System.EventHandler OnNoteVideoAdd;

		//模板變更事件
		internal event System.EventHandler OnTemplateChanged;

		internal event System.EventHandler OnNoteZOrderChanged;

		//目前編輯的 note object 換了 (貼上、新增) 時激發此事件
		internal event System.EventHandler OnCurNoteChanged;

		//note object 被修改時激發此事件
		internal event System.EventHandler OnNoteModified;

		//目前 note object 的屬性 (聲音、去背、位置...) 改變時激發此事件
		internal event System.EventHandler CurNotePropertyChanged;

		//講師影片顯示/隱藏/位置改變時激發此事件
		internal event System.EventHandler TeacherStatusChanged;

		#region construct / destruct
		
		/// <summary>
		/// 建構 LayerWnd
		/// </summary>
		public LayerWnd()
		{
			// Runs first because it creates the menu, dialog and timer and hooks the mouse, key
			// and paint handlers.
			InitializeComponent();
			// Starting source size, 1024 x 768.
			m_sizeSrc = new Size(1024,  768);
			// Preview origin and size start empty, at 0,0 and 0 by 0.
			m_ptPreview = new Point(0, 0);
			m_sizePreview = new Size(0, 0);

			// Starts at -1, below m_nStartPos and m_nStopPos, which both start at 0.
			m_nCurPos = -1;
			m_nStopPos = 0;

			m_handleType = TypeOfHandle.None;

			m_lMouseDownX = 0;
			m_lMouseDownY = 0;

			m_EditMode = LayerWndEditMode.Edit_Normal;
			m_bmpShadow = DalvoTro.Properties.Resources.shadow;

			//按鍵移動游標用
			m_bMouseDownOnSelObj = false;
			m_bMouseEverMove = false;
			m_bKeyEverMove = false;

			m_listCopiedNote = new System.Collections.Generic.List<CNoteObject>();
			m_listOriginalNote = new System.Collections.Generic.List<CNoteObject>();
			m_nDragSelBeginX = 0;
			m_nDragSelBeginY = 0;
			m_nDragSelEndX = 0;
			m_nDragSelEndY = 0;

			m_bModifyFsObj = false;

			//自訂 滑鼠游標
			m_CustomArrow = new Cursor(DalvoTro.Properties.Resources.point.GetHicon());
			m_SmallCross = new Cursor(DalvoTro.Properties.Resources.SmallCrossCursor.GetHicon());
			m_BigCross = new Cursor(DalvoTro.Properties.Resources.BigCrossCursor.GetHicon());

			m_strImgReferencePath = "\\video\\fs";

			// NoteObject 相關參數
			m_noteDefaultValue = Global.VideoDefaultNote;
			m_handleSlideType = TypeOfSlide.dalvotro;
			// These are static, so these two lines also clear the resize and move state of any
			// other LayerWnd.
			m_bResizingMode = false;
			m_bMovingMode = false;
			// No snap grid at start, so code reading m_curSnapGrid has to allow null.
			m_curSnapGrid = null;
			InitialText();
			// Turns the IME on in half-width mode for typing into text objects.
			ImeMode = ImeMode.OnHalf;
		}
		#endregion
	}
}
