using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

namespace DalvoTro
{
	/// <summary>
	/// Preview window to preview to the result of the slides
	/// reviwew: edit mode direct edit slide
	/// play slide show
	/// record slide show
	/// </summary>
	enum StageMode
	{
		edit,
		play,
		record,
		slideshow
	}

	class Stage : LayerWnd
	{
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Timer tmrPlayController;
		
		private Slide			currSlide;		///<< current slide

		private StageMode mode;
		//general variables for slide animation control:
		private bool        		m_aniTriggerNotify;     //Tag for trigger a new animation
		private int             	m_aniTriggerCount;      //Tag for indicating current displaying trigger group
		private int					m_aniTriggerMaxCount;	//Tag for indicating how many trigger to slide end
		private DateTime	playStartTime;			///<< started time for slideshow or play. When click anithing during slideshow or record

		private int					m_nPlayBeginPos;		//Begin position of this slide play

		private List<AniInfo>		m_aniInfoList;

		//general variables for slide point recording.
		private List<MouseEvent>	currMouseEventList;//queue for save the mouse funcion when play

		//General variables for display info management
		private bool				inFitDisplayRatio;		///<< At normal display mode, determine if display the slide to fit window.
		private bool 				m_bSpecialFitMode;		//Special Flag for optimize the preview precise

		//temperary variables for
		private List<CNoteObject>   m_listObjForRecord = null;	///<< temperary list for record the important info

		//Fullscreen mode
		private bool m_bFullScreenMode;

		//Last mouse position
		private int preCursorX;
		private int preCursorY;

