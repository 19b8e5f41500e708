/*
 * Builds a read-only progress page for one scout from a ProgressReport that
 * AdvFunctions.GetProgressNewData derives from the page data. The page shows the current rank,
 * positions of responsibility, age, the next rank, the remaining requirements, and a two-column
 * grid of completed requirements with their dates. Everything is built once in the constructor,
 * and the page keeps no fields of its own. The tap handler on the "Requirements Remaining" heading
 * captures the report and pageData, so it can open the detail page for the next rank later. The
 * whole layout sits in a ScrollView so that long requirement lists stay reachable.
 */
using System;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
    public class AdvProgress : TMContentPage
    {
        #region Constructor
        #region LoadToolbar(s)
        /// <summary>
        /// Adds a single Home toolbar item whose command calls goHome. The method is declared async
        /// but awaits nothing, so it runs to completion before the constructor continues.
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

        /// <summary>
        /// Pops every page above the navigation root, including this one, so the user lands back on
        /// the first page.
        /// </summary>
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        public AdvProgress(AdvPageData pageData) : base(true)
        {
            LoadToolBar();
            TMHeader header = new TMHeader(true);
            header.Text = "Individual Progress";
            Title = "Individual Progress";
            TMStackLayout outerStack = new TMStackLayout(false, true);
            // Every label below is filled from this one report; the page makes no further lookups.
            ProgressReport data = AdvFunctions.GetProgressNewData(pageData);

            TMLabel totalLine = new TMLabel(true);
            var name = new TMLabel(true);
            name.Text = pageData.pageScout.Name;
            outerStack.Children.Add(name);

            totalLine.Text = "Current Rank: " + data.CurrentRank + "      Date: " + data.RankDate;
            outerStack.Children.Add(totalLine);
            totalLine = new TMLabel(true);
            totalLine.Text = "Pos'n of Respons 1: " + data.POS1 + "      Date: " + data.POS1Date;
            outerStack.Children.Add(totalLine);
            // The second position line appears only when POS2 has text, while the first position
            // line is always shown, even when it is empty.
            if (!string.IsNullOrEmpty(data.POS2))
            {
                totalLine = new TMLabel(true);
                totalLine.Text = "Pos'n of Respons 2: " + data.POS2 + "      Date: " + data.POS2Date;
                outerStack.Children.Add(totalLine);
            }
            totalLine = new TMLabel(true);
            totalLine.Text = "DOB: " + data.DOB + "      Age: " + data.Age;
            outerStack.Children.Add(totalLine);
            totalLine = new TMLabel(true);
            totalLine.Text = " ";
            outerStack.Children.Add(totalLine);
            totalLine = new TMLabel(true)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center
            };
            totalLine.Text = "Next Rank: " + data.NextRank;
            outerStack.Children.Add(totalLine);
            totalLine = new TMLabel(true);
            totalLine.Text = " ";
            outerStack.Children.Add(totalLine);

            // The three tab-separated strings are split independently. A string with no tab gives
            // a one-element array, and an empty string gives one empty element, so an empty list
            // still yields one blank row or label. resultsDate is later read with the same index
            // as resultsLab, so it must split into at least as many parts.
            string[] resultsLab = data.CompleteLabels.Split('\t');
            string[] resultsDate = data.CompleteDates.Split('\t');
            string[] remaining = data.RemainingLabels.Split('\t');

            totalLine = new TMLabel(true)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center
            };
            totalLine.Text = "Requirements Remaining";
            totalLine.TextColor = Color.Blue;
            var tapGestureRecognizer = new TapGestureRecognizer();
            // The detail page is chosen by an exact, case-sensitive match on NextRank, with ranks
            // written without spaces, such as "FirstClass". Any other value opens AdvPalm.
            // PushAsync is not awaited.
            tapGestureRecognizer.Tapped += (s, e) => {
                // handle the tap

                if (data.NextRank == "Eagle")
                    Navigation.PushAsync(new AdvEagle(pageData));
                else if (data.NextRank == "Life")
                    Navigation.PushAsync(new AdvLife(pageData));
                else if (data.NextRank == "Star")
                    Navigation.PushAsync(new AdvStar(pageData));
                else if (data.NextRank == "FirstClass")
                    Navigation.PushAsync(new AdvFirstClass(pageData));
                else if (data.NextRank == "SecondClass")
                    Navigation.PushAsync(new AdvSecondClass(pageData));
                else if (data.NextRank == "Tenderfoot")
                    Navigation.PushAsync(new AdvTenderfoot(pageData));
                else if (data.NextRank == "Scout")
                    Navigation.PushAsync(new AdvScout(pageData));
                else
                    Navigation.PushAsync(new AdvPalm(pageData));
            };
            totalLine.GestureRecognizers.Add(tapGestureRecognizer);

            outerStack.Children.Add(totalLine);

            // Adds one label per remaining requirement, in the order the requirements appear in
            // the tab-separated string.
            for (int x = 0; x < remaining.Length; x++)
            {
                totalLine = new TMLabel(true);
                totalLine.Text = remaining[x];
                outerStack.Children.Add(totalLine);
            }
            totalLine = new TMLabel(true);
            // EagleRequired is shown as its own line after the remaining requirements.
            totalLine.Text = data.EagleRequired;
            outerStack.Children.Add(totalLine);
            totalLine = new TMLabel(true);
            totalLine.Text = " ";
            outerStack.Children.Add(totalLine);
            Grid detailGrid = new Grid();
            detailGrid.BackgroundColor = Color.White;
            detailGrid.Padding = new Thickness(0, 0, 10, 0);
            // The first column takes all leftover width for the requirement name, and the second
            // sizes itself to the date text. The right padding of 10 keeps the dates off the edge.
            detailGrid.ColumnDefinitions = new ColumnDefinitionCollection
			{
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
				new ColumnDefinition { Width = GridLength.Auto }
			};
            RowDefinitionCollection tableRows = new RowDefinitionCollection();
            // The same RowDefinition instance is added once per completed label. Every row
            // therefore gets the same proportional height; three labels give three equal rows.
            RowDefinition tableRow = new RowDefinition { Height = new GridLength(.5, GridUnitType.Star) };
            for (int i = 0; i < resultsLab.Length; i++ )
            {
                tableRows.Add(tableRow);
            }
            detailGrid.RowDefinitions = tableRows;
            totalLine = new TMLabel(true)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center
            };
            totalLine.Text = "Requirements Complete";
            totalLine.TextColor = Color.Black;
            outerStack.Children.Add(totalLine);
            // Row i pairs label i, with ":  " appended, in column 0 with date i in column 1. For
            // example, a label "Swim" and its date become "Swim:  " beside that date.
            for (int i = 0; i < resultsLab.Length; i++)
            {
                totalLine = new TMLabel(true);
                totalLine.Text = resultsLab[i] + ":  ";
                TMLabel totalLine2 = new TMLabel(true);
                totalLine2.Text = resultsDate[i];
                detailGrid.Children.Add(totalLine, 0, i);
                detailGrid.Children.Add(totalLine2, 1, i);
            }
            outerStack.Children.Add(detailGrid);
            totalLine = new TMLabel(true)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.Center
            };

            // The header is placed above the content stack, and both scroll together as one unit.
            ScrollView scroll = new ScrollView();
            TMStackLayout innerStack = new TMStackLayout(false, true);
            innerStack.Children.Add(header);
            innerStack.Children.Add(outerStack);
            scroll.Content = innerStack;
            Content = scroll;

        }
        #endregion
        #endregion
    }
}
