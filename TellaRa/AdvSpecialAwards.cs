using System;
using System.Collections.Generic;
using Xamarin.Forms;
using TellaRa.Formats;
using TellaRa.ViewCells;
using System.Net.Http;
using TellaRa.Models;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace TellaRa
{
    public class AdvSpecialAwards : TMContentPage
	{
		/// <summary>
		/// Page input: the scout and advancement record whose special awards are listed, and the
		/// context passed on to the add and date-picker pages.
		/// </summary>
		AdvPageData _pageData;
		TMAdvList LV;

		/// <summary>
		/// The toolbar is built once here, while the list is rebuilt on every appearance, so
		/// returning from the add or date-picker page shows fresh data.
		/// </summary>
		public AdvSpecialAwards(AdvPageData pageData) : base(true) {
			_pageData = pageData;
			LoadToolBar();
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			LoadPage(_pageData);
		}
		private async void LoadToolBar()
		{
			var itemDone = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome),
			};

			var itemAdd = new ToolbarItem
			{
				Icon = "add.png",
				Name = "Add",
				Command = new Command(AddNew),
			};

			// Add is inserted before Home, so it comes first in the toolbar.
			this.ToolbarItems.Add(itemAdd);
			this.ToolbarItems.Add(itemDone);

		}
		private async void goHome()
		{
			await Navigation.PopToRootAsync();
		}
		private async void AddNew()
		{
			Navigation.PushAsync(new AddScoutSpecialAward(_pageData));
		}
		private async void LoadPage(AdvPageData pageData)
		{
			int index;
			List<string> item;
			List<string> itemdate;
			List<NameDateData> AllTheData;
			NameDateData ndd;

			try
			{
				using (var Dialog = UserDialogs.Instance.Loading("Loading"))
					{

						TMHeader Header = new TMHeader(true);
						Header.Text = "Special Awards";
						this.Title = "Special Awards";
						TMStackLayout layout = new TMStackLayout(true, true);

						await System.Threading.Tasks.Task.Run(() =>
						{
							// Each tab-separated entry holds a name, then 8 date characters, then
							// one final character that is dropped; a 15-character entry yields a
							// 6-character name and the date from characters 6 to 13. Empty pieces,
							// such as one after a trailing tab, are skipped, and an entry shorter
							// than 9 characters throws, which ends in the error alert below.
							string[] awards = pageData.pageAdv.SpecialAwards.Split('\t');

							item = new List<string>();
							itemdate = new List<string>();
							for (int i = 0; i < awards.Length; ++i)
							{
								if (!string.IsNullOrEmpty(awards[i]))
								{
									item.Add(awards[i].Substring(0, awards[i].Length - 9));
									itemdate.Add(awards[i].Substring(awards[i].Length - 9, 8));
								}
							}

							// Stored awards get ids 0 to n-1, and pending changes continue from
							// item.Count, so ids stay unique across both sources.
							AllTheData = new List<NameDateData>();
							index = 0;
							for (int j = 0; j < item.Count; j++)
							{
								ndd = new NameDateData();
								ndd.name = item[j];
								ndd.date = itemdate[j];
								ndd.id = index;
								ndd.SortString = ndd.name + TSIFunctions.ConvertToSortDate(ndd.date);
								AllTheData.Add(ndd);
								index++;
							}

							List<Models.Changes> newthings;
							newthings = TSIFunctions.GetItemsFromChanges(pageData.pageScout.TSIRecno, "SpecialAward");


							for (int j = 0; j < newthings.Count; j++)
							{
								ndd = new NameDateData();
								ndd.name = newthings[j].Description;
								ndd.date = newthings[j].Value;
								ndd.id = item.Count + j;
								ndd.SortString = ndd.name + TSIFunctions.ConvertToSortDate(ndd.date);
								// Only pending changes get a color, marking whether they have been
								// uploaded; stored awards keep the default.
								ndd.color = Models.Changes.ColorNotUploaded;
								if (newthings[j].Uploaded)
								{
									ndd.color = Models.Changes.ColorUploaded;
								}
								AllTheData.Add(ndd);
							}

							// Stored and pending awards are merged into one list ordered by
							// NameDateData's own comparison.
							AllTheData.Sort();

							LV = new TMAdvList();
							LV.ItemTapped += LV_ItemTapped;
							LV.ItemsSource = AllTheData;
							layout.Children.Add(LV);
						});
						TMLabel scoutName = new TMLabel(true);
						scoutName.FontAttributes = FontAttributes.Bold;
					scoutName.Text = pageData.pageScout.Name;
						TMStackLayout pageLayout = new TMStackLayout(true, true);
						
						pageLayout.Children.Add(scoutName);
						pageLayout.Children.Add(Header);
						pageLayout.Children.Add(layout);
						// The page content is replaced only after the background work finishes;
						// leaving the using block then closes the loading dialog.
						Content = pageLayout;

				}
				}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "OK");
			}

		}


		async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			// Rows that are not NameDateData are ignored.
			if (!(e.Item is NameDateData itemTapped)) return;
			// Only pending changes, or stored awards still showing the placeholder date, can be
			// edited; taps on other rows do nothing.
			if (itemTapped.color == Models.Changes.ColorNotUploaded || itemTapped.color == Models.Changes.ColorUploaded || itemTapped.date == "__/__/__")
			{
				Models.Changes change = new Models.Changes();
				change.Description = itemTapped.name;
				change.TSIRecno = _pageData.pageAdv.TSIRecno;
				change.Item = "SpecialAward";
				// The row id becomes the change's item number, tying the edit to its position in
				// the list built above.
				change.ItemNumber = itemTapped.id.ToString();
				change.Value = itemTapped.date;
				change.ScoutName = _pageData.pageScout.Name;
				string recordCheck = TSIFunctions.CheckRecordNumber(change.TSIRecno);
				// A non-empty result blocks editing and is shown to the user as the reason.
				if (recordCheck != "")
				{
					await DisplayAlert("Important", recordCheck, "OK");
				}
				else
				{
					ShowPicker(change);
				}
				// Clearing the selection lets the same row be tapped again.
				LV.SelectedItem = null;
			}
		}

		public void ShowPicker(Models.Changes change)
		{
			Navigation.PushAsync(new datepicker(change));
		}

	}
}
