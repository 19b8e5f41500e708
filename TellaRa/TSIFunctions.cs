using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using TellaRa.Models;
using Xamarin.Forms;

namespace TellaRa
{
	/// <summary>
	/// Helpers shared by the pages: string and date formatting, server messages, permissions, the
	/// pending Changes table, award completion dates and phone actions.
	/// </summary>
	public static class TSIFunctions
	{
		// The Permissions.DatabaseVersion of the LanroLix Web data this build reads.
		const int SupportedDatabaseVersion = 1;

		/// <summary>
		/// RDate returns this for an empty value, so CompleteDates shows it for an award that is
		/// not complete.
		/// </summary>
		const string NoDate = "__/__/__";

		#region Strings and dates
		public static bool IsDate(this string value)
		{
			DateTime date;
			return DateTime.TryParse(value, out date);
		}

		public static bool IsNumeric(this string value)
		{
			double number;
			return double.TryParse(value, out number);
		}

		public static string Left(this string value, int length)
		{
			// Null and short values come back unchanged; "abcdef".Left(3) is "abc". A negative
			// length throws from Substring.
			if (value == null || value.Length <= length)
				return value;
			return value.Substring(0, length);
		}

		// The date as the date pickers write it (MM/dd/yy), "__/__/__" when there is none.
		public static string RDate(this string value)
		{
			if (string.IsNullOrEmpty(value))
				return NoDate;
			DateTime date;
			// Parsing uses the current culture. A non-empty value that does not parse is returned
			// as it was.
			if (DateTime.TryParse(value, out date))
				return date.ToString("MM/dd/yy");
			return value;
		}

		/// <summary>
		/// yyyyMMdd makes ordinal string order match date order: "9/5/2016" becomes "20160905".
		/// Non-dates come back unchanged and compare as plain text.
		/// </summary>
		public static string ConvertToSortDate(string value)
		{
			if (IsDate(value))
				return Convert.ToDateTime(value).ToString("yyyyMMdd");
			return value;
		}

		// One URL path segment; the sync service decodes it with Uri.UnescapeDataString.
		public static string EncodeString(string value)
		{
			return Uri.EscapeDataString(value ?? "");
		}

		public static string MBLabel(string badgeName)
		{
			// With no name the label is 20 underscores then "MB", a blank line to fill in.
			if (string.IsNullOrEmpty(badgeName))
				return new string('_', 20) + "MB";
			return badgeName + " MB";
		}
		#endregion

		#region Server and permissions
		// Title "" when there is nothing to show: no message, or one the caller handles itself.
		public static AlertMessage CheckServerMessage(string message)
		{
			AlertMessage alert = new AlertMessage();
			// MOBILEOFF and UPDATETMWEB get no alert here because UploadDownload.syncData shows
			// its own text for each.
			if (string.IsNullOrEmpty(message) || message == "MOBILEOFF" || message == "UPDATETMWEB")
				return alert;
			alert.Title = "LanroLix Web";
			alert.Text = message;
			alert.Accept = "OK";
			return alert;
		}

		public static bool CheckDatabaseversion(Permissions permissions)
		{
			// The -1 from StoredPermissions never matches, so a device that has not synced fails
			// this check.
			return permissions.DatabaseVersion == SupportedDatabaseVersion;
		}

		public static Task<Permissions> GetPermissions()
		{
			// This only reads the stored row, so the returned Task is already complete.
			return Task.FromResult(StoredPermissions());
		}

		static Permissions StoredPermissions()
		{
			Permissions permissions = null;
			try
			{
				// A SQLiteException here is treated like having no row.
				permissions = App.Database.GetPermissions().FirstOrDefault();
			}
			catch (SQLiteException)
			{
			}
			if (permissions == null)
			{
				// Not synced yet.
				permissions = new Permissions
				{
					DatabaseVersion = -1,
					Message = "",
					ScoutPersonal = "",
					AdultPersonal = "",
					Advancement = "",
					ScoutList = "",
					AdultList = "",
					Activities = ""
				};
			}
			return permissions;
		}

		// "" when the advancement of this record may be changed here, else the reason why not.
		public static string CheckRecordNumber(string recno)
		{
			if (string.IsNullOrEmpty(recno))
				return "This scout is not yet on your LanroLix Web site. Please sync before changing the scout's advancement.";
			// A null Advancement counts as no access. Any value other than NONE or READ, in any
			// case, allows writing.
			string access = (StoredPermissions().Advancement ?? "").ToUpper();
			if (access == "" || access == "NONE" || access == "READ")
				return "Your LanroLix Web 'UserID' does not have write access to Advancement.";
			return "";
		}
		#endregion

		#region Changes
		// The pending change for the probe's record, Item and ItemNumber ("all" = any ItemNumber).
		// A probe without an ItemNumber (a special award from the sync) is matched on Description and OldValue.
		public static Changes CheckChanges(Changes probe, List<Changes> list = null)
		{
			if (list == null)
				list = App.Database.GetChanges().ToList();
			foreach (Changes change in list)
			{
				// The first match in list order wins. Duplicates beyond it are never returned.
				if (change.TSIRecno != probe.TSIRecno || change.Item != probe.Item)
					continue;
				if (string.IsNullOrEmpty(probe.ItemNumber))
				{
					if (change.Description == probe.Description && change.OldValue == probe.OldValue)
						return change;
				}
				else if (probe.ItemNumber == "all" || change.ItemNumber == probe.ItemNumber)
				{
					return change;
				}
			}
			return null;
		}

