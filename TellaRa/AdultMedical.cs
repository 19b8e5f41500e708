/*
 * Shows an adult's medical details on ScoutMedical's page. It copies the adult's contacts, doctor,
 * insurance, medications, allergies, tetanus and form fields into a new Scout and passes that with
 * the title "Adult Medical".
 */
using TellaRa.Models;

namespace TellaRa
{
	// Adults carry the same medical fields as scouts: ScoutMedical shows them.
	public class AdultMedical : ScoutMedical
	{
		/// <summary>
		/// Only the listed fields reach the page, and every other Scout field keeps its default.
		/// </summary>
		public AdultMedical (Adult adult) : base(new Scout {
			Name = adult.Name,
			Contact1Name = adult.Contact1Name, Contact1Number = adult.Contact1Number,
			Contact2Name = adult.Contact2Name, Contact2Number = adult.Contact2Number,
			DoctorName = adult.DoctorName, DoctorNumber = adult.DoctorNumber,
			Insurance = adult.Insurance, InsuranceNumber = adult.InsuranceNumber,
			PolicyNumber = adult.PolicyNumber, PolicyGroup = adult.PolicyGroup,
			Medications = adult.Medications, Allergies = adult.Allergies,
			Other = adult.Other, Tetanus = adult.Tetanus,
			FormA = adult.FormA, FormB = adult.FormB, FormC = adult.FormC, FormD = adult.FormD
		}, "Adult Medical") {
		}
	}
}
