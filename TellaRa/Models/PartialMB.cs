/*
 * Holds one partly finished merit badge as a SQLite row, with TSIRecno, badge number and name, and
 * the requirement, date and remark fields, all as text.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class PartialMB
    {
		public PartialMB ()
		{
		}
		/// <summary>
		/// ID is the primary key the database assigns on insert.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string TSIRecno { get; set; }
		public string BadgeNumber { get; set; }
		public string BadgeName {get;set;}
		public string ReqtsComplete { get; set; }
		public string StartDate { get; set; }
		public string LastProgress { get; set; }
		public string Year { get; set; }
		public string ReqtList { get; set; }
		public string Remarks { get; set; }
		public string Update { get; set; }

	}
}