		#region Form Designer generated code
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tmrPlayController = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// tmrPlayController
			// 
			this.tmrPlayController.Interval = 25;
			this.tmrPlayController.Tick += new System.EventHandler(this.tmrPlayController_Tick);
			// 
			// Stage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "Stage";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Stage_KeyUp);
			this.Resize += new System.EventHandler(this.Stage_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		internal event EventHandler<BitmapEventArgs> DrawFinish;//To notify the slide receive realtime point/text
		internal event EventHandler<EventArgs> SlideShowFinish;
		internal event EventHandler SlideDisplayRatioChanged;//To notify slide display ratio has changed

		public Stage(bool bFullScreenMode = false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mode = StageMode.edit;
			playStartTime = System.DateTime.Now;
			preCursorX = 0;
			preCursorY = 0;

			m_strImgReferencePath = "\\design";	//Source of resource for slide 
			m_handleSlideType = TypeOfSlide.material;

			m_bFullScreenMode = bFullScreenMode;
			m_bSpecialFitMode = true;
		}

		/// <summary>
		/// Prepare slide attribute to execute animation. 
		/// Copy note object to a temporary data and work with it for preserve the data during play
		/// </summary>
		private void PrepareSlideShowInfo()
		{
			// The note list is copied before clearing because the slide's own list becomes the
			// play list; the copy keeps the authored objects so animations can add duplicates of
			// them back during the show.
			m_listObjForRecord = new List<CNoteObject>(this.currSlide.NoteList);//Copy note list from current slide to a temp attribute

			//Clear the note list for start
			this.currSlide.NoteList.Clear();
			
			//Clear all note animation and exceed objects information
			int nID = 0;
			// IDs are renumbered 0..n-1 in authored order so InsertNoteByZOrder can restore
			// stacking by ID; start and end times are reset so each object is visible from 0 to
			// int.MaxValue until an animation changes it.
			foreach (CNoteObject obj in m_listObjForRecord)
			{
				obj.m_nID = nID;
				obj.m_nStartTime = 0;
				obj.m_StartAni = TypeOfNoteAni.NoEffect;
				obj.m_nEndTime = int.MaxValue;
				obj.m_EndAni = TypeOfNoteAni.NoEffect;
				nID ++;
			}

			//Analyze the animation control order group by start trigger
			m_aniInfoList.Clear();
			AniInfo aniInfo;
			int nTriggerCount = 0;	//Number of start animation trigger

			//Step 1 : Analyze the animation list
			for (int i = 0; i < currSlide.AniList.Count; i++)
			{
				aniInfo = new AniInfo();
				aniInfo.aniItem = currSlide.AniList[i];

				switch (currSlide.AniList[i].StartType)//Calc trigger number
				{
					case TypeOfAniStart.onClick://Only OnClick, Animation has a trigger number
						nTriggerCount ++;
						break;
					case TypeOfAniStart.withPrev://With previous animation
						break;
					case TypeOfAniStart.afterPrev://After previous animation
						break;
				}
				// Each animation gets the number of onClick entries seen so far, so withPrev and
				// afterPrev items share the group of the click before them. Example: onClick,
				// withPrev, onClick, afterPrev gives 1, 1, 2, 2. Items before any onClick get
				// group 0.
				aniInfo.aniTriggerCount = nTriggerCount;
				m_aniInfoList.Add(aniInfo);
			}

			// The highest group number; a click when m_aniTriggerCount has reached it ends the
			// slide instead of triggering.
			m_aniTriggerMaxCount = nTriggerCount;

			//Step 2 : Some animation don't have object, process all of them.
			for (int i = m_listObjForRecord.Count - 1; i >= 0; i--)
			{
				//Step 1.1 : Find and push objects to the stage 
				if (!ObjInAniList(m_aniInfoList, m_listObjForRecord[i]))//Object that don't have animation item
				{
					// Objects with no animation are shown from the start. The loop runs backwards
					// and inserts at index 0, so they keep their authored order and RemoveAt does
					// not shift unvisited indices.
					m_listNote.Insert(0, m_listObjForRecord[i].Duplicate());
					m_listObjForRecord.RemoveAt(i);
				}
                else if (StartFromEndAni(m_aniInfoList, m_listObjForRecord[i]))//If an object first animaiton is as an end animation, then this object should consider it is as preexisted
                {
                    // An object whose first animation is an exit must already be on screen, so a
                    // copy is shown now; it stays in m_listObjForRecord because the exit animation
                    // still refers to it.
                    m_listNote.Insert(0, m_listObjForRecord[i].Duplicate());
                }
			}

			//Step 2.3 : In case first animation (start) is not onClick, trigger a animation 
			if (currSlide.AniList.Count > 0 && currSlide.AniList[0].StartType != TypeOfAniStart.onClick)
			{
				// Set to -1 here because the tick handler increments before matching; this lets
				// the first tick run group 0, the animations that start without a click.
				m_aniTriggerCount = -1;
				m_aniTriggerNotify = true;
			}
		}
		
		private bool ObjInAniList(List<AniInfo> aniInfoList, CNoteObject note)
		{
			foreach (AniInfo aniInfo in aniInfoList)
			{
				// Matching is by reference, so the animation's ActObject must be the same instance
				// as the object in the note list.
				if (aniInfo.aniItem.ActObject == note)
				{
					return true;
				}
			}
			return false;
		}

        //Check note inNote list is animaitons last operations to the note
        private bool StartFromEndAni(List<AniInfo> aniInfoList, CNoteObject note)
        {
            foreach (AniInfo aniInfo in aniInfoList)
            {
                if (aniInfo.aniItem.ActObject == note)
                {
                    // Only the first animation that targets the note is checked; the loop returns
                    // on the first match.
                    return Animation.IsEndAni(aniInfo.aniItem.AniType);
                }
            }
            return false;
        }
		#region Mouse Event
		protected override void HandleKeyDown(object sender, KeyEventArgs e)
		{
			//Key handling only in edit mode
			if (this.mode == StageMode.edit)
				base.HandleKeyDown(sender, e);
		}
		protected override void HandleDoubleClick(object sender, EventArgs e)
		{
			//Double click handling only in edit mode
			if (this.mode != StageMode.edit)
				return;
			if (this.currSlide == null)
				return;
			base.HandleDoubleClick(sender, e);
		}

		protected override void HandleMouseDown(object sender, MouseEventArgs e)
		{
			if (this.currSlide == null)
				return;
			//Recording drawing
			if (this.mode == StageMode.slideshow ||
				this.mode == StageMode.record)
			{
				//When capture become a drawing mode make an line
				if (this.m_EditMode == LayerWndEditMode.Edit_slideshowPen &&
					e.Button == MouseButtons.Left)
				{
					// Pen events carry milliseconds since playStartTime so they can be replayed
					// against the play position m_nCurPos.
					Global.WriteLog("Act: Stage Start Pen Draw at (" + e.X.ToString() + ", " + e.Y.ToString() + ")");
					
					int nTime = Convert.ToInt32((DateTime.Now - this.playStartTime).TotalMilliseconds);
					MouseEvent evt = new MouseEvent(TypeOfMouseEvent.MouseDown, e.X, e.Y, nTime);
					Rectangle rectSlide = GetSlideRect();
					// Converts the window position using the current slide offset and display
					// ratio, so the recording is tied to the slide rather than to the window.
					evt.SetRealPosAuto(new Point(rectSlide.X, rectSlide.Y), this.slideDisplayRatio);
					this.currMouseEventList.Add(evt);
				}
			}
			//Editing mode
			else if (this.mode == StageMode.edit)
			{
				base.HandleMouseDown(sender, e);
			}
		}

		protected override void HandleMouseMove(object sender, MouseEventArgs e)
		{
			//In case mouse position is not chanted, don't process anything.
			if (e.X == this.preCursorX && e.Y == this.preCursorY)
				return;
			this.preCursorX = e.X;
			this.preCursorY = e.Y;

			if (this.currSlide == null)
				return;

			if (this.mode == StageMode.slideshow ||
				this.mode == StageMode.record)
			{
				//In case capturing mode is change to a drawing mode
				if (this.m_EditMode == LayerWndEditMode.Edit_slideshowPen &&
					e.Button == MouseButtons.Left)
				{
					Global.WriteLog("Act: Stage Pen Draw to (" + e.X.ToString() + ", " + e.Y.ToString() + ")");

					int nTime = Convert.ToInt32((DateTime.Now - this.playStartTime).TotalMilliseconds);
					MouseEvent evt = new MouseEvent(TypeOfMouseEvent.MouseMove, e.X, e.Y, nTime);
					Rectangle rectSlide = GetSlideRect();
					evt.SetRealPosAuto(new Point(rectSlide.X, rectSlide.Y), this.slideDisplayRatio);
					this.currMouseEventList.Add(evt);

					// Refresh rather than Invalidate repaints at once, so the stroke keeps up with
					// the pointer.
					this.Refresh();
				}
			}
			else if (this.mode == StageMode.edit)
			{
				base.HandleMouseMove(sender, e);
			}
		}
		
		protected override void HandleMouseUp(object sender, MouseEventArgs e)
		{
			if (this.currSlide == null)
				return;

			if (this.mode == StageMode.slideshow ||
				this.mode == StageMode.record)
			{
				//In case capturing mode is change to a drawing mode
				if (e.Button == MouseButtons.Left)
				{
					if (this.m_EditMode == LayerWndEditMode.Edit_Normal)//Not Drawing Mode then process animation
					{
						Global.WriteLog("Act: Stage Mouse Up Event to Animation");
						
						//Trigger new single animation
						if (this.m_aniTriggerCount < this.m_aniTriggerMaxCount)
							this.m_aniTriggerNotify = true;

						//Slide end handling
						else
							OnSlideShowFinish();
					}
					else if (this.m_EditMode == LayerWndEditMode.Edit_slideshowPen)
					{
						Global.WriteLog("Act: Stage End Pen Draw at (" + e.X.ToString() + ", " + e.Y.ToString() + ")");
						
						int nTime = Convert.ToInt32((DateTime.Now - this.playStartTime).TotalMilliseconds);
						MouseEvent evt = new MouseEvent(TypeOfMouseEvent.MouseUp, e.X, e.Y, nTime);
						Rectangle rectSlide = GetSlideRect();
						evt.SetRealPosAuto(new Point(rectSlide.X, rectSlide.Y), this.slideDisplayRatio);
						this.currMouseEventList.Add(evt);

						this.Refresh();
					}
				}
			}
			else if (this.mode == StageMode.edit)
			{
				base.HandleMouseUp(sender, e);
				// In edit mode every mouse-up sends a snapshot of the slide to DrawFinish
				// listeners.
				this.OnDrawFinish();
			}
		}
		#endregion
		#region External Event Channel
		public void OnSlideShowFinish()
		{
			if (SlideShowFinish != null)
			{
				EventArgs e = new EventArgs();
				SlideShowFinish(this, e);
			}
		}

		public void OnDrawFinish()
		{

			if (DrawFinish != null)
			{
				Rectangle rect = this.GetSlideRect();

				Bitmap m_bitmap;
				// The whole window is drawn to a bitmap and then cropped to the slide rectangle;
				// the temporary bitmap is disposed and the cropped one goes to the handler.
				using (Bitmap wndImg = new Bitmap(this.Size.Width, this.Size.Height))
				{
					this.DrawToBitmap(wndImg, new Rectangle(0, 0, this.Size.Width, this.Size.Height));
					m_bitmap = Global.GetPartOfBmp(wndImg, rect.X, rect.Y, rect.Width, rect.Height);
				}

				BitmapEventArgs e = new BitmapEventArgs(m_bitmap);
				DrawFinish(this, e);
			}
		}

		#endregion
		#region Calc DisplayRatio below
		public double GetFitSlideDisplayRatio()
		{
			double heightRatio, widthRatio, displayRatio;

			//Define slide location when stage wnd is sized.
			heightRatio = (double)(this.ClientRectangle.Height - (this.SlideDisplayPadding.Top + this.SlideDisplayPadding.Bottom)) / (double)Global.nSlideCanvasHeight; 
			widthRatio = (double)(this.ClientRectangle.Width - (this.SlideDisplayPadding.Left + this.SlideDisplayPadding.Right)) / (double)Global.nSlideCanvasWidth;
			// The smaller ratio keeps the whole slide inside the padded client area. Example:
			// 640x480 space for a 1280x720 canvas gives 0.5 width and 0.667 height, so 0.5.
			displayRatio = widthRatio >= heightRatio ? heightRatio : widthRatio;//Find small ratio between width ratio and height ratio
			// Capped at 1.0, so the slide is never enlarged beyond canvas size.
			if (displayRatio > 1.0f)
				displayRatio = 1.0f;
			return displayRatio;
		}
		#endregion
		#region Mode property
		internal StageMode Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
				if (mode != StageMode.edit)//If it is a slideshow or play
				{
					// The animation list is created on the first switch out of edit mode;
					// PrepareSlideShowInfo needs it, so Mode must be set before CurrSlide.
					if (m_aniInfoList == null)
						m_aniInfoList = new List<AniInfo>();
				}
			}
		}
		#endregion
		#region CurrSlide property
		internal Slide CurrSlide
		{
			get
			{
				return currSlide;
			}
			set
			{
				currSlide = value;
				if (value == null)//If we remove an current slide
					return;

				// A ratio of 0 means none has been set yet; it is then fitted to the window.
				if (this.SlideDisplayRatio == 0)//Non-Initilized display ratio
				{
					this.SlideDisplayRatio = this.GetFitSlideDisplayRatio();
				}
				
				//General preparation
				this.m_listNote = currSlide.NoteList;
				UnSelectAll();
				
				if (this.mode != StageMode.edit)
				{
					this.m_aniTriggerCount = 0;

					PrepareSlideShowInfo();

					//Attached mouse event queue
					if (this.mode == StageMode.slideshow)
					{
						//clear and load the mouseEventQueue
						this.currMouseEventList = new List<MouseEvent>();
					}
					else if (this.mode == StageMode.record)
					{
						// Record mode writes into the slide's own event list and clears it first,
						// so recording again replaces the earlier take.
						this.currMouseEventList = currSlide.MouseEventList;
						this.currMouseEventList.Clear();
					}
					else if (this.mode == StageMode.play)
					{
						this.currMouseEventList = currSlide.MouseEventList;
					}
				}
			}
		}
		#endregion
		#region SlideDisplayRatio property
		internal new double SlideDisplayRatio
		{
			get
			{
				return slideDisplayRatio;
			}
			set
			{
				slideDisplayRatio = value;
				// Exact double comparison; any ratio differing from the computed fit, even by
				// rounding, counts as not fitted.
				inFitDisplayRatio = (value == this.GetFitSlideDisplayRatio()) ? true:false;//Indicat the curren wnd display ratio
				if (this.SlideDisplayRatioChanged != null)//Notity a new ratio to environment
				{
					EventArgs e = new EventArgs();
					this.SlideDisplayRatioChanged(this, e);
				}
			}
		}
		#endregion
		internal DateTime PlayStartTime
		{
			get
			{
				return playStartTime;
			}
			set
			{
				playStartTime = value;
			}
		}

