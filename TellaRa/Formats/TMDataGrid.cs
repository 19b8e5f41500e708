/*
 * A grid with the given number of auto-height rows, an auto-width label column and a value column
 * filling the remaining width.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	// label in column 0, value in column 1
	public class TMDataGrid : Grid
	{
		public TMDataGrid (int rows)
		{
			for (int i = 0; i < rows; i++)
				RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
		}
	}
}
