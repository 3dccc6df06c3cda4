/*
 * Defines a Windows Forms window whose constructor adds nothing beyond Form's defaults.
 */
#region Using Directives

using System.Windows.Forms;
#endregion

namespace Binning
{
	public class Form1 : Form
	{
		public Form1()
		{
		}
	}
}
