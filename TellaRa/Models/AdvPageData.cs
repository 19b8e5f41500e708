/*
 * Bundles a Scout, the label row, an Adv row, and lists of PartialMB and AdvMeritBadge for one
 * page; nothing is loaded or linked here.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
	public class AdvPageData
	{
		public AdvPageData ()
		{
		}

		public Scout pageScout { get; set; }
		public AdvLabels pageAdvanceLabels { get; set; }
		public Adv pageAdv { get; set; }
		public System.Collections.Generic.List<PartialMB> Partials { get; set; }
		public System.Collections.Generic.List<AdvMeritBadge> MeritBadges { get; set; }
	}
}
