/*
 * Shows one activity read-only, with toolbar actions to edit or delete it and a button that opens
 * its attendance. The constructor builds the layout once and keeps the value labels in fields, and
 * OnAppearing fills those labels from the stored activity each time the page comes into view.
 * Edit, delete and attendance each fetch the user's permissions first and only navigate or change
 * data when the Activities permission allows it. Deleting is further limited to records whose
 * TSIRecno is "-1".
 */
using System;
using System.Linq;
using System.Net.Http;

using TellaRa.Formats;
using TellaRa.Models;

using Xamarin.Forms;


namespace TellaRa
{
	public class ActivityDetails : TMContentPage
	{
		Activity _activity;

		/// <summary>
		/// Value labels for the grid's right-hand column, filled by LoadData; amountLabel is the
		/// one caption kept in a field, because its text comes from the activity.
		/// </summary>
		TMLabel title;
		TMLabel date;
		TMLabel startTime;
		TMLabel endTime;
		TMLabel amountLabel;
		TMLabel amount;
		TMLabel location;
		TMLabel remarks;
		TMLabel description;
		TMLabel registration;

		/// <summary>
		/// Set only when the activity has a non-empty RegistrationString; the tap handler reads
		/// this field when the label is tapped.
		/// </summary>
		string registraionLink;

		/// <summary>
		/// Toolbar items appear in the order added, so Edit and Delete come before Home.
		/// </summary>
		async void LoadToolBar() 
		{
			var toolbarItem = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome)
			};
			var editItem = new ToolbarItem
			{
				Icon = "edit.png",
				Name = "Edit",
				Command = new Command(EditActivity)
			};
			var deleteitem = new ToolbarItem 
			{ 
				Icon = "delete.png",
				Name = "Delete",
				Command = new Command(deleteact)
			};
			
