/*
 * Holds display text for the advancement fields as a SQLite row. Its property names repeat Adv's
 * rank, Nova, NOA and SpecialAwards names. It adds Palms, PalmsNew, Nova and NOA, which Adv lacks,
 * and it has no TSIRecno.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class AdvLabels
    {
		public AdvLabels ()
		{
		}

		/// <summary>
		/// ID is the database-assigned primary key.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }

		public string Scout { get; set; }
		public string Tenderfoot { get; set; }
		public string SecondClass { get; set; }
		public string FirstClass { get; set; }
		public string Star { get; set; }
		public string Life { get; set; }
		public string Eagle { get; set; }
		public string Palms { get; set; }

		public string ScoutNew { get; set; }
		public string TenderfootNew { get; set; }
		public string SecondClassNew { get; set; }
		public string FirstClassNew { get; set; }
		public string StarNew { get; set; }
		public string LifeNew { get; set; }
		public string EagleNew { get; set; }
		public string PalmsNew { get; set; }

		/// <summary>
		/// Nova and NOA carry no number suffix, unlike the numbered properties that follow each of
		/// them.
		/// </summary>
		public string Nova { get; set; }
		public string Nova0 { get; set; }
		public string Nova1 { get; set; }
		public string Nova2 { get; set; }
		public string Nova3 { get; set; }
		public string Nova4 { get; set; }
		public string Nova5 { get; set; }
		public string Nova6 { get; set; }
		public string Nova7 { get; set; }
		public string Nova8 { get; set; }
		public string Nova9 { get; set; }
		public string Nova10 { get; set; }
		public string Nova11 { get; set; }

		public string NOA { get; set; }
		public string NOA0 { get; set; }
		public string NOA1 { get; set; }
		public string NOA2 { get; set; }
		public string NOA3 { get; set; }
		public string NOA4 { get; set; }
		public string NOA5 { get; set; }
		public string NOA6 { get; set; }

		public string SpecialAwards { get; set; }

    }
}
