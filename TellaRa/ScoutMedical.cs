/*
 * Shows a scout's emergency contacts, doctor, insurance and medical details as a vertical list of
 * labels. Each phone number is rendered by AddPhone as a blue label. On a phone-idiom device,
 * tapping that label asks whether to call or text, passes the choice to TSIFunctions, and shows
 * any error text that comes back. AddPhone and AddEmail are internal static, so other pages can
 * reuse them. Both return a blank label for an empty string, so callers can add the result without
 * checking first. The page is built once in the constructor and has a Home toolbar item.
 */
using System;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
    public class ScoutMedical : TMContentPage
    {
        #region Constructor
        #region LoadToolbar(s)
        /// <summary>
        /// Adds a Home toolbar item whose command pops back to the navigation root. It is declared
        /// async but awaits nothing, so it runs synchronously.
        /// </summary>
        async void LoadToolBar()
        {
            #region Toolbaritem Home
            ToolbarItem homeItem = new ToolbarItem();
            homeItem.Icon = "home.png";
            homeItem.Name = "Home";
            homeItem.Command = new Command(() => goHome());
            #endregion
            ToolbarItems.Add(homeItem);
        }

        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// The title parameter defaults to "Scout Medical" and sets both the header text and the
        /// page title.
        /// </summary>
        public ScoutMedical(Scout scout, string title = "Scout Medical") : base(true)
        {
            LoadToolBar();
            TMHeader header = new TMHeader(true);
            header.Text = title;
            Title = title;
            TMStackLayout outerStack = new TMStackLayout(false, true);

            TMLabel name;
            name = new TMLabel(true);
            name.Text = scout.Name;
            outerStack.Children.Add(name);

            TMLabel line = new TMLabel(true);
            line.Text = " ";
            outerStack.Children.Add(line);

            TMLabel contact = new TMLabel(true);
            contact.Text = "Emergency Contact 1: " + scout.Contact1Name;
            outerStack.Children.Add(contact);
            // This page is passed in so the call-or-text alert appears over it. The contact's name
            // travels with the number for use by the call.
            outerStack.Children.Add(AddPhone(this, "Phone", scout.Contact1Number, scout.Contact1Name));
            TMLabel contact2 = new TMLabel(true);
            contact2.Text = "Emergency Contact 2: " + scout.Contact2Name;
            outerStack.Children.Add(contact2);
            outerStack.Children.Add(AddPhone(this, "Phone", scout.Contact2Number, scout.Contact2Name));

            line = new TMLabel(true);
            line.Text = " ";
            outerStack.Children.Add(line);

            TMLabel doctor = new TMLabel(true);
            doctor.Text = "Doctor: " + scout.DoctorName;
            outerStack.Children.Add(doctor);
            outerStack.Children.Add(AddPhone(this, "Phone", scout.DoctorNumber, scout.DoctorName));

            line = new TMLabel(true);
            line.Text = " ";
            outerStack.Children.Add(line);

            TMLabel insurance = new TMLabel(true);
            insurance.Text = "Insurance Co: " + scout.Insurance;
            outerStack.Children.Add(insurance);
            TMLabel policy = new TMLabel(true);
            policy.Text = "Policy Number: " + scout.PolicyNumber;
            outerStack.Children.Add(policy);
            TMLabel group = new TMLabel(true);
            group.Text = "Policy Group: " + scout.PolicyGroup;
            outerStack.Children.Add(group);
            // The insurer's name doubles as the name passed along with the insurance phone number.
            outerStack.Children.Add(AddPhone(this, "Phone", scout.InsuranceNumber, scout.Insurance));

            line = new TMLabel(true);
            line.Text = " ";
            outerStack.Children.Add(line);

            TMLabel medications = new TMLabel(true);
            medications.Text = "Medications: " + scout.Medications;
            outerStack.Children.Add(medications);

            TMLabel allergies = new TMLabel(true);
            allergies.Text = "Allergies: " + scout.Allergies;
            outerStack.Children.Add(allergies);

            TMLabel other = new TMLabel(true);
            other.Text = "Other: " + scout.Other;
            outerStack.Children.Add(other);

            TMLabel tetanus = new TMLabel(true);
            tetanus.Text = "Tetanus: " + scout.Tetanus;
            outerStack.Children.Add(tetanus);

            TMLabel tma = new TMLabel(true);
            tma.Text = "Form A: " + scout.FormA;
            outerStack.Children.Add(tma);

            TMLabel tmb = new TMLabel(true);
            tmb.Text = "Form B: " + scout.FormB;
            outerStack.Children.Add(tmb);

            TMLabel tmc = new TMLabel(true);
            tmc.Text = "Form C: " + scout.FormC;
            outerStack.Children.Add(tmc);

            TMLabel tmd = new TMLabel(true);
            tmd.Text = "Form D: " + scout.FormD;
            outerStack.Children.Add(tmd);

            // Unlike the progress page, this page wraps its content in a TMScrollView rather than
            // a plain ScrollView.
            TMScrollView scroll = new TMScrollView(true);
            TMStackLayout innerStack = new TMStackLayout(false, true);
            innerStack.Children.Add(header);
            innerStack.Children.Add(outerStack);
            scroll.Content = innerStack;
            Content = scroll;
        }
        #endregion
        #endregion
        #region PhoneClicked
        /// <summary>
        /// DisplayAlert returns true for "Call" and false for "Text". Call receives both name and
        /// number, while Text receives only the number. An empty string back means nothing to
        /// report; any other text is shown in an error alert.
        /// </summary>
        static async void PhoneClicked(Page page, string name, string number)
        {
            var error = "";
            if (await page.DisplayAlert("Call or Text", "Would you like to call or text " + number + "?", "Call", "Text"))
            {
                error = TSIFunctions.Call(name, number);
            }
            else
            {
                error = TSIFunctions.Text(number);
            }
            if (error != "")
                await page.DisplayAlert("error", error, "OK");
        }
        #endregion
        #region EmailClicked
        /// <summary>
        /// Passes only the recipient address to TSIFunctions.Email, leaving the other arguments as
        /// empty strings, false and null. The method is declared async but awaits nothing.
        /// </summary>
        static async void EmailClicked(string email)
        {
            TSIFunctions.Email("", "", false, email, null);
        }
        #endregion
        #region AddEmail
        internal static TMLabel AddEmail(string Emailaddress)
        {
            TMLabel daLabel = new TMLabel(true);
            // For an exactly empty address, the label is returned with no text, no colour and no
            // tap handler.
            if (Emailaddress == "")
                return daLabel;
            daLabel.Text = Emailaddress;
            daLabel.TextColor = Color.Blue;
            var tapGestureRecognizer = new TapGestureRecognizer();
            // The handler captures Emailaddress, so each label opens email to its own address.
            tapGestureRecognizer.Tapped += (s, e) => {
                // handle the tap
                EmailClicked(Emailaddress);
            };
            daLabel.GestureRecognizers.Add(tapGestureRecognizer);
            return daLabel;
        }
        #endregion
        #region AddPhone
        internal static TMLabel AddPhone(Page page, string type, string number, string name)
        {
            TMLabel daLabel = new TMLabel(true);
            // For an exactly empty number, the label comes back blank with no tap handler. A
            // contact without a number therefore leaves an empty line in the layout.
            if (number == "")
                return daLabel;
            // The label text is the type, a colon and the number; "Phone" with "555-0100" becomes
            // "Phone: 555-0100".
            daLabel.Text = type + ": " + number;
            daLabel.TextColor = Color.Blue;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => {
                // handle the tap
                PhoneClicked(page, name, number);
            };
            // The tap recognizer is attached only on phone-idiom devices. On other devices the
            // number is still shown in blue, but tapping it does nothing.
            if (Device.Idiom == TargetIdiom.Phone)
                daLabel.GestureRecognizers.Add(tapGestureRecognizer);
            return daLabel;
        }
        #endregion
    }
}
