// Replacement stand-in of the LanroLix Web sync service, for running and testing TellaRa.
// It answers the calls UploadDownload (TellaRa/UploadDownload.cs) makes, as SYNC.md lists them, over a
// made-up troop (troop.json) that it keeps as plain JSON and changes in memory only. It listens on 127.0.0.1.
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyncService
{
	public sealed class SyncServer : IDisposable
	{
		const string BasePath = "/api/Sync/";
		const string NoDate = "__/__/__";
		static readonly string[] RankItems = { "Scout", "Tenderfoot", "SecondClass", "FirstClass", "Star", "Life", "Eagle",
			"ScoutNew", "TenderfootNew", "SecondClassNew", "FirstClassNew", "StarNew", "LifeNew", "EagleNew" };
		static readonly string[] MedicalFields = { "Contact1Name", "Contact1Number", "Contact2Name", "Contact2Number",
			"DoctorName", "DoctorNumber", "Insurance", "InsuranceNumber", "PolicyNumber", "PolicyGroup", "Medications",
			"Allergies", "Other", "Tetanus", "FormA", "FormB", "FormC", "FormD" };

		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		readonly JObject troop;
		readonly List<JObject> pending = new List<JObject>();

		/// <summary>e.g. "http://127.0.0.1:5077/api/Sync/", what the app's webstringBase (TELLARA_SYNC_URL) should be.</summary>
		public string BaseUrl { get; }
		public int Port { get; }
		/// <summary>Told one line per request (no credentials); null = quiet.</summary>
		public Action<string> Log { get; set; }

		SyncServer(int port, JObject data)
		{
			Port = port;
			troop = data;
			BaseUrl = "http://127.0.0.1:" + port + BasePath;
		}

		/// <summary>Starts serving a fresh copy of the data file (default: troop.json beside this assembly).
		/// Port 0 picks a free port.</summary>
		public static SyncServer Start(int port, string dataFile = null)
		{
			if (dataFile == null)
				dataFile = Path.Combine(Path.GetDirectoryName(typeof(SyncServer).Assembly.Location) ?? AppContext.BaseDirectory, "troop.json");
			JObject data = JObject.Parse(File.ReadAllText(dataFile));
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var server = new SyncServer(port, data);
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			Task.Run(server.Loop);
			return server;
		}

		/// <summary>A copy of the troop as it is now (with the changes applied so far).</summary>
		public JObject Snapshot() { lock (gate) return (JObject)troop.DeepClone(); }

		/// <summary>Uploaded changes kept but not applied (account without AutoProcess, or not understood).</summary>
		public JObject[] PendingChanges() { lock (gate) return pending.Select(c => (JObject)c.DeepClone()).ToArray(); }

		public void Dispose()
		{
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
		}

		async Task Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			int status;
			string body, call = "?";
			try
			{
				string path = context.Request.RawUrl ?? "/";
				int query = path.IndexOf('?');
				if (query >= 0)
					path = path.Substring(0, query);
				string input = "";
				if (context.Request.HasEntityBody)
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						input = reader.ReadToEnd();
				if (!path.StartsWith(BasePath, StringComparison.OrdinalIgnoreCase))
					(status, body) = (404, Message("Unknown address"));
				else
				{
					// Split the raw path first: an escaped "/" stays inside its segment.
					string[] segments = path.Substring(BasePath.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
					call = segments[0] + (segments[0].Equals("GetWebData", StringComparison.OrdinalIgnoreCase) && segments.Length > 1 ? "/" + segments[1] : "");
					lock (gate)
						(status, body) = Route(context.Request.HttpMethod, segments, input);
				}
			}
			catch (Exception e)
			{
				(status, body) = (500, Message("Server error: " + e.Message));
			}
			Log?.Invoke(context.Request.HttpMethod + " " + call + " -> " + status);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			if (status == 200)
				context.Response.StatusDescription = "OK"; // the app checks ReasonPhrase == "OK" after UploadFile
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		(int, string) Route(string method, string[] s, string input)
		{
			string op = s[0].ToLowerInvariant();
			bool post = method == "POST";
			string message;
			JObject account;
			if (op == "getmeritbadges" && s.Length == 2 && !post)
			{
				// {number} = the phone's first stored badge, or "empty" when it has none.
				if (s[1] != "empty")
					return (200, new JObject { ["version"] = "CURRENT", ["Badges"] = new JArray() }.ToString(Formatting.None));
				var details = (JObject)troop["MeritBadgeDetails"].DeepClone();
				details["Badges"] = Rows(troop["MeritBadgeDetails"]["Badges"], null);
				return (200, details.ToString(Formatting.None));
			}
			if (op == "getpermissiondata" && s.Length == 5 && !post)
			{
				account = FindAccount(s, 1, out message);
				if (account == null)
					return (200, Message(message));
				var permissions = (JObject)account["Permissions"].DeepClone();
				permissions["ID"] = 0;
				permissions["Message"] = "";
				return (200, permissions.ToString(Formatting.None));
			}
			if (op == "getwebdata" && s.Length == 6 && !post)
			{
				account = FindAccount(s, 2, out message);
				return (200, Zip(account == null ? new JObject { ["Message"] = message } : WebData(s[1], (JObject)account["Permissions"])));
			}
			if (op == "getactivitydata" && s.Length == 5 && !post)
			{
				account = FindAccount(s, 1, out message);
				var data = new JObject { ["Message"] = account == null ? message : "", ["Activity"] = account == null ? new JArray() : Rows(troop["Activities"], null) };
				return (200, data.ToString(Formatting.None));
			}
			if ((op == "uploadfile" || op == "uploadactivities") && s.Length == 5 && post)
			{
				account = FindAccount(s, 1, out message);
				if (account == null)
					return (401, Message(message));
				var permissions = (JObject)account["Permissions"];
				var rows = JArray.Parse(input == "" ? "[]" : input).OfType<JObject>().ToList();
				if (op == "uploadfile")
				{
					if (!(bool)permissions["CanUpload"])
						return (403, Message("This UserID may not upload changes."));
					int applied = 0;
					foreach (JObject change in rows)
					{
						if ((bool)permissions["AutoProcess"] && Apply(change))
							applied++;
						else
							KeepPending(change);
					}
					return (200, new JObject { ["Message"] = "", ["Applied"] = applied, ["Pending"] = rows.Count - applied }.ToString(Formatting.None));
				}
				string access = ((string)permissions["Activities"] ?? "").ToUpperInvariant();
				if (access != "WRITE" && access != "ADD")
					return (403, Message("This UserID may not change activities."));
				foreach (JObject activity in rows)
					SaveActivity(activity);
				return (200, new JObject { ["Message"] = "", ["Saved"] = rows.Count }.ToString(Formatting.None));
			}
			return (404, Message("Unknown call"));
		}

		static string Message(string text) => new JObject { ["Message"] = text }.ToString(Formatting.None);

		// Path segments from index i: Server, CustomerNumber, UserID, Password (the last two as ConvertSpecialToASCII left them).
		JObject FindAccount(string[] s, int i, out string message)
		{
			string server = s[i], customer = s[i + 1].Trim(), user = FromAscii(s[i + 2]), password = FromAscii(s[i + 3]);
			var accounts = troop["Accounts"].OfType<JObject>()
				.Where(a => string.Equals((string)a["Server"], server, StringComparison.OrdinalIgnoreCase) && (string)a["CustomerNumber"] == customer).ToList();
			message = accounts.Count == 0 ? "Customer number " + customer + " was not found on " + server + "." : "Invalid user ID or password";
			return accounts.FirstOrDefault(a => string.Equals((string)a["UserID"], user, StringComparison.OrdinalIgnoreCase) && (string)a["Password"] == password);
		}

		// Undoes the app's ConvertSpecialToASCII: "(NN)" -> the character with code NN.
		static string FromAscii(string text) =>
			Regex.Replace(text, @"\((\d{1,5})\)", m => ((char)int.Parse(m.Groups[1].Value)).ToString());

		JObject WebData(string kind, JObject permissions)
		{
			var web = new JObject { ["Message"] = "" };
			switch (kind.ToLowerInvariant())
			{
				case "members": web["members"] = Rows(troop["members"], null); break;
				case "adultlist":
					web["adultList"] = List(troop["adultList"], permissions, "AdultList", "AdultMedical");
					web["MBCList"] = Rows(troop["MBCList"], null);
					break;
				case "scoutlist": web["scoutList"] = List(troop["scoutList"], permissions, "ScoutList", "ScoutMedical"); break;
				case "misclabels": web["MiscLabels"] = Row(troop["MiscLabels"]); break;
				case "advlabels": web["AdvanceLabels"] = Row(troop["AdvanceLabels"]); break;
				case "adv": web["AdvList"] = Rows(troop["AdvList"], null); break;
				case "meritbadges":
					web["Partials"] = Rows(troop["Partials"], null);
					web["MeritBadges"] = Rows(troop["MeritBadges"], null);
					break;
				default: web["Message"] = "Unknown data: " + kind; break;
			}
			return web;
		}

		// Scouts or adults as the account may see them: none for list access NONE, medical fields hidden without medical access.
		static JArray List(JToken rows, JObject permissions, string listAccess, string medicalAccess)
		{
			if (((string)permissions[listAccess] ?? "").ToUpperInvariant() == "NONE")
				return new JArray();
			bool medical = (bool)permissions[medicalAccess];
			return Rows(rows, row =>
			{
				if (!medical)
					foreach (string field in MedicalFields)
						row[field] = "PROTECTED";
			});
		}

		// Copies of the rows, each with ID 0 (the app inserts them into fresh tables).
		static JArray Rows(JToken rows, Action<JObject> edit)
		{
			var result = new JArray();
			foreach (JObject row in rows.OfType<JObject>())
			{
				JObject copy = Row(row);
				edit?.Invoke(copy);
				result.Add(copy);
			}
			return result;
		}

		static JObject Row(JToken row)
		{
			var copy = (JObject)row.DeepClone();
			copy["ID"] = 0;
			return copy;
		}

		// GetWebData answers: JSON of a byte[] (a base64 string) holding GZip of the UTF-8 JSON WebData.
		static string Zip(JObject web)
		{
			byte[] json = Encoding.UTF8.GetBytes(web.ToString(Formatting.None));
			using var zipped = new MemoryStream();
			using (var gzip = new GZipStream(zipped, CompressionLevel.Optimal, true))
				gzip.Write(json, 0, json.Length);
			return JsonConvert.SerializeObject(zipped.ToArray());
		}

		static string Str(JToken row, string field) => (string)row[field] ?? "";

		JObject Find(string list, string recno) =>
			troop[list].OfType<JObject>().FirstOrDefault(r => Str(r, "TSIRecno") == recno);

		void KeepPending(JObject change)
		{
			var copy = (JObject)change.DeepClone();
			copy.Remove("ID");
			string Key(JObject c) => Str(c, "TSIRecno") + "|" + Str(c, "Item") + "|" + (Str(c, "Item") == "ScoutSwimming" ? ""
				: Str(c, "Item") == "SpecialAward" ? Str(c, "Description") : Str(c, "ItemNumber"));
			pending.RemoveAll(c => Key(c) == Key(copy));
			pending.Add(copy);
		}

		// Writes one uploaded change into the troop where the app reads it back at the next download
		// (UploadDownload.RemoveFromChangesTable). False when it is not understood.
		bool Apply(JObject change)
		{
			string recno = Str(change, "TSIRecno"), item = Str(change, "Item"), number = Str(change, "ItemNumber"), value = Str(change, "Value");
			string date = value == NoDate ? "" : value;
			JObject adv = Find("AdvList", recno);
			if (item == "ScoutSwimming")
			{
				JObject scout = Find("scoutList", recno);
				if (scout == null)
					return false;
				if (int.TryParse(number, out _))
					scout["SwimmingLevel"] = number; // "all" = the date was cleared
				scout["SwimmingDate"] = date;
				return true;
			}
			if (item == "PartialNEW")
				return FindPartial(recno, number, null) != null || AddPartial(recno, number, Str(change, "Description"), Str(change, "Info"), null) != null;
			if (item == "Partial")
				return ApplyPartial(change, recno, number, date);
			if (adv == null)
				return false;
			if (RankItems.Contains(item) || Regex.IsMatch(item, @"^(Nova([0-9]|1[01])|NOA[0-6])$"))
				return SetSlot(adv, item, number, date);
			if (item == "Palm" || item == "PalmNew")
			{
				// ItemNumber "slot,palm": only the current palm has slots; earlier palms are done already.
				string[] p = number.Split(',');
				if (p.Length != 2 || !int.TryParse(p[1], out int palm))
					return false;
				return palm != (int)adv["CurrentPalmNum"] || SetSlot(adv, item == "Palm" ? "CurrentPalm" : "CurrentPalmNew", p[0], date);
			}
			if (item == "MeritBadge")
				return ApplyBadge(adv, number, date);
			if (item == "SpecialAward")
				return ApplyAward(adv, Str(change, "Description"), Str(change, "OldValue"), date);
			return false;
		}

		// Tab-separated slots, one per requirement label, ending with a tab.
		static bool SetSlot(JObject row, string field, string index, string value)
		{
			if (!int.TryParse(index, out int i) || i < 0 || i > 500)
				return false;
			var slots = Str(row, field).Split('\t').ToList();
			while (slots.Count < i + 2)
				slots.Add("");
			slots[i] = value;
			row[field] = string.Join("\t", slots);
			return true;
		}

		// BadgeList/DateList/RPList run parallel; an empty slot is badge "0" with no date. Slots 0-5 Star, 6-10 Life,
		// 11-20 Eagle, then 5 per palm: a new badge takes the first empty slot (else goes at the end).
		static bool ApplyBadge(JObject adv, string number, string date)
		{
			if (!int.TryParse(number, out _))
				return false;
			var badges = Str(adv, "BadgeList").Split('\t').ToList();
			var dates = Str(adv, "DateList").Split('\t').ToList();
			var rps = Str(adv, "RPList").Split('\t').ToList();
			int count = Math.Max(badges.Count, Math.Max(dates.Count, rps.Count));
			foreach (var list in new[] { badges, dates, rps })
				while (list.Count < count)
					list.Add(list == badges ? "0" : "");
			int i = badges.IndexOf(number);
			if (date == "")
			{
				if (i >= 0)
					(badges[i], dates[i], rps[i]) = ("0", "", "");
			}
			else
			{
				if (i < 0)
				{
					i = badges.FindIndex(b => b == "0" || b == "");
					if (i < 0)
					{
						i = badges.Count;
						badges.Add("0"); dates.Add(""); rps.Add("");
					}
					badges[i] = number;
				}
				dates[i] = date;
			}
			adv["BadgeList"] = string.Join("\t", badges);
			adv["DateList"] = string.Join("\t", dates);
			adv["RPList"] = string.Join("\t", rps);
			return true;
		}

		// Adv.SpecialAwards: tab-separated entries; the app takes the last 9 characters of each as the date
		// (MM/dd/yy) and one closing character, the rest as the award's name: name + date + " ".
		static bool ApplyAward(JObject adv, string name, string oldDate, string date)
		{
			if (name == "" || (date != "" && date.Length != 8))
				return false;
			var entries = Str(adv, "SpecialAwards").Split('\t').Where(e => e.Length > 9).ToList();
			if (oldDate.Length == 8 && oldDate != date)
				entries.Remove(name + oldDate + " ");
			if (date != "" && !entries.Contains(name + date + " "))
				entries.Add(name + date + " ");
			adv["SpecialAwards"] = string.Join("\t", entries);
			return true;
		}

		// ItemNumber "badge,START|LAST|requirement index,year"; a requirement's Value is "True" or "False".
		bool ApplyPartial(JObject change, string recno, string number, string date)
		{
			string[] p = number.Split(',');
			if (p.Length < 3)
				return false;
			JObject partial = FindPartial(recno, p[0], p[2]) ?? AddPartial(recno, p[0], null, Str(change, "Info"), p[2]);
			if (partial == null)
				return false;
			if (p[1] == "START")
				partial["StartDate"] = date;
			else if (p[1] == "LAST")
				partial["LastProgress"] = date;
			else if (int.TryParse(p[1], out int i) && i >= 0 && i < 500)
			{
				char[] flags = Str(partial, "ReqtsComplete").PadRight(Math.Max(100, i + 1), '0').ToCharArray();
				flags[i] = Str(change, "Value") == "True" ? '1' : '0';
				partial["ReqtsComplete"] = new string(flags);
			}
			else
				return false;
			return true;
		}

		JObject FindPartial(string recno, string badge, string year)
		{
			var mine = troop["Partials"].OfType<JObject>().Where(r => Str(r, "TSIRecno") == recno && Str(r, "BadgeNumber") == badge).ToList();
			return mine.FirstOrDefault(r => year == null || Str(r, "Year") == year) ?? mine.FirstOrDefault();
		}

		// A new partial badge; its year and requirement list come from the change's Info ("year\treqts")
		// or from the troop's merit badge library.
		JObject AddPartial(string recno, string badge, string name, string info, string year)
		{
			JObject library = troop["MeritBadges"].OfType<JObject>().FirstOrDefault(b => Str(b, "Number") == badge);
			if (Find("scoutList", recno) == null || (library == null && string.IsNullOrEmpty(name)))
				return null;
			string[] parts = info.Split('\t');
			string reqts = parts.Length > 1 ? parts[1] : library == null ? "" : Str(library, "Requirements");
			var partial = new JObject
			{
				["TSIRecno"] = recno,
				["BadgeNumber"] = badge,
				["BadgeName"] = string.IsNullOrEmpty(name) ? Str(library, "Name") : name,
				["ReqtsComplete"] = new string('0', Math.Max(100, reqts.Split(',').Length)),
				["StartDate"] = "",
				["LastProgress"] = "",
				["Year"] = parts.Length > 1 && parts[0] != "" ? parts[0] : year ?? (library == null ? "" : Str(library, "Year")),
				["ReqtList"] = reqts,
				["Remarks"] = "",
				["Update"] = ""
			};
			((JArray)troop["Partials"]).Add(partial);
			return partial;
		}

		// An uploaded activity replaces the one with its record number; a new one ("-1") gets the next number.
		void SaveActivity(JObject uploaded)
		{
			var activities = (JArray)troop["Activities"];
			var activity = (JObject)uploaded.DeepClone();
			activity.Remove("ID");
			activity["Updated"] = "";
			foreach (string field in new[] { "ScoutUpdated", "AdultUpdated" })
				activity[field] = string.Join("\t", Str(activity, field).Split('\t').Select(_ => ""));
			string recno = Str(activity, "TSIRecno");
			JObject existing = recno == "" || recno == "-1" ? null : Find("Activities", recno);
			if (existing != null)
			{
				existing.Replace(activity);
				return;
			}
			if (recno == "" || recno == "-1")
				activity["TSIRecno"] = (activities.Select(a => int.TryParse(Str(a, "TSIRecno"), out int n) ? n : 0).DefaultIfEmpty(500).Max() + 1).ToString();
			activities.Add(activity);
		}
	}
}
