/*
 * Holds one scout as a SQLite row keyed by a database-assigned ID, with every other field stored
 * as text and nothing parsed or checked. The fields fall into blocks: identifiers, address and
 * four phone type and number pairs, leader positions with dates, and three parents with the same
 * twelve-field layout each. A final emergency, medical, form and swimming block uses the same
 * names as Adult. Because these layouts repeat by name, a field added to one block has no
 * counterpart in the others until it is added there too.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Scout
    {
		public Scout ()
		{
		}
		/// <summary>
		/// ID is filled in by the database on insert; before that, a new Scout holds 0.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string TSIRecno { get; set; }
		public string WebRecno { get; set; }
		public string BSAID { get; set; }
		public string Name { get; set; }
		public string Details { get; set; }
		public string Patrol { get; set; }
		public string Rank { get; set; }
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
		/// <summary>
		/// ParentRecno is a single text value on this row, separate from the three parent blocks
		/// below.
		/// </summary>
		public string ParentRecno { get; set; }

		/// <summary>
		/// Two current positions, each with its own date property further down.
		/// </summary>
		public string LeaderPOS1 { get; set; }
		public string LeaderPOS2 { get; set; }
		/// <summary>
		/// DOB and Age are both stored text; Age is not computed from DOB here.
		/// </summary>
		public string DOB { get; set; }
        public string Age { get; set; }
        public string LeaderPOS1Date { get; set; }
        public string LeaderPOS2Date { get; set; }
		/// <summary>
		/// History and the position string are single text columns holding whatever text was
		/// written to them.
		/// </summary>
		public string LeaderHistory { get; set; }
		public string LeaderPOSString { get; set; }
		public string DateJoinedUnit { get; set; }

		/// <summary>
		/// Each parent block has a name, a relation, four phone type and number pairs and two
		/// emails; Parent2 and Parent3 repeat this layout exactly.
		/// </summary>
		public string Parent1Name { get; set; }
		public string Parent1Relation { get; set; }
		public string Parent1Phone1Type { get; set; }
		public string Parent1Phone1Number { get; set; }
		public string Parent1Phone2Type { get; set; }
		public string Parent1Phone2Number { get; set; }
		public string Parent1Phone3Type { get; set; }
		public string Parent1Phone3Number { get; set; }
		public string Parent1Phone4Type { get; set; }
		public string Parent1Phone4Number { get; set; }
		public string Parent1Email1 { get; set; }
		public string Parent1Email2 { get; set; }

		public string Parent2Name { get; set; }
		public string Parent2Relation { get; set; }
		public string Parent2Phone1Type { get; set; }
		public string Parent2Phone1Number { get; set; }
		public string Parent2Phone2Type { get; set; }
		public string Parent2Phone2Number { get; set; }
		public string Parent2Phone3Type { get; set; }
		public string Parent2Phone3Number { get; set; }
		public string Parent2Phone4Type { get; set; }
		public string Parent2Phone4Number { get; set; }
		public string Parent2Email1 { get; set; }
		public string Parent2Email2 { get; set; }

		public string Parent3Name { get; set; }
		public string Parent3Relation { get; set; }
		public string Parent3Phone1Type { get; set; }
		public string Parent3Phone1Number { get; set; }
		public string Parent3Phone2Type { get; set; }
		public string Parent3Phone2Number { get; set; }
		public string Parent3Phone3Type { get; set; }
		public string Parent3Phone3Number { get; set; }
		public string Parent3Phone4Type { get; set; }
		public string Parent3Phone4Number { get; set; }
		public string Parent3Email1 { get; set; }
		public string Parent3Email2 { get; set; }

		/// <summary>
		/// From here to SwimmingDate the names and order match those in Adult.
		/// </summary>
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
