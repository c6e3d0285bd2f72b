/*
 * A mutable record of one media item: file name, title, positions, date, length, URL, selection
 * flag, size and optional full-screen video dimensions.
 */
namespace DalvoTro
{
	public class CItemIndex
	{
		public string mediaFileName;
		public string title;
		public int pos;
		public string RecDate;
		public int PosEnd;
		public string Length;
		public string Url;
		public bool Selected;
		public string size;
		public bool hasFsVideo;
		public int fsVideoWidth;
		public int fsVideoHeight;
		public int nFsWidth;
		public int nFsHeight;

		/// <summary>
		/// Only the full-screen video fields get explicit values here; the strings stay null and
		/// the other ints and flags keep their zero defaults.
		/// </summary>
		public CItemIndex()
		{
			hasFsVideo = false;
			fsVideoWidth = 0;
			fsVideoHeight = 0;
			nFsWidth = 0;
			nFsHeight = 0;
		}

		/// <summary>
		/// Copies every field one by one; the strings are immutable, so the new item can be edited
		/// without touching the source.
		/// </summary>
		public CItemIndex( CItemIndex itemIndex )
		{
			this.mediaFileName = itemIndex.mediaFileName;
			this.title = itemIndex.title;
			this.pos = itemIndex.pos;
			this.RecDate = itemIndex.RecDate;
			this.PosEnd = itemIndex.PosEnd;
			this.Length = itemIndex.Length;
			this.Url = itemIndex.Url;
			this.Selected = itemIndex.Selected;
			this.size = itemIndex.size;
			this.hasFsVideo = itemIndex.hasFsVideo;
			this.fsVideoWidth = itemIndex.fsVideoWidth;
			this.fsVideoHeight = itemIndex.fsVideoHeight;
			this.nFsWidth = itemIndex.nFsWidth;
			this.nFsHeight = itemIndex.nFsHeight;
		}

	}
}
