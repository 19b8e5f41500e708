/*
 * Shows the merit badge counselors for one badge chosen from a picker, with each counselor's Youth
 * Protection date and first email, and offers to email a counselor when tapped. LoadPage loads all
 * badges and counselors once into the two lists, then builds the picker and the list view.
 * LoadList rebuilds the rows from those cached lists whenever the picker selection changes.
 * LoadPicker must run before LoadList, because LoadList reads the picker's selected index.
 */
using Acr.UserDialogs;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using TellaRa.Formats;
using TellaRa.Models;
using TellaRa.ViewCells;
using Xamarin.Forms;
namespace TellaRa
{
	public class RepMBC : TMContentPage
	{
		List<AdvMeritBadge> MBs;
		List<MBC> MBCs;

		TMRepPartialList LV;
		Picker PickerBadges;
		public RepMBC() : base(true)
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
					MBs = AdvMeritBadge.GetAllBadges(true,false).ToList();
					// Counselors are sorted by name here, so the rows LoadList builds come out in
					// that order.
					MBCs = App.Database.GetMBCs().OrderBy(o => o.Name).ToList();

					var header = new TMHeader(true)
					{
						Text = "MBC by Badge"
					};
					Title = "MBC by Badge";

					PickerBadges = new TMPicker()
					{
						Title = "Badges",
						VerticalOptions = LayoutOptions.CenterAndExpand
					};
					// LoadPicker leaves index 0 selected, so the first LoadList call below shows
					// an empty list.
					LoadPicker();

					var MainStack = new TMStackLayout(true, true);
					LV = new TMRepPartialList();
					LoadList();
					LV.ItemTapped += LV_ItemTapped;

					MainStack.Children.Add(LV);

					var outerstack = new TMStackLayout(true, true);
					outerstack.Children.Add(header);
					outerstack.Children.Add(PickerBadges);
					outerstack.Children.Add(MainStack);

					Content = outerstack;
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}

		private async void LV_ItemTapped(object sender, ItemTappedEventArgs args)
		{
			var item = args.Item as ReportPartialMBData;
			if (item == null)
			{
				return;
			}
			else {
				// The "no counselors" placeholder row has no SortString, so tapping it offers no
				// email.
				if (!string.IsNullOrEmpty(item.SortString))
				{
					if (await DisplayAlert("Send Email", "Would you like to email " + item.SortString + "?", "Yes", "No"))
					{
						TSIFunctions.Email("", "", false, item.SortString, null);
					}
				}
			}
			// Clears the highlight so the same row can be tapped again, but the null-item path
			// returns before reaching this.
			LV.SelectedItem = null;
		}

		private void PickerBadges_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadList();
		}

		private void LoadPicker()
		{
			List<string> Items = new List<string>();
			// Names that are empty or contain "#" are left out of the picker.
			foreach (AdvMeritBadge MB in MBs)
			{
				if (!MB.Name.Contains("#") && MB.Name != "")
				{
					Items.Add(MB.Name);
				}
			}
			Items.Sort();
			foreach (string item in Items)
			{
				PickerBadges.Items.Add(item);
			}
			
			// The placeholder goes in after sorting so it always stays at index 0, where LoadList
			// treats it as "nothing selected".
			PickerBadges.Items.Insert(0, "Select Badge");
			PickerBadges.SelectedIndex = 0;
			// The handler is attached after SelectedIndex is set, so that initial selection does
			// not trigger LoadList.
			PickerBadges.SelectedIndexChanged += PickerBadges_SelectedIndexChanged;
		}		

		private void LoadList()
		{
			try
			{
				List<ReportPartialMBData> Retval = new List<ReportPartialMBData>();
				ReportPartialMBData n = new ReportPartialMBData();
				if (PickerBadges.SelectedIndex != 0)
				{
					string badgeName = PickerBadges.Items[PickerBadges.SelectedIndex];
					
					string MBS = MBs.FirstOrDefault(mb => mb.Name == badgeName).Number;
					// -1 marks a badge whose Number is null or not numeric; LoadList then returns
					// early and the list keeps its previous rows.
					int MBNumber = -1;
					if (MBS != null)
					{
						if (TSIFunctions.IsNumeric(MBS))
						{
							MBNumber = Convert.ToInt32(MBS);
						}
					}
					if (MBNumber == -1)
						return;
					foreach (MBC mbc in MBCs)
					{
						n = new ReportPartialMBData();
						// Badges is indexed by badge number: for Number "12", character 12 being
						// '1' means the counselor covers that badge.
						if (mbc.Badges[MBNumber] == '1') {
							n.Name = mbc.Name;
							n.Details = "Youth Protection: " + TSIFunctions.RDate(mbc.YPT) + "\n" + mbc.Email1;
							n.SortString = mbc.Email1;
							Retval.Add(n);
						}
					}
				}
				// This runs only when a real badge is selected and no counselor matched, and it
				// adds one row with just a message.
				if (Retval.Count == 0 && PickerBadges.SelectedIndex != 0)
				{
					n.Name = "No active Counselors are currently teaching this badge.";
					Retval.Add(n);
				}
				LV.ItemsSource = Retval;
			}
			catch (Exception ex)
			{
				DisplayAlert("Error", ex.Message, "OK");
			}
		}
	}
}
