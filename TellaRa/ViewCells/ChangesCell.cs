/*
 * ChangesCell shows a change's name in a left column that takes the remaining width and its date
 * in a right column sized to its content. The cell binds to ChangesCellData through the lowercase
 * property names, so the binding strings and properties must stay in step.
 */
using System;

using Xamarin.Forms;
using TellaRa.Formats;

namespace TellaRa.ViewCells
{
    class ChangesCell : ViewCell
    {
        public ChangesCell()
        {
            Grid cardLayout = new Grid();
            cardLayout.Padding = new Thickness(5, 0, 0, 0);
            cardLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            cardLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });  
            TMLabel lblName = new TMLabel(true);
            TMLabel lblCompleted = new TMLabel(true);
            lblName.SetBinding(Label.TextProperty, "name");
            lblName.SetBinding(Label.FontAttributesProperty, "font");
            lblCompleted.SetBinding(Label.TextProperty, "date");
            lblCompleted.SetBinding(Label.TextColorProperty, "color");

            cardLayout.Children.Add(lblName, 0, 0);
            cardLayout.Children.Add(lblCompleted, 1, 0);

            View = cardLayout;
        }
    }

    public class ChangesCellData : IComparable<ChangesCellData>
    {
        public int id { get; set; }
        public string name { get; set; }
        public string date { get; set; }
        public Color color { get; set; }
        public FontAttributes font { get; set; }
        public string SortString { get; set; }
        /// <summary>
        /// Color defaults to black, so rows that never set a color still have one.
        /// </summary>
        public ChangesCellData()
        {
            color = Color.Black;
        }

        /// <summary>
        /// Order comes from SortString alone, so every item needs SortString set before a list of
        /// them is sorted.
        /// </summary>
        public int CompareTo(ChangesCellData other)
        {
            return this.SortString.CompareTo(other.SortString);
        }
    }
}
