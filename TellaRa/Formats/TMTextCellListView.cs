/*
 * A list view with uneven row heights, whose rows are drawn by ViewCells.ReportPartialMBCell.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	// Name over Details
	public class TMTextCellListView : ListView
	{
		public TMTextCellListView ()
		{
			ItemTemplate = new DataTemplate (typeof (ViewCells.ReportPartialMBCell));
			HasUnevenRows = true;
		}
	}
}
