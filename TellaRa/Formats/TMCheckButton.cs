/*
 * A Button subclass whose constructor sets black text on a white background; callers can change
 * either afterwards.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMCheckButton : Button
	{
		public TMCheckButton ()
		{
            TextColor = Color.Black;
            BackgroundColor = Color.White;
        }
	}
}
