/*
 * Holds one progress summary as a SQLite row: name, ranks, age, positions and completion fields,
 * all as text.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class ProgressReport
    {
		public ProgressReport ()
		{
		}
		/// <summary>
		/// ID is the primary key assigned on insert.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string TSIRecno { get; set; }

		public string Name { get; set; }
		public string CurrentRank { get; set; }
		public string NextRank { get; set; }
		public string RankDate { get; set; }
		/// <summary>
		/// DOB and Age are both stored text; Age is not worked out from DOB here.
		/// </summary>
		public string DOB { get; set; }
		public string Age { get; set; }
		public string POS1 { get; set; }
		public string POS1Date { get; set; }
		public string POS2 { get; set; }
		public string POS2Date { get; set; }
		public string DateJoinedUnit { get; set; }
		/// <summary>
		/// The completed and remaining lists each sit in a single text column.
		/// </summary>
		public string CompleteLabels { get; set; }
		public string CompleteDates { get; set; }
		public string RemainingLabels { get; set; }
		public string EagleRequired { get; set; }

	}
}
