/*
 * Shows a scout's name above a column of eight image buttons, one per rank from Scout to the
 * current palm; each opens that rank's advancement page with the shared page data. CreateButton
 * attaches a tap handler that passes a fixed key to button_Clicked, which maps the key to the page
 * to push. The scout's current rank, compared in upper case, picks which one button is shaded
 * light grey. That button is the rank after the current one, or Scout when the rank is empty.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using TellaRa.Formats;
using TellaRa.Models;
using TellaRa.ViewCells;

namespace TellaRa
{
	public class AdvRank : TMContentPage
    {
        /// <summary>
        /// Passed unchanged to every rank page opened from here.
        /// </summary>
        AdvPageData _pageData;
        /// <summary>
        /// Adds a Home button that pops the navigation stack back to the root page.
        /// </summary>
        async void LoadToolBar()
        {
            ToolbarItem Home = new ToolbarItem { Icon = "home.png", Name = "Home",Command = new Command(goHome)};
            ToolbarItems.Add(Home);
        }
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }
        public AdvRank(AdvPageData pageData) : base(true)
        {
            LoadToolBar();
            Title = "Rank Advancements";
            _pageData = pageData;


            // Eight rows of equal star height, one per rank button in rank order. The 0.5 weights
            // only matter relative to each other, so each row gets an eighth of the height left
            // after spacing.
            Grid Grid = new Xamarin.Forms.Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = 
                {
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)},
                    new RowDefinition {Height =new GridLength(0.5, GridUnitType.Star)}
                },
                ColumnDefinitions = 
                {
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star)},
                }
            };
            Grid.RowSpacing = 10;
            Grid.ColumnSpacing = 10;

            // Each button is an Image made tappable by CreateButton. The key passed to it must
            // match a key in button_Clicked exactly, including the space in "Current Palm".
            Image ScoutButton = new Image();
            ScoutButton = CreateButton(ScoutButton, "Scout");
            // White is the default; the rank check below replaces it on at most one button.
            ScoutButton.BackgroundColor = Color.White;
            ScoutButton.Source = "ScoutBoard.png";

            Image TenderfootButton = new Image();
            TenderfootButton = CreateButton(TenderfootButton, "Tenderfoot");
            TenderfootButton.BackgroundColor = Color.White;
            TenderfootButton.Source = "TenderfootBoard.png";

            Image SecondClassButton = new Image();
            SecondClassButton = CreateButton(SecondClassButton, "SecondClass");
            SecondClassButton.BackgroundColor = Color.White;
            SecondClassButton.Source = "SecondClassBoard.png";

            Image FirstClassButton = new Image();
            FirstClassButton = CreateButton(FirstClassButton, "FirstClass");
            FirstClassButton.BackgroundColor = Color.White;
            FirstClassButton.Source = "FirstClassBoard.png";

            Image StarButton = new Image();
            StarButton = CreateButton(StarButton, "Star");
            StarButton.BackgroundColor = Color.White;
            StarButton.Source = "StarBoard.png";

            Image LifeButton = new Image();
            LifeButton = CreateButton(LifeButton, "Life");
            LifeButton.BackgroundColor = Color.White;
            LifeButton.Source = "LifeBoard.png";

            Image EagleButton = new Image();
            EagleButton = CreateButton(EagleButton, "Eagle");
            EagleButton.BackgroundColor = Color.White;
            EagleButton.Source = "EagleBoard.png";

            Image PalmButton = new Image();
            PalmButton = CreateButton(PalmButton, "Current Palm");
            PalmButton.BackgroundColor = Color.White;
            PalmButton.Source = "PalmBoard.png"; 


            // Shades the button for the rank that follows the current one. For example, Rank
            // "Star" upper-cases to "STAR" and shades Life, while "2ND CLASS" and "SECOND" both
            // shade First Class. A rank matching none of the cases leaves every button white.
            if (_pageData.pageScout.Rank.ToUpper() == "")
            {
                ScoutButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
        
            else
                if (_pageData.pageScout.Rank.ToUpper() == "SCOUT")
            {
                TenderfootButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "TENDERFOOT")
            {
                SecondClassButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "2ND CLASS" || _pageData.pageScout.Rank.ToUpper() == "SECOND")
            {
         FirstClassButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "1ST CLASS" || _pageData.pageScout.Rank.ToUpper() == "FIRST")
            {
            StarButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "STAR")
            {

            LifeButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "LIFE")
            {
                EagleButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }
            else if (_pageData.pageScout.Rank.ToUpper() == "EAGLE")
            {
                PalmButton.BackgroundColor = Color.FromRgb(220, 220, 220);
            }

            // Row order matches rank order, with the palm button in the last row.
            Grid.Children.Add(ScoutButton, 0, 0);
            Grid.Children.Add(TenderfootButton, 0, 1);
            Grid.Children.Add(SecondClassButton, 0, 2);
            Grid.Children.Add(FirstClassButton, 0, 3);
            Grid.Children.Add(StarButton, 0, 4);
            Grid.Children.Add(LifeButton, 0, 5);
            Grid.Children.Add(EagleButton, 0, 6);
            Grid.Children.Add(PalmButton, 0, 7);

            // The scout's name in bold sits above the grid.
            TMLabel NameLabel = new TMLabel(true) { FontAttributes = FontAttributes.Bold };
            NameLabel.Text = pageData.pageScout.Name;

            TMStackLayout StackLayout = new TMStackLayout(false, true);
            StackLayout.Children.Add(NameLabel);
            StackLayout.Children.Add(Grid);

            Content = StackLayout;
        }


        /// <summary>
        /// Checks the key against each name in turn. The keys are distinct, so at most one page is
        /// pushed, and an unknown key pushes nothing.
        /// </summary>
        async Task button_Clicked(string page)
        {
            if (page == "Scout")
            {
                await Navigation.PushAsync(new AdvScout(_pageData));
            }
            if (page == "Tenderfoot")
            {
                await Navigation.PushAsync(new AdvTenderfoot(_pageData));
            }
            if (page == "SecondClass")
            {
                await Navigation.PushAsync(new AdvSecondClass(_pageData));
            }
            if (page == "FirstClass")
            {
                await Navigation.PushAsync(new AdvFirstClass(_pageData));
            }
            if (page == "Star")
            {
                await Navigation.PushAsync(new AdvStar(_pageData));
            }
            if (page == "Life")
            {
                await Navigation.PushAsync(new AdvLife(_pageData));
            }
            if (page == "Eagle")
            {
                await Navigation.PushAsync(new AdvEagle(_pageData));
            }
            if (page == "Current Palm")
            {
                await Navigation.PushAsync(new AdvPalm(_pageData));
            }
        }
        /// <summary>
        /// Adds a tap recognizer whose handler captures the page key and awaits button_Clicked with
        /// it. The same Image instance is returned, so assigning the result back keeps the same
        /// object.
        /// </summary>
        Image CreateButton(Image image, String page)
        {
            TapGestureRecognizer button = new TapGestureRecognizer();
            button.Tapped += async (s, e) =>
            {
                await button_Clicked(page); return;
            };
            image.GestureRecognizers.Add(button);
            return image;
        }

    }

}