		// Adds the change, or replaces the one already kept for the same thing.
		// A special award is one change per award (its ItemNumber is only a list position);
		// a swimming level is one change per scout.
		public static void SaveChange(Changes change)
		{
			// Reusing the kept row's ID is what turns the save into a replace; 0 is used when
			// nothing matches. The ID on the argument itself is overwritten.
			Changes existing = App.Database.GetChanges().FirstOrDefault(c => SameThing(c, change));
			change.ID = existing == null ? 0 : existing.ID;
			App.Database.SaveItem(change);
		}

		static bool SameThing(Changes kept, Changes change)
		{
			if (kept.TSIRecno != change.TSIRecno || kept.Item != change.Item)
				return false;
			// Any two swimming changes for one scout are the same thing, whatever their level or
			// date.
			if (change.Item == "ScoutSwimming")
				return true;
			if (change.Item == "SpecialAward")
				return kept.Description == change.Description;
			return kept.ItemNumber == change.ItemNumber;
		}

		public static List<Changes> GetItemsFromChanges(string recno, string item)
		{
			return App.Database.GetChanges().Where(c => c.TSIRecno == recno && c.Item == item).ToList();
		}

		public static List<Changes> GetItemsFromChangesByDescription(string description, string item)
		{
			return App.Database.GetChanges().Where(c => c.Description == description && c.Item == item).ToList();
		}
		#endregion

		#region NOA and Nova
		// Per award i of AdvLabels.NOA: the date Adv.NOA{i} shows it completed, else "__/__/__".
		public static List<string> GetNOACompleteDates(Adv adv)
		{
			AdvLabels labels = App.Database.GetAdvLabels() ?? new AdvLabels();
			return CompleteDates(
				new[] { adv.NOA0, adv.NOA1, adv.NOA2, adv.NOA3, adv.NOA4, adv.NOA5, adv.NOA6 },
				new[] { labels.NOA0, labels.NOA1, labels.NOA2, labels.NOA3, labels.NOA4, labels.NOA5, labels.NOA6 });
		}

		// Per award i of AdvLabels.Nova: the date Adv.Nova{i} shows it completed, else "__/__/__".
		public static List<string> GetNovaCompleteDates(Adv adv)
		{
			AdvLabels labels = App.Database.GetAdvLabels() ?? new AdvLabels();
			return CompleteDates(
				new[] { adv.Nova0, adv.Nova1, adv.Nova2, adv.Nova3, adv.Nova4, adv.Nova5,
					adv.Nova6, adv.Nova7, adv.Nova8, adv.Nova9, adv.Nova10, adv.Nova11 },
				new[] { labels.Nova0, labels.Nova1, labels.Nova2, labels.Nova3, labels.Nova4, labels.Nova5,
					labels.Nova6, labels.Nova7, labels.Nova8, labels.Nova9, labels.Nova10, labels.Nova11 });
		}

		// Each award's slots hold the dates of its labels, tab separated; a label ending in a space
		// is a heading and carries no date. The award is complete when every other label has a date,
		// and was completed on the latest of them.
		static List<string> CompleteDates(string[] awards, string[] labels)
		{
			List<string> result = new List<string>();
			for (int i = 0; i < awards.Length; i++)
			{
				// A null slot or label splits to a single empty label. It is skipped, so that
				// award shows "__/__/__".
				string[] dates = (awards[i] ?? "").Split('\t');
				string[] names = (labels[i] ?? "").Split('\t');
				string completed = "";
				for (int x = 0; x < names.Length; x++)
				{
					if (names[x] == "" || names[x].EndsWith(" "))
						continue;
					// Missing trailing dates count as blank and make the award incomplete.
					string date = x < dates.Length ? dates[x] : "";
					if (!IsDate(date))
					{
						completed = "";
						break;
					}
					// Comparing sort keys keeps the latest date: with "03/01/16" and "11/20/15"
					// the keys are 20160301 and 20151120, so "03/01/16" is kept.
					if (completed == "" || string.CompareOrdinal(ConvertToSortDate(date), ConvertToSortDate(completed)) > 0)
						completed = date;
				}
				result.Add(RDate(completed));
			}
			return result;
		}
		#endregion

		#region Phone
		/// <summary>
		/// Returns "" on success, otherwise a message to show. No exception leaves these phone
		/// helpers.
		/// </summary>
		public static string Call(string name, string number)
		{
			try
			{
				Phone().Call(name, number);
			}
			catch (Exception e)
			{
				return "Unable to call " + number + ". " + e.Message;
			}
			return "";
		}

		public static string Text(string number)
		{
			try
			{
				MyPhoneService phone = Phone();
				// A device that cannot send gets a message, and no send is attempted.
				if (!phone.CanSend)
					return "This device cannot send text messages.";
				phone.SMS(number, "");
			}
			catch (Exception e)
			{
				return "Unable to text " + number + ". " + e.Message;
			}
			return "";
		}

		public static string Email(string subject, string body, bool html, string to, IEnumerable<string> attachments = null)
		{
			try
			{
				MyPhoneService phone = Phone();
				if (!phone.CanSend)
					return "This device cannot send e-mail.";
				phone.Email(subject, body, html, to, attachments);
			}
			catch (Exception e)
			{
				return "Unable to e-mail " + to + ". " + e.Message;
			}
			return "";
		}

		static MyPhoneService Phone()
		{
			// With no platform implementation registered this throws, so the caller's catch turns
			// it into a message.
			MyPhoneService phone = DependencyService.Get<MyPhoneService>();
			if (phone == null)
				throw new InvalidOperationException("This device has no phone service.");
			return phone;
		}
		#endregion
	}
}
