/*
 * Holds one activity as a row of a SQLite table, with every field except the key stored as text,
 * so dates, times and amounts are neither parsed nor checked here.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Activity
    {
		public Activity ()
		{
		}

		/// <summary>
		/// The attributes apply to ID: the database assigns it on insert. TSIRecno and WebRecno are
		/// ordinary text values, separate from this key.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string TSIRecno { get; set; }
		public string WebRecno { get; set; }
		public string Name { get; set; }
		public string Details { get; set; }
		public string ActDetails { get; set; }
		public string Type { get; set; }
		public string Title { get; set; }
		public string StartDate { get; set; }
		public string StartTime { get; set; }
		public string EndTime { get; set; }
		public string AmountLabel { get; set; }
		public string Amount { get; set; }
		public string Location { get; set; }
		public string Remarks { get; set; }
		public string Description { get; set; }
		public string CreditToward { get; set; }
		public string SortString { get; set; }

		/// <summary>
		/// The participant values sit in one text column each, with no splitting or parsing here.
		/// </summary>
		public string AdultRecnos { get; set; }
		public string ScoutRecnos { get; set; }
		public string AdultMarkers { get; set; }
		public string ScoutMarkers { get; set; }

		public string AdultUpdated { get; set; }
		public string ScoutUpdated { get; set; }
		public string Updated { get; set; }

		public string RegistrationString { get; set; }

	}
}
