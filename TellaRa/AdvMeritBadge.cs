/*
 * Builds an in-memory catalogue of badge rows and answers lookups over it. GetAllBadges rebuilds
 * the whole list on every call. It may append older-year rows and drop rows whose Name contains
 * '#', then sorts by Name with the newest Year first. GetBadge and GetAllBadgesWithYear are thin
 * layers over that list, and because each call creates fresh objects, callers can change what they
 * receive without affecting later calls. GetBadgeReqts works on its own: it reads an HTML page
 * embedded in the assembly, keyed by a padded number and a shortened year, and returns an HTML
 * message when no such page exists. EagleBadgeNumbers returns a fixed list of Number strings that
 * matches the starred current rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TellaRa
{
	/// <summary>
	/// Serves as both a plain data row and the home of all the static helpers. Instances have no
	/// behaviour of their own and are filled by object initializers, so every rule about filtering,
	/// ordering and lookup lives in the static methods below.
	/// </summary>
	public class AdvMeritBadge
	{
		/// <summary>
		/// Stored as text, so lookups compare strings: GetBadge finds "1" but not "01" or " 1".
		/// GetBadgeReqts takes an int instead, so a caller holding a row has to parse Number before
		/// asking for its page. Once older years are included, several rows share the same Number.
		/// </summary>
		public string Number { get; set; }
		/// <summary>
		/// Display text in which a trailing '*' or '#' is part of the value. GetAllBadges treats a
		/// '#' anywhere in it as the mark for leaving a row out. GetAllBadgesWithYear overwrites it
		/// on the copies it returns, so code that matches on Name must use rows from GetAllBadges.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Either empty or four digits in every row below. Sorting compares it as text, and for
		/// equal-length digit strings text order equals numeric order. The descending sort
		/// therefore puts the newest edition first and rows with an empty Year last within a Name.
		/// </summary>
		public string Year { get; set; }
		/// <summary>
		/// Holds comma-separated requirement ids such as "1a", "2b1", "6A.a1" or "5.1", with no
		/// spaces, and is empty on rows that list none. Nothing in this file splits or checks it,
		/// and GetBadgeReqts ignores it, reading an embedded page instead.
		/// </summary>
		public string Reqts { get; set; }

		/// <summary>
		/// Returns the requirement text for one badge edition as HTML: either the whole embedded
		/// resource or a short message with line breaks. The name argument only appears in that
		/// message and plays no part in finding the resource, so a wrong name still finds the right
		/// page.
		/// </summary>
		public static string GetBadgeReqts(int number, string year, string name)
		{
			// Resources are searched only in the assembly that defines this class. Pages have to
			// be compiled into it as embedded resources; a page in any other assembly or on disk
			// is never found.
			var assembly = typeof(AdvMeritBadge).GetTypeInfo().Assembly;
			// Joins a three-digit, zero-padded number to the year. A year shorter than four
			// characters, including an empty one, is used as it is. A longer year keeps only the
			// two characters starting at index 2. Example: number 7 with a four-character year
			// ending in "25" gives "007_25.html", and number 28 with Year "" gives "028_.html".
			// Numbers above 999 are not cut down, so 1000 gives "1000_…". A null year throws here,
			// before any lookup happens.
			var filename = number.ToString("000") + "_" + (year.Length < 4 ? year : year.Substring(2, 2)) + ".html";
			// The fallback is built first and returned unchanged if no resource matches. It
			// carries <br /> tags, so it is written for the same HTML view as the resource text.
			// The number appears here without padding, as 7 rather than 007. The name is inserted
			// without escaping, so characters such as '&' in a name reach the markup as they are.
			var reqts = "Unable to find requirements list for<br /> " + name + "<br />Number: "+number.ToString()+"<br />Year: "+year;
			// The manifest name is the root namespace, the folder name and the file name joined by
			// dots. The match is exact and case-sensitive, so a page under MBRequirements has to
			// carry exactly the name built above.
			var stream = assembly.GetManifestResourceStream("TellaRa.MBRequirements." + filename);
			// GetManifestResourceStream returns null rather than throwing when no resource has
			// that name. This null check is the only way a missing page is detected.
			if (stream == null)
			{
				// Returning here skips the reader. The caller gets the fallback message and can
				// tell it from a real page only by its content.
				return reqts;
			}
			// Disposing the reader also closes the resource stream, so the stream needs no using
			// of its own.
			using (var reader = new System.IO.StreamReader(stream))
			{
				// Replaces the fallback with the full resource text, decoded as UTF-8 unless a
				// byte order mark says otherwise. An empty resource yields an empty string, not
				// the fallback.
				reqts = reader.ReadToEnd();
			}
			return reqts;
		}

		/// <summary>
		/// Finds the current edition of one badge by its Number string. It calls GetAllBadges with
		/// the defaults, so '#' rows can be found but older-year rows cannot. Each Number appears
		/// once among the current rows, so at most one row matches. Returns null when nothing
		/// matches, including for a null argument. Every call rebuilds and sorts the full list, so
		/// repeated lookups in a loop repeat that work.
		/// </summary>
		public static AdvMeritBadge GetBadge(string badgeNumber)
		{
			// FirstOrDefault stops at the first match in sorted order. With unique current
			// Numbers, that is simply the only match.
			return GetAllBadges().FirstOrDefault(x => x.Number==badgeNumber);
		}

		/// <summary>
		/// Returns the same rows, with the same filters, as GetAllBadges, but with each Name
		/// rewritten to include its Year. This makes rows that share a Name distinguishable when
		/// previous years are included.
		/// </summary>
		public static List<AdvMeritBadge> GetAllBadgesWithYear(bool includeOutdatedBadges = true, bool includePreviousYears = false)
		{
			// Passes both flags straight through. With includePreviousYears true, several rows
			// share a Name before the rename; afterwards their Names differ by the year in
			// parentheses.
			var mbs = GetAllBadges(includeOutdatedBadges, includePreviousYears);
			// The list arrives already sorted by the original Names, and its order is not
			// recomputed after the Names change.
			foreach(var mb in mbs)
			{
				// Appends two spaces and the year in parentheses: a row named "Camping*" whose
				// Year is Y becomes "Camping*  (Y)". Rows with an empty Year end in "  ()".
				// GetAllBadges creates new objects on each call, so this change never reaches
				// later calls or GetBadge.
				mb.Name = string.Format("{0}  ({1})", mb.Name, mb.Year);
			}
			return mbs;
		}

		/// <summary>
		/// Rebuilds the catalogue on every call in a fixed order: current rows always, older
		/// editions only when includePreviousYears is true, then the '#' filter, then the sort.
		/// With the default flags, a bare call returns the current editions including '#' rows. The
		/// result is a new list owned by the caller.
		/// </summary>
		public static List<AdvMeritBadge> GetAllBadges(bool includeOutdatedBadges=true, bool includePreviousYears = false)
		{
			// Nothing is cached between calls, so every row is allocated again each time this
			// method runs.
			var mbs = new List<AdvMeritBadge>();
			// Row with Number "0" and an empty Name, Year and Reqts. An empty Name sorts before
			// any non-empty one, so this row comes first in every result. It also passes the '#'
			// filter, and GetBadge("0") returns it. GetBadgeReqts for it would look for
			// "000_.html".
			mbs.Add(new AdvMeritBadge { Number = "0", Name = "", Year = "", Reqts = "" });
			// Current-edition rows, one per Number. A '*' at the end of Name appears on exactly
			// the Numbers that EagleBadgeNumbers returns, but no code here reads the '*'. The
			// order of rows in this block does not matter because the result is sorted at the end.
			mbs.Add(new AdvMeritBadge { Number = "1", Name = "Camping*", Year = "2024", Reqts = "1a,1b,1c,2,3a,3b,3c,4a,4b,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,7a,7b,8a1,8a2,8a3,8b,8c,8d,9a,9b1,9b2,9b3,9b4,9b5,9b6,9c,10" });
			mbs.Add(new AdvMeritBadge { Number = "2", Name = "Citizenship In Community*", Year = "2025", Reqts = "1,2a1,2a2,2a3,2a4,2b,3a,3b,4a,4b,4c,5,6,7a,7b,7c,8" });
			mbs.Add(new AdvMeritBadge { Number = "3", Name = "Citizenship In Nation*", Year = "2022", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,5,6a,6b,6c,6d,6e,6f,7a,7b,7c,7d,8" });
			mbs.Add(new AdvMeritBadge { Number = "4", Name = "Citizenship In World*", Year = "2016", Reqts = "1,2,3a,3b,4a,4b,4c1,4c2,4c3,4c4,4c5,4c6,4c7,4c8,4c9,5a,5b,5c,6a,6b1,6b2,6b3,6b4,6b5,6c,7a,7b,7c,7d,7e" });
			mbs.Add(new AdvMeritBadge { Number = "5", Name = "Communication*", Year = "2019", Reqts = "1a,1b1,1b2,1b3,1b4,1c,1d,2a,2b,3,4,5,6,7a,7b,7c,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "6", Name = "Emergency Preparedness*", Year = "2025", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2b8,2b9,2b10,2b11,2b12,2b13,2b14,2b15,2b16,2b17,2b18,2b19,2b20,2b21,3a,3b,3c,4a,4b,5a,5b,5c,5d,6a,6b,6c,7,8a,8b,8c,9a1,9a2,9a3,9a4,9b,9c,9d,10a,10b,10c" });
			mbs.Add(new AdvMeritBadge { Number = "7", Name = "Environmental Science*", Year = "2025", Reqts = "1,2a,2b,3a,3b,3c,4a,4b,4c,5a,5b,5c,6a,6b,6c,7a,7b,7c,8a,8b,8c,9,10,11" });
			// Long lists are single string literals. Adding or renaming an id means editing the
			// literal in place, and nothing checks that ids are unique or well formed.
			mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2025", Reqts = "1a,1b,1c,1d,1e,1f,1g,2a,2b1,2b2,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,3k,3l,3m,3n,3o,3p,3q,4a,4b,4c,4d,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,6f,6g,7a,7b,7c,7d,7e,7f,7g,8a,8b,8c,8d1,8d2,8d3,8e1,8e2,8e3,8e4,9a,9b,9c,9d,10a,10b,10c,10d,10e,11a,11b,11c,11d,11e,11f,12a,12b,12c,12d,13a,13b,13c,13d,13e,14,15a,15b,15c,15d" });
			mbs.Add(new AdvMeritBadge { Number = "9", Name = "Lifesaving*", Year = "2021", Reqts = "1,2a,2b,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9,10,11a,11b,12,13a,13b,13c,14a,14b,15a,15b,15c,16a,16b,17" });
			mbs.Add(new AdvMeritBadge { Number = "10", Name = "Personal Fitness*", Year = "2023", Reqts = "1a1,1a2,1a3,1a4,1a5,1b,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,3k,3l,3m,3n,4a,4b,4c,4d,4e,5a,5b,5c,5d,6a,6b,7,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "11", Name = "Personal Management*", Year = "2019", Reqts = "1a,1b1,1b2,1b3,1c1,1c2,2a,2b1,2b2,2c,2d,3a,3b,3c,3d,3e,3f,3g,3h,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,6a,6b,6c,6d,7a,7b,7c,7d,7e,8a,8b,8c,8d,9a,9b,9c,9d,9e,10a,10b" });
			// Numbers 12 and 13 have no '*' and are not in EagleBadgeNumbers, so the starred rows
			// are not simply the lowest Numbers.
			mbs.Add(new AdvMeritBadge { Number = "12", Name = "Safety", Year = "2024", Reqts = "1a,1b,1c,1d,2a,2b,2c,2d,2e,3a,3b,3c,3d,4,5,6,7,8" });
			mbs.Add(new AdvMeritBadge { Number = "13", Name = "Sports", Year = "2025", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,3d,4,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b" });
			mbs.Add(new AdvMeritBadge { Number = "14", Name = "Swimming*", Year = "2024", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4,5a,5b,6a,6b,6c,6d,7a,7b,7c,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "15", Name = "American Business", Year = "2023", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d,3a,3b,3c,3d,4a,4b,4c,4d,5,6a,6b" });
			mbs.Add(new AdvMeritBadge { Number = "16", Name = "American Heritage", Year = "2020", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,6" });
			mbs.Add(new AdvMeritBadge { Number = "17", Name = "American Cultures", Year = "2006", Reqts = "1a,1b,1c,1d,1e,2,3,4,5" });
			// Ids with a capital letter and a dot, such as "6A.a1", are stored as plain text.
			// Reqts is never parsed here, so any id shape is accepted.
			mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2025", Reqts = "1,2,3,4,5a,5b,5c,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c,6D.d1,6D.d2,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c,6F.d1,6F.d2,6F.d3,6F.e,7" });
			mbs.Add(new AdvMeritBadge { Number = "19", Name = "Archery", Year = "2025", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d1,2d2,2e,3a,3b,4a,4b,4c,4d,5A.a,5A.b,5A.c,5A.d,5A.e,5A.f1,5A.f2,5B.a,5B.b,5B.c,5B.d,5B.e,5B.f1,5B.f2" });
			mbs.Add(new AdvMeritBadge { Number = "20", Name = "Architecture", Year = "2023", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,4,5" });
			mbs.Add(new AdvMeritBadge { Number = "21", Name = "Art", Year = "2014", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,4e,4f,4g,4h,4i,5a,5b,5c,6,7" });
			mbs.Add(new AdvMeritBadge { Number = "22", Name = "Astronomy", Year = "2025", Reqts = "1a,1b,1c,1d,2,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,7a,7b,7c,8a1,8a2,8a3,8a4,8b,8c,8d,8e,8f,9a,9b" });
			// Ids such as "5.1" contain a dot. Commas are the only separator in these strings, and
			// dots occur inside ids.
			mbs.Add(new AdvMeritBadge { Number = "23", Name = "Athletics", Year = "2022", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,3d,4a,4b,4c,4d,5.1,5.2,5.3,5.4,5.5,5.6,5.7,5.8,5.9,6a,6b" });
			mbs.Add(new AdvMeritBadge { Number = "24", Name = "Nuclear Science", Year = "2024", Reqts = "1a,1b,1c,1d,1e,2a,2b,3a,3b,4a,4b,4c,5a,5b,5c,6a,6b,7,8" });
			mbs.Add(new AdvMeritBadge { Number = "25", Name = "Aviation", Year = "2025", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,2a,2b,2c,3a,3b,3c,3d,3e,4a,4b,4c,4d,5a,5b,5c,5d,5e" });
			mbs.Add(new AdvMeritBadge { Number = "26", Name = "Backpacking", Year = "2024", Reqts = "1,2a,2b,3a,3b,3c,3d,4a,4b,4c,5a,5b,6a,6b,6c,7,8a,8b,8c,8d,9a,9b,9c,9d,9e,10,11a,11b,11c" });
			mbs.Add(new AdvMeritBadge { Number = "27", Name = "Basketry", Year = "2015", Reqts = "1a,1b,2a,2b,3a,3b,3c" });
			// First '#' row, with an empty Year and Reqts. With includeOutdatedBadges false it is
			// dropped. With the default flags it sorts among the other names and reaches GetBadge
			// like any row.
			mbs.Add(new AdvMeritBadge { Number = "28", Name = "Beekeeping#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "29", Name = "Bird Study", Year = "2024", Reqts = "1,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,5a,5b,5c,5d,6a,6b,6c,6d,7,8a1,8a2,8a3,8b1,8b2,8b3,8c1,8c2,8c3,8c4,9a,9b,9c,9d,10a,10b,11,12" });
			mbs.Add(new AdvMeritBadge { Number = "30", Name = "Bookbinding#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "31", Name = "Botany#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "32", Name = "Bugling", Year = "2020", Reqts = "1,2a,2b,3,4,5,6" });
			mbs.Add(new AdvMeritBadge { Number = "33", Name = "Canoeing", Year = "2024", Reqts = "1a,1b,1c,2,3a,3b,4a,4b,5a,5b,5c,6,7a,7b,7c,7d,8a,8b,8c,8d,8e,8f,9a,9b,9c,9d,9e,9f,9g,9h" });
			mbs.Add(new AdvMeritBadge { Number = "34", Name = "Chemistry", Year = "2025", Reqts = "1a,1b,1c,1d,2a,2b,2c,3a,3b,4a,4b,4c,4d,5,6,7,8a,8b,8c" });
			mbs.Add(new AdvMeritBadge { Number = "35", Name = "Coin Collecting", Year = "2024", Reqts = "1,2a,2b,2c,2d,2e,2f,3,4a,4b,4c,4d,4e,4f,5,6,7a,7b,7c,7d" });
			// This row has a Year and Reqts yet still carries '#', so the filter removes it. The
			// test is the character in Name, not whether the row has data.
			mbs.Add(new AdvMeritBadge { Number = "36", Name = "Computers#", Year = "2010", Reqts = "1,2,3a,3b,4a,4b,4c,4d,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,7d,7e,8a,8b,8c,9" });
			mbs.Add(new AdvMeritBadge { Number = "37", Name = "Consumer Buying#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "38", Name = "Cooking*", Year = "2025", Reqts = "1a,1b,1c,1d,1e,2a1,2a2,2a3,2a4,2a5,2b,2c,2d,2e,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b,6c,6d,6e,6f,7a,7b" });
			mbs.Add(new AdvMeritBadge { Number = "39", Name = "Cycling*", Year = "2025", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,4e,4f,5,6A.a1,6A.a2,6A.a3,6A.a4,6A.a5,6A.b,6A.c1,6A.c2,6B.a1,6B.a2,6B.a3,6B.b1,6B.b2,6B.b3,6B.c,6B.d,6B.e" });
			mbs.Add(new AdvMeritBadge { Number = "40", Name = "Dentistry", Year = "2025", Reqts = "1a,1b,1c,1d,2a,2b,2c,2d,3,4a,4b,4c,5a,5b,6a,6b,6c,6d,6e,7" });
			mbs.Add(new AdvMeritBadge { Number = "41", Name = "Dog Care", Year = "2025", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5,6a,6b,6c,6d,6e,6f,7a,7b,7c,7d,7e,7f,7g,7h,8,9,10a,10b" });
			mbs.Add(new AdvMeritBadge { Number = "42", Name = "Drafting", Year = "2025", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,4a,4b,5,6,7a1,7a2,7a3,7b1,7b2,7b3,8" });
			mbs.Add(new AdvMeritBadge { Number = "43", Name = "Electricity", Year = "2025", Reqts = "1a,1b,1c,1d,1e,1f,1g,2,3,4a,4b,5,6a,6b,6c,6d,7,8a,8b,8c,9a,9b,9c,9d,10a,10b,10c,10d,10e,10f,11" });
			mbs.Add(new AdvMeritBadge { Number = "44", Name = "Electronics", Year = "2025", Reqts = "1,2a,2b,3a,3b,3c,4a1,4a2,4a3,4b,4c1,4c2,4c3,5a,5b,5c,5d,6" });
			mbs.Add(new AdvMeritBadge { Number = "45", Name = "Energy", Year = "2025", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4a,4b,5a,5b,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,7f,7g,7h,7i,8" });
			mbs.Add(new AdvMeritBadge { Number = "46", Name = "Engineering", Year = "2024", Reqts = "1,2,3,4a,4b,4c,4d,4e,5,6a,6b,6c,6d,6e,6f,6g,7,8,9" });
			// The '/' in Name is plain text. GetBadgeReqts never uses the name to build the file
			// name, so it has no effect on resource lookup.
			mbs.Add(new AdvMeritBadge { Number = "47", Name = "Farm/Ranch Management#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "48", Name = "Farm Mechanics", Year = "2023", Reqts = "1a,1b,1c,1d,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,5,6a,6b,6c,7" });
			mbs.Add(new AdvMeritBadge { Number = "49", Name = "Fingerprinting", Year = "2025", Reqts = "1,2a,2b,3a,3b,3c,4a,4b,5,6" });
			mbs.Add(new AdvMeritBadge { Number = "50", Name = "Fire Safety", Year = "2025", Reqts = "1a,1b,1c,1d,2a,2b,2c,3a,3b,3c,3d,4a,4b,5a,5b,5c,5d,5e,5f,5g,5h,5i,6a,6b,6c,7a,7b,7c,8a,8b,8c,8d,8e,8f,8g,8h,9a,9b,10a,10b" });
			mbs.Add(new AdvMeritBadge { Number = "51", Name = "Fish and Wildlife", Year = "2025", Reqts = "1,2,3,4,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,7d,8" });
			mbs.Add(new AdvMeritBadge { Number = "52", Name = "Fishing", Year = "2025", Reqts = "1a,1b,1c,1d,2,3,4,5,6a,6b,7,8,9,10" });
			mbs.Add(new AdvMeritBadge { Number = "53", Name = "Food Systems#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "54", Name = "Forestry", Year = "2019", Reqts = "1a,1b,1c,2a,2b,2c,3a1,3a2,3a3,3a4,3a5,3a6,3a7,3a8,3b,4a,4b,4c,4d,4e,5a,5b1,5b2,5b3,5b4,5b5,5b6,5b7,5c,6,7a,7b,7c,8" });
			mbs.Add(new AdvMeritBadge { Number = "55", Name = "Gardening", Year = "2025", Reqts = "1a,1b,2a,2b,3a,3b,3c,4,5,6,7,8a,8b,8c,8d,8e,8f,9a,9b" });
			mbs.Add(new AdvMeritBadge { Number = "56", Name = "Genealogy", Year = "2023", Reqts = "1a,1b,1c,2a,2b,3,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,6,7,8a,8b,8c,9" });
			mbs.Add(new AdvMeritBadge { Number = "57", Name = "General Science#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "58", Name = "Geology", Year = "2023", Reqts = "1,2,3,4a,4b,5A.1,5A.2,5A.3,5A.4,5A.5,5B.1,5B.2,5B.3,5B.4,5B.5a,5B.5b,5C.1,5C.2,5C.3a,5C.3b,5C.4,5C.5a,5C.5b,5C.5c,5D.1,5D.2,5D.3,5D.4,5D.5,5D.6a,5D.6b,5D.6c,5D.6d" });
			mbs.Add(new AdvMeritBadge { Number = "59", Name = "Golf", Year = "2024", Reqts = "1,2.1a,2.1b,2.1c,2.1d,2.1e,2.1f,2.1g,2.2a,2.2b,2.2c,2.2d,2.2e,2.2f,2.2g" });
			mbs.Add(new AdvMeritBadge { Number = "60", Name = "Disabilities Awareness", Year = "2023", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4A.a,4A.b,4A.c,4A.d,4B.a,4B.b,4B.c,4B.d,5a,5b,5c,6,7" });
			mbs.Add(new AdvMeritBadge { Number = "61", Name = "Hiking*", Year = "2023", Reqts = "1a,1b,2a,2b,2c,3,4a,4b,4c,4d,4e,5" });
			mbs.Add(new AdvMeritBadge { Number = "62", Name = "Home Repairs", Year = "2013", Reqts = "1a,1b,2a,2b,2c,2d,2e,2f,2g,2h,3a,3b,3c,3d,3e,3f,3g,4a,4b,4c,4d,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,6f,6g" });
			mbs.Add(new AdvMeritBadge { Number = "63", Name = "Horsemanship", Year = "2014", Reqts = "1a,1b,2,3,4,5,6,7,8,9a,9b,9c,10,11a,11b,11c,11d,11e,11f,11g" });
			mbs.Add(new AdvMeritBadge { Number = "64", Name = "Indian Lore", Year = "2024", Reqts = "1,2,3a,3b,3c,4a,4b,4c,5a,5b" });
			mbs.Add(new AdvMeritBadge { Number = "65", Name = "Insect Study", Year = "2025", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,4a,4b,4c,4d,5a,5b1,5b2,6a,6b,7a,7b,8a,8b,9a,9b" });
			mbs.Add(new AdvMeritBadge { Number = "66", Name = "Journalism", Year = "2024", Reqts = "1,2a1,2a2,2b1,2b2,3a,3b,3c,3d,4a,4b,4c,5" });
			mbs.Add(new AdvMeritBadge { Number = "67", Name = "Landscape Architecture", Year = "2025", Reqts = "1,2a,2b,2c,2d,3,4a,4b,4c,5" });
			mbs.Add(new AdvMeritBadge { Number = "68", Name = "Law", Year = "2025", Reqts = "1,2a,2b,2c,3,4,5,6a,6b,7,8,9,10,11a,11b,11c,11d,11e,11f,11g,11h,11i,11j,11k" });
			mbs.Add(new AdvMeritBadge { Number = "69", Name = "Leatherwork", Year = "2017", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,3g,3h,4,5a,5b,5c,5d" });
			mbs.Add(new AdvMeritBadge { Number = "70", Name = "Machinery#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "71", Name = "Mammal Study", Year = "2023", Reqts = "1,2,3a,3b,3c,4a,4b,4c,4d,4e,4f,4g,5" });
			mbs.Add(new AdvMeritBadge { Number = "72", Name = "Masonry#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "73", Name = "Metals Engineering#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "74", Name = "Metalwork", Year = "2025", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4a,4b,5A.1,5A.2,5A.3a,5A.3b,5B.1,5B.2,5B.3a,5B.3d,5B.3c,5C.1,5C.2,5C.3a,5C.3b,5D.1,5D.2,5D.3a,5D.3b,5D.3c,5D.3d,5D.4a,5D.4b,5D.4c" });
			mbs.Add(new AdvMeritBadge { Number = "75", Name = "Model Design", Year = "2020", Reqts = "1,2,3,4a,4b,4c,4d,4e,5a,5b,5c,5d,6" });
			mbs.Add(new AdvMeritBadge { Number = "76", Name = "Motorboating", Year = "2025", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,4g,4h,5a,5b,5c,5d,5e,5f,5g,5h" });
			mbs.Add(new AdvMeritBadge { Number = "77", Name = "Music", Year = "2017", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,5" });
			mbs.Add(new AdvMeritBadge { Number = "78", Name = "Nature", Year = "2025", Reqts = "1,2,3,4a,4b,4c,4d,4e,4f,4g,4h,5,6a,6b,7a,7b" });
			mbs.Add(new AdvMeritBadge { Number = "79", Name = "Oceanography", Year = "2013", Reqts = "1,2,3,4a,4b,4c,5,6,7a,7b,7c,7d,7e,7f,8a,8b1,8b2,8c,9" });
			mbs.Add(new AdvMeritBadge { Number = "80", Name = "Orienteering", Year = "2013", Reqts = "1,2,3a,3b,4a,4b,4c,4d,4e,4f,5,6a,6b,6c,7a,7b1,7b2,7b3,7b4,8a,8b,9,10" });
			mbs.Add(new AdvMeritBadge { Number = "81", Name = "Painting", Year = "2023", Reqts = "1,2a,2b,2c,2d,3,4,5,6,7,8" });
			mbs.Add(new AdvMeritBadge { Number = "82", Name = "Pets", Year = "2014", Reqts = "1,2,3,4a,4b,4c" });
			mbs.Add(new AdvMeritBadge { Number = "83", Name = "Photography", Year = "2024", Reqts = "1a,1b,2a,2b,2c,2d,2e,2f,2g,3,4a,4b,4c,4d,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,8" });
			mbs.Add(new AdvMeritBadge { Number = "84", Name = "Pioneering", Year = "2022", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,4,5,6,7,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "85", Name = "Plant Science", Year = "2024", Reqts = "1,2,3,4,5,6,7,8A.a,8A.b,8A.c,8A.d,8A.e,8B.a,8B.b,8B.c,8B.d,8B.e,8C.a,8C.b,8C.c,8C.d,8C.e,8C.f" });
			mbs.Add(new AdvMeritBadge { Number = "86", Name = "Plumbing", Year = "2025", Reqts = "1a,1b,1c,2a,2b,3,4,5,6a1,6a2,6a3,6a4,6a5,6a6,6b,6c,6d,6e,6f,6g,7" });
			mbs.Add(new AdvMeritBadge { Number = "87", Name = "Pottery", Year = "2025", Reqts = "1,2a1,2a2,2b,3,4,5a,5b,5c,5d,6,7a,7b,7c,8" });
			mbs.Add(new AdvMeritBadge { Number = "88", Name = "Print/Communications#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "89", Name = "Public Health", Year = "2021", Reqts = "1,2a,2b,2c,3,4,5a.1,5a.2,5a.3,5b.1,5b.2,5b.3,5b.4,6a,6b,6c,7a,7b,7.1,7.2,7.3,8" });
			mbs.Add(new AdvMeritBadge { Number = "90", Name = "Public Speaking", Year = "2005", Reqts = "1,2,3,4,5" });
			mbs.Add(new AdvMeritBadge { Number = "91", Name = "Pulp and Paper", Year = "2017", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4,5,6,7a,7b,7c,7d,7e,8" });
			mbs.Add(new AdvMeritBadge { Number = "92", Name = "Rabbit Raising#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "93", Name = "Radio", Year = "2024", Reqts = "1a,1b,1c,1d,2a,2b,2c,2d,3a,3b,3c,4,5a,5b,5c,5d,5e,6,7,8,9a.1,9a.2,9a.3,9a.4,9a.5,9a.6,9b.1,9b.2,9b.3,9b.4,9b.5,9c.1,9c.2,9c.3,9c.4,9c.5,9d.1,9d.2,9d.3,9d.4,9d.5" });
			mbs.Add(new AdvMeritBadge { Number = "94", Name = "Railroading", Year = "2022", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,6a,6b,6c,6d,7a1,7a2,7a3,7a4,7a5,7a6,7a7,7a8,7b1,7b2,7b3,7b4" });
			mbs.Add(new AdvMeritBadge { Number = "95", Name = "Reading", Year = "2022", Reqts = "1a,1b,1c,1d,1e,2a,2b,3a,3b,3c,4,5,6a,6b,6c,6d,6e" });
			mbs.Add(new AdvMeritBadge { Number = "96", Name = "Reptile/Amphibian Study", Year = "2025", Reqts = "1,2,3a,3b,3c,3d,4,5,6,7,8a,8b,9a,9b,9c,10" });
			mbs.Add(new AdvMeritBadge { Number = "97", Name = "Rifle/Shotgun#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "98", Name = "Rowing", Year = "2021", Reqts = "1a,1b,1c,2,3,4a1,4a2,4a3,4a4,4a5,4b,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,9e,9f,9g" });
			mbs.Add(new AdvMeritBadge { Number = "99", Name = "Salesmanship", Year = "2023", Reqts = "1a,1b,2a,2b,2c,2d,3,4,5a,5b,5c,6a1,6a2,6a3,6a4,6b1,6b2,6b3,6b4,7a,7b" });
			mbs.Add(new AdvMeritBadge { Number = "100", Name = "Scholarship", Year = "2017", Reqts = "1a,1b,2a,2b,2c,2d,3,4a,4b,5a,5b" });
			mbs.Add(new AdvMeritBadge { Number = "101", Name = "Sculpture", Year = "2018", Reqts = "1,2a,2b,2c,3" });
			// The same Name also appears under Number 141 with a Year, so Name is not unique even
			// among current rows.
			mbs.Add(new AdvMeritBadge { Number = "102", Name = "Signaling#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "103", Name = "Skating", Year = "2025", Reqts = "1a,1b,2A.a1,2A.a2,2A.a3,2A.a4,2A.b1,2A.b2,2A.b3,2A.c1,2A.c2,2A.c3,2A.d1,2A.d2,2A.d3,2B.a1,2B.a2,2B.a3,2B.b1,2B.b2,2B.c1,2B.c2,2B.c3,2B.c4,2B.d1,2B.d2,2B.e1,2B.e2,2B.e3,2B.e4,2C.a1,2C.a2,2C.a3,2C.a4,2C.b1,2C.b2,2C.b3,2C.c1,2C.c2,2C.c3,2C.c4,2C.c5,2C.d1,2C.d2,2C.d3,2C.d4,2D.a1,2D.a2,2D.a3,2D.b1,2D.b2,2D.b3,2D.b4,2D.c1,2D.c2,2D.c3,2D.d1,2D.d2,2D.d3,2D.d4,2D.d5,2D.e1,2D.e2,2D.e3,2D.e4,2D.e5,2D.e6" });
			mbs.Add(new AdvMeritBadge { Number = "104", Name = "Skiing#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "105", Name = "Small Boat Sailing", Year = "2023", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,4e,4f,5,6a,6b,6c,6d,6e,6f,6g,6h,6i,6j,7a,7b,7c,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "106", Name = "Soil and Water Conservation", Year = "2019", Reqts = "1a,1b,1c,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,6a,6b,6c,6d,7a1,7a2,7a3,7a4,7a5,7a6,7a7,7a8,7a9,7b,7c,7d,7e,7f" });
			mbs.Add(new AdvMeritBadge { Number = "107", Name = "Space Exploration", Year = "2020", Reqts = "1a,1b,1c,1d,2,3a,3b,3c,3d,3e,3f,3g,3h,3i,4a,4b,4c,4d,5a,5b,5c,6a,6b,7a,7b,7c,7d,8" });
			mbs.Add(new AdvMeritBadge { Number = "108", Name = "Stamp Collecting", Year = "2007", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,4a,4b,5a,5b,5c,5d,5e,5f,5g,6a,6b,7a,7b,7c,7d,7e,7f,8a,8b,8c,8d,8e" });
			mbs.Add(new AdvMeritBadge { Number = "109", Name = "Surveying", Year = "2024", Reqts = "1,2a,2b,3,4,5,6,7,8" });
			mbs.Add(new AdvMeritBadge { Number = "110", Name = "Textile", Year = "2005", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,3g,4,5,6" });
			mbs.Add(new AdvMeritBadge { Number = "111", Name = "Theater", Year = "2021", Reqts = "1,2,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,4a,4b,4c,4d,4e,4f,5" });
			mbs.Add(new AdvMeritBadge { Number = "112", Name = "Traffic Safety", Year = "2022", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c" });
			mbs.Add(new AdvMeritBadge { Number = "113", Name = "Truck Transportation", Year = "2006", Reqts = "1,2a,2b,2c,3,4a,4b,4c,4d,4e,5a,5b,6,7,8a,8b,8c,8d,9,10" });
			mbs.Add(new AdvMeritBadge { Number = "114", Name = "Veterinary Medicine", Year = "2006", Reqts = "1a,1b,1c,1d,1e,1f,2a,2b,2c,2d,2e,3,4,5,6a,6b" });
			mbs.Add(new AdvMeritBadge { Number = "115", Name = "Water Sports", Year = "2015", Reqts = "1a,1b,1c,2a,2b,3,4,5a,5b,5c,6" });
			mbs.Add(new AdvMeritBadge { Number = "116", Name = "Weather", Year = "2018", Reqts = "1,2,3,4,5,6,7,8,9a,9b,10,11" });
			mbs.Add(new AdvMeritBadge { Number = "117", Name = "Wilderness Survival", Year = "2018", Reqts = "1a,1b,2,3,4a,4b,4c,4d,4e,5,6,7a,7b,7c,8,9,10,11,12" });
			mbs.Add(new AdvMeritBadge { Number = "118", Name = "Wood Carving", Year = "2017", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,4d,5,6,7" });
			mbs.Add(new AdvMeritBadge { Number = "119", Name = "Woodwork", Year = "2021", Reqts = "1a,1b,1c,2a,2b,3a,3b,4,5,6a,6b,6c,6d,6e,7" });
			mbs.Add(new AdvMeritBadge { Number = "120", Name = "Agribusiness#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "121", Name = "American Labor", Year = "2019", Reqts = "1,2a,2b,2c,3,4,5a,5b,5c,5d,6,7,8,9" });
			mbs.Add(new AdvMeritBadge { Number = "122", Name = "Graphic Arts", Year = "2012", Reqts = "1,2,3,4a,4b,4c,4d,5a,5b,6a,6b,6c,6d,7" });
			mbs.Add(new AdvMeritBadge { Number = "123", Name = "Rifle Shooting", Year = "2025", Reqts = "1a,1b,1c,1d,1e,1f,1g1,1g2,1h,1i,1j,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2C.a,2C.b,2C.c,2C.d,2C.e,2C.f,2C.g,2C.h,2C.i,2C.j,2C.k,2C.l,2C.m,2C.n" });
			mbs.Add(new AdvMeritBadge { Number = "124", Name = "Shotgun Shooting", Year = "2025", Reqts = "1a,1b,1c,1d,1e,1f,1g1,1g2,1h,1i,1j,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2B.k,2B.l,2B.m,2B.n,3" });
			mbs.Add(new AdvMeritBadge { Number = "125", Name = "Whitewater", Year = "2020", Reqts = "1a,1b,1c,2a,2b,2c1,2c2,2d,3a,3b,4a1,4a2,4a3,4b1,4b2,4c1,4c2,5a,5b,5c,6,7a,7b,8,9,10a,10b,10c,10d,10e,10f,10g,11a,11b,11c,11d,11e,12a,12b,12c,12d,12e" });
			mbs.Add(new AdvMeritBadge { Number = "126", Name = "Cinematography#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "127", Name = "Automotive Maintenance", Year = "2024", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,2a1,2a2,2a3,2a4,2a5,2a6,2a7,2b,2c,2d,2e,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,6a,6b,7a,7b,8a1,8a2,8a3,8b,8c,8d,8e,8f,9a,9b,9c,9d,9e,10a,10b,10c,11a,11b,11c,11d,12" });
			mbs.Add(new AdvMeritBadge { Number = "128", Name = "Collections", Year = "2021", Reqts = "1,2,3a1,3a2,3a3,3b,3c,3d,4a,4b,4c,5a,5b,5c,5d,5e,5f,6,7" });
			mbs.Add(new AdvMeritBadge { Number = "129", Name = "Family Life*", Year = "2025", Reqts = "1,2,3,4,5a,5b,5c,6a,6b1,6b2,6b3,6b4,6b5,6b6,6b7,7" });
			// The current row carries '#', but the older row added under includePreviousYears is
			// named without it. With previous years on and outdated badges off, the older edition
			// is kept and this one is dropped.
			mbs.Add(new AdvMeritBadge { Number = "130", Name = "Medicine#", Year = "2018", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,1i,1j,1k,1l,1m,1n,1o,1p,1q,1r,1s,2,3,4a1,4a2,4a3,4a4,4a5,4a6,4a7,4a8,4a9,4a10,4a11,4a12,4a13,4a14,4a15,4a16,4a17,4a18,4b,5a,5b1,5b2,5b3,5b4,5b5,5b6,5c,6a1,6a2,6a3,6a4,6a5,6a6,6a7,6a8,6a9,6a10,6a11,6a12,6a13,6a14,6a15,6a16,6a17,6a18,6a19,6a20,6a21,6a22,6a23,6a24,6a25,6a26,6a27,6a28,6a29,6a30,6b,7a,7b,7c,8a,8b,9,10" });
			mbs.Add(new AdvMeritBadge { Number = "131", Name = "Crime Prevention", Year = "2025", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d,2e,2f,2g,3a,3b,4a1,4a2,4b,4c,5a,5b,6a,6b,6c,6d,6e,7a,7b,7c,7d,8a,8b,8c,8d,9a,9b,9c,9d,9e,9f,10,11" });
			mbs.Add(new AdvMeritBadge { Number = "132", Name = "Archaeology", Year = "2021", Reqts = "1,2,3,4a,4b,5a,5b,6a,6b,6c,7a,7b,7c,8,9,10a,10b,11a,11b" });
			mbs.Add(new AdvMeritBadge { Number = "133", Name = "Climbing", Year = "2025", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,8a,8b,8c,9,10a,10b,10c,10d,10e,11a,11b,12a,12b,12c,13" });
			mbs.Add(new AdvMeritBadge { Number = "134", Name = "Entrepreneurship", Year = "2014", Reqts = "1,2,3,4,5a1,5a2,5a3,5a4,5a5,5b1,5b2,5b3,5c1,5c2,5c3,5d1,5d2,5e1,5e2,5e3,6" });
			mbs.Add(new AdvMeritBadge { Number = "135", Name = "Snow Sports", Year = "2025", Reqts = "1a,1b,2a,2b,3,4,5,6a,6b,6c,7A.a,7A.b,7A.c,7A.d,7A.e,7A.f,7A.g,7A.h,7A.i,7A.j,7B.a,7B.b,7B.c,7B.d,7B.e,7B.f,7B.g,7B.h,7B.i,7B.j,7C.a,7C.b,7C.c,7C.d,7C.e,7C.f,7C.g1,7C.g2,7C.h,7C.i,7C.j,7C.k,7D.a,7D.b,7D.c,7D.d,7D.e,7D.f,7D.g,7D.h,7D.i,7D.j" });
			mbs.Add(new AdvMeritBadge { Number = "136", Name = "Fly Fishing", Year = "2024", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,3e,4,5,6,7a,7b,8,9,10,11" });
			mbs.Add(new AdvMeritBadge { Number = "137", Name = "Composite Materials", Year = "2023", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,4a,4b,5a,5b,5c,6" });
			mbs.Add(new AdvMeritBadge { Number = "138", Name = "Scuba Diving", Year = "2010", Reqts = "1a,1b,2,3,4,5,6" });
			mbs.Add(new AdvMeritBadge { Number = "139", Name = "Carpentry#", Year = "", Reqts = "" });
			mbs.Add(new AdvMeritBadge { Number = "140", Name = "Pathfinding#", Year = "2010", Reqts = "1,2,3,4,5,6,7" });
			// Shares its Name with the row under Number 102. The sort keeps the two together, and
			// this one comes first because a non-empty Year ranks above an empty one in descending
			// order.
			mbs.Add(new AdvMeritBadge { Number = "141", Name = "Signaling#", Year = "2010", Reqts = "1,2,3,4,5,6" });
			mbs.Add(new AdvMeritBadge { Number = "142", Name = "Tracking#", Year = "2010", Reqts = "1,2,3,4,5a,5b,5c,5d,5e,5f" });
			mbs.Add(new AdvMeritBadge { Number = "143", Name = "Scouting Heritage", Year = "2024", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2a6,2b1,2b2,2b3,2b4,3,4a,4b,4c,5,6,7,8" });
			mbs.Add(new AdvMeritBadge { Number = "144", Name = "Inventing", Year = "2023", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4,5,6a,6b,6c,7,8a,8b,9" });
			mbs.Add(new AdvMeritBadge { Number = "145", Name = "Geocaching", Year = "2019", Reqts = "1a,1b,1c,2a,2b,2c,3,4,5a,5b,6,7,8a,8b,8c,8d,9" });
			mbs.Add(new AdvMeritBadge { Number = "146", Name = "Robotics", Year = "2011", Reqts = "1a,1b,2a,2b,2c,3,4a,4b,4c,4d1,4d2,4e,5a,5b,6a,6b,7" });
			mbs.Add(new AdvMeritBadge { Number = "147", Name = "Chess", Year = "2013", Reqts = "1,2a,2b,3a,3b,3c,4a,4b,4c,4d,4e,4f,5a,5b,5c,5d,6a,6b,6c" });
			mbs.Add(new AdvMeritBadge { Number = "148", Name = "Welding", Year = "2012", Reqts = "1a,1b,2a,2b,2c,3,4,5a,5b,6a,6b,6c,6d,6e,6f,7a,7b" });
			mbs.Add(new AdvMeritBadge { Number = "149", Name = "Kayaking", Year = "2020", Reqts = "1a,1b,1c,2,3a,3b,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,7f,8a,8b,8c,8d,8e,8f,8g" });
			mbs.Add(new AdvMeritBadge { Number = "150", Name = "Search and Rescue", Year = "2014", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c1,3c2,3c3,3c4,3c5,3c6,3c7,3c8,4,5,6a,6b,6c,7a,7b,7c,7d,8a,8b,8c,8d,9a,9b,10" });
			mbs.Add(new AdvMeritBadge { Number = "151", Name = "Game Design", Year = "2023", Reqts = "1a,1b,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,8a,8b" });
			mbs.Add(new AdvMeritBadge { Number = "152", Name = "Sustainability*", Year = "2024", Reqts = "1,2a,2b,2c,3a,3b,3c,4a,4b,4c,5a,5b,5c,6a,6b,6c,7a,7b,7c,7d,7e,7f,8a,8b,8c,9" });
			mbs.Add(new AdvMeritBadge { Number = "153", Name = "Programming", Year = "2025", Reqts = "1a,1b,2,3a,3b,4a,4b,4c,5a,5b,5c,6" });
			mbs.Add(new AdvMeritBadge { Number = "154", Name = "Digital Technology", Year = "2025", Reqts = "1,2a,2b,3a,3b,3c,3d,3e,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8a,8b,8c,8d,8e,9a,9b" });
			mbs.Add(new AdvMeritBadge { Number = "155", Name = "Mining in Society", Year = "2024", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,7d,8a,8b,8c" });
			mbs.Add(new AdvMeritBadge { Number = "156", Name = "Moviemaking", Year = "2014", Reqts = "1,2a,2b,2c1,2c2,2c3,2c4,2c5,2c6,2d1,2d2,2d3,3a,3b,4" });
			// The Name contains '&' and ','. These go into the GetBadgeReqts fallback HTML as they
			// are, and they have no effect on the file name, which uses only the number and year.
			mbs.Add(new AdvMeritBadge { Number = "157", Name = "Signs, Signals & Codes", Year = "2015", Reqts = "1,2,3a,3b,4a,4b,5a,5b,6a,6b,7,8a,8b,8c,8d,8e,9a,9b,9c,10" });
			mbs.Add(new AdvMeritBadge { Number = "158", Name = "Animation", Year = "2022", Reqts = "1a,1b,2,3a,3b,3c,4a,4b,5" });
			mbs.Add(new AdvMeritBadge { Number = "159", Name = "Exploration", Year = "2017", Reqts = "1a,1b,2,3a,3b,3c,4a,4b,4c,5a,5b,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8a,8b,8c,9" });
			mbs.Add(new AdvMeritBadge { Number = "160", Name = "Citizenship in Society*", Year = "2021", Reqts = "1a,2a,2b,3a,3b,3c,4a,4b,4c,5a,5b,5c,6a,6b1,6b2,6c,7a,7b,8,9a,9b,9c,9d,9e,10,11a,11b,11c,11d" });
			mbs.Add(new AdvMeritBadge { Number = "161", Name = "Health Care Professions", Year = "2021", Reqts = "1a,1b,1.1,1.2,1.3,1.4,1.5,1.6,1.7,1.8,2a,2b,2.1,2.2,2.3,2.4,2.5,2.6,2.7,2.8,2.9,3a,3b,3.1,3.2,3.3,3.4,3.5,3.6,3.7,3.8,4a,4b,4.1,4.2,4.3,4.4,4.5,4.6,4.7,4.8,5a,5b,5c,5d,5e,5f,6,7,8,9" });
			// Number "199" breaks the otherwise consecutive numbering. Lookups match by string and
			// the output is sorted by Name, so the gap and this row's position have no effect.
			// GetBadgeReqts(199, "", …) would look for "199_.html".
			mbs.Add(new AdvMeritBadge { Number = "199", Name = "Reptile Study#", Year = "", Reqts = "" });

			// Older editions are appended after all current rows. Each reuses the Number and Name
			// of a current row with a different Year, so after the sort every Name's editions sit
			// together with the newest Year first.
			if (includePreviousYears) {
				// Reqts here lists the older edition's ids, so one Number can carry several
				// different id lists. Only Year tells these rows apart; anything keyed by Number
				// alone sees duplicates.
				mbs.Add(new AdvMeritBadge { Number = "1", Name = "Camping*", Year = "2015", Reqts = "1a,1b,2,3,4a,4b,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,7a,7b,8a1,8a2,8a3,8b,8c,8d,9a,9b1,9b2,9b3,9b4,9b5,9b6,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "1", Name = "Camping*", Year = "2017", Reqts = "1a,1b,1c,2,3,4a,4b,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,7a,7b,8a1,8a2,8a3,8b,8c,8d,9a,9b1,9b2,9b3,9b4,9b5,9b6,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "1", Name = "Camping*", Year = "2018", Reqts = "1a,1b,1c,2,3a,3b,3c,4a,4b,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,7a,7b,8a1,8a2,8a3,8b,8c,8d,9a,9b1,9b2,9b3,9b4,9b5,9b6,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "2", Name = "Citizenship In Community*", Year = "2016", Reqts = "1,2a1,2a2,2a3,2a4,2b,3a,3b,4a,4b,4c,5,6,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "3", Name = "Citizenship In Nation*", Year = "2005", Reqts = "1,2a,2b,2c,2d,3,4a,4b,4c,4d,4e,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "5", Name = "Communication*", Year = "2014", Reqts = "1a,1b1,1b2,1b3,1b4,1c,1d,2a,2b,3,4,5,6,7a,7b,7c,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "5", Name = "Communication*", Year = "2018", Reqts = "1a,1b1,1b2,1b3,1b4,1c,1d,2a,2b,3,4,5,6,7a,7b,7c,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "6", Name = "Emergency Preparedness*", Year = "2016", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2b8,2b9,2b10,2b11,2b12,2b13,2b14,2b15,2b16,2b17,2b18,2c,3a,3b,3c,3d,4,5,6a,6b1,6b2,6c,7a,7b,8a1,8a2,8a3,8a4,8b,9a,9b,9c" });
				mbs.Add(new AdvMeritBadge { Number = "6", Name = "Emergency Preparedness*", Year = "2018", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2b8,2b9,2b10,2b11,2b12,2b13,2b14,2b15,2b16,2b17,2b18,2c,3a,3b,3c,3d,4,5,6a,6b1,6b2,6c,7a,7b,8a1,8a2,8a3,8a4,8b,9a,9b,9c" });
				mbs.Add(new AdvMeritBadge { Number = "6", Name = "Emergency Preparedness*", Year = "2023", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2b8,2b9,2b10,2b11,2b12,2b13,2b14,2b15,2b16,2b17,2b18,2c,3a,3b,3c,3d,4,5,6a,6b1,6b2,6c,7a,7b,8a1,8a2,8a3,8a4,8b,9a,9b,9c" });
				mbs.Add(new AdvMeritBadge { Number = "7", Name = "Environmental Science*", Year = "2016", Reqts = "1,2,3a1,3a2,3a3,3b1,3b2,3b3,3c1,3c2,3c3,3d1,3d2,3d3,3e1,3e2,3e3,3f1,3f2,3f3,3g1,3g2,3g3,4a,4b,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "7", Name = "Environmental Science*", Year = "2020", Reqts = "1,2,3a1,3a2,3a3,3b1,3b2,3b3,3c1,3c2,3c3,3d1,3d2,3d3,3e1,3e2,3e3,3f1,3f2,3f3,3g1,3g2,3g3,3h1,3h2,3h3,4a,4b,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "7", Name = "Environmental Science*", Year = "2023", Reqts = "1,2,3a1,3a2,3a3,3b1,3b2,3b3,3c1,3c2,3c3,3d1,3d2,3d3,3e1,3e2,3e3,3f1,3f2,3f3,3g1,3g2,3g3,3h1,3h2,3h3,4a,4b,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2015", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,4a,4b,5a,5b,5c,5d,5e,5f,5g,5h,5i,5j,6a,6b,6c,7" });
				mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2018", Reqts = "1,2a,2b,2c,3,4,5,6a,6b,6c,7a,7b,8,9,10a,10b,10c,10d,10e,11,12a,12b,12c,12d,12e,12f,12g,12h,12i,12j,12k,12l,12m,13a,13b,13c,14" });
				mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2019", Reqts = "1,2a,2b,2c,3,4,5a,5b,6a,6b,6c,7a,7b,8a,8b,8c,9,10a,10b,10c,10d,10e,11,12a,12b,12c,12d,12e,12f,12g,12h,12i,12j,12k,12l,12m,13a,13b,13c,14" });
				mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2022", Reqts = "1,2a,2b,2c,3,4,5a,5b,6a,6b,6c,7a,7b,8a,8b,8c,8d,9,10a,10b,11a,11b,11c,11d,11e,11f,12a,12b,12c,12d,12e,12f,12g,12h,12i,12j,12k,12l,12m,12n,12o,12p,13a,13b,13c,14" });
				mbs.Add(new AdvMeritBadge { Number = "8", Name = "First Aid*", Year = "2024", Reqts = "1,2a,2b,3,4,5a,5b,6a,6b,6c,7a,7b,7c,7d,7e,8a,8b,8c,8d,9,10,11a,11b,11c,11d,11e,11f,12,13a,13b,13c,13d,13e,13f,13g,13h,13i,13j,13k,13l,13m,13n,13o,14a,14b,14c,15a,15b,16" });
				mbs.Add(new AdvMeritBadge { Number = "9", Name = "Lifesaving*", Year = "2016", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9,10,11a,11b,12,13a,13b,13c,14a,14b,15a,15b,16a,16b,16c,17" });
				mbs.Add(new AdvMeritBadge { Number = "9", Name = "Lifesaving*", Year = "2017", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9,10,11a,11b,12,13a,13b,13c,14a,14b,15a,15b,16a,16b,16c,17" });
				mbs.Add(new AdvMeritBadge { Number = "9", Name = "Lifesaving*", Year = "2019", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9,10,11a,11b,12,13a,13b,13c,14a,14b,15a,15b,16a,16b,16c,17" });
				mbs.Add(new AdvMeritBadge { Number = "10", Name = "Personal Fitness*", Year = "2015", Reqts = "1a1,1a2,1a3,1a4,1a5,1b,2a,2b,2c,2d,2e,2f,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,3k,4a,4b,4c,4d,5a,5b,5c,5d,6,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "10", Name = "Personal Fitness*", Year = "2018", Reqts = "1a1,1a2,1a3,1a4,1a5,1b,2a,2b,2c,2d,2e,2f,3a,3b,3c,3d,3e,3f,3g,3h,3i,3j,3k,4a,4b,4c,4d,4e,5a,5b,5c,5d,6,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "10", Name = "Personal Fitness*", Year = "2020", Reqts = "1a1,1a2,1a3,1a4,1a5,1b,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,3g,3h,3i,4a,4b,4c,4d,4e,5a,5b,5c,5d,6a,6b,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "11", Name = "Personal Management*", Year = "2016", Reqts = "1a,1b1,1b2,1b3,1c1,1c2,2a,2b1,2b2,3a,3b,3c,3d,3e,3f,3g,3h,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,8a,8b,8c,8d,9a,9b,9c,9d,9e,10a,10b" });
				mbs.Add(new AdvMeritBadge { Number = "12", Name = "Safety", Year = "2014", Reqts = "1a,1b,1c,1d,1e,2a,2b,3a,3b,3c,3d,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "12", Name = "Safety", Year = "2017", Reqts = "1a,1b,1c,1d,1e,2a,2b,3a,3b,3c,3d,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "12", Name = "Safety", Year = "2020", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "13", Name = "Sports", Year = "2011", Reqts = "1,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,5a,5b,5c" });
				mbs.Add(new AdvMeritBadge { Number = "13", Name = "Sports", Year = "2017", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,5a,5b,5c" });
				mbs.Add(new AdvMeritBadge { Number = "13", Name = "Sports", Year = "2021", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,3d,4a,4b,4c,5a,5b,5c" });
				mbs.Add(new AdvMeritBadge { Number = "13", Name = "Sports", Year = "2023", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,5a,5b,5c" });
				mbs.Add(new AdvMeritBadge { Number = "14", Name = "Swimming*", Year = "2014", Reqts = "1a,1b,2,3,4a,4b,5a,5b,5c,5d,6a,6b,6c,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "14", Name = "Swimming*", Year = "2023", Reqts = "1a,1b,2,3,4a,4b,5a,5b,5c,5d,6a,6b,6c,7,8" });
				// The block is not in Number order: this Heritage row comes before the Business
				// rows, and a Fly Fishing row sits among the Climbing rows further down. The final
				// OrderBy makes this irrelevant.
				mbs.Add(new AdvMeritBadge { Number = "16", Name = "American Heritage", Year = "2014", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,6" });
				mbs.Add(new AdvMeritBadge { Number = "15", Name = "American Business", Year = "2016", Reqts = "1a,1b,2a,2b,2c,2d,2e,3a,3b,4a,4b,4c,5a,5b,6a,6b,6c" });
				mbs.Add(new AdvMeritBadge { Number = "15", Name = "American Business", Year = "2017", Reqts = "1a,1b,1c,2a,2b,2c,2d,2e,2f,3a,3b,4a,4b,4c,5a,5b,6a,6b,6c" });
				mbs.Add(new AdvMeritBadge { Number = "15", Name = "American Business", Year = "2019", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d,3a,3b,3c,3d,4a,4b,4c,4d,5,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2007", Reqts = "1,2,3,4,5,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c1,6D.c2,6D.d,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c,6F.d1,6F.d2,6F.d3,6F.e,7" });
				mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2018", Reqts = "1,2,3,4,5,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c1,6D.c2,6D.d,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c,6F.d1,6F.d2,6F.d3,6F.e,7" });
				mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2020", Reqts = "1,2,3,4,5,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c1,6D.c2,6D.d,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c,6F.d1,6F.d2,6F.d3,6F.e,7" });
				mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2022", Reqts = "1,2,3,4,5,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c1,6D.c2,6D.d,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c1,6F.c2,6F.c3,6F.d,6F.e,7" });
				mbs.Add(new AdvMeritBadge { Number = "18", Name = "Animal Science", Year = "2023", Reqts = "1,2,3,4,5,6A.a1,6A.a2,6A.a3,6A.b,6A.c,6A.d,6B.a,6B.b,6B.c,6B.d,6B.e,6B.f,6C.a,6C.b,6C.c,6C.d,6C.e,6D.a,6D.b,6D.c1,6D.c2,6D.d,6D.e,6E.a,6E.b,6E.c1,6E.c2,6E.d,6F.a,6F.b,6F.c,6F.d1,6F.d2,6F.d3,6F.e,7" });
				mbs.Add(new AdvMeritBadge { Number = "19", Name = "Archery", Year = "2016", Reqts = "1a1,1a2,1a3,1b,1c,2a,2b,2c,2d1,2d2,2e,3a,3b,3c,4a,4b,4c,4d,4e,4f,5A.a,5A.b,5A.c,5A.d,5A.e,5A.f1,5A.f2,5A.f3,5A.f4,5B.a,5B.b,5B.c,5B.d,5B.e,5B.f1,5B.f2,5B.f3,5B.f4" });
				mbs.Add(new AdvMeritBadge { Number = "19", Name = "Archery", Year = "2018", Reqts = "1a1,1a2,1a3,1b,1c,2a,2b,2c,2d1,2d2,2e,3a,3b,3c,4a,4b,4c,4d,4e,4f,5A.a,5A.b,5A.c,5A.d,5A.e,5A.f1,5A.f2,5A.f3,5A.f4,5B.a,5B.b,5B.c,5B.d,5B.e,5B.f1,5B.f2,5B.f3,5B.f4" });
				mbs.Add(new AdvMeritBadge { Number = "19", Name = "Archery", Year = "2019", Reqts = "1a1,1a2,1a3,1b,1c,2a,2b,2c,2d1,2d2,2e,3a,3b,3c,4a,4b,4c,4d,4e,5A.a,5A.b,5A.c,5A.d,5A.e,5A.f1,5A.f2,5A.f3,5A.f4,5B.a,5B.b,5B.c,5B.d,5B.e,5B.f1,5B.f2,5B.f3,5B.f4" });
				mbs.Add(new AdvMeritBadge { Number = "19", Name = "Archery", Year = "2023", Reqts = "1a,1b,1c,1d,2a,2b,2c,2d1,2d2,2e,3a,3b,4a,4b,4c,4d,5A.a,5A.b,5A.c,5A.d,5A.e,5A.f1,5A.f2,5A.f3,5A.f4,5B.a,5B.b,5B.c,5B.d,5B.e,5B.f1,5B.f2,5B.f3,5B.f4" });
				mbs.Add(new AdvMeritBadge { Number = "20", Name = "Architecture", Year = "2015", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,4,5" });
				mbs.Add(new AdvMeritBadge { Number = "22", Name = "Astronomy", Year = "2013", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,7a,7b,7c,8a1,8a2,8a3,8a4,8b,8c,8d,8e,9" });
				mbs.Add(new AdvMeritBadge { Number = "22", Name = "Astronomy", Year = "2017", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,7a,7b,7c,8a1,8a2,8a3,8a4,8b,8c,8d,8e,9" });
				mbs.Add(new AdvMeritBadge { Number = "22", Name = "Astronomy", Year = "2022", Reqts = "1a,1b,1c,1d,2,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,7a,7b,7c,8a1,8a2,8a3,8a4,8b,8c,8d,8e,9" });
				mbs.Add(new AdvMeritBadge { Number = "23", Name = "Athletics", Year = "2012", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,4d,5.1,5.2,5.3,5.4,5.5,5.6,5.7,5.8,5.9,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "23", Name = "Athletics", Year = "2017", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,4d,5.1,5.2,5.3,5.4,5.5,5.6,5.7,5.8,5.9,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "23", Name = "Athletics", Year = "2018", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,3d,4a,4b,4c,4d,5.1,5.2,5.3,5.4,5.5,5.6,5.7,5.8,5.9,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "24", Name = "Nuclear Science", Year = "2011", Reqts = "1a,1b,1c,2a,2b,3a,3b,4a,4b,4c,4d,5a,5b,5c,6a,6b,6c,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "24", Name = "Nuclear Science", Year = "2017", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,4a,4b,4c,4d,5a,5b,5c,6a,6b,6c,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "25", Name = "Aviation", Year = "2014", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d,2e,2f,3a,3b,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "25", Name = "Aviation", Year = "2022", Reqts = "1a,1b,1c,1d,1e,2a,2b,2c,2d,2e,2f,3a,3b,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "26", Name = "Backpacking", Year = "2015", Reqts = "1,2a,2b,3a,3b,3c,3d,4a,4b,4c,5a,5b,6a,6b,6c,7,8a,8b,8c,8d,9a,9b,9c,9d,9e,10,11a,11b,11c" });
				mbs.Add(new AdvMeritBadge { Number = "29", Name = "Bird Study", Year = "2013", Reqts = "1,2,3a,3b,3c,4a,4b,4c,4d,4e,4f,4g,5a,5b,5c,5d,6,7a1,7a2,7a3,7b1,7b2,7b3,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "29", Name = "Bird Study", Year = "2019", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,4g,5a,5b,5c,5d,6a,6b,6c,6d,7,8a1,8a2,8a3,8b1,8b2,8b3,9a,9b,9c,10a,10b,11" });
				mbs.Add(new AdvMeritBadge { Number = "32", Name = "Bugling", Year = "2012", Reqts = "1,2a,2b,3,4,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "33", Name = "Canoeing", Year = "2014", Reqts = "1a,1b,1c,2,3a,3b,3c,4a,4b,5a,5b,6,7a,7b,7c,8a,8b,8c,8d,9a,9b,9c,9d,10a,10b,10c,10d,10e,10f,10g,10h,11a,11b,11c,11d,12a,12b,12c,12d,13a,13b,13c,13d,13e,13f,13g" });
				mbs.Add(new AdvMeritBadge { Number = "33", Name = "Canoeing", Year = "2018", Reqts = "1a,1b,1c,2,3a,3b,3c,4a,4b,5a,5b,6,7a,7b,7c,8a,8b,8c,8d,9a,9b,9c,9d,10a,10b,10c,10d,10e,10f,10g,10h,10i,11a,11b,11c,11d,12a,12b,12c,12d,13a,13b,13c,13d,13e,13f,13g" });
				mbs.Add(new AdvMeritBadge { Number = "33", Name = "Canoeing", Year = "2022", Reqts = "1a,1b,1c,2,3a,3b,3c,4a,4b,5a,5b,5c,6,7a,7b,7c,8a,8b,8c,8d,9a,9b,9c,9d,10a,10b,10c,10d,10e,10f,10g,10h,10i,11a,11b,11c,11d,12a,12b,12c,12d" });
				mbs.Add(new AdvMeritBadge { Number = "34", Name = "Chemistry", Year = "2016", Reqts = "1a,1b,1c,1d,2a,2b,2c,3,4a,4b,4c,5,6a,6b,6c1,6c2,6c3,6c4,6d,7a,7b,7c,7d" });
				mbs.Add(new AdvMeritBadge { Number = "34", Name = "Chemistry", Year = "2018", Reqts = "1a,1b,1c,1d,2a,2b,2c,3,4a,4b,4c,5,6a,6b,6c1,6c2,6c3,6c4,6d,7a,7b,7c,7d" });
				mbs.Add(new AdvMeritBadge { Number = "34", Name = "Chemistry", Year = "2020", Reqts = "1a,1b,1c,1d,2a,2b,2c,3,4a,4b,4c,5,6a,6b,6c1,6c2,6c3,6d,7a,7b,7c,7d" });
				mbs.Add(new AdvMeritBadge { Number = "34", Name = "Chemistry", Year = "2024", Reqts = "1a,1b,1c,1d,2a,2b,2c,3,4a,4b,4c,5,5a,5b,5c,5d,5e,5f,5g,5h,5i,5j,6a,6b,6c1,6c2,6c3,6d,7a,7b,7c,7d" });
				mbs.Add(new AdvMeritBadge { Number = "35", Name = "Coin Collecting", Year = "2010", Reqts = "1,2a,2b,2c,2d,2e,2f,3,4,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,10a,10b,10c,10d" });
				mbs.Add(new AdvMeritBadge { Number = "35", Name = "Coin Collecting", Year = "2017", Reqts = "1,2a,2b,2c,2d,2e,2f,3,4,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,10a,10b,10c,10d" });
				mbs.Add(new AdvMeritBadge { Number = "35", Name = "Coin Collecting", Year = "2022", Reqts = "1,2a,2b,2c,2d,2e,2f,3,4,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,10a,10b,10c,10d" });
				mbs.Add(new AdvMeritBadge { Number = "38", Name = "Cooking*", Year = "2016", Reqts = "1a,1b,1c,1d,1e,2a1,2a2,2a3,2a4,2a5,2b,2c,2d,2e,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b,6c,6d,6e,6f,7" });
				mbs.Add(new AdvMeritBadge { Number = "38", Name = "Cooking*", Year = "2017", Reqts = "1a,1b,1c,1d,1e,2a1,2a2,2a3,2a4,2a5,2b,2c,2d,2e,3a,3b,3c,4,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b,6c,6d,6e,6f,7" });
				mbs.Add(new AdvMeritBadge { Number = "38", Name = "Cooking*", Year = "2023", Reqts = "1a,1b,1c,1d,1e,2a1,2a2,2a3,2a4,2a5,2b,2c,2d,2e,3a,3b,3c,4,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b,6c,6d,6e,6f,7" });
				mbs.Add(new AdvMeritBadge { Number = "38", Name = "Cooking*", Year = "2024", Reqts = "1a,1b,1c,1d,1e,2a1,2a2,2a3,2a4,2a5,2b,2c,2d,2e,3a,3b,3c,4,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,5f,5g,5h,6a,6b,6c,6d,6e,6f,7" });
				mbs.Add(new AdvMeritBadge { Number = "39", Name = "Cycling*", Year = "2015", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5,6,7A.a1,7A.a2,7A.a3,7A.a4,7A.a5,7A.a6,7A.b,7A.c1,7A.c2,7B.a1,7B.a2,7B.a3,7B.a4,7B.a5,7B.a6,7B.b,7B.c,7B.d" });
				mbs.Add(new AdvMeritBadge { Number = "39", Name = "Cycling*", Year = "2023", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,4e,4f,5,6A.a1,6A.a2,6A.a3,6A.a4,6A.a5,6A.b,6A.c1,6A.c2,6B.a1,6B.a2,6B.a3,6B.b1,6B.b2,6B.b3,6B.c,6B.d,6B.e" });
				mbs.Add(new AdvMeritBadge { Number = "40", Name = "Dentistry", Year = "2010", Reqts = "1a,1b,1c,2a,2b,2c,2d,3,4a,4b,4c,5a,5b,6a,6b,6c,6d,6e,7" });
				mbs.Add(new AdvMeritBadge { Number = "40", Name = "Dentistry", Year = "2017", Reqts = "1a,1b,1c,2a,2b,2c,2d,3,4a,4b,4c,5a,5b,6a,6b,6c,6d,6e,7" });
				mbs.Add(new AdvMeritBadge { Number = "40", Name = "Dentistry", Year = "2022", Reqts = "1a,1b,1c,2a,2b,2c,2d,3,4a,4b,4c,5a,5b,6a,6b,6c,6d,6e,7" });
				mbs.Add(new AdvMeritBadge { Number = "41", Name = "Dog Care", Year = "2013", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,7f,7g,7h,8,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "41", Name = "Dog Care", Year = "2017", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5,6a,6b,6c,6d,6e,6f,7a,7b,7c,7d,7e,7f,7g,7h,8,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "42", Name = "Drafting", Year = "2015", Reqts = "1a,1b,2a,2b,2c,3a,3b,3c,4,5,6a1,6a2,6a3,6b1,6b2,6b3,7" });
				mbs.Add(new AdvMeritBadge { Number = "43", Name = "Electricity", Year = "2014", Reqts = "1a,1b,1c,1d,1e,2,3,4,5,6,7,8,9a,9b,10,11a,11b,11c,11d,11e" });
				mbs.Add(new AdvMeritBadge { Number = "43", Name = "Electricity", Year = "2021", Reqts = "1a,1b,1c,1d,1e,2,3,4,5,6,7,8,9a,9b,10,11a,11b,11c,11d,11e" });
				mbs.Add(new AdvMeritBadge { Number = "44", Name = "Electronics", Year = "2005", Reqts = "1,2a,2b,3a,3b,3c,4a,4b,4c,5a,5b,6" });
				mbs.Add(new AdvMeritBadge { Number = "44", Name = "Electronics", Year = "2018", Reqts = "1,2a,2b,3a,3b,3c,4a1,4a2,4a3,4b,4c1,4c2,4c3,5a,5b,6" });
				mbs.Add(new AdvMeritBadge { Number = "44", Name = "Electronics", Year = "2021", Reqts = "1,2a,2b,3a,3b,3c,4a1,4a2,4a3,4b,4c1,4c2,4c3,5a,5b,5c,6" });
				mbs.Add(new AdvMeritBadge { Number = "45", Name = "Energy", Year = "2015", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4a,4b,5a,5b,6a,6b,6c,6d,6e,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "45", Name = "Energy", Year = "2018", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4a,4b,5a,5b,6a,6b,6c,6d,6e,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "46", Name = "Engineering", Year = "2009", Reqts = "1,2,3,4a,4b,4c,4d,4e,5a,5b,6a,6b,6c,6d,6e,6f,6g,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "48", Name = "Farm Mechanics", Year = "2009", Reqts = "1a,1b,1c,1d,2a,2b,2c,3a,3b,3c,3d,4a,4b,4c,5,6a,6b,6c,7" });
				mbs.Add(new AdvMeritBadge { Number = "49", Name = "Fingerprinting", Year = "2005", Reqts = "1,2,3a,3b,3c,4a,4b,5" });
				mbs.Add(new AdvMeritBadge { Number = "50", Name = "Fire Safety", Year = "2013", Reqts = "1a,1b,2,3,4a,4b,5,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8,9a,9b,10a,10b,10c,10d,11,12" });
				mbs.Add(new AdvMeritBadge { Number = "50", Name = "Fire Safety", Year = "2017", Reqts = "1a,1b,1c,2,3,4,5,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8,9a,9b,10a,10b,10c,10d,11,12,13" });
				mbs.Add(new AdvMeritBadge { Number = "50", Name = "Fire Safety", Year = "2024", Reqts = "1a,1b,1c,2,3,4a,4b,4c,5,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8,9a,9b,10a,10b,10c,10d,11,12,13" });
				mbs.Add(new AdvMeritBadge { Number = "51", Name = "Fish and Wildlife", Year = "2015", Reqts = "1,2,3,4,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,7d,8" });
				mbs.Add(new AdvMeritBadge { Number = "51", Name = "Fish and Wildlife", Year = "2017", Reqts = "1,2,3,4,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,7d,8" });
				mbs.Add(new AdvMeritBadge { Number = "51", Name = "Fish and Wildlife", Year = "2021", Reqts = "1,2,3,4,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,7d,8" });
				mbs.Add(new AdvMeritBadge { Number = "52", Name = "Fishing", Year = "2015", Reqts = "1a,1b,1c,1d,2,3,4,5,6a,6b,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "52", Name = "Fishing", Year = "2017", Reqts = "1a,1b,1c,1d,2,3,4,5,6a,6b,7,8,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "52", Name = "Fishing", Year = "2021", Reqts = "1a,1b,1c,1d,2,3,4,5,6a,6b,7,8,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "54", Name = "Forestry", Year = "2006", Reqts = "1a,1b,1c,2a,2b,2c,3a1,3a2,3a3,3a4,3a5,3a6,3a7,3a8,3b,4a,4b,4c,4d,4e,5a,5b1,5b2,5b3,5b4,5b5,5b6,5b7,5c,6a,6b,6c,7" });
				mbs.Add(new AdvMeritBadge { Number = "54", Name = "Forestry", Year = "2017", Reqts = "1a,1b,1c,2a,2b,2c,3a1,3a2,3a3,3a4,3a5,3a6,3a7,3a8,3b,4a,4b,4c,4d,4e,5a,5b1,5b2,5b3,5b4,5b5,5b6,5b7,5c,6,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "55", Name = "Gardening", Year = "2013", Reqts = "1a,1b,2a,2b,3a,3b,3c,4,5,6,7,8a,8b,8c,8d,8e" });
				mbs.Add(new AdvMeritBadge { Number = "56", Name = "Genealogy", Year = "2006", Reqts = "1,2a,2b,3,4a,4b,4c,5a,5b,5c,5d,5e,6,7,8a,8b,9" });
				mbs.Add(new AdvMeritBadge { Number = "58", Name = "Geology", Year = "2010", Reqts = "1,2,3,4a,4b,5A.1,5A.2,5A.3,5A.4,5A.5,5B.1,5B.2,5B.3,5B.4,5B.5a,5B.5b,5C.1,5C.2,5C.3a,5C.3b,5C.4,5C.5a,5C.5b,5C.5c,5D.1,5D.2,5D.3,5D.4,5D.5a,5D.5b,5D.5c,5D.5d" });
				mbs.Add(new AdvMeritBadge { Number = "58", Name = "Geology", Year = "2020", Reqts = "1,2,3,4a,4b,5A.1,5A.2,5A.3,5A.4,5A.5,5B.1,5B.2,5B.3,5B.4,5B.5a,5B.5b,5C.1,5C.2,5C.3a,5C.3b,5C.4,5C.5a,5C.5b,5C.5c,5D.1,5D.2,5D.3,5D.4,5D.5,5D.6a,5D.6b,5D.6c,5D.6d" });
				mbs.Add(new AdvMeritBadge { Number = "59", Name = "Golf", Year = "2005", Reqts = "1,2a,2b,2c,3,4a,4b,4c,5,6a,6b,7a,7b,7c,7d,7e,7f,7g,7h,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "59", Name = "Golf", Year = "2019", Reqts = "1,2a,2b,2c,3,4a,4b,4c,5,6a,6b,7a,7b,7c,7d,7e,7f,7g,7h,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "59", Name = "Golf", Year = "2023", Reqts = "1,2a,2b,2c,3,4a,4b,4c,5,6a,6b,7a,7b,7c,7d,7e,7f,7g,7h,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "60", Name = "Disabilities Awareness", Year = "2014", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,6,7" });
				mbs.Add(new AdvMeritBadge { Number = "60", Name = "Disabilities Awareness", Year = "2017", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4A.a,4A.b,4A.c,4A.d,4B.a,4B.b,4B.c,4B.d,5a,5b,5c,6,7" });
				mbs.Add(new AdvMeritBadge { Number = "60", Name = "Disabilities Awareness", Year = "2021", Reqts = "1a,1b,2,3a,3b,3c,3d,3e,4A.a,4A.b,4A.c,4A.d,4B.a,4B.b,4B.c,4B.d,5a,5b,5c,6,7" });
				mbs.Add(new AdvMeritBadge { Number = "61", Name = "Hiking*", Year = "2013", Reqts = "1a,1b,2,3,4,5,6,7" });
				mbs.Add(new AdvMeritBadge { Number = "61", Name = "Hiking*", Year = "2017", Reqts = "1a,1b,2,3,4,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "61", Name = "Hiking*", Year = "2019", Reqts = "1a,1b,2,3,4a,4b,4c,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "61", Name = "Hiking*", Year = "2021", Reqts = "1a,1b,2,3,4a,4b1,4b2,4b3,4c,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "64", Name = "Indian Lore", Year = "2014", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,4e,4f,4g,4h,4i" });
				mbs.Add(new AdvMeritBadge { Number = "64", Name = "Indian Lore", Year = "2017", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,5a,5b,5c,5d,5e,5f,5g,5h,5i" });
				mbs.Add(new AdvMeritBadge { Number = "65", Name = "Insect Study", Year = "2015", Reqts = "1a,1b,2,3,4,5a,5b,6a,6b,7,8,9,10a,10b,11,12,13" });
				mbs.Add(new AdvMeritBadge { Number = "65", Name = "Insect Study", Year = "2018", Reqts = "1a,1b,2,3,4,5a,5b,6a,6b,7,8,9,10a,10b,11,12,13" });
				mbs.Add(new AdvMeritBadge { Number = "65", Name = "Insect Study", Year = "2024", Reqts = "1a,1b,2,3,4,5a,5b,6a,6b,7,8,9,10a,10b,11,12,13" });
				mbs.Add(new AdvMeritBadge { Number = "66", Name = "Journalism", Year = "2007", Reqts = "1,2a1,2a2,2b1,2b2,3a,3b,3c,3d,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "66", Name = "Journalism", Year = "2017", Reqts = "1,2a1,2a2,2b1,2b2,3a,3b,3c,3d,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "67", Name = "Landscape Architecture", Year = "2010", Reqts = "1,2a,2b,2c,2d,3,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "67", Name = "Landscape Architecture", Year = "2017", Reqts = "1,2a,2b,2c,2d,3,4a,4b,4c,5" });
				mbs.Add(new AdvMeritBadge { Number = "68", Name = "Law", Year = "2013", Reqts = "1,2a,2b,2c,3,4,5,6a,6b,7,8,9,10,11a,11b,11c,11d,11e,11f,11g,11h" });
				mbs.Add(new AdvMeritBadge { Number = "68", Name = "Law", Year = "2019", Reqts = "1,2a,2b,2c,3,4,5,6a,6b,7,8,9,10,11a,11b,11c,11d,11e,11f,11g,11h" });
				mbs.Add(new AdvMeritBadge { Number = "68", Name = "Law", Year = "2024", Reqts = "1,2a,2b,2c,3,4,5,6a,6b,7,8,9,10,11a,11b,11c,11d,11e,11f,11g,11h,11i" });
				mbs.Add(new AdvMeritBadge { Number = "69", Name = "Leatherwork", Year = "2014", Reqts = "1a,1b,2a,2b,2c,2d,3a,3b,3c,3d,3e,3f,3g,3h,4,5a,5b,5c,5d" });
				mbs.Add(new AdvMeritBadge { Number = "71", Name = "Mammal Study", Year = "2015", Reqts = "1,2,3a,3b,3c,4a,4b,4c,4d,4e,4f,4g,5" });
				mbs.Add(new AdvMeritBadge { Number = "74", Name = "Metalwork", Year = "2008", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4,5A.1,5A.2,5A.3a,5A.3b,5B.1,5B.2,5B.3a,5B.3d,5B.3c,5C.1,5C.2,5C.3a,5C.3b,5D.1,5D.2,5D.3a,5D.3b,5D.3c,5D.3d,5D.4a,5D.4b,5D.4c" });
				mbs.Add(new AdvMeritBadge { Number = "75", Name = "Model Design", Year = "2005", Reqts = "1,2,3,4a,4b,4c,4d,4e,5a,5b,5c,5d,6" });
				mbs.Add(new AdvMeritBadge { Number = "76", Name = "Motorboating", Year = "2012", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,4g,5a,5b,5c,5d,5e,5f,5g,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "76", Name = "Motorboating", Year = "2019", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,4g,4h,4i,5a,5b,5c,5d,5e,5f,5g" });
				mbs.Add(new AdvMeritBadge { Number = "76", Name = "Motorboating", Year = "2021", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,4e,4f,4g,4h,5a,5b,5c,5d,5e,5f,5g" });
				mbs.Add(new AdvMeritBadge { Number = "77", Name = "Music", Year = "2012", Reqts = "1,2,3a,3b,3c,3d,4a,4b,4c,4d" });
				mbs.Add(new AdvMeritBadge { Number = "78", Name = "Nature", Year = "2014", Reqts = "1,2,3,4a,4b,4c,4d,4e,4f,4g,4h" });
				mbs.Add(new AdvMeritBadge { Number = "78", Name = "Nature", Year = "2018", Reqts = "1,2,3,4a,4b,4c,4d,4e,4f,4g,4h" });
				mbs.Add(new AdvMeritBadge { Number = "78", Name = "Nature", Year = "2020", Reqts = "1,2,3,4a,4b,4c,4d,4e,4f,4g,4h,5" });
				mbs.Add(new AdvMeritBadge { Number = "78", Name = "Nature", Year = "2023", Reqts = "1,2,3,4a,4b,4c,4d,4e,4f,4g,4h,5,6a,6b" });
				mbs.Add(new AdvMeritBadge { Number = "81", Name = "Painting", Year = "2009", Reqts = "1,2a,2b,2c,2d,3,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "81", Name = "Painting", Year = "2020", Reqts = "1,2a,2b,2c,3,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "83", Name = "Photography", Year = "2016", Reqts = "1a,1b,2a,2b,2c,2d,2e,2f,2g,3,4a,4b,4c,4d,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "83", Name = "Photography", Year = "2021", Reqts = "1a,1b,2a,2b,2c,2d,2e,2f,2g,3,4a,4b,4c,4d,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "84", Name = "Pioneering", Year = "2014", Reqts = "1a,1b,2a,2b,2c,3,4,5,6,7,8,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "84", Name = "Pioneering", Year = "2017", Reqts = "1a,1b,2a,2b,2c,3,4,5,6,7,8,9,10a,10b" });
				mbs.Add(new AdvMeritBadge { Number = "85", Name = "Plant Science", Year = "2014", Reqts = "1,2,3,4,5,6,7,8A.a,8A.b,8A.c,8A.d,8A.e,8B.a,8B.b,8B.c,8B.d,8B.e,8C.a,8C.b,8C.c,8C.d,8C.e,8C.f" });
				mbs.Add(new AdvMeritBadge { Number = "85", Name = "Plant Science", Year = "2018", Reqts = "1,2,3,4,5,6,7,8A.a,8A.b,8A.c,8A.d,8A.e,8B.a,8B.b,8B.c,8B.d,8B.e,8C.a,8C.b,8C.c,8C.d,8C.e,8C.f" });
				mbs.Add(new AdvMeritBadge { Number = "85", Name = "Plant Science", Year = "2023", Reqts = "1,2,3,4,5,6,7,8A.a,8A.b,8A.c,8A.d,8A.e,8B.a,8B.b,8B.c,8B.d,8B.e,8C.a,8C.b,8C.c,8C.d,8C.e,8C.f" });
				mbs.Add(new AdvMeritBadge { Number = "86", Name = "Plumbing", Year = "2005", Reqts = "1a,1b,1c,2a,2b,3,4,5,6,7,8a,8b" });
				mbs.Add(new AdvMeritBadge { Number = "86", Name = "Plumbing", Year = "2017", Reqts = "1a,1b,1c,2a,2b,3,4,5,6,7,8a,8b" });
				mbs.Add(new AdvMeritBadge { Number = "87", Name = "Pottery", Year = "2009", Reqts = "1,2a1,2a2,2b,3,4,5a,5b,5c,5d,6,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "89", Name = "Public Health", Year = "2015", Reqts = "1,2a,2b,2c,3,4,5a,5b,6a,6b,7a,7b,7c,8" });
				mbs.Add(new AdvMeritBadge { Number = "89", Name = "Public Health", Year = "2018", Reqts = "1a,1b,1c,2a,2b,2c,3,4,5a.1,5a.2,5a.3,5b.1,5b.2,5b.3,6a,6b,6c,7a,7b,7.1,7.2,7.3,8" });
				mbs.Add(new AdvMeritBadge { Number = "91", Name = "Pulp and Paper", Year = "2014", Reqts = "1,2a,2b,2c,2d,3a,3b,3c,4,5,6,7a,7b,7c,7d,7e,8" });
				mbs.Add(new AdvMeritBadge { Number = "93", Name = "Radio", Year = "2009", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,4,5a,5b,5c,5d,6,7,8,9a1,9a2,9a3,9a4,9a5,9a6,9b1,9b2,9b3,9c1,9c2,9c3" });
				mbs.Add(new AdvMeritBadge { Number = "93", Name = "Radio", Year = "2017", Reqts = "1a,1b,1c,1d,2a,2b,2c,2d,3a,3b,3c,4,5a,5b,5c,5d,5e,6,7,8,9a.1,9a.2,9a.3,9a.4,9a.5,9a.6,9b.1,9b.2,9b.3,9b.4,9b.5,9c.1,9c.2,9c.3,9c.4,9c.5,9d.1,9d.2,9d.3,9d.4,9d.5" });
				mbs.Add(new AdvMeritBadge { Number = "94", Name = "Railroading", Year = "2016", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4,5a,5b,5c,5d,5e,5f,5g,6,7a,7b,7c,7d,8a1,8a2,8a3,8a4,8a5,8a6,8a7,8b1,8b2,8b3,8b4" });
				mbs.Add(new AdvMeritBadge { Number = "94", Name = "Railroading", Year = "2019", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4,5a,5b,5c,5d,5e,5f,5g,6,7a,7b,7c,7d,8a1,8a2,8a3,8a4,8a5,8a6,8a7,8a8,8b1,8b2,8b3,8b4" });
				mbs.Add(new AdvMeritBadge { Number = "95", Name = "Reading", Year = "2005", Reqts = "1a,1b,1c,1d,2,3a,3b,4a,4b,4c" });
				mbs.Add(new AdvMeritBadge { Number = "95", Name = "Reading", Year = "2020", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,4,5,6a,6b,6c,6d,6e" });
				mbs.Add(new AdvMeritBadge { Number = "96", Name = "Reptile/Amphibian Study", Year = "2006", Reqts = "1,2,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9a,9b,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "96", Name = "Reptile/Amphibian Study", Year = "2019", Reqts = "1,2,3a,3b,3c,3d,3e,4,5,6,7,8a,8b,9a,9b,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "96", Name = "Reptile/Amphibian Study", Year = "2023", Reqts = "1,2,3a,3b,3c,3d,4,5,6,7,8a,8b,9a,9b,9c,10" });
				mbs.Add(new AdvMeritBadge { Number = "98", Name = "Rowing", Year = "2014", Reqts = "1a,1b,1c,2,3,4a1,4a2,4a3,4a4,4b,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,9e,9f,9g" });
				mbs.Add(new AdvMeritBadge { Number = "98", Name = "Rowing", Year = "2019", Reqts = "1a,1b,1c,2,3,4a1,4a2,4a3,4a4,4a5,4b,5a,5b,6,7,8a,8b,8c,9a,9b,9c,9d,9e,9f,9g" });
				mbs.Add(new AdvMeritBadge { Number = "99", Name = "Salesmanship", Year = "2014", Reqts = "1,2a,2b,2c,2d,3,4,5a,5b,5c,6a1,6a2,6a3,6a4,6b1,6b2,6b3,6b4,7a,7b" });
				mbs.Add(new AdvMeritBadge { Number = "99", Name = "Salesmanship", Year = "2017", Reqts = "1a,1b,2a,2b,2c,2d,3,4,5a,5b,5c,6a1,6a2,6a3,6a4,6b1,6b2,6b3,6b4,7a,7b" });
				mbs.Add(new AdvMeritBadge { Number = "100", Name = "Scholarship", Year = "2006", Reqts = "1a,1b,2a,2b,2c,2d,3,4a,4b,5a,5b" });
				mbs.Add(new AdvMeritBadge { Number = "101", Name = "Sculpture", Year = "2008", Reqts = "1,2a,2b,2c,3" });
				mbs.Add(new AdvMeritBadge { Number = "103", Name = "Skating", Year = "2016", Reqts = "1a,1b,2A.a1,2A.a2,2A.a3,2A.a4,2A.b1,2A.b2,2A.b3,2A.c1,2A.c2,2A.c3,2A.d1,2A.d2,2A.d3,2B.a1,2B.a2,2B.a3,2B.b1,2B.b2,2B.c1,2B.c2,2B.c3,2B.c4,2B.d1,2B.d2,2B.d3,2B.d4,2B.e1,2B.e2,2B.e3,2B.e4,2C.a1,2C.a2,2C.a3,2C.a4,2C.b1,2C.b2,2C.b3,2C.c1,2C.c2,2C.c3,2C.c4,2C.c5,2C.d1,2C.d2,2C.d3,2C.d4" });
				mbs.Add(new AdvMeritBadge { Number = "103", Name = "Skating", Year = "2024", Reqts = "1a,1b,2A.a1,2A.a2,2A.a3,2A.a4,2A.b1,2A.b2,2A.b3,2A.c1,2A.c2,2A.c3,2A.d1,2A.d2,2A.d3,2B.a1,2B.a2,2B.a3,2B.b1,2B.b2,2B.c1,2B.c2,2B.c3,2B.c4,2B.d1,2B.d2,2B.e1,2B.e2,2B.e3,2B.e4,2C.a1,2C.a2,2C.a3,2C.a4,2C.b1,2C.b2,2C.b3,2C.c1,2C.c2,2C.c3,2C.c4,2C.c5,2C.d1,2C.d2,2C.d3,2C.d4,2D.a1,2D.a2,2D.a3,2D.b1,2D.b2,2D.b3,2D.b4,2D.c1,2D.c2,2D.c3,2D.d1,2D.d2,2D.d3,2D.d4,2D.d5,2D.e1,2D.e2,2D.e3,2D.e4,2D.e5,2D.e6" });
				mbs.Add(new AdvMeritBadge { Number = "105", Name = "Small Boat Sailing", Year = "2005", Reqts = "1a,1b,2,3,4a,4b,4c,4d,4e,4f,5,6a,6b,6c,6d,6e,6f,6g,6h,6i,7a,7b,7c,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "105", Name = "Small Boat Sailing", Year = "2017", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,4e,4f,5,6a,6b,6c,6d,6e,6f,6g,6h,6i,7a,7b,7c,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "106", Name = "Soil and Water Conservation", Year = "2005", Reqts = "1a,1b,1c,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,5a,5b,5c,5d,5e,6a,6b,6c,6d,7a1,7a2,7a3,7a4,7a5,7a6,7a7,7a8,7a9,7b,7c,7d,7e,7f" });
				mbs.Add(new AdvMeritBadge { Number = "106", Name = "Soil and Water Conservation", Year = "2018", Reqts = "1a,1b,1c,2a,2b,2c,2d,3a,3b,3c,4a,4b,4c,4d,4e,5a,5b,5c,5d,5e,6a,6b,6c,6d,7a1,7a2,7a3,7a4,7a5,7a6,7a7,7a8,7a9,7b,7c,7d,7e,7f" });
				mbs.Add(new AdvMeritBadge { Number = "107", Name = "Space Exploration", Year = "2014", Reqts = "1a,1b,1c,1d,2,3a,3b,3c,3d,3e,3f,3g,3h,3i,4a,4b,4c,4d,5a,5b,5c,6a,6b,7a,7b,7c,7d,8" });
				mbs.Add(new AdvMeritBadge { Number = "109", Name = "Surveying", Year = "2005", Reqts = "1,2,3,4,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "111", Name = "Theater", Year = "2005", Reqts = "1,2,3a,3b,3c,3d,3e,3f,3g,4a,4b,4c,4d,4e,4f,5,6" });
				mbs.Add(new AdvMeritBadge { Number = "111", Name = "Theater", Year = "2018", Reqts = "1,2,3a,3b,3c,3d,3e,3f,3g,3h,3i,4a,4b,4c,4d,4e,4f,5" });
				mbs.Add(new AdvMeritBadge { Number = "112", Name = "Traffic Safety", Year = "2007", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d" });
				mbs.Add(new AdvMeritBadge { Number = "112", Name = "Traffic Safety", Year = "2017", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d" });
				mbs.Add(new AdvMeritBadge { Number = "112", Name = "Traffic Safety", Year = "2020", Reqts = "1a,1b,1c,1d,2a,2b,3a,3b,3c,3d,4a,4b,4c,4d,5a,5b,5c,5d" });
				mbs.Add(new AdvMeritBadge { Number = "116", Name = "Weather", Year = "2014", Reqts = "1,2,3,4,5,6,7,8,9a,9b,10a,10b,11" });
				mbs.Add(new AdvMeritBadge { Number = "117", Name = "Wilderness Survival", Year = "2013", Reqts = "1a,1b,2,3,4a,4b,4c,4d,4e,5,6,7a,7b,7c,8,9,10,11,12" });
				mbs.Add(new AdvMeritBadge { Number = "118", Name = "Wood Carving", Year = "2015", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,4d,5,6,7" });
				mbs.Add(new AdvMeritBadge { Number = "119", Name = "Woodwork", Year = "2012", Reqts = "1a,1b,1c,2a,2b,3a,3b,4,5,6a,6b,6c,7" });
				mbs.Add(new AdvMeritBadge { Number = "119", Name = "Woodwork", Year = "2019", Reqts = "1a,1b,1c,2a,2b,3a,3b,4,5,6a,6b,6c,6d,6e,7" });
				mbs.Add(new AdvMeritBadge { Number = "121", Name = "American Labor", Year = "2016", Reqts = "1,2a,2b,2c,3,4,5a,5b,5c,5d,6,7,8,9" });
				mbs.Add(new AdvMeritBadge { Number = "123", Name = "Rifle Shooting", Year = "2005", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,1i,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2A.l,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2B.k,2C.a,2C.b,2C.c,2C.d,2C.e,2C.f,2C.g,2C.h,2C.i,2C.j,2C.k,2C.l,2C.m,2C.n" });
				mbs.Add(new AdvMeritBadge { Number = "123", Name = "Rifle Shooting", Year = "2017", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,1i,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2A.l,2A.m,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2B.k,2B.l,2C.a,2C.b,2C.c,2C.d,2C.e,2C.f,2C.g,2C.h,2C.i,2C.j,2C.k,2C.l,2C.m,2C.n" });
				mbs.Add(new AdvMeritBadge { Number = "123", Name = "Rifle Shooting", Year = "2019", Reqts = "1a,1b,1c,1d,1e,1f1,1f2,1g,1h,1i,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2A.l,2A.m,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2B.k,2B.l,2C.a,2C.b,2C.c,2C.d,2C.e,2C.f,2C.g,2C.h,2C.i,2C.j,2C.k,2C.l,2C.m,2C.n" });
				mbs.Add(new AdvMeritBadge { Number = "124", Name = "Shotgun Shooting", Year = "2014", Reqts = "1a,1b,1c,1d,1e,1f1,1f2,1g,1h,1i,2A.a,2A.b,2A.c,2A.d,2A.e,2A.f,2A.g,2A.h,2A.i,2A.j,2A.k,2B.a,2B.b,2B.c,2B.d,2B.e,2B.f,2B.g,2B.h,2B.i,2B.j,2B.k,2B.l,2B.m,2B.n" });
				mbs.Add(new AdvMeritBadge { Number = "125", Name = "Whitewater", Year = "2015", Reqts = "1a,1b,1c,2a,2b,3a,3b,4a1,4a2,4a3,4b1,4b2,4c1,4c2,5a,5b,5c,6,7a,7b,8,9a,9b1,9b2,9b3,9b4,9b5,9b6,9b7,10a,10b,10c,10d,10e,11,12" });
				mbs.Add(new AdvMeritBadge { Number = "127", Name = "Automotive Maintenance", Year = "2013", Reqts = "1a,1b,2a,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2c,2d,2e,2f,2g,2h,2i,3a,3b,4a,4b,4c,4d,4e,5a,5b,5c,6a,6b,7a,7b,8a,8b,8c,8d,9a,9b,9c,9d,9e,10a,10b,10c,11a,11b,11c,11d,12" });
				mbs.Add(new AdvMeritBadge { Number = "127", Name = "Automotive Maintenance", Year = "2017", Reqts = "1a,1b,2a,2b1,2b2,2b3,2b4,2b5,2b6,2b7,2c,2d,2e,2f,2g,2h,2i,3a,3b,4a,4b,4c,4d,4e,5a,5b,5c,6a,6b,7a,7b,8a,8b,8c,8d,9a,9b,9c,9d,9e,10a,10b,10c,11a,11b,11c,11d,12" });
				mbs.Add(new AdvMeritBadge { Number = "128", Name = "Collections", Year = "2009", Reqts = "1,2,3a1,3a2,3a3,3b,3c,4a,4b,4c,5a,5b,5c,5d,5e,5f,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "129", Name = "Family Life*", Year = "2015", Reqts = "1,2,3,4,5a,5b,5c,6a,6b1,6b2,6b3,6b4,6b5,6b6,6b7,7a,7b" });
				mbs.Add(new AdvMeritBadge { Number = "129", Name = "Family Life*", Year = "2019", Reqts = "1,2,3,4,5a,5b,5c,6a,6b1,6b2,6b3,6b4,6b5,6b6,6b7,7" });
				mbs.Add(new AdvMeritBadge { Number = "129", Name = "Family Life*", Year = "2023", Reqts = "1,2,3,4,5a,5b,5c,6a,6b1,6b2,6b3,6b4,6b5,6b6,6b7,7" });
				// Named without '#', unlike the current Medicine row, so it passes the outdated
				// filter whenever previous years are requested.
				mbs.Add(new AdvMeritBadge { Number = "130", Name = "Medicine", Year = "2010", Reqts = "1a,1b,1c,1d,1e,1f,1g,1h,1i,1j,1k,1l,1m,1n,1o,1p,1q,1r,1s,2,3,4a1,4a2,4a3,4a4,4a5,4a6,4a7,4a8,4a9,4a10,4a11,4a12,4a13,4a14,4a15,4a16,4a17,4a18,4a19,4b,5a1,5a2,5a3,5a4,5a5,5a6,5b,6a1,6a2,6a3,6a4,6a5,6a6,6a7,6a8,6a9,6a10,6a11,6a12,6a13,6a14,6a15,6a16,6a17,6a18,6a19,6a20,6a21,6a22,6a23,6a24,6a25,6a26,6a27,6b,7a,7b,7c,8a,8b,9,10" });
				mbs.Add(new AdvMeritBadge { Number = "131", Name = "Crime Prevention", Year = "2006", Reqts = "1,2,3a,3b,3c,4a,4b,5,6a,6b,6c,7a,7b,8a,8b,8c,8d,8e,8f,9a,9b,9c,9d" });
				mbs.Add(new AdvMeritBadge { Number = "131", Name = "Crime Prevention", Year = "2018", Reqts = "1,2,3a,3b,3c,4a,4b,5,6a,6b,6c,7a,7b,8a,8b,8c,8d,8e,8f,8g,9a,9b,9c,9d" });
				mbs.Add(new AdvMeritBadge { Number = "131", Name = "Crime Prevention", Year = "2020", Reqts = "1,2,3a,3b,3c,4a,4b,5,6a,6b,6c,7a,7b,8a,8b,8c,8d,8e,8f,8g,9a,9b,9c,9d" });
				mbs.Add(new AdvMeritBadge { Number = "132", Name = "Archaeology", Year = "2014", Reqts = "1,2,3,4a,4b,4c,5,6a,6b,6c,7a,7b,8a,8b,8c,9a,9b,10a,10b,11" });
				mbs.Add(new AdvMeritBadge { Number = "132", Name = "Archaeology", Year = "2018", Reqts = "1,2,3,4a,4b,5a,5b,6a,6b,6c,7a,7b,7c,8a,8b,9a,9b,10,11" });
				mbs.Add(new AdvMeritBadge { Number = "133", Name = "Climbing", Year = "2012", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,8a,8b,9a,9b,9c,10a,10b,11a,11b,11c,12" });
				mbs.Add(new AdvMeritBadge { Number = "133", Name = "Climbing", Year = "2017", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,8,9a,9b,9c,10a,10b,11a,11b,11c,12" });
				mbs.Add(new AdvMeritBadge { Number = "136", Name = "Fly Fishing", Year = "2012", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,3e,4,5,6,7a,7b,8,9,10" });
				// A Climbing edition listed after a Fly Fishing row. Its position has no effect on
				// the result.
				mbs.Add(new AdvMeritBadge { Number = "133", Name = "Climbing", Year = "2022", Reqts = "1a,1b,1c,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,8,9a,9b,9c,10a,10b,11a,11b,11c,12" });
				mbs.Add(new AdvMeritBadge { Number = "135", Name = "Snow Sports", Year = "2016", Reqts = "1a,1b,2a,2b,3,4,5,6a,6b,6c,6d,7A.a,7A.b,7A.c,7A.d,7A.e,7A.f,7A.g,7A.h1,7A.h2,7A.h3,7A.i,7A.j,7B.a,7B.b,7B.c,7B.d,7B.e,7B.f,7B.g,7B.h,7B.i,7B.j,7C.a,7C.b,7C.c,7C.d,7C.e,7C.f,7C.g1,7C.g2,7C.h,7C.i1,7C.i2,7C.i3,7C.j,7C.k1,7C.k2,7C.k3,7C.l,7C.m,7D.a,7D.b,7D.c,7D.d,7D.e,7D.f,7D.g,7D.h,7D.i,7D.j" });
				mbs.Add(new AdvMeritBadge { Number = "135", Name = "Snow Sports", Year = "2023", Reqts = "1a,1b,2a,2b,3,4,5,6a,6b,6c,6d,7A.a,7A.b,7A.c,7A.d,7A.e,7A.f,7A.g,7A.h1,7A.h2,7A.h3,7A.i,7A.j,7B.a,7B.b,7B.c,7B.d,7B.e,7B.f,7B.g,7B.h,7B.i,7B.j,7C.a,7C.b,7C.c,7C.d,7C.e,7C.f,7C.g1,7C.g2,7C.h,7C.i,7C.j,7C.k,7D.a,7D.b,7D.c,7D.d,7D.e,7D.f,7D.g,7D.h,7D.i,7D.j" });
				mbs.Add(new AdvMeritBadge { Number = "136", Name = "Fly Fishing", Year = "2019", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,3e,4,5,6,7a,7b,8,9,10,11" });
				mbs.Add(new AdvMeritBadge { Number = "136", Name = "Fly Fishing", Year = "2021", Reqts = "1a,1b,1c,2,3a,3b,3c,3d,3e,4,5,6,7a,7b,8,9,10,11" });
				mbs.Add(new AdvMeritBadge { Number = "137", Name = "Composite Materials", Year = "2014", Reqts = "1a,1b,1c,2a,2b,3a,3b,3c,4a,4b,5a,5b,5c,6" });
				mbs.Add(new AdvMeritBadge { Number = "143", Name = "Scouting Heritage", Year = "2014", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,3,4a,4b,4c,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "143", Name = "Scouting Heritage", Year = "2018", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2b1,2b2,2b3,2b4,3,4a,4b,4c,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "143", Name = "Scouting Heritage", Year = "2019", Reqts = "1,2a1,2a2,2a3,2a4,2a5,2a6,2b1,2b2,2b3,2b4,3,4a,4b,4c,5,6,7,8" });
				mbs.Add(new AdvMeritBadge { Number = "144", Name = "Inventing", Year = "2010", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4,5,6a,6b,6c,7,8a,8b,9" });
				mbs.Add(new AdvMeritBadge { Number = "144", Name = "Inventing", Year = "2018", Reqts = "1a,1b,2a,2b,3a,3b,3c,3d,4,5,6a,6b,6c,7,8a,8b,9" });
				mbs.Add(new AdvMeritBadge { Number = "145", Name = "Geocaching", Year = "2010", Reqts = "1a,1b,1c,2a,2b,2c,3,4,5a,5b,5c,5d,6,7,8a,8b,8c,8d,9" });
				mbs.Add(new AdvMeritBadge { Number = "149", Name = "Kayaking", Year = "2012", Reqts = "1a,1b,1c,2,3a,3b,4a,4b,4c,4d,5a,5b,6a,6b,6c,6d,6e,7a,7b,7c,7d,7e,7f,8a,8b,8c,8d,8e" });
				mbs.Add(new AdvMeritBadge { Number = "151", Name = "Game Design", Year = "2014", Reqts = "1a,1b,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,8a,8b" });
				mbs.Add(new AdvMeritBadge { Number = "151", Name = "Game Design", Year = "2017", Reqts = "1a,1b,2,3,4a,4b,4c,4d,5a,5b,5c,5d,6a,6b,6c,7a,7b,7c,8a,8b" });
				// Ids such as "2W.a" use other capital letters after the number. As with every
				// Reqts string, any text is accepted.
				mbs.Add(new AdvMeritBadge { Number = "152", Name = "Sustainability*", Year = "2014", Reqts = "1,2W.a,2W.b,2W.c,2F.a,2F.b,2F.c,2C.a,2C.b,2C.c,2E.a,2E.b,2E.c,2S.a,2S.b,2S.c,3a,3b,4a,4b,4c,4d,4e,4f,5a,5b,6" });
				mbs.Add(new AdvMeritBadge { Number = "152", Name = "Sustainability*", Year = "2020", Reqts = "1,2W.a,2W.b,2W.c,2F.a,2F.b,2F.c,2C.a,2C.b,2C.c,2E.a,2E.b,2E.c,2S.a,2S.b,2S.c,3a,3b,4a,4b,4c,4d,4e,4f,5a,5b,6" });
				mbs.Add(new AdvMeritBadge { Number = "153", Name = "Programming", Year = "2014", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,5a,5b,5c,5d,6" });
				mbs.Add(new AdvMeritBadge { Number = "153", Name = "Programming", Year = "2017", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,5a,5b,5c,5d,6" });
				mbs.Add(new AdvMeritBadge { Number = "153", Name = "Programming", Year = "2022", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,5a,5b,5c,5d,6" });
				mbs.Add(new AdvMeritBadge { Number = "153", Name = "Programming", Year = "2024", Reqts = "1a,1b,2a,2b,3a,3b,4a,4b,4c,5a,5b,5c,5d,6" });
				mbs.Add(new AdvMeritBadge { Number = "154", Name = "Digital Technology", Year = "2014", Reqts = "1,2a,2b,3a,3b,3c,3d,3e,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8a,8b,8c,8d,8e,9a,9b" });
				mbs.Add(new AdvMeritBadge { Number = "154", Name = "Digital Technology", Year = "2021", Reqts = "1,2a,2b,3a,3b,3c,3d,3e,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8a,8b,8c,8d,8e,9a,9b" });
				mbs.Add(new AdvMeritBadge { Number = "154", Name = "Digital Technology", Year = "2023", Reqts = "1,2,3a,3b,4a,4b,4c,4d,5a,5b,5c,5d,5e,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,7d,7e,8a,8b,8c,9" });
				mbs.Add(new AdvMeritBadge { Number = "154", Name = "Digital Technology", Year = "2024", Reqts = "1,2a,2b,3a,3b,3c,3d,3e,4a,4b,4c,5a,5b,5c,6a,6b,6c,6d,6e,6f,6g,6h,7a,7b,7c,8a,8b,8c,8d,8e,9a,9b" });
				mbs.Add(new AdvMeritBadge { Number = "155", Name = "Mining in Society", Year = "2016", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,7d,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "155", Name = "Mining in Society", Year = "2022", Reqts = "1a,1b,1c,2,3a,3b,3c,4,5a,5b,5c,5d,5e,5f,6a,6b,6c,7a,7b,7c,7d,8a,8b,8c" });
				mbs.Add(new AdvMeritBadge { Number = "158", Name = "Animation", Year = "2015", Reqts = "1a,1b,2,3a,3b,3c,4a,4b,5" });
			}
			// The filter runs after the older editions are added, so it applies to them too. It is
			// the only place where Name content affects which rows are returned.
			if (!includeOutdatedBadges)
			{
				// string.Contains with a string argument compares ordinally, so only the literal
				// '#' character counts, wherever it appears in Name. A null Name would throw here;
				// every row above sets one.
				mbs = mbs.Where(m => !m.Name.Contains("#")).ToList();
			}
			// OrderBy uses the default culture-sensitive string comparison, so Names that differ
			// only in case, such as "In" and "in", are ordered by culture rules rather than by
			// character code. ThenByDescending on Year puts newer editions first and empty years
			// last within one Name. LINQ ordering is stable, so rows equal in both keys keep their
			// insertion order. ToList returns a new list the caller may change freely.
			return mbs.OrderBy(o => o.Name).ThenByDescending(o => o.Year).ToList();
		}

		/// <summary>
		/// Returns a fixed set of Number strings as a new list on each call, so callers may change
		/// it. Every value equals the Number of a current row whose Name ends in '*', so a row's
		/// Number can be tested against it with Contains.
		/// </summary>
		public static List<string> EagleBadgeNumbers()
		{
			// The order is as written, not numeric: 160 follows 4, and 38 and 129 come before 6.
			// Code that relies on position gets this order, and code that needs sorted numbers
			// would have to sort. There are 18 entries with no duplicates.
			return new List<string> { "1", "2", "3", "4", "160", "5", "8", "10", "11", "38", "129", "6", "9", "7", "152", "14", "39", "61" };
		}
	}

}
