/*
 * A three-column grid: the outer columns size to their content, and the middle column takes the
 * remaining width.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	// previous arrow, title, next arrow
	public class TMHeaderGrid : Grid
	{
		public TMHeaderGrid ()
		{
			ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
		}
	}
}
