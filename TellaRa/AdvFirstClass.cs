/*
 * Shows one scout's First Class requirements as a list of names and earned dates, with arrows to
 * the neighbouring rank pages and a link to the full requirement text. OnAppearing rebuilds the
 * whole page from the shared AdvPageData each time the page shows, so TSIFunctions.CheckChanges is
 * asked again whenever the user comes back to it. A row's date comes from the stored tab-separated
 * string unless a pending change is found; the change then supplies the date and the row colour.
 * Tapping a changed or blank row builds a Changes record and opens the date picker with it.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime;
using Acr.UserDialogs;
using Xamarin.Forms;
using TellaRa.Formats;
using TellaRa.Models;
using TellaRa.ViewCells;


namespace TellaRa
{
	public class AdvFirstClass : TMContentPage
	{
		/// <summary>
		/// Holds the scout, the labels and the advancement data given by the opening page; it is
		/// passed unchanged to every neighbouring page this one opens.
		/// </summary>
		AdvPageData _pageData;
		/// <summary>
		/// Built inside LoadPage, so it stays null until the first load finishes; LV_ItemTapped
		/// clears its selection.
		/// </summary>
		TMAdvList LV;

		public AdvFirstClass (AdvPageData pageData) : base(true)
		{
			_pageData = pageData;

			LoadToolBar();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing ();

			// The result is ignored here; the arrow handlers below use the same call's result to
			// choose between popping and pushing.
			Advancement.CheckPage("AdvFirstClass");
			LoadPage (_pageData);
		}

		/// <summary>
		/// Adds one Home button that pops the whole navigation stack back to its root page.
		/// </summary>
		async void LoadToolBar()
		{
			ToolbarItems.Add(new ToolbarItem
				{
					Icon = "home.png",
					Name = "Home",
					Command = new Command(goHome)
				});
		}

		async void goHome()
		{
			await Navigation.PopToRootAsync();
		}


		async void LoadPage(AdvPageData pageData)
		{
			try
			{

				// The loading indicator stays up until this using block ends, which covers the
				// awaited background row build below.
				using (var loading = UserDialogs.Instance.Loading("Loading", null, null, true))
				{

					var Title = new TMHeader(true)
					{
						Text = "FirstClass"
					};
					Title.Text = "FirstClass";
					this.Title = "FirstClass";


					// Navigation Row
					var Header = new TMHeaderGrid();
					var Previous = new Image();
					Previous.Source = "Previous.png";
					var Next = new Image();
					Next.Source = "Next.png";
					Next.HorizontalOptions = LayoutOptions.End;

					var PreviousTgr = new TapGestureRecognizer();
					// When CheckPage returns true for the Second Class page, the tap pops this
					// page rather than pushing another one; otherwise this page's name is recorded
					// before a new Second Class page is pushed.
					PreviousTgr.Tapped += async (s, e) => {
						if (Advancement.CheckPage("AdvSecondClass")) {
							await Navigation.PopAsync();
						} else {
							Advancement._PreviousPage.Add("AdvFirstClass");	// Add Page after check for previous one being visited
							await Navigation.PushAsync(new AdvSecondClass(_pageData));
						}
					};
					Previous.GestureRecognizers.Add(PreviousTgr);

					var NextTgr = new TapGestureRecognizer();
					NextTgr.Tapped += async (s, e) => {
						if (Advancement.CheckPage("AdvStar")) {
							await Navigation.PopAsync();
						} else {
							Advancement._PreviousPage.Add("AdvFirstClass");	// Add Page after check for previous one being visited
							await Navigation.PushAsync(new AdvStar(_pageData));
						}
					};
					Next.GestureRecognizers.Add(NextTgr);


					Header.Children.Add(Previous, 0, 0);
					Header.Children.Add(Title, 1, 0);
					Header.Children.Add(Next, 2, 0);


					var html = new TMLabel(true)
					{
						TextColor = Color.Blue,
						Text = "see full requirement text",
						FontSize = 10
					};
					var tgr = new TapGestureRecognizer();
					tgr.Tapped += button_Clicked;
					html.GestureRecognizers.Add(tgr);
					

					var layout = new TMStackLayout(true, true);

					// Rows are built off the UI thread. Label x is paired with field x of the
					// scout's string, so "Swim\tHike" gives two rows with ids 0 and 1. Adv needs
					// at least as many fields as there are labels, or the index error ends in the
					// catch below.
					await Task.Run(() =>
						{

							var AdvLabels = pageData.pageAdvanceLabels.FirstClassNew.Split('\t');
							var Adv = pageData.pageAdv.FirstClassNew.Split('\t');

							List<NameDateData> DataSource = new List<NameDateData>();
							for (int x = 0; x < AdvLabels.Length; x++)
							{
								NameDateData ndd = new NameDateData();
								ndd.name = AdvLabels[x];
								ndd.date = TSIFunctions.RDate(Adv[x]);			// Date earned
								ndd.id = x;
								
								// The lookup key is the record number, the item name and the row
								// index as text, so a pending change for the second row must carry
								// ItemNumber "1".
								Changes scoutchange = new Changes{ TSIRecno = _pageData.pageAdv.TSIRecno, Item = "FirstClassNew", ItemNumber = ndd.id.ToString()};
								Changes change = TSIFunctions.CheckChanges(scoutchange, null);
								// A pending change replaces the stored date and colours the row by
								// whether it has been uploaded yet.
								if(change!=null)
								{
									ndd.color = Changes.ColorNotUploaded;
									if(change.Uploaded){ndd.color = Changes.ColorUploaded;}
									ndd.date = change.Value;
								}

								DataSource.Add(ndd);
							}


							LV = new TMAdvList();
							LV.ItemTapped += LV_ItemTapped;
							LV.ItemsSource = DataSource;
							layout.Children.Add(LV);


						});


					var ScoutName = new TMLabel(true)
					{
						FontAttributes = FontAttributes.Bold,
						Text = pageData.pageScout.Name,
					};

					var content = new TMStackLayout(true, true);
					content.Children.Add(ScoutName);
					content.Children.Add(Header);
					content.Children.Add(layout);
					content.Children.Add(html);
					
					Content = content;
				}
			}
			catch (Exception ex)
			{
				// Any exception raised while building the page, including one from the background
				// task, is reported in an alert.
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}


		/// <summary>
		/// Opens the full requirement text under the key "firstclass".
		/// </summary>
		void button_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new AdvRankDetails("firstclass"));
		}


		async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var item = e.Item as NameDateData;
			if(item==null){return;}

			// Only rows with a pending change or the unset date "__/__/__" can be edited; any
			// other tap returns before the selection is cleared, so that row stays highlighted.
			if(item.color==Changes.ColorNotUploaded || item.color==Changes.ColorUploaded || item.date=="__/__/__")
			{
				Changes change = new Changes();
				change.Description = item.name;
				change.TSIRecno = _pageData.pageAdv.TSIRecno;
				change.Item = "FirstClassNew";
				change.ItemNumber = item.id.ToString();
				change.Value = item.date;
				change.ScoutName = _pageData.pageScout.Name;
				// A non-empty message from CheckRecordNumber blocks editing and is shown in place
				// of the picker.
				string ret = TSIFunctions.CheckRecordNumber(change.TSIRecno);
				if(ret != ""){
					await DisplayAlert("Important",ret,"OK");
				}else{
					ShowPicker(change);
				}
			}else{
				return;
			}

			// Removes the highlight that the tap left on the row.
			LV.SelectedItem = null;
		}


		public void ShowPicker(Changes change)
		{
			Navigation.PushAsync(new datepicker(change));
		}

	}
}
