/*
 * Holds seven descriptive text fields for a project; Clear sets each one to an empty string rather
 * than null.
 */
using System.Windows.Forms;

namespace DalvoTro
{
	public struct ProjectAbstract
	{
		public string Title;
		public string Author;
		public string Manager;
		public string Company;
		public string Category;
		public string Keywords;
		public string Comments;

		public void Clear()
		{
			Title = "";
			Author = "";
			Manager = "";
			Company = "";
			Category = "";
			Keywords = "";
			Comments = "";
		}

	}
}
