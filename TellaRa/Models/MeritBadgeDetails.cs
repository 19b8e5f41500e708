/*
 * MeritBadgeDetails pairs a version string with a list of MeritBadgeDetail, each a SQLite row with
 * number, year, name and a requirements string.
 */
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;

namespace TellaRa.Models
{
    public class MeritBadgeDetails
    {
		public string version { get; set; }
		/// <summary>
		/// Null until assigned, since no initializer creates the list.
		/// </summary>
		public List<MeritBadgeDetail> Badges { get; set; }

    }


	public class MeritBadgeDetail
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string Number { get; set; }
		public string Year { get; set; }
		public string Name { get; set; }
		public string RequirementString { get; set; }  // this field comes from the JSON

	}
}
