/*
 * Shows a scout's merit badges with the date each was earned, lets the user switch between all
 * badges and only dated ones, and opens a date picker for a tapped badge. LoadPage rebuilds the
 * whole page each time it runs. It runs when the page appears and when either filter button is
 * pressed, and it reads the shared switchOn flag. Badges come from the catalog sorted by name.
 * Each badge is matched by number against the scout's tab-separated badge and date lists. A
 * locally recorded change then overrides the matched date and sets the row colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin;
using Xamarin.Forms;
using System.Threading.Tasks;
using Acr.UserDialogs;
using TellaRa.Formats;
using System.ComponentModel;

namespace TellaRa
{
	public class AdvMeritBadges : TMContentPage
	{
		/// <summary>
		/// Supplies the tab-separated badge and date strings, the TSIRecno used for change lookups,
		/// and the scout name shown above the list.
		/// </summary>
		Models.AdvPageData _pageData;
		TMAdvList LV;
		/// <summary>
		/// When true, LoadPage keeps only rows whose date is not the "__/__/__" placeholder; only
		/// the two filter buttons change it.
		/// </summary>
		bool switchOn = false;
		public AdvMeritBadges(Models.AdvPageData pageData) : base(true)
		{
			_pageData = pageData;
			LoadToolBar();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Reloading on every appearance makes a date saved on the datepicker page show up
			// after navigating back.
			LoadPage(_pageData);
		}
		async void LoadToolBar() {
			var item = new ToolbarItem{
				Icon = "home.png",
				Name = "Home",
				Command = new Command (goHome)
			};
			ToolbarItems.Add (item);
		}
		async void goHome() {
			await Navigation.PopToRootAsync ();
		}


		/// <summary>
		/// Any exception raised while building the page, including inside the awaited Task.Run,
		/// ends up in the catch and is shown as an alert with its message.
		/// </summary>
		async void LoadPage(Models.AdvPageData pageData)
		{
			try
			{
				using (UserDialogs.Instance.Loading("Loading"))
				{
					Grid switchgrid = new Grid
					{
						Padding = new Thickness(5, 0, 0, 0),
						ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Auto } },
						RowDefinitions = { new RowDefinition { Height = GridLength.Auto } }
					};
					var all = new TMButton { Text = "Show All Badges" };
					all.Clicked += buttonShowAll_Clicked;

					var completed = new TMButton { Text = "Show Completed" };
					completed.Clicked += buttonShowCompleted_Clicked;

					switchgrid.Children.Add(all,0,0);
					switchgrid.Children.Add(completed,1,0);
					switchgrid.HorizontalOptions = LayoutOptions.CenterAndExpand;

					TMHeader Header = new TMHeader(true);
					Header.Text = "Merit Badges";
					this.Title = "Merit Badges";
					var layout = new TMStackLayout(true, true);

					// The badge matching runs off the UI thread, and the outer layout is only
					// assembled after it finishes.
					await Task.Run(delegate {  
						var checkMB = AdvMeritBadge.GetAllBadges(true, false);
						checkMB = checkMB.OrderBy(mb => mb.Name).ToList();
						// BadgeList and DateList are read as parallel lists, so the badge number
						// at position k takes the date at position k.
						string[] badges = pageData.pageAdv.BadgeList.Split('\t');
						string[] datesarr = pageData.pageAdv.DateList.Split('\t');
						List<ViewCells.NameDateData> MBlist = new List<ViewCells.NameDateData>();
						// Starting at index 1 means the first badge in name order never gets a
						// row.
						for (int i = 1; i < checkMB.Count; i++)
						{
							ViewCells.NameDateData namedate = new ViewCells.NameDateData();

							namedate.name = checkMB[i].Name;
							int lookingForDate = -1;

							// The first matching position wins because of the break. If DateList
							// has fewer entries than BadgeList, datesarr[k] throws and LoadPage
							// reports the error.
							for (int k = 0; k < badges.Length; k++)
							{ 
								if (checkMB[i].Number == badges[k])
								{
									namedate.date = datesarr[k];
									// Badge numbers must parse as integers, or Convert.ToInt32
									// throws.
									namedate.id = Convert.ToInt32(checkMB[i].Number);
									lookingForDate = k;
									break;
								}
							}

							// A badge that is not in the scout's list still gets a row, with the
							// placeholder date.
							if (lookingForDate == -1)
							{
								namedate.id = Convert.ToInt32(checkMB[i].Number);
								namedate.date = "__/__/__";
							}

							// A locally recorded change for this scout and badge replaces the
							// synced date. Its colour shows whether it has been uploaded yet.
							var change = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = _pageData.pageAdv.TSIRecno, Item = "MeritBadge", ItemNumber = checkMB[i].Number },null);
							if (change != null)
							{
								namedate.color = Models.Changes.ColorNotUploaded;
								if (change.Uploaded) namedate.color = Models.Changes.ColorUploaded;
								namedate.date = change.Value;
							}
							if (switchOn)
							{
								if (namedate.date != "__/__/__")
									MBlist.Add(namedate);
							}
							else {
								MBlist.Add(namedate);
							}	
						}
						LV = new TMAdvList();
						LV.ItemTapped += LV_ItemTapped;
						
						LV.ItemsSource = MBlist;
						layout.Children.Add(LV);
					});
					TMLabel ScoutName = new TMLabel(true);
					ScoutName.FontAttributes = FontAttributes.Bold;
					ScoutName.Text = pageData.pageScout.Name;

					var mainlayout = new TMStackLayout(true,true);
					mainlayout.Children.Add(ScoutName);
					mainlayout.Children.Add(Header);
					mainlayout.Children.Add(switchgrid);
					mainlayout.Children.Add(layout);
					Content = mainlayout;
				}
			} catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}


		void buttonShowCompleted_Clicked(object sender, EventArgs e)
		{
			switchOn = true;
			LoadPage(_pageData);
		}

		void buttonShowAll_Clicked(object sender, EventArgs e)
		{
			switchOn = false;
			LoadPage(_pageData);
		}

		/// <summary>
		/// Only rows with a local change or with no date open the picker. Tapping a row that has a
		/// synced date and no change does nothing.
		/// </summary>
		async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var results = e.Item as ViewCells.NameDateData;
			if (results == null)
				return;

			if (results.color == Models.Changes.ColorNotUploaded || results.color == Models.Changes.ColorUploaded||results.date=="__/__/__"){
				Models.Changes newChange = new Models.Changes();
				newChange.Description = results.name;
				newChange.TSIRecno = _pageData.pageAdv.TSIRecno;
				newChange.Item = "MeritBadge";
				newChange.ItemNumber = results.id.ToString();
				newChange.Value = results.date;
				newChange.ScoutName = _pageData.pageScout.Name;

				// A non-empty message means the change should not be made, so the message is shown
				// instead of the picker.
				string check = TSIFunctions.CheckRecordNumber(newChange.TSIRecno);
				if (check != "")
				{
					await DisplayAlert("Important", check, "OK");
				}
				else {
					ShowPicker(newChange);
				}
			}
			else {
				return;
			}
			LV.SelectedItem = null;
		}		
		public void ShowPicker(Models.Changes change)
		{
			Navigation.PushAsync(new datepicker(change));
		}
	}
}
