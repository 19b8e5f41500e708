/*
 * Shows an activity's scouts, then its adults, each row with its attendance marker, and toggles a
 * member's marker on tap. Per group, the activity keeps parallel tab-separated strings of record
 * numbers, markers and updated flags. Slot i of each string belongs to the member at position i of
 * the record numbers. Mark rewrites the tapped slot in the markers and updated strings, flags the
 * activity as updated and saves it. It then reloads the list so the new marker shows.
 */
using System.Collections.Generic;
using System.Linq;

using TellaRa.Formats;
using TellaRa.Models;

using Xamarin.Forms;

namespace TellaRa
{
	// the activity's scouts and adults; tapping one marks or unmarks that member present
	public class Attendance : TMContentPage
	{
		Activity _activity;
		ListView LV;

		async void LoadToolBar()
		{
			ToolbarItems.Add (new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command (goHome) });
		}

		async void goHome()
		{
			await Navigation.PopToRootAsync ();
		}

		public Attendance (Activity activity) : base(true)
		{
			_activity = activity;
			LoadToolBar ();
			Title = "Attendance";

			var header = new TMHeader (true) { Text = activity.Title };
			LV = new ListView { ItemTemplate = new DataTemplate (typeof (ViewCells.AttendCell)) };
			LV.ItemTapped += (s, e) => Mark ((AttendData)e.Item);
			LoadList ();

			var layout = new TMStackLayout (false, true);
			layout.Children.Add (header);
			layout.Children.Add (LV);
			Content = layout;
		}

		void LoadList()
		{
			var members = App.Database.GetMembers ().ToList ();
			var list = new List<AttendData> ();
			AddMembers (list, members, true, _activity.ScoutRecnos, _activity.ScoutMarkers);
			AddMembers (list, members, false, _activity.AdultRecnos, _activity.AdultMarkers);
			LV.ItemsSource = list;
		}

		/// <summary>
		/// Adds one row per record number in order; Slot is that number's position in the tab list.
		/// </summary>
		static void AddMembers(List<AttendData> list, List<Members> members, bool scout, string recnos, string markers)
		{
			if (string.IsNullOrEmpty (recnos))
				return;
			string[] recno = recnos.Split ('\t');
			// The markers may hold fewer slots than there are record numbers, so they are padded
			// with "" to match.
			string[] marker = Slots (markers, recno.Length);
			for (int i = 0; i < recno.Length; i++)
			{
				// A scout row matches only members of Type "scout", and an adult row matches any
				// other type. With no match, the row shows the record number as its name.
				var member = members.FirstOrDefault (m => m.TSIRecno == recno[i] && (m.Type == "scout") == scout);
				list.Add (new AttendData { Scout = scout, Slot = i, name = member == null ? recno[i] : member.Name, Marker = marker[i] });
			}
		}

		// a tab-separated list with one slot for each member
		static string[] Slots(string list, int count)
		{
			var slots = (list ?? "").Split ('\t').ToList ();
			// This only pads and never trims: "X" with count 3 gives ["X", "", ""].
			while (slots.Count < count)
				slots.Add ("");
			return slots.ToArray ();
		}

		void Mark(AttendData item)
		{
			string recnos = item.Scout ? _activity.ScoutRecnos : _activity.AdultRecnos;
			int count = recnos.Split ('\t').Length;
			string[] markers = Slots (item.Scout ? _activity.ScoutMarkers : _activity.AdultMarkers, count);
			string[] updated = Slots (item.Scout ? _activity.ScoutUpdated : _activity.AdultUpdated, count);

			// Toggle: an empty or "*" marker becomes "X", and any other marker, including "X", is
			// cleared to "".
			markers[item.Slot] = string.IsNullOrEmpty (item.Marker) || item.Marker == "*" ? "X" : "";
			// The updated slot records that this member was changed and stays "yes" even if the
			// marker is toggled back.
			updated[item.Slot] = "yes";

			if (item.Scout)
			{
				_activity.ScoutMarkers = string.Join ("\t", markers);
				_activity.ScoutUpdated = string.Join ("\t", updated);
			}
			else
			{
				_activity.AdultMarkers = string.Join ("\t", markers);
				_activity.AdultUpdated = string.Join ("\t", updated);
			}
			// Besides the per-slot flags, the activity as a whole is flagged as updated before
			// saving.
			_activity.Updated = "yes";
			App.Database.SaveItem (_activity);
			// Rows are rebuilt from the saved strings, so the tapped row's Marker reflects the
			// toggle.
			LoadList ();
		}

		/// <summary>
		/// One list row; Scout picks which group's tab lists Slot indexes into.
		/// </summary>
		class AttendData
		{
			public bool Scout { get; set; }
			public int Slot { get; set; }
			public string name { get; set; }
			public string Marker { get; set; }
		}
	}
}