		private Rectangle GetSlideRect()
		{
			int width = Convert.ToInt32(Global.nSlideCanvasWidth * this.slideDisplayRatio);
			int height = Convert.ToInt32(Global.nSlideCanvasHeight * this.slideDisplayRatio);

			//Center aligned
			currSlide.OffsetX = (this.ClientRectangle.Width - width) / 2;
			currSlide.OffsetY = (this.ClientRectangle.Height - height) / 2;

			Rectangle rect = new Rectangle(currSlide.OffsetX, currSlide.OffsetY, width, height);
			return rect;
		}

		public void Start()
		{
			this.playStartTime = System.DateTime.Now;

			//Prepare play slide by using realtimely recorded object point
			if (this.mode == StageMode.play)
			{
				this.currMouseEventList = currSlide.MouseEventList;
				// Play keeps the position it started at; each tick adds elapsed time to it.
				this.m_nPlayBeginPos = m_nCurPos;

				this.Invalidate();
			}
			
			this.tmrPlayController.Enabled = true;
		}

		public void Pause()
		{
			this.tmrPlayController.Enabled = false;
		}
		
		#region Draw Event
		protected override void HandlePaint(object sender, PaintEventArgs e)
		{
			if (this.currSlide == null)
				return;

			Rectangle rectSlide = new Rectangle(m_ptPreview, m_sizePreview);
			
			//Draw background
			if (!m_bFullScreenMode)//Normal Mode
			{
				// The border adds 6 pixels on the top and left and 14 on the right and bottom,
				// which match the nine-grid margins passed to the shadow drawing.
				Rectangle rect = new Rectangle(m_ptPreview.X - 6, m_ptPreview.Y - 6, m_sizePreview.Width + 6 + 14, m_sizePreview.Height + 6 + 14);
				Global.DrawNineGrid(e.Graphics, rect, m_bmpShadow, 6, 6, 14, 14);
			}
			else//Full screen mode
			{
				e.Graphics.FillRectangle(Brushes.Black, this.ClientRectangle);//Fill black for empty outside.
				e.Graphics.FillRectangle(Brushes.White, rectSlide);//Fill white for slide inside
			}
			
			#region Draw Note
			if (m_bFullScreenMode)
				e.Graphics.SetClip(rectSlide);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.TranslateTransform(m_ptPreview.X, m_ptPreview.Y);
			
			if (m_listThemeBK != null)
			{
				foreach (CNoteObject note in m_listThemeBK)
				{
					note.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height,
						m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
				}
			}

			for (int i = 0; i < m_listNote.Count; i++)
			{
				// Edit and play draw at the timeline position m_nCurPos; slideshow and record draw
				// at real elapsed time so animations run live.
				if (mode == StageMode.edit || mode == StageMode.play)//Edit or playing
				    m_listNote[i].DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height,
					    m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
				else//RealTime animation display
				{
					int nMillisec = Convert.ToInt32((DateTime.Now - playStartTime).TotalMilliseconds);
					m_listNote[i].DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height,
						m_sizeSrc.Width, m_sizeSrc.Height, nMillisec);
				}
			}

