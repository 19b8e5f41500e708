/*
 * Lists a scout's partially done merit badges, each with the requirements already complete, and
 * opens one in AdvPartialMB when tapped. LoadPage builds the list view once. LoadList refills it
 * on every OnAppearing, so badges added through the Add button's AdvPartialAdd page show on
 * return. Each row's Id is its index into the sorted partials field, and the tap handler uses it
 * to find the badge. Partials and the rows must therefore be rebuilt together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using TellaRa.Formats;
using TellaRa.Models;
using TellaRa.ViewCells;

namespace TellaRa
{
	public class AdvPartialMBList : TMContentPage
	{
		AdvPageData _pageData;
		TMRepPartialList LV;
		/// <summary>
		/// Sorted by badge name; the row with Id i stands for partials[i].
		/// </summary>
		List<PartialMB> partials;

		public AdvPartialMBList(AdvPageData pageData) : base(true)
		{
			_pageData = pageData;
			LoadToolBar();
			LoadPage();
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			LoadList();
		}
		async void LoadToolBar()
		{
			ToolbarItems.Add(new ToolbarItem { Icon = "add.png", Name = "Add", Command = new Command(AddNew) });
			ToolbarItems.Add(new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) });
		}
		async void goHome()
		{
			await Navigation.PopToRootAsync();
		}
		async void AddNew()
		{
			await Navigation.PushAsync(new AdvPartialAdd(_pageData));
		}
		void LoadPage()
		{
			Title = "Partial MBs";
			var ScoutName = new TMLabel(true);
			ScoutName.FontAttributes = FontAttributes.Bold;
			ScoutName.Text = _pageData.pageScout.Name;
			var Header = new TMHeader(true);
			Header.Text = "Partial Merit Badges";
			LV = new TMRepPartialList();
			LV.ItemTapped += async (object sender, ItemTappedEventArgs args) =>
			{
				var item = args.Item as ReportPartialMBData;
				// Clearing the selection lets the same row be tapped again.
				LV.SelectedItem = null;
				// The "No partial merit badges." placeholder has no SortString, so tapping it does
				// nothing.
				if (item == null || item.SortString == null)
					return;
				await Navigation.PushAsync(new AdvPartialMB(partials[item.Id], _pageData.pageScout.Name));
			};
			var layout = new TMStackLayout(true, true);
			layout.Children.Add(ScoutName);
			layout.Children.Add(Header);
			layout.Children.Add(LV);
			Content = layout;
		}
		void LoadList()
		{
			// the synced partials plus those added here and not yet synced (built as RepPartialMB does)
			partials = (_pageData.Partials ?? new List<PartialMB>()).ToList();
			// The catalogue, searched by badge number for each pending addition.
			var mbs = AdvMeritBadge.GetAllBadges(true, false);
			foreach (var item in TSIFunctions.GetItemsFromChanges(_pageData.pageScout.TSIRecno, "PartialNEW"))
			{
				var mbInfo = mbs.FirstOrDefault(b => b.Number == item.ItemNumber);
				// A pending addition is skipped when its badge is not in the catalogue or already
				// has a partial, so each badge appears once.
				if (mbInfo == null || partials.Any(p => p.BadgeNumber == item.ItemNumber))
					continue;
				// New entries take IDs after the current count and start with 100 '0' flags. Their
				// requirement list and year come from the catalogue badge.
				partials.Add(new PartialMB {
					ID = partials.Count + 1, TSIRecno = item.TSIRecno, BadgeName = item.Description, BadgeNumber = item.ItemNumber,
					ReqtList = mbInfo.Reqts, Year = mbInfo.Year, ReqtsComplete = new string('0', 100),
					Remarks = "", LastProgress = "", StartDate = "", Update = item.Uploaded.ToString() });
			}
			partials = partials.OrderBy(p => p.BadgeName).ToList();
			var rows = new List<ReportPartialMBData>();
			for (int i = 0; i < partials.Count; i++)
			{
				var p = partials[i];
				var reqts = (p.ReqtList ?? "").Split(',');
				var done = new List<string>();
				// Requirement k is done when flag k of ReqtsComplete is '1', or when a pending
				// "Partial" change for "badge,k,year" holds "True". For example, ReqtList
				// "1,2a,2b" with flags "010" gives "Complete: 2a".
				for (int k = 0; k < reqts.Length; k++)
				{
					if ((k < (p.ReqtsComplete ?? "").Length && p.ReqtsComplete[k] == '1')
						|| TSIFunctions.CheckChanges(new Changes { TSIRecno = p.TSIRecno, Item = "Partial", ItemNumber = p.BadgeNumber + "," + k + "," + p.Year, Description = p.BadgeName })?.Value == "True")
						done.Add(reqts[k]);
				}
				rows.Add(new ReportPartialMBData {
					Id = i, Name = p.BadgeName + " (" + p.Year + ")", SortString = p.BadgeName,
					Details = "Complete: " + string.Join(", ", done) });
			}
			// With no partials, one placeholder row keeps the list from being blank.
			if (rows.Count == 0)
				rows.Add(new ReportPartialMBData { Name = "No partial merit badges." });
			LV.ItemsSource = rows;
		}
	}
}
