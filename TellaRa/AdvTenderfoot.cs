/*
 * Shows the Tenderfoot rank requirements for one scout as rows of names and dates, rebuilt each
 * time the page appears so dates set on the picker page show on return. Each row pairs a
 * tab-separated label with the stored date at the same position. A locally recorded change
 * replaces that date and colours the row by whether it was uploaded. Tapping an editable row opens
 * the date picker with a change record. The left arrow goes to Scout, the right arrow to Second
 * Class, and the link opens the full requirement text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;
using TellaRa.ViewCells;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace TellaRa
{
	public class AdvTenderfoot : TMContentPage
	{
		AdvPageData _pageData;
		TMAdvList LV;
		public AdvTenderfoot (AdvPageData pageData) : base(true)
		{
			_pageData = pageData;
			LoadToolBar ();
		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			Advancement.CheckPage("AdvTenderfoot");
			LoadPage (_pageData);
		}
		async void LoadToolBar() {
			var ti1 = new ToolbarItem {
				Icon = "home.png", Name = "Home",
				Command = new Command(goHome)};
			ToolbarItems.Add(ti1);
		}
		async void goHome() {
			await Navigation.PopToRootAsync();
		}

		async void LoadPage (AdvPageData pageData)
		{
			try {
				
				using (UserDialogs.Instance.Loading("Loading")) {
					var Title = new TMHeader (true);
					Title.Text = "Tenderfoot";
					this.Title = "Tenderfoot";
					var Header = new TMHeaderGrid();
					var LeftArrow = new Image ();
					LeftArrow.Source = "Previous.png";
					var RightArrow = new Image ();
					RightArrow.Source = "Next.png";
					RightArrow.HorizontalOptions = LayoutOptions.End;
					var TappedL = new TapGestureRecognizer ();
					// When CheckPage returns true for Scout, popping goes back to that page rather
					// than pushing a duplicate. Otherwise this page is added to the previous-page
					// list first, so the pages reached can be tracked across arrow moves.
					TappedL.Tapped += async (s, e) => {
						if (Advancement.CheckPage("AdvScout")) {
							await Navigation.PopAsync();
						} else {
							Advancement._PreviousPage.Add("AdvTenderfoot");
							await Navigation.PushAsync (new AdvScout (_pageData));
						}
					};
					LeftArrow.GestureRecognizers.Add (TappedL);
					var TappedR = new TapGestureRecognizer ();
					// Same rule as the left arrow, aimed at Second Class.
					TappedR.Tapped += async (s, e) => {
						if (Advancement.CheckPage("AdvSecondClass")) {
							await Navigation.PopAsync();
						} else {
							Advancement._PreviousPage.Add("AdvTenderfoot");
							await Navigation.PushAsync (new AdvSecondClass (_pageData));
						}
					};
					RightArrow.GestureRecognizers.Add (TappedR);
					Header.Children.Add (LeftArrow, 0, 0);
					Header.Children.Add (Title, 1, 0);
					Header.Children.Add (RightArrow, 2, 0);
					var html = new TMLabel (true);
					html.TextColor = Color.Blue;
					html.Text = "see full requirement text";
					html.FontSize = 10;
					var Tapped = new TapGestureRecognizer ();
					Tapped.Tapped += button_Clicked;
					html.GestureRecognizers.Add (Tapped);
					var layout = new TMStackLayout (true,true);

					await Task.Run (() => {
						var adv = pageData.pageAdvanceLabels.TenderfootNew.Split ('\t');
						var d = pageData.pageAdv.TenderfootNew.Split ('\t');
						var NameDateList = new List<NameDateData>();
						// Labels and stored dates are matched by index. With labels "A\tB" and
						// dates "x\ty", row 1 gets name "B", date "y" converted by RDate, and
						// ItemNumber "1" for its change lookup.
						for (int x = 0; x < adv.Length; x++) {
							NameDateData nddata = new NameDateData ();
							nddata.name = adv [x];
							nddata.date = d[x].RDate();
							nddata.id = x;
							Changes _changes = new Changes {
								TSIRecno = _pageData.pageAdv.TSIRecno,
								Item = "TenderfootNew",
								ItemNumber = nddata.id.ToString ()
							};
							var _Changes = TSIFunctions.CheckChanges (_changes);
							// A found change overrides the stored date; its colour starts as not
							// uploaded and becomes uploaded when the Uploaded flag is set.
							if (_Changes != null) {
								nddata.color = Changes.ColorNotUploaded;
								if (_Changes.Uploaded) {
									nddata.color = Changes.ColorUploaded;
								}
								nddata.date = _Changes.Value;
							}
							NameDateList.Add (nddata);
						}
						LV = new TMAdvList();
						LV.ItemTapped += LV_ItemTapped;
						LV.ItemsSource = NameDateList;
						layout.Children.Add (LV);
					});
					var scoutName = new TMLabel (true);
					scoutName.FontAttributes = FontAttributes.Bold;
					scoutName.Text = pageData.pageScout.Name;
					var detailsLayout = new TMStackLayout (true,true);
					detailsLayout.Children.Add (scoutName);
					detailsLayout.Children.Add (Header);
					detailsLayout.Children.Add (layout);
					detailsLayout.Children.Add (html);
					Content = detailsLayout;
				}
			} catch (Exception ex) {
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}	
		void button_Clicked (Object sender, EventArgs e)
		{
			Navigation.PushAsync (new AdvRankDetails("tenderfoot"));
		}

		async void LV_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			var item = e.Item as NameDateData;
			if (item == null)
				return;
			// Only rows with a recorded change or the blank date "__/__/__" are editable; any
			// other row returns without clearing its selection.
			if (item.color == Changes.ColorNotUploaded || item.color == Changes.ColorUploaded || item.date == "__/__/__") {
				Changes c = new Changes ();
				c.Description = item.name;
				c.TSIRecno = _pageData.pageAdv.TSIRecno;
				c.Item = "TenderfootNew";
				c.ItemNumber = item.id.ToString ();
				c.Value = item.date;
				c.ScoutName = _pageData.pageScout.Name;
				var RCheck = TSIFunctions.CheckRecordNumber (c.TSIRecno);
				// A non-empty message from the record-number check blocks the edit and is shown
				// instead of the picker.
				if (RCheck != "") {
					await DisplayAlert ("Important", RCheck, "OK");
				} else
					ShowPicker (c);
			} else {
				return;
			}

			// Reached only after the picker was opened or a message shown; clearing the selection
			// lets the same row be tapped again.
			LV.SelectedItem = null;
		}
		public void ShowPicker(Changes change) {
			Navigation.PushAsync (new datepicker (change));
		}
	}
}
