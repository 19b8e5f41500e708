/*
 * Holds one MBC record as a SQLite row with a database-assigned key and text columns for
 * identifiers, address, four phone pairs, two emails, remarks, certification and orientation
 * values, and badges.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class MBC
    {
		public MBC ()
		{
		}
		/// <summary>
		/// ID is the primary key the database fills in on insert; TSIRecno and WebRecno are
		/// ordinary text.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
        public string TSIRecno { get; set; }
		public string WebRecno { get; set; }
		public string BSAID { get; set; }
		public string Name { get; set; }
		public string Details { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string Phone1Type { get; set; }
		public string Phone1Number { get; set; }
		public string Phone2Type { get; set; }
		public string Phone2Number { get; set; }
		public string Phone3Type { get; set; }
		public string Phone3Number { get; set; }
		public string Phone4Type { get; set; }
		public string Phone4Number { get; set; }

		public string Email1 { get; set; }
		public string Email2 { get; set; }
		public string Remarks { get; set; }

		public string OriginalCert { get; set; }
		public string LatestCert { get; set; }
		public string MBCOrientation { get; set; }
		public string YPT { get; set; }
		/// <summary>
		/// Badges is a single text column, so any number of badges stored here share one string.
		/// </summary>
		public string Badges { get; set; }
	}
}