			//In case of a selection draw selection frame
			//Draw selection outline for selected note
			if (mode == StageMode.edit)
			{
				foreach (CNoteObject note in m_listNote)
				{
					// A position of -1 outlines every note; otherwise only notes visible at the
					// current position are outlined.
					if (this.m_nCurPos == -1 || note.m_nStartTime <= this.m_nCurPos && this.m_nCurPos < note.m_nEndTime)
					{
						note.DrawNoteSelectOutline(e.Graphics,
							0, 0, m_sizePreview.Width, m_sizePreview.Height,
							m_sizeSrc.Width, m_sizeSrc.Height, -1);
					}
				}
			}

			//SlideMaker operation
			e.Graphics.TranslateTransform(-m_ptPreview.X, -m_ptPreview.Y);

			if (this.mode != StageMode.edit)
			{
				PaintMouseDrawing(e.Graphics);
			}

			#endregion

			//Drag selection box
			if (this.m_EditMode == LayerWndEditMode.Edit_DragSel)
			{
				Rectangle rect = new Rectangle();
				rect.X = Math.Min(m_nDragSelEndX, m_nDragSelBeginX);
				rect.Y = Math.Min(m_nDragSelEndY, m_nDragSelBeginY);
				rect.Width = Math.Abs(m_nDragSelEndX - m_nDragSelBeginX) + 1;
				rect.Height = Math.Abs(m_nDragSelEndY - m_nDragSelBeginY) + 1;
				
				Brush br = new SolidBrush(Color.FromArgb(66, 50, 155, 255));
				e.Graphics.FillRectangle(br, rect);
				// The pen is not disposed, unlike the brush.
				Pen pen = new Pen(Color.FromArgb(128, 50, 155, 255), 2.0f);
				e.Graphics.DrawRectangle(pen, rect);
				br.Dispose();
			}

