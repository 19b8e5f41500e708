/*
 * Edits a scout's swimming level and date, saving either a chosen level with its date or a cleared
 * date as a "ScoutSwimming" change. Both buttons build the change and hand it to DateChanged,
 * which saves it and closes the page.
 */
using Acr.UserDialogs;
using TellaRa.Formats;
using TellaRa.Models;
using System;
using Xamarin.Forms;

namespace TellaRa
{
    public class AdvSwimmingEdit : ContentPage
    {
        private Picker pickerSwimming;

        public AdvSwimmingEdit(Scout scout)
        {
            TMHeader Header = new TMHeader(false);
            Header.Text = "Scout Swimming Level";
            StackLayout layout = new TMStackLayout(false, false);
            TMLabel label = new TMLabel(false);
            label.Text = "Select Swimming Level:";
            pickerSwimming = new Picker();
            pickerSwimming.Title = "Swimming Level";
            pickerSwimming.VerticalOptions = LayoutOptions.CenterAndExpand;
            pickerSwimming.Items.Add("Learner");
            pickerSwimming.Items.Add("Beginner");
            pickerSwimming.Items.Add("Swimmer");
            pickerSwimming.SelectedIndex = 0;
            // A numeric SwimmingLevel is used directly as the picker index: 0 Learner, 1 Beginner,
            // 2 Swimmer.
            if (TSIFunctions.IsNumeric(scout.SwimmingLevel))
            {
                pickerSwimming.SelectedIndex = Convert.ToInt32(scout.SwimmingLevel);
            }
            DatePicker _datepicker = new DatePicker();
            // Without a valid stored date the picker keeps its own default date.
            if (TSIFunctions.IsDate(scout.SwimmingDate))
            {
                _datepicker.Date = Convert.ToDateTime(scout.SwimmingDate);
            }
            _datepicker.Format = "MM/dd/yy";
            Button b = new Button();
            // Clear Date saves ItemNumber "all" and Value "__/__/__", with no level or
            // description.
            b.Clicked += delegate
            {
                Changes change = new Changes();
                change.ID = 0;
                change.TSIRecno = scout.TSIRecno;
                change.ScoutName = scout.Name;
                change.Item = "ScoutSwimming";
                change.ItemNumber = "all";
                change.Description = "";
                change.Value = "__/__/__";
                DateChanged(change);
            };
            b.Text = "Clear Date";
            Button button = new Button();
            // OK saves the level index as text with its name, so Swimmer gives ItemNumber "2" and
            // Description "Swimmer", plus the date formatted MM/dd/yy.
            button.Clicked += delegate
            {
                Changes change = new Changes();
                change.ID = 0;
                change.TSIRecno = scout.TSIRecno;
                change.ScoutName = scout.Name;
                change.Item = "ScoutSwimming";
                change.ItemNumber = pickerSwimming.SelectedIndex.ToString();
                change.Description = pickerSwimming.Items[pickerSwimming.SelectedIndex];
                change.Value = _datepicker.Date.ToString("MM/dd/yy");
                DateChanged(change);
            };
            button.Text = "OK";
            layout.Children.Add(Header);
            layout.Children.Add(label);
            layout.Children.Add(pickerSwimming);
            layout.Children.Add(_datepicker);
            layout.Children.Add(b);
            layout.Children.Add(button);
            layout.Spacing = 15.0;
            base.Content = layout;
        }

        /// <summary>
        /// Every save is marked not uploaded before storing, and the page closes without waiting
        /// for navigation.
        /// </summary>
        private void DateChanged(Changes change)
        {
            change.Uploaded = false;
            TSIFunctions.SaveChange(change);
            Navigation.PopAsync();
        }
    }
}
