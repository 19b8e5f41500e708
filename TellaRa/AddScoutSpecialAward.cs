/*
 * Records a special award date for one scout as a pending change. Award names come from a
 * tab-separated list and are sorted alphabetically into a picker. OK stores the picked date as
 * MM/dd/yy, Clear Date stores the placeholder "__/__/__", and both save through DateChanged, which
 * marks the change not uploaded and closes the page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;
using TellaRa.Formats;

using TellaRa.Models;

namespace TellaRa
{
	public class AddScoutSpecialAward : ContentPage
	{
		Picker PickerAwards;

		public AddScoutSpecialAward(AdvPageData pageData)
		{
			TMHeader header = new TMHeader(false);
			header.Text = "Add Special Award";

			StackLayout stackLayout = new TMStackLayout(false, false);


			TMLabel LabelAwards = new TMLabel(false);
			LabelAwards.Text = "Select Award:";
			PickerAwards = new Picker();
			PickerAwards.Title = "Special Awards";
			PickerAwards.VerticalOptions = LayoutOptions.CenterAndExpand;
			List<string> plst = pageData.pageAdvanceLabels.SpecialAwards.Split('\t').ToList();
			plst.Sort();
			for (int i = 0; i < plst.Count; i++)
			{
				PickerAwards.Items.Add(plst[i]);
			}
			// Selecting the first entry gives OK a valid SelectedIndex whenever the list has
			// items.
			if (PickerAwards.Items.Count > 0)
			{
				PickerAwards.SelectedIndex = 0;
			}


			// The new change ID is one past the highest ID among this scout's existing
			// SpecialAward changes, e.g. IDs 0 and 3 give 4; with none it stays 0. Both buttons
			// reuse this single value.
			List<Changes> lstChange = TSIFunctions.GetItemsFromChanges(pageData.pageScout.TSIRecno, "SpecialAward");
			int id = 0;
			for (int i = 0; i < lstChange.Count; i++)
			{
				if (id <= lstChange[i].ID)
				{
					id = lstChange[i].ID + 1;
				}
			}
			DatePicker _datepicker = new DatePicker();
			_datepicker.Format = "MM/dd/yy";

			Button clearDateButton = new Button();
			clearDateButton.Clicked += (s, e) =>
			{
				// With no award selected, Clear Date closes the page without saving anything.
				if (PickerAwards.SelectedIndex == -1)
				{
					Navigation.PopAsync();
					return;
				}

				Changes ch = new Changes();

				ch.ID = id;
				ch.TSIRecno = pageData.pageScout.TSIRecno;
				ch.ScoutName = pageData.pageScout.Name;
				ch.Item = "SpecialAward";
				ch.ItemNumber = " ";
				ch.Description = PickerAwards.Items[PickerAwards.SelectedIndex];
				ch.Value = "__/__/__";

				DateChanged(ch);
			};
			clearDateButton.Text = "Clear Date";

			Button okButton = new Button();
			okButton.Clicked += (s, e) =>
			{
				Changes ch = new Changes();

				ch.ID = id;
				ch.TSIRecno = pageData.pageScout.TSIRecno;
				ch.ScoutName = pageData.pageScout.Name;
				ch.Item = "SpecialAward";
				ch.ItemNumber = " ";
				ch.Description = PickerAwards.Items[PickerAwards.SelectedIndex];
				ch.Value = _datepicker.Date.ToString("MM/dd/yy");

				DateChanged(ch);
			};
			okButton.Text = "OK";


			stackLayout.Children.Add(header);

			stackLayout.Children.Add(LabelAwards);

			stackLayout.Children.Add(PickerAwards);
			stackLayout.Children.Add(_datepicker);

			stackLayout.Children.Add(clearDateButton);
			stackLayout.Children.Add(okButton);

			stackLayout.Spacing = 15;

			Content = stackLayout;

		}

		void DateChanged(Changes change)
		{
			change.Uploaded = false;
			TSIFunctions.SaveChange(change);
			Navigation.PopAsync();
		}
	}
}
