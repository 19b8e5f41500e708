/*
 * A list view whose rows are drawn by ViewCells.NameDateCell.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	// rows of ViewCells.NameDateData
	public class TMAdvList : ListView
	{
		public TMAdvList ()
		{
			ItemTemplate = new DataTemplate (typeof (ViewCells.NameDateCell));
		}
	}
}
