/*
 * Adds a private nested delegate type to the partial form class.
 */
using System.Windows.Forms;

namespace HosPrinter.BangKe.Forms
{
	public partial class InvoiceDetailForm : Form
	{
		/// <summary>
		/// Any method taking an object and a string and returning bool fits it.
		/// </summary>
		private delegate bool CheckField(object sender, string str);
	}
}
