/*
 * Shows a scout's partial merit badge: its start and last-progress dates and a grid of requirement
 * check buttons. Each edit is stored as a Changes record through TSIFunctions, and the badge
 * record itself is left as it is. LoadPage rebuilds the content on every appearance and overlays
 * any stored change on the badge's own values, colouring it by whether it was uploaded. Tapping a
 * date saves a change and opens a date picker, and tapping an unfinished requirement toggles it
 * and saves a change. After each build or toggle, setReqtsOpen recomputes the open requirements
 * and the percentage shown on the badge button.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using TellaRa.Formats;
using TellaRa.Models;

namespace TellaRa
{
	public class AdvPartialMB : TMContentPage
	{
		PartialMB _partial;

		string _scoutName;

		TMLabel _ReqtsOpen;

		Label Startlabel;
		Label Lastlabel;
		TMButton button;

		/// <summary>
		/// The rebuild on each appearance shows changes stored while another page, such as the date
		/// picker, was on top.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing ();

			LoadPage (_partial);
		}

		string[] reqts;

		/// <summary>
		/// One check button per requirement, in ReqtList order; LoadPage replaces the list on each
		/// build, so setReqtsOpen reads only the buttons now on screen.
		/// </summary>
		List<TMCheckButton> CBoxes = new List<TMCheckButton> ();

		public AdvPartialMB (PartialMB Partial, string scoutName) : base(true)
		{
			_partial = Partial;
			_scoutName = scoutName;
			LoadToolBar ();
		}

		async void LoadToolBar() 
		{
			var toolbarItem = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome)
			};

			ToolbarItems.Add (toolbarItem);
		}

		async void goHome() 
		{
			await Navigation.PopToRootAsync ();
		}

		public void LoadPage(PartialMB Partial) 
		{
			CBoxes = new List<TMCheckButton> ();

			TMStackLayout mainlayout = new TMStackLayout (false, true);

			TMLabel namelabel = new TMLabel (true);
			namelabel.FontAttributes = FontAttributes.Bold;

			namelabel.Text = _scoutName;
			mainlayout.Children.Add (namelabel);


			button = new TMButton ();
			button.Text = Partial.BadgeName + " (" + _partial.Year + ")";
			button.Clicked += button_Clicked;
			mainlayout.Children.Add (button);

			Title = "Partial MB";

			Grid headerdates = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions = 
				{
					new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) }
				},
				ColumnDefinitions = 
				{
					new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
				}
			};

			TMLabel label = new TMLabel (true);
			label.Text = "Start: ";

			headerdates.Children.Add (label, 0, 0);


			Startlabel = new TMLabel (true);
			Startlabel.Text = TSIFunctions.RDate(Partial.StartDate);
			// A stored change under the key BadgeNumber,START,Year replaces the formatted date
			// with its value, coloured by its uploaded flag.
			Changes change = TSIFunctions.CheckChanges (new Changes {
				TSIRecno = Partial.TSIRecno,
				Item = "Partial", 
				Description = _partial.BadgeName + " - Started", 
				ItemNumber = _partial.BadgeNumber + ",START," + _partial.Year,
			}, null);

			if (change != null) {
				Startlabel.TextColor = Changes.ColorNotUploaded;

				if (change.Uploaded)
					Startlabel.TextColor = Changes.ColorUploaded;

				Startlabel.Text = change.Value;
			}
			var tapGestureRecognizer = new TapGestureRecognizer ();
			tapGestureRecognizer.Tapped += Start_Clicked;
			Startlabel.GestureRecognizers.Add (tapGestureRecognizer);

			headerdates.Children.Add (Startlabel, 1, 0);

			label = new TMLabel (true);
			label.Text = "Last Prog: ";
			headerdates.Children.Add (label, 2, 0);

			Lastlabel = new TMLabel (true);
			Lastlabel.Text = TSIFunctions.RDate(Partial.LastProgress);

			change = TSIFunctions.CheckChanges (new Changes {
				TSIRecno = Partial.TSIRecno,
				Item = "Partial", 
				Description = _partial.BadgeName + " - Last Progress", 
				ItemNumber = _partial.BadgeNumber + ",LAST," + _partial.Year,
				Info = _partial.Year + "\t" + _partial.ReqtList
			}, null);

			if (change != null) {
				Lastlabel.TextColor = Changes.ColorNotUploaded;

				if (change.Uploaded)
					Lastlabel.TextColor = Changes.ColorUploaded;

				Lastlabel.Text = change.Value;
			}

			var tapGestureRecognizer2 = new TapGestureRecognizer ();
			tapGestureRecognizer2.Tapped += Last_Clicked;
			Lastlabel.GestureRecognizers.Add (tapGestureRecognizer2);

			headerdates.Children.Add (Lastlabel, 3, 0);

			mainlayout.Children.Add (headerdates);

			_ReqtsOpen = new TMLabel (true);

			_ReqtsOpen.Text = "";
			
			mainlayout.Children.Add (_ReqtsOpen);

			// ReqtsComplete holds one character for each requirement at the same position, where
			// '0' means not complete.
			reqts = Partial.ReqtList.Split (',');

			int NumberOfColumns = 3; //This is the number of columns you want to display

			// One row is counted for each group of three plus one spare: seven requirements give 1
			// + 3 = 4 row definitions, while placement uses rows 0 to 2.
			int rows = 1;

			for (int i = 0; i < reqts.Length; i++) {
				if (i % NumberOfColumns == 0)
					rows++;
			}

			Grid grid = new Grid ();
			grid.Padding = new Thickness (0, 0, 0, 0);

			RowDefinitionCollection rows2 = new RowDefinitionCollection ();

			RowDefinition rowdef = new RowDefinition ();
			rowdef.Height = new GridLength (0.5, GridUnitType.Star);

			for (int i = 0; i < rows; i++) 
			{
				rows2.Add (rowdef);
			}

			grid.RowDefinitions = rows2;

			ColumnDefinitionCollection columns = new ColumnDefinitionCollection ();

			ColumnDefinition col = new ColumnDefinition ();
			col.Width = new GridLength (0.5, GridUnitType.Star);

			for (int i = 0; i < NumberOfColumns; i++) 
			{
				columns.Add (col);
			}

			grid.ColumnDefinitions = columns;

			Label l = new Label ();

			grid.Children.Add(l,0,0);

			int row = 0;
			int column = 0;
			int where = 0;

			grid.RowSpacing = 0;

			for (int i = 0; i < reqts.Length; i++) 
			{
				TMCheckButton cb = new TMCheckButton ();
				// ClassId starts as the requirement's index, which is the middle part of the
				// change key; a trailing C marks a requirement already complete, and
				// checkbox_Clicked ignores such buttons.
				cb.ClassId = i.ToString ();

				string s = reqts [i];

				// The fixed run of spaces added on Android is stripped again by setReqtsOpen and
				// by the change description.
				if (Device.OS == TargetPlatform.Android)
					cb.Text = s + "                             ";
				else
					cb.Text = s;

				if (Partial.ReqtsComplete [i] == '0') {
					cb.Image = "unchecked.png";
				} else {
					cb.Image = "checked.png";
					cb.ClassId = cb.ClassId + "C";
				}

				Changes change2 = new Changes ();

				change2.TSIRecno = Partial.TSIRecno;
				change2.Item = "Partial";
				// The key BadgeNumber,index,Year matches the one checkbox_Clicked saves, so an
				// earlier toggle is found here.
				change2.ItemNumber = Partial.BadgeNumber + "," + i.ToString() + "," + _partial.Year;
				change2.Description = Partial.BadgeName;

				change = TSIFunctions.CheckChanges (change2, null);

				// Only a stored True value changes the display, showing the button as checked and
				// colouring it by upload state.
				if (change != null && change.Value == "True") {
					cb.Image = "checked.png";
					cb.TextColor = Changes.ColorNotUploaded;
					if (change.Uploaded)
						cb.TextColor = Changes.ColorUploaded;
				}
				CBoxes.Add (cb);
			}

			// Buttons fill three columns from left to right. The row advances at each multiple of
			// three, and the where == 0 case undoes the first advance so placement starts at row
			// 0.
			for (int i = 0; i < CBoxes.Count; i++) {
				if (where % NumberOfColumns == 0) {
					row++;
					column = 0;
				}

				if (where == 0)
					row = 0;

				CBoxes[i].Clicked += checkbox_Clicked;

				grid.Children.Add (CBoxes[i], column, row);
				column++;
				where++;

			}

			mainlayout.Children.Add (grid);

			label = new TMLabel (true);
			label.Text = Partial.Remarks;
			mainlayout.Children.Add (label);

			setReqtsOpen ();

			var scrollview = new ScrollView
			{
				VerticalOptions = LayoutOptions.StartAndExpand,
				Content = mainlayout
			};

			Content = scrollview;
		}

		async void Last_Clicked(object sender, EventArgs e)
		{
			Changes change = new Changes ();
			change.Item = "Partial";
			change.TSIRecno = _partial.TSIRecno;
			change.ItemNumber = _partial.BadgeNumber + ",LAST," + _partial.Year;
			change.Description = _partial.BadgeName + " - Last Progress";
			change.ScoutName = _scoutName;
			change.Value = Lastlabel.Text;
			change.Uploaded = false;

			// The change is saved before the record-number check, and a non-empty message from
			// CheckRecordNumber is shown in place of the picker.
			TSIFunctions.SaveChange (change);
			string recno = TSIFunctions.CheckRecordNumber (change.TSIRecno);
			if (recno != "")
				await DisplayAlert ("Important", recno, "OK");
			else
				ShowPicker (change);
		}

		async void Start_Clicked(object sender, EventArgs e)
		{
			Changes change = new Changes ();
			change.Item = "Partial";
			change.TSIRecno = _partial.TSIRecno;
			change.ItemNumber = _partial.BadgeNumber + ",START," + _partial.Year;
			change.Description = _partial.BadgeName + " - Started";
			change.ScoutName = _scoutName;
			change.Value = Startlabel.Text;
			change.Uploaded = false;

			TSIFunctions.SaveChange (change);
			string recno = TSIFunctions.CheckRecordNumber (change.TSIRecno);
			if (recno != "")
				await DisplayAlert ("Important", recno, "OK");
			else
				ShowPicker (change);
		}

		public void ShowPicker(Changes change) 
		{
			// The picker receives the change just saved, whose value is the label's current text.
			Navigation.PushAsync (new datepicker (change));
		}

		void checkbox_Clicked(object sender, EventArgs e)
		{
			TMCheckButton cbox = (TMCheckButton)sender;

			string classID = cbox.ClassId;

			// Index-only ClassIds toggle; for ones ending in C the handler only recounts the open
			// requirements.
			if (!classID.Contains ("C")) {
				Changes change = new Changes ();

				//Check the existing value.
				if ((string)cbox.Image == "checked.png") {
					cbox.Image = "unchecked.png";
					change.Value = "False";
					cbox.TextColor = Color.Black;
				} else {
					cbox.Image = "checked.png";
					change.Value = "True";
					cbox.TextColor = Changes.ColorNotUploaded;
				}

				change.Uploaded = false;
				change.Item = "Partial";
				change.TSIRecno = _partial.TSIRecno;
				change.ItemNumber = _partial.BadgeNumber + "," + classID + "," + _partial.Year;

				// Removes " MB" from the badge name and every space from the button text, which
				// also drops Android padding: "First Aid MB" with requirement "4a" gives "First
				// Aid - Req't 4a".
				change.Description = _partial.BadgeName.Replace (" MB", "") + " - Req't " + cbox.Text.Replace(" ", "");
				change.ScoutName = _scoutName;

				TSIFunctions.SaveChange (change);
			}

			setReqtsOpen ();
		}

		void button_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync (new AdvPartialMBDetails(_partial.BadgeNumber,_partial.Year,_partial.BadgeName));
		}
		 
		/// <summary>
		/// Every checked button counts, including completed requirements and pending True changes.
		/// Each name is wrapped in backticks, e.g. "`1``3`", and passed with ReqtList to
		/// GetMBStatus.
		/// </summary>
		void setReqtsOpen() {

			//Save the checked reqt's to a string	
			string reqtsdone = "";

			foreach (TMCheckButton cb in CBoxes) {

				string val = cb.Text.Replace ("                             ", "");


				if (cb.Image.File == "checked.png")
					reqtsdone = reqtsdone + "`" + val + "`";
			}

			var status = MeritBadgeStatus.GetMBStatus (_partial.BadgeNumber, _partial.Year, _partial.ReqtList, reqtsdone, true);


			string d = "";
			foreach (string t in status.ReqtsOpen) {
				d = d + t + ",";
			}

			// Drops the trailing comma left by the loop; with nothing open the label reads "Reqt's
			// Open: " alone.
			d = d.TrimEnd(',');

			_ReqtsOpen.Text = "Reqt's Open: " + d;

			button.Text = _partial.BadgeName + " (" + _partial.Year +") " + status.Percent();
		}


	}
}
