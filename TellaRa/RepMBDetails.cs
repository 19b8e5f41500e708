/*
 * Lists merit badges by name and opens a badge's requirements page when a row is tapped. LoadList
 * fills the MBs field and the list rows. The tap handler then finds the badge by the tapped row's
 * name in MBs, so LoadList must run before any tap.
 */
using Acr.UserDialogs;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using TellaRa.Formats;
using TellaRa.ViewCells;
using Xamarin.Forms;
namespace TellaRa
{
	public class RepMBDetails : TMContentPage
	{
		TMRepPartialList LV;
		List<AdvMeritBadge> MBs;
		public RepMBDetails() : base(true)
		{
			LoadToolBar();
			LoadPage();
		}

		private async void LoadToolBar()
		{
			var homeItem = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome),
			};
			ToolbarItems.Add(homeItem);
		}

		private async void goHome()
		{
			await Navigation.PopToRootAsync();
		}

		private async void LoadPage()
		{
			try
			{
				using (UserDialogs.Instance.Loading("Loading", null, null, true, null))
				{
					var header = new TMHeader(true)
					{
						Text = "MB Reqt's"
					};
					Title = "MB Reqt's";

					var MainStack = new TMStackLayout(true, true);
					LV = new TMRepPartialList();
					LoadList();
					LV.ItemTapped += (object sender, ItemTappedEventArgs args) =>
					{
						var item = args.Item as ReportPartialMBData;
						if (item == null)
						{
							return;
						}
						else
						{
							// If two badges share a name, FirstOrDefault picks the first one in
							// the order GetAllBadgesWithYear returned them.
							var MB = MBs.FirstOrDefault(mb => mb.Name == item.Name);
							if (MB == null)
								return;
							// PushAsync is not awaited, so the selection is cleared right after
							// navigation starts.
							Navigation.PushAsync(new AdvPartialMBDetails(MB.Number,MB.Year,MB.Name));
						}
						LV.SelectedItem = null;
					};

					MainStack.Children.Add(LV);

					var outerstack = new TMStackLayout(true, true);
					outerstack.Children.Add(header);
					outerstack.Children.Add(MainStack);

					Content = outerstack;
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}
		private void LoadList()
		{
			MBs = AdvMeritBadge.GetAllBadgesWithYear(false, true);

			List<ReportPartialMBData> Retval = new List<ReportPartialMBData>();
			foreach (AdvMeritBadge MB in MBs)
			{
				// Names that are empty, contain "#", or equal "  ()" are skipped.
				if (!MB.Name.Contains("#") && MB.Name != "" && MB.Name != "  ()")
				{
					// Only Name is set, because the tap handler uses it to find the badge again.
					ReportPartialMBData n = new ReportPartialMBData();
					n.Name = MB.Name;
					Retval.Add(n);
				}
			}

			LV.ItemsSource = Retval;
		}
	}
}
