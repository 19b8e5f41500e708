/*
 * Lets the user choose a merit badge and records a "PartialNEW" change for the scout. The badge
 * list comes from the local MeritBadge table, or from AdvMeritBadge.GetAllBadges when the first
 * Settings row names the "tmweb" server. Add looks up the picked name, refuses badges already in
 * the scout's BadgeList, saves the change and closes the page.
 */
using Acr.UserDialogs;
using TellaRa.Formats;
using TellaRa.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TellaRa
{
    public class AdvPartialAdd : ContentPage
    {
        private Picker PickerBadges;

        public AdvPartialAdd(AdvPageData pageData)
        {
            DependencyService.Get<ISQLite>().GetConnection();
            List<Settings> settings = App.Database.GetSettings().ToList();
            List<AdvMeritBadge> meritBadges = new List<AdvMeritBadge>();
            // With no Settings rows the list stays empty and the picker holds only the
            // placeholder.
            if (settings.Count > 0)
            {
                // Comparison is case-insensitive: any server other than "tmweb" reads local badges
                // sorted by name.
                if (settings[0].Server.ToLower() != "tmweb")
                {
                    foreach (MeritBadge badge in App.Database.GetMeritBadges().OrderBy((MeritBadge m) => m.Name).ToList())
                    {
                        meritBadges.Add(new AdvMeritBadge
                        {
                            Name = badge.Name,
                            Number = badge.Number,
                            Reqts = badge.Requirements,
                            Year = badge.Year
                        });
                    }
                }
                else
                {
                    meritBadges = AdvMeritBadge.GetAllBadges(includeOutdatedBadges: true, includePreviousYears: false);
                }
            }
            TMHeader Header = new TMHeader(false);
            Header.Text = "Add Partial MB";
            StackLayout layout = new TMStackLayout(false, false);
            PickerBadges = new TMPicker();
            PickerBadges.Title = "Badges";
            PickerBadges.VerticalOptions = LayoutOptions.CenterAndExpand;
            foreach (AdvMeritBadge badge in meritBadges)
            {
                // Names containing '#' and empty names are left out of the picker but stay in
                // meritBadges.
                if (!badge.Name.Contains("#") & (badge.Name != ""))
                {
                    PickerBadges.Items.Add(badge.Name);
                }
            }
            // The placeholder sits at index 0 and is preselected; unless some badge has that name,
            // Add with it selected does nothing.
            PickerBadges.Items.Insert(0, "Select Badge");
            PickerBadges.SelectedIndex = 0;
            Button b = new Button();
            b.Clicked += delegate
            {
                string selectedbadge = PickerBadges.Items[PickerBadges.SelectedIndex];
                // The first badge with a matching name is used if names repeat.
                AdvMeritBadge badge = meritBadges.FirstOrDefault((AdvMeritBadge mb) => mb.Name == selectedbadge);
                if (badge != null)
                {
                    // BadgeList is tab-separated badge numbers; a match with this badge's Number
                    // shows the alert and saves nothing.
                    if (pageData.pageAdv.BadgeList.Split('\t').FirstOrDefault((string eB) => eB == badge.Number) != null)
                    {
                        DisplayAlert("Merit Badge Earned", badge.Name + " has already been earned.", "OK");
                        return;
                    }
                    // Info packs year and requirements separated by a tab; Value starts empty and
                    // Uploaded false.
                    TSIFunctions.SaveChange(new Changes
                    {
                        Item = "PartialNEW",
                        TSIRecno = pageData.pageScout.TSIRecno,
                        ItemNumber = badge.Number,
                        Description = badge.Name,
                        ScoutName = pageData.pageScout.Name,
                        Value = "",
                        Info = badge.Year + "\t" + badge.Reqts,
                        Uploaded = false
                    });
                    Navigation.PopAsync();
                }
            };
            b.Text = "Add";
            layout.Children.Add(Header);
            layout.Children.Add(PickerBadges);
            layout.Children.Add(b);
            layout.Spacing = 15.0;
            base.Content = layout;
        }
    }
}
