/*
 * Presents a menu page of six tappable images, each leading to another page: a swimming board,
 * three reports, bulk texting and bulk email. CreateButton attaches a tap recognizer that passes a
 * fixed key string to button_Clicked. button_Clicked compares that key against each known key and
 * pushes the matching page. The two messaging entries first fetch the user's permissions and show
 * an alert instead of navigating when sending is not allowed.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
    public class MiscPage : TMContentPage
    {

        Scout _scout;

        Image Texting, Emailing, Swimming, imagePartialMB, imageMBDetails, imageMBC;

        private async void LoadToolBar()
        {
            var home = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };

            ToolbarItems.Add(home);
        }

        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        public MiscPage() : base(true)
        {
            LoadToolBar();

            this.Title = "TM Mobile";

            // The six rows are 0.5 star each and share the height equally, so each gets 0.5 of a
            // 3-star total, one sixth of the space left after the 10-unit spacing.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength (.5, GridUnitType.Star) },
                },

                ColumnDefinitions = {  
                    new ColumnDefinition { Width = new GridLength (.5, GridUnitType.Star) },
                },
                RowSpacing = 10,
                ColumnSpacing = 10
            };



            Swimming = new Image() { BackgroundColor = Color.White, Source = "SwimmingBoard.png" };

            imagePartialMB = new Image() { BackgroundColor = Color.White, Source = "ReportPartialMB.png" };

            imageMBDetails = new Image() { BackgroundColor = Color.White, Source = "ReportMBDetails.png" };

            imageMBC = new Image() { BackgroundColor = Color.White, Source = "ReportMBC.png" };

            Texting = new Image() { BackgroundColor = Color.White, Source = "SMSBoard.png" };

            Emailing = new Image() { BackgroundColor = Color.White, Source = "EmailBoard.png" };

            // Grid.Children.Add takes the view, then the column, then the row, so every image sits
            // in column 0, one per row in menu order.
            grid.Children.Add(Swimming, 0, 0);
            grid.Children.Add(imagePartialMB, 0, 1);
            grid.Children.Add(imageMBDetails, 0, 2);
            grid.Children.Add(imageMBC, 0, 3);
            grid.Children.Add(Texting, 0, 4);
            grid.Children.Add(Emailing, 0, 5);

	        // These key strings must match the comparisons in button_Clicked exactly, because a
	        // key with no match makes the tap do nothing.
	        CreateButton(Swimming, "AdvSwimming");
            CreateButton(imagePartialMB, "RepPartialMB");
            CreateButton(imageMBDetails, "RepMBDetails");
            CreateButton(imageMBC, "RepMBC");
            CreateButton(Texting, "BulkText");
            CreateButton(Emailing, "Emailing");


		TMStackLayout myRowLayout = new TMStackLayout(false, true);

		myRowLayout.Children.Add(grid);

		Content = myRowLayout;
	      
	    }

	    /// <summary>
	    /// Each key is checked in its own if, and because the keys are distinct, at most one branch
	    /// pushes a page per tap.
	    /// </summary>
	    private async Task button_Clicked(string page)
	    {
               if (page == "AdvSwimming")
               {
                   await this.Navigation.PushAsync(new AdvSwimming());
	           }

                if (page == "RepPartialMB")
                {
                    await this.Navigation.PushAsync(new RepPartialMB());
                }

                if (page == "RepMBDetails")
                {
                    await this.Navigation.PushAsync(new RepMBDetails());
                }

                if (page == "RepMBC")
                {
                    await this.Navigation.PushAsync(new RepMBC());
                }

                if (page == "BulkText")
                {
                    // Texting and emailing both depend on the CanEmail permission, which is
                    // requested on each tap before the page opens.
                    var access = await TSIFunctions.GetPermissions();
                    if (access.CanEmail == false)
                    {
                        await DisplayAlert("Password Protected", "Your LanroLix Web 'UserID' does not have access to send group emails/txt.", "OK");
                        return;
                    }

                    await this.Navigation.PushAsync(new BulkText());
                }

                if (page == "Emailing")
                {
                    // Same CanEmail check as the texting branch, guarding the bulk email page.
                    var access = await TSIFunctions.GetPermissions();
                    if (access.CanEmail == false)
                    {
                        await DisplayAlert("Password Protected", "Your LanroLix Web 'UserID' does not have access to send group emails/txt.", "OK");
                        return;
                    }

                    await this.Navigation.PushAsync(new BulkEmail());
                }
        }

	    private Image CreateButton( Image image, string page)
	    {
	        var tgrLabel = new TapGestureRecognizer();
	        // Each image gets its own recognizer, and the lambda captures that image's key for
	        // button_Clicked.
	        tgrLabel.Tapped += async (s, e) => {
                await button_Clicked(page);
	        };
	        image.GestureRecognizers.Add(tgrLabel);

	        return image;
        }
    }
}
