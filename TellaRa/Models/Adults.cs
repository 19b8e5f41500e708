/*
 * Holds one adult as a SQLite row: a database-assigned integer key, then text columns for
 * identifiers, address, up to four phone type and number pairs, two emails, leader positions,
 * emergency and medical details, forms and swimming. Nothing is parsed or checked, so dates and
 * numbers arrive and leave as whatever text was stored. The block from Contact1Name through
 * SwimmingDate uses the same names as the matching block in Scout.
 */
using System.Linq;

using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Adult
    {
		public Adult ()
		{
		}
		/// <summary>
		/// Marks ID as the primary key that the database fills in on insert; a new object holds 0
		/// until then.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string TSIRecno { get; set; }
		public string WebRecno { get; set; }
		public string BSAID { get; set; }
		public string Name { get; set; }
		public string Details { get; set; }
		public string Spouse { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		/// <summary>
		/// Phones are four numbered pairs, each type kept beside its number rather than in a list,
		/// so a fifth phone would need two new properties.
		/// </summary>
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
		public string LeaderPOS1 { get; set; }
		public string LeaderPOS2 { get; set; }
		public string LeaderPOS3 { get; set; }   // not actually referenced at the moment but sent from Scoutbook
		public string LeaderPOS4 { get; set; }	// not actually referenced at the moment but sent from Scoutbook

		public string Contact1Name { get; set; }
		public string Contact1Number { get; set; }
		public string Contact2Name { get; set; }
		public string Contact2Number { get; set; }
		public string DoctorName { get; set; }
		public string DoctorNumber { get; set; }
		public string Insurance { get; set; }
		public string InsuranceNumber { get; set; }
		public string PolicyNumber { get; set; }
		public string PolicyGroup { get; set; }
		public string Medications { get; set; }
		public string Allergies { get; set; }
		public string Other { get; set; }
		public string Tetanus { get; set; }

		public string FormA { get; set; }
		public string FormB { get; set; }
		public string FormC { get; set; }
		public string FormD { get; set; }
		public string Updated { get; set; }
		public string SwimmingLevel { get; set; }
		public string SwimmingDate { get; set; }

	}
}
