/*
 * Holds one slide of the project: its type, master, offsets, animations, click and mouse events,
 * theme background notes and ordinary notes. It also holds the linked media item and the video
 * source details and thumbnails. Start time and duration use -1 for unset. SaveNoteToXmlFile
 * writes both note lists into one XML file under a versioned root. Title reads and writes a
 * different field depending on the slide type.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace DalvoTro
{
	public class Slide
	{
		private TypeOfSlide slideType;
		private SlideMaster master;
		private int offsetX;
		private int offsetY;
		private List<Animation> aniList;
		private List<int> clickEventList;
		private List<MouseEvent> mouseEventList;
		private List<CNoteObject> m_NoteList;
		private List<CNoteObject> m_ThemeBKList;
		private List<CNoteObject> m_MainRoleList;
		/// <summary>
		/// Neither constructor creates the main-role or top-most list, so both are null until
		/// assigned through their properties.
		/// </summary>
		private List<CNoteObject> m_TopMostList;
		private CItemIndex dalvoTroItem;
		private string videoFileName;

		private int m_nVideoWidth;
		private int m_nVideoHeight;
		private int m_nVideoDuration;
		private Bitmap m_bmpThumb;
		private Bitmap m_bmpBKThumb;
		private Bitmap m_bmpFSVideoThumb;
		private int startTime = -1;
		private int duration = -1;

		private bool m_bInwards;

		private string m_strTitle;	// For video slide only. The slide inside .erc doesn't need the title

		private int m_nTempOffset;
		/// <summary>
		/// Starts at -1 in a new slide. The copy constructor does not set it, so a copied slide
		/// holds 0.
		/// </summary>
		private int m_nCurrTemplateIndex;

		internal Slide( SlideMaster master )
		{
			slideType = TypeOfSlide.material;
			this.master = master;
			aniList = new List<Animation>();
			m_NoteList = new List<CNoteObject>();
			m_ThemeBKList = new List<CNoteObject>();
			clickEventList = new List<int>();
			mouseEventList = new List<MouseEvent>();
			dalvoTroItem = new CItemIndex();
			m_bInwards = false;

			m_nTempOffset = 0;
			m_nCurrTemplateIndex = -1;
		}

		/// <summary>
		/// New lists are built, but the note, animation and event objects inside them are shared
		/// with the source. The master and media item get their own copies. Video size, duration,
		/// thumbnails, video title and template index are left at their defaults.
		/// </summary>
		internal Slide( Slide slide )
		{
			this.slideType = slide.SlideType;
			this.master = new SlideMaster( slide.Master );
			this.startTime = slide.startTime;
			this.duration = slide.duration;
			this.offsetX = slide.OffsetX;
			this.offsetY = slide.OffsetY;
			this.aniList = new List<Animation>( ( IEnumerable<Animation> )slide.AniList );
			this.m_NoteList = new List<CNoteObject>( slide.m_NoteList );
			this.m_ThemeBKList = new List<CNoteObject>( slide.m_ThemeBKList );
			this.clickEventList = new List<int>( ( IEnumerable<int> )slide.ClickEventList );
			this.mouseEventList = new List<MouseEvent>( ( IEnumerable<MouseEvent> )slide.MouseEventList );
			this.dalvoTroItem = new CItemIndex( slide.DalvoTroItem );
			this.videoFileName = slide.VideoFileName;
			this.m_bInwards = slide.m_bInwards;
			m_nTempOffset = slide.m_nTempOffset;
		}

		public int GetEndTime()
		{
			// For example, start 5000 and duration 3000 give 8000. If either is -1 the result is
			// -1 instead of a partial sum.
			if (startTime == -1 || duration == -1)
			{
				return -1;
			}
			return startTime + duration;
		}

		/// <summary>
		/// The latest end time of the slide's theme and slide notes; 0 without notes.
		/// </summary>
		internal int GetNoteEndTime()
		{
			int nEndTime = 0;
			// Both lists count, so a theme note ending after every slide note sets the result.
			foreach (CNoteObject note in m_ThemeBKList)
			{
				nEndTime = System.Math.Max( nEndTime, note.m_nEndTime );
			}
			foreach (CNoteObject note in m_NoteList)
			{
				nEndTime = System.Math.Max( nEndTime, note.m_nEndTime );
			}
			return nEndTime;
		}

		public static void SaveNoteToXmlFile( Slide slide, string strNoteFile, bool bToAbsoluteImagePath = false, bool bForSaveProject = false, int nSlideStartTimeForThemeSave = -1, bool bSaveTitle = false)
		{
			// Builds a fresh document on each call and saves it over strNoteFile. The flag and
			// time parameters go unchanged to LayerWnd.DumpNoteToXml for both lists.
			XmlDocument doc = new XmlDocument();
			XmlDeclaration xmldecl = doc.CreateXmlDeclaration( "1.0", "UTF-8", null );
			doc.AppendChild( xmldecl );

			XmlElement xmlRoot = doc.CreateElement( "objects" );
			// The ver attribute records the running application's version.
			xmlRoot.SetAttribute( "ver", Application.ProductVersion );
			doc.AppendChild( xmlRoot );

			if (bSaveTitle)
			{
				// Read through Title, so the alias comes from a different field for video slides
				// than for other slides.
				xmlRoot.SetAttribute( "alias", slide.Title );
			}

			// Theme background notes are written before the slide's own notes.
			LayerWnd.DumpNoteToXml( doc, slide.ThemeBKList, xmlRoot, bToAbsoluteImagePath, bForSaveProject, nSlideStartTimeForThemeSave );
			LayerWnd.DumpNoteToXml( doc, slide.NoteList, xmlRoot, bToAbsoluteImagePath, bForSaveProject, nSlideStartTimeForThemeSave );
			doc.Save( strNoteFile );
		}

		internal int StartTime { get { return startTime; } set { startTime = value; } }

		internal SlideMaster Master { get { return master; } set { master = value; } }

		internal List<Animation> AniList { get { return aniList; } set { aniList = value; } }

		internal List<CNoteObject> NoteList { get { return m_NoteList; } set { m_NoteList = value; } }

		internal List<CNoteObject> ThemeBKList { get { return m_ThemeBKList; } set { m_ThemeBKList = value; } }

		internal List<CNoteObject> MainRoleList { get { return m_MainRoleList; } set { m_MainRoleList = value; } }

		internal List<CNoteObject> TopMostList { get { return m_TopMostList; } set { m_TopMostList = value; } }

		internal List<int> ClickEventList { get { return clickEventList; } set { clickEventList = value; } }

		internal List<MouseEvent> MouseEventList { get { return mouseEventList; } set { mouseEventList = value; } }

		internal int OffsetX { get { return offsetX; } set { offsetX = value; } }

		internal int OffsetY { get { return offsetY; } set { offsetY = value; } }

		internal TypeOfSlide SlideType { get { return slideType; } set { slideType = value; } }

		internal CItemIndex DalvoTroItem { get { return dalvoTroItem; } set { dalvoTroItem = value; } }

		internal string VideoFileName { get { return videoFileName; } set { videoFileName = value; } }

		// For video slides.
		public int VideoSrcWidth {get {return m_nVideoWidth;} set { m_nVideoWidth = value;}}
		public int VideoSrcHeight { get { return m_nVideoHeight; } set { m_nVideoHeight = value; } }
		public int VideoDuration { get { return m_nVideoDuration; } set { m_nVideoDuration = value; } }
		public Bitmap BmpThumb { get { return m_bmpThumb; } set { m_bmpThumb = value; } }
		public Bitmap BmpBKThumb { get { return m_bmpBKThumb; } set { m_bmpBKThumb = value; } }
		public Bitmap BmpFSVideoThumb { get { return m_bmpFSVideoThumb; } set { m_bmpFSVideoThumb = value; } }
		/// <summary>
		/// Video slides keep the title themselves, while other slides store it in
		/// dalvoTroItem.title.
		/// </summary>
		public string Title 
		{ 
			get 
			{
				// Changing SlideType later switches which field is read, so a title set before the
				// change is not seen after it.
				if (slideType == TypeOfSlide.video)
				{
					return m_strTitle;
				}
				else
				{
					// Material slide use dalvoTroItem
					return dalvoTroItem.title;
				}
			}
			set 
			{ 
				if (slideType == TypeOfSlide.video)
				{
					m_strTitle = value;
				}
				else
				{
					dalvoTroItem.title = value;
				}
			} 
		}
		public bool Inwards { get { return m_bInwards; } set { m_bInwards = value; } }
		/// <summary>
		/// HoleOffset exposes m_nTempOffset under another name; this value is carried over by the
		/// copy constructor.
		/// </summary>
		public int HoleOffset { get { return m_nTempOffset; } set { m_nTempOffset = value; } }
		public int CurrTemplateIndex { get { return m_nCurrTemplateIndex; } set { m_nCurrTemplateIndex = value; } }
	}
}
