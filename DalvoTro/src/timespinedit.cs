/*
 * Displays the numeric value, rounded to an integer, through Global.MilliSecToHMSMTime.
 */
using System;

namespace DalvoTro
{
    public class TimeSpinEdit : System.Windows.Forms.NumericUpDown
    {
        protected override void UpdateEditText()
        {
            Text = Global.MilliSecToHMSMTime(Convert.ToInt32(Value));
        }
    }
}
