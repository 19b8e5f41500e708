using System.Collections.Generic;
using System.Linq;

namespace TellaRa
{
	// Eagle-required merit badges on the way to Star (rank 5), Life (6) and Eagle (7).
	// BadgeList slots 0-5 hold the Star badges, 6-10 Life, 11-20 Eagle; a slot is earned when DateList has a date for it.
	public class AdvCode
	{
		const int Star = 5;
		const int Eagle = 7;

		// Badges in all and Eagle-required badges among them, for Star, Life and Eagle.
		static readonly int[] BadgesNeeded = { 6, 11, 21 };
		static readonly int[] RequiredNeeded = { 4, 7, 14 };

		// Eagle-required badges of which any one counts (once).
		static readonly string[][] Alternatives =
		{
			new[] { "Emergency Preparedness", "Lifesaving" },
			new[] { "Environmental Science", "Sustainability" },
			new[] { "Cycling", "Hiking", "Swimming" }
		};

		// "" or how many of the badges still needed for the rank must be Eagle-required:
		// brief is the note put in brackets after "n MB(s) remaining", else a sentence.
		public string EagleRequiredMessage(int rank, string[] MBList, string[] dates, string[] RPs, bool brief)
		{
			// Only Star, Life and Eagle have entries in BadgesNeeded and RequiredNeeded, which are
			// indexed by rank - Star.
			if (rank < Star || rank > Eagle)
				return "";
			int slots = BadgesNeeded[rank - Star];
			int open = 0;
			for (int i = 0; i < slots; i++)
			{
				if (i >= dates.Length || string.IsNullOrEmpty(dates[i]))
					open++;
			}
			int required = RequiredStillNeeded(rank, MBList, dates);
			// The count cannot exceed the open slots: 3 still required with only 2 open slots
			// reads "2 must be Eagle required".
			if (required > open)
				required = open;
			if (required <= 0)
				return "";
			if (brief)
				return required.ToString() + " must be Eagle required";
			return required.ToString() + " of the " + open.ToString() + " merit badges still needed must be Eagle required";
		}

		// "" when the rank needs no more Eagle-required badges, else those not yet earned, one a line.
		public string PrintEagleReqdList(string[] MBList, string[] dates, string[] RPs, int rank, string recno)
		{
			if (rank < Star || rank > Eagle || RequiredStillNeeded(rank, MBList, dates) <= 0)
				return "";
			List<string> open = new List<string>();
			foreach (List<AdvMeritBadge> group in EagleGroups())
			{
				// Here every slot of MBList counts, not only the rank's own slots, so a badge
				// dated in any slot is left off the list.
				if (!Earned(group, MBList, dates, MBList.Length))
					open.Add(string.Join(" or ", group.Select(mb => mb.Name.TrimEnd('*'))));
			}
			return string.Join("\n", open);
		}

		int RequiredStillNeeded(int rank, string[] MBList, string[] dates)
		{
			int slots = BadgesNeeded[rank - Star];
			// Each group counts once. For Star, 4 required minus 1 earned group (say Cycling and
			// Hiking both dated) leaves 3. Zero or less means no more are needed.
			return RequiredNeeded[rank - Star] - EagleGroups().Count(group => Earned(group, MBList, dates, slots));
		}

		// Whether a badge of the group has a date in one of the first slots of the list.
		static bool Earned(List<AdvMeritBadge> group, string[] MBList, string[] dates, int slots)
		{
			for (int i = 0; i < slots && i < MBList.Length && i < dates.Length; i++)
			{
				if (!string.IsNullOrEmpty(dates[i]) && group.Any(mb => mb.Number == MBList[i]))
					return true;
			}
			return false;
		}

		// The Eagle-required badges of the catalogue (names ending in "*"), alternatives in one group.
		static List<List<AdvMeritBadge>> EagleGroups()
		{
			List<List<AdvMeritBadge>> groups = new List<List<AdvMeritBadge>>();
			foreach (AdvMeritBadge mb in AdvMeritBadge.GetAllBadges(true, false))
			{
				if (!mb.Name.EndsWith("*"))
					continue;
				string[] alternatives = Alternatives.FirstOrDefault(a => a.Contains(mb.Name.TrimEnd('*')));
				List<AdvMeritBadge> group = null;
				if (alternatives != null)
					group = groups.FirstOrDefault(g => alternatives.Contains(g[0].Name.TrimEnd('*')));
				if (group == null)
				{
					group = new List<AdvMeritBadge>();
					groups.Add(group);
				}
				group.Add(mb);
			}
			return groups;
		}
	}
}
