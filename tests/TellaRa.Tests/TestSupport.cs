// Test helpers: the app on a fresh stand-in phone (HOME in a new folder), the sync replacement on a free
// loopback port, and finding an element on the phone's screen by its text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using StandInPhone;
using SyncService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TellaRa.Tests
{
	public static class TestSupport
	{
		// the LanroLix Web 2.0 account of stubs/SyncService/troop.json
		public const string Customer = "1001", User = "leader", Password = "scout(pass)!";

		/// <summary>The app launched on a phone with no data.</summary>
		public static Phone NewPhone()
		{
			// A new folder per phone means no TellaRa.db3 is carried over from an earlier test.
			var home = Path.Combine(Path.GetTempPath(), "tellara-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(home, "Documents"));   // the Personal folder, where the app keeps TellaRa.db3
			// HOME is shared by the whole process, so tests running at once would share a phone
			// folder. Parallelization is disabled for the assembly.
			Environment.SetEnvironmentVariable("HOME", home);
			return Phone.Start();
		}

		/// <summary>The sync replacement on a free loopback port (0), the app pointed at it; the troop's activities dated from today.</summary>
		public static SyncServer StartServer() => PhoneSteps.Restart(SyncServer.Start(0), ActivitiesFromToday);

		/// <summary>The activities keep their spacing, moved so that the last is 30 days ahead: inside the activity list's
		/// last six months whatever day the tests run.</summary>
		static void ActivitiesFromToday(JObject troop)
		{
			DateTime Start(JToken activity) => DateTime.Parse((string)activity["SortString"], CultureInfo.InvariantCulture);
			// Only the dates shift, so the times of day stay as they are. For example, if the
			// latest activity falls 100 days before today+30, every activity moves 100 days later.
			var shift = DateTime.Today.AddDays(30) - troop["Activities"].Max(a => Start(a).Date);
			foreach (var activity in troop["Activities"])
			{
				var start = Start(activity) + shift;
				activity["StartDate"] = start.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
				// The "s" pattern is the same in every culture and sorts as text in date order,
				// and Start can parse it again.
				activity["SortString"] = start.ToString("s");
				activity["Name"] = start.ToString("ddd, MMM d yyyy", CultureInfo.InvariantCulture) + "   (" + activity["StartTime"] + ")";
			}
		}

		/// <summary>Settings > LanroLix Web 2.0 Settings filled in and saved (the page's own alerts left for the caller).</summary>
		public static string SaveSettings(this Phone phone, string customer, string user, string password, string site = "LanroLix Web 2.0 Settings")
		{
			phone.Do("toolbar Settings");
			phone.Tap(site);
			// This alert is answered only when it is shown.
			if (phone.Screen.Contains("** Settings:")) phone.Do("answer OK");
			// The input field is the element right after its label.
			phone.Do($"type {phone.Find("Customer#:") + 1} {customer}");
			phone.Do($"type {phone.Find("UserID:") + 1} {user}");
			phone.Do($"type {phone.Find("Password:") + 1} {password}");
			return phone.Tap("Save Changes");
		}

		/// <summary>A phone whose settings are saved for the account and that has synced once: back on the main page.</summary>
		public static Phone SyncedPhone(string customer = Customer, string user = User, string password = Password)
		{
			var phone = NewPhone();
			Assert.Contains("New UserID", phone.SaveSettings(customer, user, password));
			phone.Do("answer Yes");
			Assert.Contains("Sync Complete", phone.Tap("SyncBoard.png"));
			phone.Do("answer OK");
			phone.Do("toolbar Home");
			return phone;
		}

		/// <summary>A phone set up for the older site (TroopMasterWeb3: changes kept for approval) that has synced once: back on the main page.</summary>
		public static Phone OldSitePhone()
		{
			var phone = NewPhone();
			Assert.Contains("New UserID", phone.SaveOldSiteSettings());
			phone.Do("answer Yes");
			Assert.Contains("Sync Complete", phone.Tap("SyncBoard.png"));
			phone.Do("answer OK");
			phone.Do("toolbar Home");
			return phone;
		}

		/// <summary>Settings > LanroLix Web Settings saved for the older site's account on TroopMasterWeb3 (the page's own alerts left for the caller).</summary>
		public static string SaveOldSiteSettings(this Phone phone)
		{
			phone.Do("toolbar Settings");
			phone.Tap("\"LanroLix Web Settings\"");
			phone.Do("answer OK");
			phone.Do($"pick {phone.Find("picker \"Server\"")} 2");
			phone.Do($"type {phone.Find("Customer#:") + 1} 2002");
			phone.Do($"type {phone.Find("UserID:") + 1} oldtimer");
			phone.Do($"type {phone.Find("Password:") + 1} knots & hitches");
			return phone.Tap("Save Changes");
		}

		/// <summary>The number of the first element whose line holds the text.</summary>
		public static int Find(this Phone phone, string text)
		{
			// Only lines starting with a digit are elements. The first match wins, so any text
			// that also appears on an earlier element's line picks that element.
			var line = phone.Screen.Split('\n').FirstOrDefault(l => l.Length > 0 && char.IsDigit(l[0]) && l.Contains(text))
				?? throw new Xunit.Sdk.XunitException($"no element '{text}' on:\n{phone.Screen}");
			return int.Parse(line.Split(' ')[0]);
		}

		public static string Tap(this Phone phone, string text) => phone.Do($"tap {phone.Find(text)}");

		/// <summary>Taps the first list row holding the text.</summary>
		public static string TapRow(this Phone phone, string text)
		{
			int list = 0;
			foreach (var line in phone.Screen.Split('\n'))
			{
				if (line.Length > 0 && char.IsDigit(line[0]) && line.Contains(" list ("))
					list = int.Parse(line.Split(' ')[0]);
				else if (line.StartsWith("    row ") && line.Contains(text))
					return phone.Do($"row {list} {line.Substring(8, line.IndexOf(':') - 8)}");
			}
			throw new Xunit.Sdk.XunitException($"no row '{text}' on:\n{phone.Screen}");
		}
	}
}
