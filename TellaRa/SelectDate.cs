/*
 * Shows a date picker for one item of a record. When a date is chosen, it prepares a Changes entry
 * holding that record's number, item, item number and the picked date.
 */
using Xamarin.Forms;
using SQLite;
using TellaRa.Models;

namespace TellaRa
{
	public class SelectDate : ContentPage
	{
		DatePicker datePicker;
		string _TSIRecno, _Item, _ItemNumber;

		public SelectDate(Label label, string TSIRecno, string Item, string ItemNumber)
		{
			_TSIRecno = TSIRecno;
			_Item = Item;
			_ItemNumber = ItemNumber;


			Label header = new Label
			{
                Text = "SelectDate",
                Font = Font.SystemFontOfSize(25, FontAttributes.Bold),
                HorizontalOptions = LayoutOptions.Center
			};

			datePicker = new DatePicker
			{
				Format = "MM/dd/yy",
			};

			datePicker.DateSelected += datePicker_DateSelected;


			StackLayout stack = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				Children = {
					header, datePicker
				}
			};

			// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so
			// only iOS gets 20 units of top padding.
			this.Padding = new Thickness(10, Device.OnPlatform(20, 0, 0), 10, 5);
			this.Content = stack;
		}

		void datePicker_DateSelected(object sender, DateChangedEventArgs e)
		{

			ISQLite database = DependencyService.Get<ISQLite>();
			SQLiteConnection connection = database.GetConnection();


			// sqlite-net's CreateTable creates the Changes table only when it is missing, so it
			// can run on every selection.
			connection.CreateTable<Changes>();

			Changes theChanges = new Changes();
			theChanges.TSIRecno = _TSIRecno;
			theChanges.Item = _Item;
			theChanges.ItemNumber = _ItemNumber;
			// The date is stored as text in the current culture's default DateTime format, not in
			// the picker's MM/dd/yy display format.
			theChanges.Value = datePicker.Date.ToString();
			theChanges.Uploaded = false;

		}


	}

}
