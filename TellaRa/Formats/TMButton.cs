/*
 * A Button subclass with no additions, used for buttons.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMButton : Button
	{
	}
}
