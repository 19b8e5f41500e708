/*
 * Bundles lists of scouts, adults, advancement rows, members, partial and full merit badges and
 * MBC rows, together with two label rows and a message.
 */
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;

namespace TellaRa.Models
{   // all data passed to/from Scoutbook in bulk
    public class WebData
	{
		public string Message { get; set; }
		public List<Scout> scoutList { get; set; }
		public List<Adult> adultList { get; set; }
		public AdvLabels AdvanceLabels { get; set; }
		public List<Adv> AdvList { get; set; }
		public List<Members> members { get; set; }

		public MiscLabels MiscLabels { get; set; }
		public List<PartialMB> Partials { get; set; }
		public List<MeritBadge> MeritBadges { get; set; }
		public List<MBC> MBCList { get; set; }

		/// <summary>
		/// No property is initialized, so each list stays null until set and readers must check it
		/// before use.
		/// </summary>
		public WebData ()
		{
		}
	}
}