			if (m_bFullScreenMode)
				e.Graphics.ResetClip();
		}

		/// <summary>
		/// Draw a mouse pointer moving and drawing by mouse point event
		/// </summary>
		/// <param name="g"></param>
		private void PaintMouseDrawing(Graphics g)
		{
			if (this.mode == StageMode.slideshow ||
				this.mode == StageMode.record ||
				this.mode == StageMode.play)
			{
				bool bPenDown = false;
				TypeOfMouseMode mouseMode = TypeOfMouseMode.pointer;
				Pen pen = new Pen(Brushes.Red, 2.0f);
				pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
				pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
				
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				Point ptPrev = new Point();
				Point ptCurr = new Point();
				for (int i = 0; i < this.currMouseEventList.Count; i++)
				{
					// In play mode the events are in time order, so the first event after the
					// current position ends drawing.
					if (mode == StageMode.play &&
						this.currMouseEventList[i].Time > this.m_nCurPos)
						return;
					
					if (this.currMouseEventList[i].EvtType == TypeOfMouseEvent.MouseModeChanged)
					{
						mouseMode = ((MouseModeChangedEvent)this.currMouseEventList[i]).MouseMode;
					}
					else if (this.currMouseEventList[i].EvtType == TypeOfMouseEvent.MouseDown)
					{
						// A mouse-down starts a stroke only in pen mode; pointer clicks draw
						// nothing.
						if (mouseMode == TypeOfMouseMode.slideshowPen)
						{
							bPenDown = true;

							ptPrev.X = this.currMouseEventList[i].ScreenX;
							ptPrev.Y = this.currMouseEventList[i].ScreenY;
						}
					}
					else if (bPenDown)
					{
						if (this.currMouseEventList[i].EvtType == TypeOfMouseEvent.MouseUp)
							bPenDown = false;

						// Repeated points are skipped; a mouse-up still draws its final segment
						// before the stroke ends.
						if (this.currMouseEventList[i].ScreenX != ptPrev.X ||
							this.currMouseEventList[i].ScreenY != ptPrev.Y)
						{
							ptCurr.X = this.currMouseEventList[i].ScreenX;
							ptCurr.Y = this.currMouseEventList[i].ScreenY;
							g.DrawLine(pen, ptPrev, ptCurr);
							ptPrev = ptCurr;
						}
					}
				}
			}
		}
		#endregion
		private void InsertNoteByZOrder(List<CNoteObject> listNote, CNoteObject note)
		{
			if (listNote.Count == 0)
			{
				listNote.Add(note);
				return;
			}

			// Inserts after the last note with an equal or lower ID, so duplicates of one object
			// stay together and authored stacking holds. Example: IDs 0,2,5 with a new 3 gives
			// 0,2,3,5.
			for (int i = listNote.Count - 1; i >=0; i--)
			{
				if (listNote[i].m_nID <= note.m_nID)
				{
					listNote.Insert(i + 1, note);
					return;
				}
				else if (i == 0)
				{
					listNote.Insert(0, note);
				}
			}
		}

        /// <summary>
        /// On a click, animations still running are cut short at the click time and later starts or
        /// ends are moved to it without effect, so nothing from an earlier group lags past a new
        /// click.
        /// </summary>
        private void ModifyPrevAnimationTime(int nTriggerTime)
        {
            foreach (CNoteObject obj in m_listNote)
            {
                if (obj.m_StartAni != TypeOfNoteAni.NoEffect &&
                    obj.m_nStartTime <= nTriggerTime &&
                    nTriggerTime < obj.m_nStartTime + obj.m_nStartAniDuration)
                {
                    // Example: an entrance starting at 1000 lasting 800 with a click at 1300
                    // becomes 300 long.
                    obj.m_nStartAniDuration = nTriggerTime - obj.m_nStartTime;
                }

                if (obj.m_EndAni != TypeOfNoteAni.NoEffect &&
                    obj.m_nEndTime - obj.m_nEndAniDuration <= nTriggerTime &&
                    nTriggerTime < obj.m_nEndTime)
                {
                    // The exit keeps its start time and ends at the click.
                    int nEndAniBeginTime = obj.m_nEndTime - obj.m_nEndAniDuration;
                    obj.m_nEndTime = nTriggerTime;
                    obj.m_nEndAniDuration = obj.m_nEndTime - nEndAniBeginTime;
                }
                if (nTriggerTime < obj.m_nStartTime)
                {
                    obj.m_nStartTime = nTriggerTime;
                    obj.m_StartAni = TypeOfNoteAni.NoEffect;
                    obj.m_nStartAniDuration = 0;
                }
                if (obj.m_nEndTime != int.MaxValue &&
                    nTriggerTime < obj.m_nEndTime - obj.m_nEndAniDuration)
                {
                    obj.m_nEndTime = nTriggerTime;
                    obj.m_EndAni = TypeOfNoteAni.NoEffect;
                    obj.m_nEndAniDuration = 0;
                }
            }
        }

		private void tmrPlayController_Tick(object sender, EventArgs e)
		{
			int nMillisec = Convert.ToInt32((DateTime.Now - playStartTime).TotalMilliseconds);

			//Check animation trigger event and Process trigger animaitons
			if (m_aniTriggerNotify)
			{
				m_aniTriggerNotify = false;
				// Incremented before matching; the -1 set by PrepareSlideShowInfo turns into group
				// 0 here.
				m_aniTriggerCount++;
				Global.WriteLog("Act: Stage aniTrigger at " + nMillisec.ToString() + ", aniTriggerCount = " + m_aniTriggerCount.ToString());
				
				//Find out the enable animation item
				for (int i = 0; i < m_aniInfoList.Count; i++)
				{
					// m_aniInfoList is in animation order and its group numbers never decrease, so
					// the loop can stop at the first higher group.
					if (m_aniInfoList[i].aniTriggerCount > m_aniTriggerCount)
						break;
					else if (m_aniInfoList[i].aniTriggerCount == m_aniTriggerCount)
					{
						//Prepare the animation start time
						switch (m_aniInfoList[i].aniItem.StartType)
						{
							case TypeOfAniStart.onClick://With previous trigger
								m_aniInfoList[i].startTime = nMillisec;
                                ModifyPrevAnimationTime(nMillisec);
								break;
							case TypeOfAniStart.withPrev://With previous animation
								// A withPrev or afterPrev item at index 0 starts at 0, counted
								// from playStartTime.
								m_aniInfoList[i].startTime = (i == 0) ? 0 : m_aniInfoList[i - 1].startTime;
								break;
							case TypeOfAniStart.afterPrev://After previous animation
								m_aniInfoList[i].startTime = (i == 0) ? 0 : 
									m_aniInfoList[i - 1].startTime + m_aniInfoList[i-1].aniItem.Duration;
								break;
						}

						//Here Start animation by adding a animation note object and set end time and end animation to the same object.
						if (Animation.IsStartAni(m_aniInfoList[i].aniItem.AniType))//Only Start Ani
						{
							// The newest copy of this object that has not ended is closed at the
							// new start time, so each object has one visible copy at a time.
							CNoteObject preNote = FindNoneEndNote(m_aniInfoList[i].aniItem.ActObject.m_nID);
							if (preNote != null)//Previous object: Start animation
							{
								preNote.m_nEndTime = m_aniInfoList[i].startTime;
								preNote.m_EndAni = TypeOfNoteAni.NoEffect;
								preNote.m_nEndAniOption = 0;
								// The 500 ms duration is stored with NoEffect.
								preNote.m_nEndAniDuration = 500;
							}

							//Previous object property
							//Animated and displayed object
							CNoteObject note = m_aniInfoList[i].aniItem.ActObject.Duplicate();
							note.m_nStartTime = m_aniInfoList[i].startTime;
							note.m_StartAni = m_aniInfoList[i].aniItem.GetNoteAniType();
							note.m_nStartAniOption = m_aniInfoList[i].aniItem.AniOption;
							note.m_nStartAniDuration = m_aniInfoList[i].aniItem.Duration;

							//Insert note to note order by z order
							InsertNoteByZOrder(m_listNote, note);
						}
						else if (Animation.IsEndAni(m_aniInfoList[i].aniItem.AniType))//Start Ani and End Ani
						{
							CNoteObject preNote = FindNoneEndNote(m_aniInfoList[i].aniItem.ActObject.m_nID);
							if (preNote != null)//Previous object: Start animation
							{
								// The exit ends after its duration, so the object is hidden when
								// the exit finishes.
								preNote.m_nEndTime = m_aniInfoList[i].startTime + m_aniInfoList[i].aniItem.Duration;
								preNote.m_EndAni = m_aniInfoList[i].aniItem.GetNoteAniType();
								preNote.m_nEndAniOption = m_aniInfoList[i].aniItem.AniOption;
								preNote.m_nEndAniDuration = m_aniInfoList[i].aniItem.Duration;
							}
						}
					}
				}
				
				//Apend to a temporary click event list for create an normal slide when slide mode is as "record"
				if (this.mode == StageMode.record)
				{
					// In record mode each trigger time is stored on the slide.
					currSlide.ClickEventList.Add(nMillisec);
				}
			}

			//Playing mode : Replay recorded animation
			if (this.mode == StageMode.play)
			{
				// Play position is the elapsed time plus the start position.
				this.m_nCurPos = nMillisec + m_nPlayBeginPos;
				this.Refresh();

				//Slide play end event
				if (this.m_nCurPos >= currSlide.DalvoTroItem.PosEnd)
				{
					this.tmrPlayController.Enabled = false;
					// When the clip ends the timer stops and the position goes back to the item
					// start.
					m_nCurPos = currSlide.DalvoTroItem.pos;
					this.Invalidate();
				}
			}
			else
			{
				this.Refresh();
			}
		}

		/// <summary>
		/// Find the object by a specified ID
		/// </summary>
		/// <param name="nNoteID">Note ID</param>
		/// <returns>Finded Note object</returns>
		private CNoteObject FindNoneEndNote(int nNoteID)//Only not ended note object
		{
			// Searches from the end so the newest copy of the object is found.
			for (int i = m_listNote.Count - 1; i >= 0; i--)
			{
				if (m_listNote[i].m_nEndTime == int.MaxValue &&
					m_listNote[i].m_nID == nNoteID)
					return m_listNote[i];
			}
			return null;
		}

		private void Stage_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.mode == StageMode.slideshow ||
				this.mode == StageMode.record)
			{
				int nMillisec = Convert.ToInt32((DateTime.Now - playStartTime).TotalMilliseconds);
				if (e.KeyCode == Keys.F8)
				{
					if (this.m_EditMode == LayerWndEditMode.Edit_Normal)
					{
						Global.WriteLog("Act: Stage KeyUp F8 to Pen");
						//we should dump it when playing ends. 
						this.m_EditMode = LayerWndEditMode.Edit_slideshowPen;
						this.currMouseEventList.Add(new MouseModeChangedEvent(TypeOfMouseMode.slideshowPen, nMillisec));
						this.Cursor = Cursors.Hand;
					}
					else
					{
						Global.WriteLog("Act: Stage KeyUp F8 to Normal");
						this.m_EditMode = LayerWndEditMode.Edit_Normal;
						this.currMouseEventList.Add(new MouseModeChangedEvent(TypeOfMouseMode.pointer, nMillisec));
						this.Cursor = Cursors.Default;
					}
				}
			}
		}

		private void Stage_Resize(object sender, EventArgs e)
		{//Slide display position calc. <Round(stage.width - Global.nSlideCanvasWidth  * slideDisplayRatio)/2>

			if (this.CurrSlide == null)
				return;

			if (this.Mode == StageMode.edit)
			{
				//Re calc always
				Rectangle rect = CalcPreviewRect(this.ClientRectangle);
				// Preview layout is recalculated only in edit mode; other modes just repaint.
				SetSizeInfo(rect.Left, rect.Top, rect.Width, rect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
			}
			this.Refresh();
		}

		/// <summary>
		/// Get current position from LayerWnd.
		/// </summary>
		/// <returns>Playing position of slideshow</returns>
		public int GetPos()
		{
			return m_nCurPos;
		}
	
		//Re calculate fit to screen size display, it looks better, if does fit to stage bigger then zoom large in current, recalc it.
		public void UpdatePreviewRect()
		{
			Rectangle rect = CalcPreviewRect(this.ClientRectangle);
			SetSizeInfo(rect.Left, rect.Top, rect.Width, rect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
		}

		private Rectangle CalcPreviewRect(Rectangle stageRect)
		{
			// In fit mode the slide is shrunk only when it does not fit; otherwise it stays at
			// canvas size.
			if (this.m_bFullScreenMode || m_bSpecialFitMode)
			{
				Rectangle stageActRect = stageRect;
				stageActRect.X += this.slideDisplayPadding.Left;
				stageActRect.Y += this.slideDisplayPadding.Top;
				stageActRect.Width -= (this.slideDisplayPadding.Left + this.slideDisplayPadding.Right);
				stageActRect.Height -= (this.slideDisplayPadding.Top + this.slideDisplayPadding.Bottom);

				Rectangle rectRet = new System.Drawing.Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
				//In case slide do not fit to client rectangle
				if (rectRet.Width > stageActRect.Width ||
					rectRet.Height > stageActRect.Height)
				{
					float widthRatio = (float)stageActRect.Width / (float)Global.nSlideCanvasWidth;
					float heightRatio = (float)stageActRect.Height / (float)Global.nSlideCanvasHeight;
					float scaleRatio = widthRatio > heightRatio ? heightRatio : widthRatio;

					// Rounds to the nearest pixel by adding 0.5 before Floor.
					rectRet.Width = (int)Math.Floor((Global.nSlideCanvasWidth * scaleRatio) + 0.5f);
					rectRet.Height = (int)Math.Floor((Global.nSlideCanvasHeight * scaleRatio) + 0.5f);
				}

				//Center aligned
				rectRet.Offset((stageRect.Width - rectRet.Width) / 2, (stageRect.Height - rectRet.Height) / 2);
				return rectRet;
			}
			else
			{
				float slideRatio = (float)Global.nSlideCanvasWidth / (float)Global.nSlideCanvasHeight;
				Rectangle stageActRect = stageRect;
				stageActRect.X += this.slideDisplayPadding.Left;
				stageActRect.Y += this.slideDisplayPadding.Top;
				stageActRect.Width -= (this.slideDisplayPadding.Left + this.slideDisplayPadding.Right);
				stageActRect.Height -= (this.slideDisplayPadding.Top + this.slideDisplayPadding.Bottom);

				float stageRatio = (float)stageActRect.Width / (float)stageActRect.Height;

				int width, height;
				if (stageRatio >= slideRatio)
				{
					height = stageActRect.Height;
					// Integer arithmetic truncates. Example: height 500 on a 1280x720 canvas gives
					// width 888.
					width = height * Global.nSlideCanvasWidth / Global.nSlideCanvasHeight;
				}
				else
				{
					width = stageActRect.Width;
					height = width * Global.nSlideCanvasHeight / Global.nSlideCanvasWidth;
				}

				//Center aligned
				stageActRect.Offset((stageActRect.Width - width) / 2, (stageActRect.Height - height) / 2);
				stageActRect.Width = width;
				stageActRect.Height = height;

				return stageActRect;
			}
		}

		/// <summary>
		/// 페인팅할 애니메이션 데이터를 change(목록의 Note형 Id값을 Index값으로 바꾸기)
		/// </summary>
		/// <param name="aniList"></param>
		public static void DumpAniToXml(XmlDocument doc, List<Animation> aniList, List<CNoteObject> objList, XmlElement animations)
		{
			for (int i = 0; i < aniList.Count; i++)
			{
				Animation ani = aniList[i];
				XmlElement aniEle = doc.CreateElement("animation");

				// The object is stored by index in objList; an object not in that list is written
				// as -1.
				aniEle.SetAttribute("objindex", objList.IndexOf(ani.ActObject).ToString());
				aniEle.SetAttribute("type", ((int)ani.AniType).ToString());
				aniEle.SetAttribute("starttype", ((int)ani.StartType).ToString());
				aniEle.SetAttribute("duration", (ani.Duration).ToString());//by millisecond

				animations.AppendChild(aniEle);
			}
		}

		/// <summary>
		/// 동영상에 포함되는 애니메이션 데이터를 change
		/// </summary>
		/// <param name="aniList"></param>
		public static void ParserXmlToAni(XmlDocument doc, List<Animation> aniList, List<CNoteObject> listNote)
		{
			XmlNodeList aniNodes = doc.SelectNodes("slide/animations/animation");//<slide><animations>...
			// The list is passed by value, so a list created here is not seen by the caller; only
			// a non-null list passed in receives the animations.
			if (aniNodes.Count > 0 && aniList == null)
				aniList = new List<Animation>();
			
			if (aniList != null)
				aniList.Clear();

			for (int i = 0; i < aniNodes.Count; i++)
			{
				XmlElement aniEle = (XmlElement)aniNodes.Item(i);
				int objId = Convert.ToInt32(aniEle.GetAttribute("objindex"));
				// objindex is used as an index into listNote, so the notes must be loaded in the
				// order in which they were saved.
				Animation ani = new Animation(listNote[objId]);
				ani.AniType = (TypeOfAni)Convert.ToInt32(aniEle.GetAttribute("type"));
				ani.StartType = (TypeOfAniStart)Convert.ToInt32(aniEle.GetAttribute("starttype"));
				ani.Duration = Convert.ToInt32(aniEle.GetAttribute("duration"));
				aniList.Add(ani);
			}
		}
	}
}
