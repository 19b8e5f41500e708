/*
 * An Entry subclass with no additions, used for text input.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMEntry : Entry
	{
	}
}
