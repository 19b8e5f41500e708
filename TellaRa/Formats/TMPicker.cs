/*
 * A Picker subclass with no additions, used for choices.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMPicker : Picker
	{
	}
}
