/*
 * Holds one member row for a SQLite table, with relation, contact fields and a selected flag.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Members
    {
		public Members ()
		{
		}
		/// <summary>
		/// ID is database-assigned; the text TSIRecno below is a separate value.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string Type { get; set; }
		public string TSIRecno { get; set; }    // used to link to scout or member
		public string WebRecno { get; set; }

		public string ParentRecno { get; set; }
		public string Relation1 { get; set; }
		public string Relation2 { get; set; }
		public string Relation3 { get; set; }

		public string Name { get; set; }
		public string Filter { get; set; }
		public string Email1 { get; set; }
		public string Email2 { get; set; }
		public string CellPhone { get; set; }
		public string HomePhone { get; set; }
		public string WorkPhone { get; set; }
		/// <summary>
		/// selected is a public property, so it is stored as a column along with the rest.
		/// </summary>
		public bool selected { get; set; }


	}
}