			ToolbarItems.Add (editItem);
			ToolbarItems.Add (deleteitem);
			ToolbarItems.Add (toolbarItem);
		}

		async void goHome() 
		{
			await Navigation.PopToRootAsync ();
		}

		/// <summary>
		/// Needs WRITE or ADD access to Activities, compared case-insensitively, and a TSIRecno of
		/// "-1"; any other record number only produces the not-synced message.
		/// </summary>
		async void deleteact() 
		{
			Permissions permissions = await TSIFunctions.GetPermissions ();

			if (permissions.Activities.ToUpper () == "WRITE" || permissions.Activities.ToUpper () == "ADD") 
			{

				if (_activity.TSIRecno == "-1") 
				{
					if (await DisplayAlert ("Delete Activity?", "Are you sure you want to delete this Activity?", "Yes", "No"))
					{
						// Removes the row from the local database by its ID, then pops this page
						// so it no longer shows a deleted activity.
						App.Database.DeleteActivity (_activity.ID);
						await Navigation.PopAsync ();
					}
				} 
				else 
				{
					await DisplayAlert ("Can not delete", "Only new activities that have not yet been synced may be deleted from your mobile device.", "OK");
				}
			} 
			else 
			{
				await DisplayAlert ("Password Protected", "Your TroopMaster Web 'UserID' does not have write access to Activities.", "OK");
			}
		}
		
		/// <summary>
		/// Same WRITE-or-ADD check as deletion; the edit page receives the same activity object.
		/// </summary>
		async void EditActivity() 
		{
			Permissions permissions = await TSIFunctions.GetPermissions ();

			if (permissions.Activities.ToUpper () == "WRITE" || permissions.Activities.ToUpper () == "ADD") 
			{
				await Navigation.PushAsync (new ActivityEdit (_activity));
			}
			else 
			{
				await DisplayAlert("Password Protected", "Your TroopMaster Web 'UserID' does not have write access to Activities.", "OK");
			}
		}

		/// <summary>
		/// Builds a seven-row caption/value grid (rows 0 to 6), then stacks the optional
		/// registration link, the description and the attendance button beneath it in a scroll
		/// view. The header and description text are set here; the grid values are left for
		/// LoadData.
		/// </summary>
		public ActivityDetails (Activity activity) : base(true)
		{
			_activity = activity;

			LoadToolBar ();

			var headerLabel = new TMHeader (true)
			{
				Text = activity.Type
			};

			Title = "Activity Details";

			TMStackLayout main = new TMStackLayout (false, true);

			TMDataGrid data = new TMDataGrid (7);

			TMLabel label = new TMLabel (true);
			label.Text = "Title:";
			data.Children.Add (label, 0, 0);

			title = new TMLabel (true);
			data.Children.Add (title, 1, 0);

			label = new TMLabel (true);
			label.Text = "Date:";
			data.Children.Add (label, 0, 1);

			date = new TMLabel (true);
			data.Children.Add (date, 1, 1);

			label = new TMLabel (true);
			label.Text = "Start Time:";
			data.Children.Add (label, 0, 2);

			startTime = new TMLabel (true);
			data.Children.Add (startTime, 1, 2);

			label = new TMLabel (true);
			label.Text = "End Time:";
			data.Children.Add (label, 0, 3);

			endTime = new TMLabel (true);
			data.Children.Add (endTime, 1, 3);

			// Row 4's caption is left blank here because LoadData sets it from the activity's
			// AmountLabel.
			amountLabel = new TMLabel (true);
			data.Children.Add (amountLabel, 0, 4);
			amount = new TMLabel (true);
			data.Children.Add (amount, 1, 4);

			label = new TMLabel (true);
			label.Text = "Location:";
			data.Children.Add (label, 0, 5);

			location = new TMLabel (true);
			data.Children.Add (location, 1, 5);

			label = new TMLabel (true);
			label.Text = "Remarks:";
			data.Children.Add (label, 0, 6);

			remarks = new TMLabel (true);
			data.Children.Add (remarks, 1, 6);

			// The link label is created only for a non-empty RegistrationString, and the same test
			// guards adding it to the layout, so a null field is never added.
			if (!string.IsNullOrEmpty (activity.RegistrationString)) {
				registraionLink = activity.RegistrationString;

				registration = new TMLabel (true);
				registration.Text = "Click Here To Register";
				registration.TextColor = Color.Blue;

				var tapGestureRecognizer = new TapGestureRecognizer ();
				tapGestureRecognizer.Tapped += (s, e) => {
					RegistrationClicked (registraionLink);
				};

				registration.GestureRecognizers.Add (tapGestureRecognizer);
			}

			description = new TMLabel(true);

			description.Text = activity.Description;

			TMButton buttonattendance = new TMButton ();
			buttonattendance.Text = "Attendance";
			buttonattendance.Clicked += buttonattendance_Clicked;

			main.Children.Add (data);
			if (!string.IsNullOrEmpty (activity.RegistrationString)) {
				main.Children.Add (registration);
			}
			main.Children.Add (description);
			main.Children.Add (buttonattendance);

			TMStackLayout frame = new TMStackLayout (false, true);

			frame.Children.Add (headerLabel);
			frame.Children.Add (main);

			TMScrollView scroll = new TMScrollView (true);

			scroll.Content = frame;

			Content = scroll;
		}

		/// <summary>
		/// The link must be an absolute URI string, since the Uri constructor throws on one it
		/// cannot parse.
		/// </summary>
		async void RegistrationClicked(string link) 
		{
			Device.OpenUri (new Uri (link));
		}

		/// <summary>
		/// The value labels are rewritten from _activity on every appearance, including when a
		/// pushed page is popped.
		/// </summary>
		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			LoadData ();
		}

		void LoadData() 
		{
			title.Text = _activity.Title;

			date.Text = _activity.StartDate;

			startTime.Text = _activity.StartTime;

			endTime.Text = _activity.EndTime;

			// A colon is appended to the activity's own caption, so an AmountLabel of "Fee" shows
			// "Fee:".
			amountLabel.Text = _activity.AmountLabel + ":";
			amount.Text = _activity.Amount;

			location.Text = _activity.Location;

			remarks.Text = _activity.Remarks;
		}

		/// <summary>
		/// Only a NONE permission, compared case-insensitively, blocks the attendance page; WRITE,
		/// ADD or any other value opens it.
		/// </summary>
		async void buttonattendance_Clicked(object sender, EventArgs e)
		{
			Permissions permissions = await TSIFunctions.GetPermissions ();

			if (permissions.Activities.ToUpper () == "NONE")
				await DisplayAlert ("Password Protected", "Your TroopMaster Web 'UserID' does not have read access to Activities.", "OK");
			else
				await Navigation.PushAsync (new Attendance (_activity));
		}
	}
}
