/*
 * A bold, horizontally centred label used as a page heading.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMHeader : Label
	{
		public TMHeader (bool showOnAdult)
		{
			FontAttributes = FontAttributes.Bold;
			HorizontalOptions = LayoutOptions.Center;
		}
	}
}
