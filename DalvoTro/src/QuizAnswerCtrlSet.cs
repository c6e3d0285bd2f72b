/*
 * Bundles the check box, radio button and text box passed in together, keeping them as one public
 * set.
 */
using System.Windows.Forms;

namespace DalvoTro
{
	public class QuizAnswerCtrlSet
	{
		public CheckBox m_CheckBox;
		public RadioButton m_RadioButton;
		public TextBox m_TextBox;

		public QuizAnswerCtrlSet(CheckBox checkBox, RadioButton radioButton, TextBox textBox)
		{
			m_CheckBox = checkBox;
			m_RadioButton = radioButton;
			m_TextBox = textBox;
		}

	}
}
