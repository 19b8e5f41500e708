/*
 * A Label whose text starts out black.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMLabel : Label
	{
		public TMLabel (bool showOnAdult)
		{
			TextColor = Color.Black;
		}
	}
}
