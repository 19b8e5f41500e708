/*
 * MenuListView is a ListView subclass that adds nothing to its base.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
	public class MenuListView : ListView
	{
		public MenuListView ()
		{
		}

	}
}
