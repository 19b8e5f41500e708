/*
 * Lets the user set or clear the date on a change record, then saves it and returns to the
 * previous page. The date picker opens on the stored date when it parses and is shown in MM/dd/yy.
 * OK saves the picked date, and the second button saves the "__/__/__" placeholder. Both go
 * through DateChanged.
 */
using System;
using Xamarin.Forms;


namespace TellaRa
{
	public class datepicker : ContentPage
	{
		Button button;

		public datepicker(Models.Changes change)
		{
			change.OldValue = change.Value;

			Label chlabel = new Label { Text = change.Item.Replace("New","") + " - " + change.Description, FontAttributes = FontAttributes.Bold,FontSize=25 };

			StackLayout layout = new StackLayout();

			DatePicker datepicker = new DatePicker();

			button = new Button();
			button.Clicked += (s, e) =>
			{
				change.Value = "__/__/__";
				DateChanged(change);
			};
			button.Text = "Clear Date";
			// For an undated item the second button reads Cancel, but pressing it still saves the
			// placeholder. The working value meanwhile defaults to today's date.
			if (change.Value == "__/__/__")
			{
				button.Text = "Cancel";
				change.Value = DateTime.Today.ToString("MM/dd/yy");
				change.Uploaded = false;
			}
			// When the value does not parse as a date, the picker keeps its default date.
			if(TSIFunctions.IsDate(change.Value))
				datepicker.Date = Convert.ToDateTime(change.Value);
			datepicker.Format = "MM/dd/yy";

			Button ok = new Button();
			ok.Clicked += (s, e) => {
				change.Value = datepicker.Date.ToString("MM/dd/yy");
				DateChanged(change);
			};
			ok.Text = "OK";

			layout.Children.Add(chlabel);
			layout.Children.Add(datepicker);
			layout.Children.Add(ok);
			layout.Children.Add(button);
			layout.Spacing = 15;

			Content = layout;
		}

		void DateChanged(Models.Changes change)
		{
			// Marking the change as not uploaded makes the merit badge list show it with
			// ColorNotUploaded until it is uploaded.
			change.Uploaded = false;
			TSIFunctions.SaveChange(change);
			Navigation.PopAsync();
		}
	}
}
