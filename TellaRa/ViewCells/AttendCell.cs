/*
 * Defines two list cells: AttendCell puts a bound Marker value, centered, beside a bound name, and
 * MultiSelectCell shows one label whose text and color bind to Name and Color. The binding paths
 * are case-sensitive strings, so item objects need properties with exactly these names.
 */
using Xamarin.Forms;
using TellaRa.Formats;

namespace TellaRa.ViewCells
{
    class AttendCell : ViewCell
    {
        public AttendCell()
        {
            Grid cardLayout = new Grid();
            cardLayout.Padding = new Thickness(5, 0, 0, 0);
            // Star widths 1 and 2 split the row into one third for the marker and two thirds for
            // the name.
            cardLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            cardLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            TMLabel lblAbbr = new TMLabel(true);
            TMLabel lblName = new TMLabel(true);
            lblAbbr.HeightRequest = 30;
            lblName.HeightRequest = 30;

            lblAbbr.SetBinding(Label.TextProperty, "Marker");
            lblAbbr.HorizontalOptions = LayoutOptions.Center;
            lblName.SetBinding(Label.TextProperty, "name");

            cardLayout.Children.Add(lblAbbr, 0, 0);
            cardLayout.Children.Add(lblName, 1, 0);
            cardLayout.HeightRequest = 30;
            View = cardLayout;
        }
    }

    class MultiSelectCell : ViewCell
    {
        public MultiSelectCell()
        {
            TMLabel lblName = new TMLabel(true);
            lblName.SetBinding(Label.TextProperty, "Name");
            lblName.SetBinding(Label.TextColorProperty,"Color");


            lblName.HeightRequest = 30;
            View = lblName;

        }
    }
}
