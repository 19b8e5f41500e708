/*
 * Builds a scrolling form for creating or editing one activity record and writes the form back
 * into it on Save. The constructor lays out the controls and fills the type picker from the stored
 * type and amount-label lists. It then either seeds a new record with every member's number or
 * copies an existing record into the controls. OnSave normalises the amount, trims text fields to
 * fixed lengths, derives the display, detail and sort strings, saves the record through
 * App.Database and closes the page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;
using TellaRa.Formats;

using TellaRa.Models;

namespace TellaRa
{
	public class ActivityEdit : ContentPage
	{
		Picker PickerType;
		Entry EntryTitle;
		Picker PickerLevel;
		Label LabelAmount;
		Entry EntryAmount;
		Entry EntryLocation;
		Entry EntryRemarks;
		Editor EntryDescription;
		/// <summary>
		/// Record shown by the form; replaced by a fresh Activity when the constructor receives
		/// null, and the same object is filled in and saved by OnSave.
		/// </summary>
		Activity _activity;
		TimePicker StartTime;
		TimePicker EndTime;
		DatePicker datepicker;
		Button saveButton;
		/// <summary>
		/// Type and amount-label pairs built by LoadActivityTypes in the same order as the type
		/// picker's items; GetActivityAmountLabel searches it when saving.
		/// </summary>
		List<ActivityLabel> ActivityLabels;

		public ActivityEdit(Activity activity)
		{
			_activity = activity;
			
			TMHeader Hdr = new TMHeader(false);
			Hdr.Text = "Activity";
			Title = "Activity";

			StackLayout stackLayout = new StackLayout();
			stackLayout.Children.Add(Hdr);

			Label LabelType = new Label();
			LabelType.Text = "Activity Type:";
			stackLayout.Children.Add(LabelType);
			PickerType = new Picker();
			PickerType.Title = "Activty Type";
			PickerType.VerticalOptions = LayoutOptions.CenterAndExpand;
			// Must run before LoadActivityData, which selects the stored type among the picker
			// items added here.
			LoadActivityTypes();
			stackLayout.Children.Add(PickerType);

			Label LabelTitle = new Label();
			LabelTitle.Text = "Title:";
			stackLayout.Children.Add(LabelTitle);
			EntryTitle = new Entry();
			stackLayout.Children.Add(EntryTitle);

			Label LabelDate = new Label();
			LabelDate.Text = "Activity Date:";
			stackLayout.Children.Add(LabelDate);
			datepicker = new DatePicker();
			stackLayout.Children.Add(datepicker);

			// New forms start both times at the current hour on the hour, e.g. 14:37 gives 14:00;
			// LoadActivityData overwrites them for an existing record.
			DateTime now = DateTime.Now;
			int hours = now.Hour;
			TimeSpan timespanDefault = new TimeSpan(hours, 0, 0);

			Label Labelstart = new Label();
			Labelstart.Text = "Start Time:";
			stackLayout.Children.Add(Labelstart);
			StartTime = new TimePicker();
			stackLayout.Children.Add(StartTime);
			StartTime.Time = timespanDefault;

			Label LabelEnd = new Label();
			LabelEnd.Text = "End Time:";
			stackLayout.Children.Add(LabelEnd);
			EndTime = new TimePicker();
			stackLayout.Children.Add(EndTime);
			EndTime.Time = timespanDefault;

			LabelAmount = new Label();
			LabelAmount.Text = "Amount:";
			stackLayout.Children.Add(LabelAmount);
			EntryAmount = new Entry();
			stackLayout.Children.Add(EntryAmount);


			Label LabelLocation = new Label();
			LabelLocation.Text = "Location:";
			stackLayout.Children.Add(LabelLocation);
			EntryLocation = new Entry();
			stackLayout.Children.Add(EntryLocation);

			Label LabelRemarks = new Label();
			LabelRemarks.Text = "Remarks:";
			stackLayout.Children.Add(LabelRemarks);
			EntryRemarks = new Entry();
			stackLayout.Children.Add(EntryRemarks);

			Label Labeldesc = new Label();
			Labeldesc.Text = "Description:";
			stackLayout.Children.Add(Labeldesc);
			EntryDescription = new Editor();
			EntryDescription.HeightRequest = 200;
			stackLayout.Children.Add(EntryDescription);


			// A null argument means a new activity: TSIRecno "-1" and empty strings give the
			// record a full set of fields before the member lists are built.
			if (_activity == null)
			{
				Hdr.Text = "New Activity";
				_activity = new Activity();
				_activity.TSIRecno = "-1";
				_activity.ScoutRecnos = "";
				_activity.ScoutMarkers = "";
				_activity.Title = "";
				_activity.ScoutUpdated = "";
				_activity.AdultRecnos = "";
				_activity.AdultMarkers = "";
				_activity.AdultUpdated = "";
				_activity.ActDetails = "no,no,no,yes,yes,yes";

				// Members with Type "scout" go to the Scout fields and all others to the Adult
				// fields. Recnos are joined with tabs, and the markers and updated strings gain
				// one tab per extra member so each list has the same number of fields; scouts A,
				// B, C give ScoutRecnos "A<tab>B<tab>C" and ScoutMarkers of two tabs, three empty
				// fields.
				List<Members> ml = App.Database.GetMembers().ToList();
				for (int i = 0; i < ml.Count; i++)
				{
					if (ml[i].Type == "scout")
					{
						if (_activity.ScoutRecnos == "")
						{
							_activity.ScoutRecnos = ml[i].TSIRecno;
							_activity.ScoutMarkers = "";
							_activity.ScoutUpdated = "";
						}
						else
						{
							_activity.ScoutRecnos = _activity.ScoutRecnos + "\t" + ml[i].TSIRecno;
							_activity.ScoutMarkers = _activity.ScoutMarkers + "\t";
							_activity.ScoutUpdated = _activity.ScoutUpdated + "\t";
						}
					}
					else
					{
						if (_activity.AdultRecnos == "")
						{
							_activity.AdultRecnos = ml[i].TSIRecno;
							_activity.AdultMarkers = "";
							_activity.AdultUpdated = "";
						}
						else
						{
							_activity.AdultRecnos = _activity.AdultRecnos + "\t" + ml[i].TSIRecno;
							_activity.AdultMarkers = _activity.AdultMarkers + "\t";
							_activity.AdultUpdated = _activity.AdultUpdated + "\t";
						}
					}
				}
			}
			else
			{
				// Runs only after every control exists, since it writes into all of them.
				LoadActivityData();
			}
			stackLayout.Children.Add(saveButton = new Button { Text = "Save" });
			saveButton.Clicked += OnSave;

			Label LabelSpace = new Label();
			LabelSpace.Text = "   ";
			stackLayout.Children.Add(LabelSpace);

			ScrollView scrollView = new ScrollView();
			scrollView.Content = stackLayout;
			Content = scrollView;
		}

		/// <summary>
		/// Linear search returning the label of the first pair whose type matches exactly, or
		/// "Amount" when none does.
		/// </summary>
		string GetActivityAmountLabel(string type)
		{
			for (int i = 0; i < ActivityLabels.Count; i++)
			{
				if (ActivityLabels[i].Type == type)
				{
					return ActivityLabels[i].Label;
				}
			}
			return "Amount";
		}

		void LoadActivityData()
		{
			// If the stored type is not in the list, the picker keeps index 0 set by
			// LoadActivityTypes.
			for (int i = 0, iL = PickerType.Items.Count; i < iL; i++)
			{
				if (PickerType.Items[i] == _activity.Type)
				{
					PickerType.SelectedIndex = i;
					break;
				}
			}

			// StartDate is parsed with the invariant culture, while the two time strings below are
			// parsed with the current culture.
			datepicker.Date = Convert.ToDateTime(_activity.StartDate, System.Globalization.CultureInfo.InvariantCulture);

			// Defaults of 00:00 and 23:59 remain whenever a stored time string is not accepted by
			// IsDate.
			StartTime.Time = new TimeSpan(0, 0, 0);
			EndTime.Time = new TimeSpan(23, 59, 0);

			if (_activity.StartTime.IsDate() == true)
			{
				DateTime dt = Convert.ToDateTime(_activity.StartTime);
				StartTime.Time = new TimeSpan(dt.Hour, dt.Minute, 0);
			}
			if (_activity.EndTime.IsDate() == true)
			{
				DateTime dt = Convert.ToDateTime(_activity.EndTime);
				EndTime.Time = new TimeSpan(dt.Hour, dt.Minute, 0);
			}
			EntryTitle.Text = _activity.Title;
			EntryAmount.Text = _activity.Amount;
			LabelAmount.Text = _activity.AmountLabel + ":";
			EntryLocation.Text = _activity.Location;
			EntryRemarks.Text = _activity.Remarks;
			EntryDescription.Text = _activity.Description;
		}

		/// <summary>
		/// Types and amount labels are two tab-separated strings read in parallel, so position i of
		/// one pairs with position i of the other; an empty type entry is skipped together with its
		/// label.
		/// </summary>
		void LoadActivityTypes()
		{
			ActivityLabels = new List<ActivityLabel>();
			
			MiscLabels ml = App.Database.GetMiscLabels();
			List<string> actTypes = ml.ActivityTypes.Split('\t').ToList();
			List<string> actAmountLabels = ml.ActivityAmountLabels.Split('\t').ToList();

			for (int i = 0; i < actTypes.Count; i++)
			{
				if (!string.IsNullOrEmpty(actTypes[i]))
				{
					ActivityLabel al = new ActivityLabel();
					al.Type = actTypes[i];
					al.Label = actAmountLabels[i];
					ActivityLabels.Add(al);
				}
			}

			for (int i = 0; i < ActivityLabels.Count; i++)
			{
				PickerType.Items.Add(ActivityLabels[i].Type);
			}
			PickerType.SelectedIndex = 0;
		}

		/// <summary>
		/// Normalises the amount text in place: empty or non-numeric text becomes "0", spaces are
		/// removed, values above 9999.9 become "9999.9", and decimals are rounded to one place,
		/// e.g. "12.34" gives "12.3". Whole numbers are left as typed.
		/// </summary>
		void updatemarker()
		{
			if (string.IsNullOrEmpty(EntryAmount.Text))
			{
				EntryAmount.Text = "0";
			}

			EntryAmount.Text = EntryAmount.Text.Replace(" ", "");
			EntryAmount.Text = EntryAmount.Text.ToUpper();
			if (EntryAmount.Text.IsNumeric() == true)
			{
				double b = Convert.ToDouble(EntryAmount.Text);
				if (b <= 9999.9)
				{
					if (EntryAmount.Text.Contains("."))
					{
						// A trailing dot, as in "15.", is handled with Left(4) and an early
						// return, skipping the one-decimal formatting.
						if (EntryAmount.Text.IndexOf(".") == EntryAmount.Text.Length - 1)
						{
							EntryAmount.Text = EntryAmount.Text.Left(4);
							return;
						}
						EntryAmount.Text = b.ToString("###0.#");
					}
				}
				else
				{
					EntryAmount.Text = "9999.9";
				}
			}
			else
			{
				EntryAmount.Text = "0";
			}
			return;
		}

		async void OnSave(object sender, EventArgs e)
		{
			// Runs first so the Amount stored below is the normalised text.
			updatemarker();

			_activity.Type = PickerType.Items[PickerType.SelectedIndex];

			// An empty title falls back to the type name; a title of 40 or more characters keeps
			// its first 39.
			if (EntryTitle.Text == "" || EntryTitle.Text == null)
			{
				EntryTitle.Text = _activity.Type;
			}
			_activity.Title = EntryTitle.Text;
			if (_activity.Title.Length >= 40)
			{
				_activity.Title = _activity.Title.Substring(0, 39);
			}
			_activity.AmountLabel = GetActivityAmountLabel(_activity.Type);
			_activity.StartDate = datepicker.Date.ToString("MM/dd/yy");

			// The picker time is rebuilt as an H:M:S string and parsed into a DateTime so it can
			// be written with the current culture's short-time pattern "t".
			DateTime dt = Convert.ToDateTime(StartTime.Time.Hours.ToString() + ":" + StartTime.Time.Minutes.ToString() + ":" + StartTime.Time.Seconds.ToString());
			_activity.StartTime = dt.ToString("t");

			dt = Convert.ToDateTime(EndTime.Time.Hours.ToString() + ":" + EndTime.Time.Minutes.ToString() + ":" + EndTime.Time.Seconds.ToString());
			_activity.EndTime = dt.ToString("t");

			_activity.Amount = EntryAmount.Text;

			if (string.IsNullOrEmpty(EntryLocation.Text))
			{
				EntryLocation.Text = "";
			}
			_activity.Location = EntryLocation.Text;

			if (string.IsNullOrEmpty(EntryRemarks.Text))
			{
				EntryRemarks.Text = "";
			}
			_activity.Remarks = EntryRemarks.Text;

			if (string.IsNullOrEmpty(EntryDescription.Text))
			{
				EntryDescription.Text = "";
			}
			_activity.Description = EntryDescription.Text;

			// Length caps: a location of 60 or more characters keeps 59, remarks of 50 or more
			// keep 50, and a description of 1999 or more keeps 1999.
			if (_activity.Location.Length >= 60)
			{
				_activity.Location = _activity.Location.Substring(0, 59);
			}
			if (_activity.Remarks.Length >= 50)
			{
				_activity.Remarks = _activity.Remarks.Substring(0, 50);
			}
			if (EntryDescription.Text.Length >= 1999)
			{
				_activity.Description = _activity.Description.Substring(0, 1999);
			}

			// Flags the record as changed before saving.
			_activity.Updated = "yes";

			// Display name is the long date, followed by the start time in parentheses when one is
			// set.
			string name = datepicker.Date.ToString("ddd, MMM d yyyy");

			if (!string.IsNullOrEmpty(_activity.StartTime))
			{
				name = name + "   (" + _activity.StartTime + ")";
			}
			_activity.Name = name;

			// Details is the title, or the type when the title is empty, followed by " / " and the
			// location if one was entered.
			_activity.Details = _activity.Type;

			if (_activity.Title != "")
			{
				_activity.Details = _activity.Title;
			}

			if (!string.IsNullOrEmpty(_activity.Location))
			{
				_activity.Details = _activity.Details + " / " + _activity.Location;
			}

			// Date and start time are combined, reparsed with the invariant culture and written in
			// the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), so ordering these strings orders
			// activities by time.
			_activity.SortString = _activity.StartDate;
			if (!string.IsNullOrEmpty(_activity.StartTime))
			{
				_activity.SortString = _activity.StartDate + " " + _activity.StartTime;
			}
			_activity.SortString = Convert.ToDateTime(_activity.SortString, System.Globalization.CultureInfo.InvariantCulture).ToString("s");

			// Saves the same object whether it was passed in or created in the constructor, then
			// returns to the previous page.
			App.Database.SaveItem(_activity);
			await Navigation.PopAsync();
		}
	}



	/// <summary>
	/// Pairs an activity type with the caption shown beside its amount field.
	/// </summary>
	public class ActivityLabel
	{
		public string Type { get; set; }
		public string Label { get; set; }
	}
}
