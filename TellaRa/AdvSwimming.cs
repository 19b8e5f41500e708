/*
 * Lists every scout by name with their swimming level and date, narrowed by a level picker, and
 * opens an edit page for a tapped scout. setItemSource runs from the constructor, on each
 * appearance and on each picker change. Each time, it reads the scouts from the database again and
 * lays any pending local swimming change over the stored values before filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TellaRa
{
	public class AdvSwimming : Formats.TMContentPage
	{
		Formats.TMTextCellListView LV;
		Formats.TMPicker pickerSwimming;

		async void LoadToolBar()
		{
			var item = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome)
			};
			ToolbarItems.Add(item);
		}

		async void goHome()
		{
			await Navigation.PopToRootAsync();
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			setItemSource();
		}

		public AdvSwimming() : base(true)
		{
			LoadToolBar();
			Formats.TMHeader headerLabel = new Formats.TMHeader(true);
			headerLabel.Text = "Swimming Levels";
			Title = "Swimming Levels";
			LV = new Formats.TMTextCellListView();
			pickerSwimming = new Formats.TMPicker();
			pickerSwimming.Title = "Swimming Level";
			pickerSwimming.VerticalOptions = LayoutOptions.CenterAndExpand;
			// Picker index 0 shows everyone. Index n above 0 matches a stored SwimmingLevel of
			// n-1, so these items must keep the same order as levelnames.
			pickerSwimming.Items.Add("All Levels");
			pickerSwimming.Items.Add("Learner");
			pickerSwimming.Items.Add("Beginner");
			pickerSwimming.Items.Add("Swimmer");
			pickerSwimming.SelectedIndex = 0;
			pickerSwimming.SelectedIndexChanged += pickerSwimming_SelectedIndexChanged;
			setItemSource();

			LV.ItemTapped += async (object sender, ItemTappedEventArgs args) =>
			{
				var answer = args.Item as Models.Scout;
				if (answer == null)
					return;
				Navigation.PushAsync(new AdvSwimmingEdit(answer));
				LV.SelectedItem = null;
			};

			var layout = new Formats.TMStackLayout(true, true);
			layout.Children.Add(headerLabel);
			layout.Children.Add(pickerSwimming);
			layout.Children.Add(LV);

			Content = layout;
		}

		void pickerSwimming_SelectedIndexChanged(object sender, EventArgs e)
		{
			setItemSource();
		}

		public void setItemSource()
		{
			// Reading again from the database on each call picks up edits made on AdvSwimmingEdit.
			List<Models.Scout> filter = App.Database.GetScouts().ToList().OrderBy(o => o.Name).ToList();
			string[] levelnames = { "Learner", "Beginner", "Swimmer" };
			foreach (var s in filter)
			{
				// A pending change takes priority: its ItemNumber becomes the level and its Value
				// the date, so the filter below sees the edited level.
				Models.Changes change = TSIFunctions.CheckChanges(new Models.Changes { ID = 0, TSIRecno = s.TSIRecno, ScoutName = s.Name, Item = "ScoutSwimming", ItemNumber = "all", Description = "", Value = "__/__/__" },null);
				if (change != null) {
					s.Details = change.Description + "  --  " + change.Value;
					s.SwimmingDate = change.Value;
					s.SwimmingLevel = change.ItemNumber;
				} else {
					// SwimmingLevel holds a string index into levelnames, so "1" shows Beginner.
					// Any value outside 0 to 2 throws.
					s.Details = levelnames[Convert.ToInt32(s.SwimmingLevel)] + "  --  " + TSIFunctions.RDate(s.SwimmingDate);
				}
			}

			// Choosing Swimmer, index 3, keeps only scouts whose level is "2".
			if (pickerSwimming.SelectedIndex > 0)
				filter = filter.Where(scout => scout.SwimmingLevel == (pickerSwimming.SelectedIndex-1).ToString()).ToList();

			LV.ItemsSource = filter;
		}
	}
}
