/*
 * Builds a scout's advancement progress report and works out the time-based requirements behind
 * it. Either GetProgressData or GetProgressNewData is called with one AdvPageData. Each splits the
 * tab-separated requirement dates, labels and merit badge slots for the rank after the scout's
 * current one. It sorts them into completed labels with their dates and remaining labels, then
 * joins each group back into a tab-separated string on a ProgressReport. Remaining items can be
 * annotated along the way. Service hours come from GetServProjTotal, which reads the activity
 * database, and days still owed in a leadership position come from CheckLpReqt or CheckLpReqtOld.
 * Those two rely on CheckLPComplete, and through it on BubbleSortarrays and ConvertToSortDate.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using TellaRa.Models;
using Xamarin.Forms;

namespace TellaRa
{
    /// <summary>
    /// Holds only static helpers and no state, so every call works just from its arguments, the
    /// page data passed in and, for service hours, the activity table read through App.Database.
    /// </summary>
    class AdvFunctions
    {
        /// <summary>
        /// Gives the name of the rank that follows a rank name, ignoring case, for the ranks from
        /// none up to First Class. The names come back without spaces, unlike the names from
        /// GetRankName.
        /// </summary>
        public static string GetNextRank(string rankName)
        {
            // The empty string is tested before any ToLower call. A null name is not empty, so it
            // reaches ToLower on the next line and throws a NullReferenceException.
            if (rankName == "") return "Scout";
            if (rankName.ToLower() == "scout") return "Tenderfoot";
            if (rankName.ToLower() == "tenderfoot") return "SecondClass";
            if (rankName.ToLower() == "secondclass") return "FirstClass";
            // First Class maps to itself. Any rank above First Class, and any text not listed
            // here, returns an empty string.
            if (rankName.ToLower() == "firstclass") return "FirstClass";
            return "";
        }

        /// <summary>
        /// Builds the report from the requirement strings in pageAdv and their labels in
        /// pageAdvanceLabels. The current rank picks exactly one branch. That branch fills three
        /// lists, and the lists are then joined with tabs into CompleteLabels, CompleteDates and
        /// RemainingLabels.
        /// </summary>
        public static ProgressReport GetProgressData(AdvPageData pageData)
        {
            var result = new ProgressReport();
            // CompleteList and DateList always grow together, one label with one date, so index i
            // of CompleteLabels pairs with index i of CompleteDates. IncompleteList holds only
            // labels and has its own length.
            List<string> CompleteList = new List<string>();
            List<string> DateList = new List<string>();
            List<string> IncompleteList = new List<string>();

            // These header fields are copied as they stand from the scout and advancement records,
            // before any rank logic runs.
            result.TSIRecno = pageData.pageScout.TSIRecno;
            result.RankDate = pageData.pageAdv.RankDate;
            result.Name = pageData.pageScout.Name;
            result.DOB = pageData.pageScout.DOB;
            result.Age = pageData.pageScout.Age;
            result.CurrentRank = pageData.pageScout.Rank;
            result.POS1 = pageData.pageScout.LeaderPOS1;
            result.POS1Date = pageData.pageScout.LeaderPOS1Date;
            result.POS2 = pageData.pageScout.LeaderPOS2;
            result.POS2Date = pageData.pageScout.LeaderPOS2Date;

            // The three arrays are parallel merit badge slots sharing one index: badge number,
            // completion date and the RPs value. The branches below read slots 0 to 5 for Star, 6
            // to 10 for Life, 11 to 20 for Eagle, and groups of five from 21 for palms.
            string[] MBList = pageData.pageAdv.BadgeList.Split((char)9);
            string[] dates = pageData.pageAdv.DateList.Split((char)9);
            string[] RPs = pageData.pageAdv.RPList.Split((char)9);

            // An empty CurrentRank counts as 0. Any other text goes through Convert.ToInt32, which
            // throws a FormatException if the text is not a whole number.
            int rank;
            if (pageData.pageAdv.CurrentRank == "") rank = 0;
            else rank = Convert.ToInt32(pageData.pageAdv.CurrentRank);

            // Scout
            if (rank == 0)
            {
                // Current rank 0 leads to Scout. The dated item string and its label string are
                // split on tabs, and item i is described by label i.
                result.NextRank = "Scout";
                string[] CompletedItems = pageData.pageAdv.Scout.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Scout.Split((char)9);
                // The bound Length - 2 skips the last element, which a tab-terminated string
                // leaves empty. For example, "01/02/20\t\t" splits into three elements and only
                // indices 0 and 1 are read. The label array must be at least as long, or indexing
                // it throws.
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    // A non-empty entry is stored as the completion date, so its label goes to the
                    // completed list with the entry as its date.
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                // A second pass over the same indices collects the undated labels, keeping their
                // original order after all the dated ones.
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Tenderfoot
            if (rank == 1) // scout
            {
                // Current rank 1 leads to Tenderfoot and uses the same two passes over the
                // Tenderfoot strings, with no annotations.
                result.NextRank = "Tenderfoot";
                string[] CompletedItems = pageData.pageAdv.Tenderfoot.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Tenderfoot.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // 2nd Class
            if (rank == 2) // tenderfoot
            {
                // Current rank 2 leads to Second Class. The same passes run, except that a missing
                // service project item is given the hours still owed.
                result.NextRank = "SecondClass";
                string[] CompletedItems = pageData.pageAdv.SecondClass.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.SecondClass.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        // With rank 2 here, the first test of the chain sets a 1-hour target. The
                        // empty AsOfDate makes GetServProjTotal count service activities from any
                        // date. For example, 0.5 logged hours gives " (0.5 more hours)", while 1
                        // or more hours leaves the label as it is.
                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            double servProjs = 6.0;
                            if (rank <= 3) servProjs = 1.0;
                            else if (rank == 4) servProjs = 6.0; else if (rank == 5) { servProjs = 6.0; } else { break; }
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, "");
                            if (servProjRemainder > 0.0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // 1st Class
            if (rank == 3) // second class
            {
                // Current rank 3 leads to First Class. The First Class item strings are split into
                // completed and remaining labels with no annotations.
                result.NextRank = "FirstClass";
                string[] CompletedItems = pageData.pageAdv.FirstClass.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.FirstClass.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Star
            if (rank == 4) // Firstclass
            {
                // Current rank 4 leads to Star. Merit badge slots 0 to 5 are listed first, then
                // the dated Star items.
                result.NextRank = "Star";
                string[] CompletedItems = pageData.pageAdv.Star.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Star.Split((char)9);
                int emptyMBs = 0;
                // Six slots are read, so dates must have at least six elements. A slot with a date
                // counts as earned and is named by the first MeritBadges entry whose Number equals
                // the slot's badge number, or "Unknown MB" when none matches. An empty date adds
                // to emptyMBs.
                for (int i = 0; i <= 5; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                // AdvCode is consulted only while some slot is still empty. The 5 passed first is
                // the number GetRankName gives Star. A non-empty list from PrintEagleReqdList sets
                // EagleRequired under a fixed heading. A non-empty message is placed in
                // parentheses after the count; otherwise two empty slots read "2 MB(s) remaining".
                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(5, MBList, dates, RPs, true);
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                // This third pass adds the undated Star items after the merit badge line, so the
                // badge count always comes first among the remaining labels.
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        // A label containing "Pos'n" gets the days still owed from CheckLpReqtOld.
                        // The empty FutureDate makes it measure against today, and the
                        // CompletionDate it returns through the other ref is not used. A result of
                        // 0 still appends " (0 more days)".
                        if (ComplAdvLabels[i].ToString().Contains("Pos'n"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            int LPdays = CheckLpReqtOld(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }

                        // With rank 4 the chain picks a 6-hour target. Passing RankDate counts
                        // only service activities that started on or after the date of the current
                        // rank. For example, 4.5 such hours gives " (1.5 more hours)".
                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            double servProjs = 6.0;
                            if (rank <= 3) servProjs = 1.0;
                            else if (rank == 4) servProjs = 6.0; else if (rank == 5) { servProjs = 6.0; } else { break; }
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate);
                            if (servProjRemainder > 0.0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }

                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Life
            if (rank == 5) // star
            {
                // Current rank 5 leads to Life. Badge slots 6 to 10 are read, five in all, so
                // dates needs at least eleven elements.
                result.NextRank = "Life";
                string[] CompletedItems = pageData.pageAdv.Life.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Life.Split((char)9);
                int emptyMBs = 0;
                for (int i = 0; i <= 4; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i + 6]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i + 6]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i + 6]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    // 6 is the number GetRankName gives Life. Apart from this, the badge count
                    // line is built as in the Star branch.
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(6, MBList, dates, RPs, true);
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Pos'n"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            // These are the same position days, here for the Life items. Like the
                            // Star branch it reads the older requirement strings through
                            // CheckLpReqtOld.
                            int LPdays = CheckLpReqtOld(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }

                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            // Rank 5 fails the first two tests and reaches the third, so the
                            // target is again 6 hours counted from RankDate.
                            double servProjs = 6.0;
                            if (rank <= 3) servProjs = 1.0;
                            else if (rank == 4) servProjs = 6.0; else if (rank == 5) { servProjs = 6.0; } else { break; }
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate);
                            if (servProjRemainder > 0.0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }

                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Eagle
            if (rank == 6) // life
            {
                // Current rank 6 leads to Eagle. Badge slots 11 to 20 are read, ten in all, so
                // dates needs at least twenty-one elements.
                result.NextRank = "Eagle";
                string[] CompletedItems = pageData.pageAdv.Eagle.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Eagle.Split((char)9);
                int emptyMBs = 0;
                for (int i = 0; i <= 9; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i + 11]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i + 11]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i + 11]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    // 7 is the number GetRankName gives Eagle.
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(7, MBList, dates, RPs, true);
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Pos'n"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            int LPdays = CheckLpReqtOld(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }

                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            // Rank 6 passes none of the three tests and reaches the final else, so
                            // the target is 0. The remainder is then zero minus the total, which
                            // is never above zero for a non-negative total, so no hours suffix is
                            // added here.
                            double servProjs = 6.0;
                            if (rank <= 3) servProjs = 1.0;
                            else if (rank == 4) servProjs = 6.0; else if (rank == 5) { servProjs = 6.0; } else { servProjs = 0.0; }
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate);
                            if (servProjRemainder > 0.0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }

                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Palm(s)
            if (rank == 7) // eagle
            {
                // Rank 7 means Eagle has been reached and the next award is a palm. Here
                // CurrentRank is "7", so totalpalms is 7 and the next rank name is GetRankName(8 +
                // CurrentPalmNum). For example, 0 gives "1st Bronze", 2 gives "1st Silver" and 3
                // gives "2nd Bronze".
                int totalpalms = 0;
                int cp = pageData.pageAdv.CurrentPalmNum;
                string cr = pageData.pageAdv.CurrentRank;
                if (!string.IsNullOrEmpty(cr))
                {
                    totalpalms = Convert.ToInt32(cr);
                }

                result.NextRank = GetRankName(totalpalms + cp + 1, true);

                // n ends up equal to CurrentPalmNum, with any negative value raised to 0. It
                // chooses which group of five badge slots belongs to this palm.
                int n = totalpalms - 7;
                n = cp;
                if (n < 1) n = 0;

                string[] CompletedItems = pageData.pageAdv.CurrentPalm.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.Palms.Split((char)9);
                // The window is the five slots ending at startmb. For n 0 that is slots 21 to 25,
                // and for n 1 it is slots 26 to 30, so dates must reach index startmb.
                int startmb = (n * 5) + 25;
                int startplus = startmb - 4;
                int emptyMBs = 0;
                for (int i = startplus; i <= startmb; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                // Palms report only how many of their five slots are still empty. No AdvCode
                // message or required list is added.
                if (emptyMBs > 0)
                {
                    IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }
            
            // Each list is joined with a tab between elements and none at the ends. For example,
            // ["a","b"] becomes "a\tb", and an empty list gives "".
            string output = "";
            for (int i = 0; i < CompleteList.Count; i++)
            {
                if (i == 0)
                    output = CompleteList[i];
                else
                    output = output + "\t" + CompleteList[i];
            }
            result.CompleteLabels = output;

            output = "";
            for (int i = 0; i < DateList.Count; i++)
            {
                if (i == 0)
                    output = DateList[i];
                else
                    output = output + "\t" + DateList[i];
            }
            // This string lines up element by element with CompleteLabels, because the two lists
            // were filled together.
            result.CompleteDates = output;

            output = "";
            for (int i = 0; i < IncompleteList.Count; i++)
            {
                if (i == 0)
                    output = IncompleteList[i];
                else
                    output = output + "\t" + IncompleteList[i];
            }
            // Remaining labels keep the order they were added: badge count line first for merit
            // badge ranks, then the undated items.
            result.RemainingLabels = output;

            return result;
        }

        /// <summary>
        /// Builds the same report as GetProgressData from the *New item and label strings, with
        /// these differences. Dated items come before merit badges. Each rank has its own service
        /// hour target and cap. Position items are matched by "Position of" and measured by
        /// CheckLpReqt. PrintEagleReqdList receives the next rank. The palm branch takes any rank
        /// of 7 or more and its name from CurrentPalmName.
        /// </summary>
        public static ProgressReport GetProgressNewData(AdvPageData pageData)
        {
            var result = new ProgressReport();
            List<string> CompleteList = new List<string>();
            List<string> DateList = new List<string>();
            List<string> IncompleteList = new List<string>();

            result.TSIRecno = pageData.pageScout.TSIRecno;
            result.RankDate = pageData.pageAdv.RankDate;
            result.Name = pageData.pageScout.Name;
            result.DOB = pageData.pageScout.DOB;
            result.Age = pageData.pageScout.Age;
            result.CurrentRank = pageData.pageScout.Rank;
            result.POS1 = pageData.pageScout.LeaderPOS1;
            result.POS1Date = pageData.pageScout.LeaderPOS1Date;
            result.POS2 = pageData.pageScout.LeaderPOS2;
            result.POS2Date = pageData.pageScout.LeaderPOS2Date;

            string[] MBList = pageData.pageAdv.BadgeList.Split((char)9);
            string[] dates = pageData.pageAdv.DateList.Split((char)9);
            string[] RPs = pageData.pageAdv.RPList.Split((char)9);

            // As in the older method, empty means 0 and any other text must parse as an integer. A
            // negative value matches no branch and leaves all three label strings empty.
            int rank;
            if (pageData.pageAdv.CurrentRank == "") rank = 0;
            else rank = Convert.ToInt32(pageData.pageAdv.CurrentRank);

            // Scout
            if (rank == 0)
            {
                result.NextRank = "Scout";
                string[] CompletedItems = pageData.pageAdv.ScoutNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.ScoutNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Tenderfoot
            if (rank == 1) // scout
            {
                // Current rank 1 leads to Tenderfoot. Only its service project item is annotated.
                result.NextRank = "Tenderfoot";
                string[] CompletedItems = pageData.pageAdv.TenderfootNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.TenderfootNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            double servProjs = 1.0;
                            // The target is 1 hour over activities of any date. For example, 0.25
                            // hours logged gives " (0.75 more hours)".
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, "");
                            if(servProjRemainder > 0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // 2nd Class
            if (rank == 2) // tenderfoot
            {
                // Current rank 2 leads to Second Class, using the new Second Class strings.
                result.NextRank = "SecondClass";
                string[] CompletedItems = pageData.pageAdv.SecondClassNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.SecondClassNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            // The target is 3 hours, but at most 2 are ever shown as owed. A total
                            // of 0.5 leaves 2.5, which is shown as 2; a total of 2 shows 1; a
                            // total of 3 or more adds no suffix.
                            double servProjs = 3.0;
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, "");
                            if (servProjRemainder > 2) servProjRemainder = 2;
                            if (servProjRemainder > 0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // 1st Class
            if (rank == 3) // second class
            {
                // Current rank 3 leads to First Class, using the new First Class strings.
                result.NextRank = "FirstClass";
                string[] CompletedItems = pageData.pageAdv.FirstClassNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.FirstClassNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            // The target is 6 hours, with at most 3 shown as owed. A total of 1
                            // leaves 5, shown as 3; a total of 4 shows 2; a total of 6 or more
                            // adds nothing.
                            double servProjs = 6.0;
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, "");
                            if (servProjRemainder > 3) servProjRemainder = 3;
                            if (servProjRemainder > 0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Star
            if (rank == 4) // Firstclass
            {
                // Current rank 4 leads to Star. The dated Star items are listed before merit badge
                // slots 0 to 5, the reverse of the older method.
                result.NextRank = "Star";
                string[] CompletedItems = pageData.pageAdv.StarNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.StarNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                int emptyMBs = 0;
                for (int i = 0; i <= 5; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(5, MBList, dates, RPs, true);
                    // rank + 1, here 5, is passed to PrintEagleReqdList, whereas GetProgressData
                    // passes the current rank.
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank + 1, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        // Position items here contain "Position of", and the days come from
                        // CheckLpReqt, which reads the *New strings. The ref arguments work as in
                        // the older method: measured to today, with the completion date discarded.
                        if (ComplAdvLabels[i].ToString().Contains("Position of"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            int LPdays = CheckLpReqt(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }

                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            double servProjs = 6.0;
                            // The target is 6 hours counted from the current rank date, with no
                            // cap. For example, 2 hours gives " (4 more hours)".
                            double servProjRemainder = servProjs - GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate);
                            if (servProjRemainder > 0)
                            {
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours)";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Life
            if (rank == 5) // star
            {
                // Current rank 5 leads to Life. Dated items come first, then merit badge slots 6
                // to 10.
                result.NextRank = "Life";
                string[] CompletedItems = pageData.pageAdv.LifeNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.LifeNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                int emptyMBs = 0;
                for (int i = 0; i <= 4; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i + 6]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i + 6]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i + 6]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(6, MBList, dates, RPs, true);
                    // rank + 1, here 6, is passed, matching the 6 given to EagleRequiredMessage.
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank + 1, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Position of"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            int LPdays = CheckLpReqt(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }

                        if (ComplAdvLabels[i].ToString().Contains("Service Project"))
                        {
                            // Conservation hours and other hours since the rank date are counted
                            // apart. Only up to 3 of the other hours count toward the 6-hour
                            // target. With 5 hours in all, 1 of them conservation, the other 4 are
                            // capped to 3 and the remainder is 6 - 3 - 1 = 2. With 4 of the 5 in
                            // conservation it is 6 - 1 - 4 = 1.
                            double servProjs = 6.0;
                            double totalHours = 0;
                            double otherHours = 0;
                            // The true flag limits this call to conservation activities.
                            // Subtracting it from the unflagged total leaves only the hours
                            // outside conservation.
                            otherHours = GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate, true);
                            totalHours = GetServProjTotal(result.TSIRecno, pageData.pageAdv.RankDate) - otherHours;
                            if (totalHours > 3) totalHours = 3;
                            double servProjRemainder = servProjs - totalHours - otherHours;
                            if (servProjRemainder > 0)
                            {
                                // The suffix is built in two steps, but the text matches the other
                                // branches: " (2 more hours)".
                                ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + servProjRemainder.ToString() + " more hours";
                                ComplAdvLabels[i] = ComplAdvLabels[i] + ")";
                            }
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Eagle
            if (rank == 6) // life
            {
                // Current rank 6 leads to Eagle. Dated items come first, then badge slots 11 to
                // 20. Only position items are annotated in this branch; service items are listed
                // without hours.
                result.NextRank = "Eagle";
                string[] CompletedItems = pageData.pageAdv.EagleNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.EagleNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                int emptyMBs = 0;
                for (int i = 0; i <= 9; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i + 11]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i + 11]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i + 11]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                if (emptyMBs > 0)
                {
                    var ADV = new AdvCode();
                    var mbEagleRequiredMessage = ADV.EagleRequiredMessage(7, MBList, dates, RPs, true);
                    // rank + 1, here 7, is passed.
                    var eagleRequiredBadges = ADV.PrintEagleReqdList(MBList, dates, RPs, rank + 1, result.TSIRecno);
                    if (!string.IsNullOrEmpty(eagleRequiredBadges))
                    {
                        result.EagleRequired = "**Eagle required badges for this rank must come from the following list: \n" + eagleRequiredBadges;
                    }
                    if (!string.IsNullOrEmpty(mbEagleRequiredMessage))
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining (" + mbEagleRequiredMessage + ")");
                    }
                    else
                    {
                        IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                    }
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        if (ComplAdvLabels[i].ToString().Contains("Position of"))
                        {
                            string dummy1 = "";
                            string dummy2 = "";
                            int LPdays = CheckLpReqt(pageData, ref dummy1, ref dummy2);
                            ComplAdvLabels[i] = ComplAdvLabels[i] + " (" + LPdays.ToString() + " more days)";
                        }
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            // Palm(s)
            if (rank >= 7) // eagle
            {
                // Unlike the older method, this branch takes any current rank of 7 or more.
                int totalpalms=0;
                int cp = pageData.pageAdv.CurrentPalmNum;
                string cr = pageData.pageAdv.CurrentRank;
                if (!string.IsNullOrEmpty(cr))
                {
                    totalpalms = Convert.ToInt32(cr);
                }

                // The next rank name is copied from CurrentPalmName rather than worked out from
                // the palm number.
                result.NextRank = pageData.pageAdv.CurrentPalmName;
                
                int n = totalpalms - 7;
                n = cp;
                if (n < 1) n = 0;

                string[] CompletedItems = pageData.pageAdv.CurrentPalmNew.Split((char)9);
                string[] ComplAdvLabels = pageData.pageAdvanceLabels.PalmsNew.Split((char)9);
                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (!string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        CompleteList.Add(ComplAdvLabels[i]);
                        DateList.Add(CompletedItems[i]);
                    }
                }

                // The five-slot window is the same as in the older method: n 0 reads slots 21 to
                // 25, and each further palm moves it on by five.
                int startmb = (n * 5) + 25;
                int startplus = startmb - 4;
                int emptyMBs = 0;
                for (int i = startplus; i <= startmb; i++)
                {
                    if (!string.IsNullOrEmpty(dates[i]))
                    {
                        var meritBadge = pageData.MeritBadges.FirstOrDefault(mb => mb.Number == MBList[i]);
                        var meritBadgeName = meritBadge == null ? "Unknown MB" : meritBadge.Name + " MB";
                        CompleteList.Add(meritBadgeName);
                        DateList.Add(dates[i]);
                    }
                    else
                    {
                        emptyMBs++;
                    }
                }

                if (emptyMBs > 0)
                {
                    IncompleteList.Add(emptyMBs.ToString() + " MB(s) remaining");
                }

                for (int i = 0; i <= CompletedItems.Length - 2; i++)
                {
                    if (string.IsNullOrEmpty(CompletedItems[i]))
                    {
                        IncompleteList.Add(ComplAdvLabels[i]);
                    }
                }
            }

            string output = "";
            for (int i = 0; i < CompleteList.Count; i++)
            {
                if (i == 0)
                    output = CompleteList[i];
                else
                    output = output + "\t" + CompleteList[i];
            }
            result.CompleteLabels = output;

            output = "";
            for (int i = 0; i < DateList.Count; i++)
            {
                if (i == 0)
                    output = DateList[i];
                else
                    output = output + "\t" + DateList[i];
            }
            result.CompleteDates = output;

            output = "";
            for (int i = 0; i < IncompleteList.Count; i++)
            {
                if (i == 0)
                    output = IncompleteList[i];
                else
                    output = output + "\t" + IncompleteList[i];
            }
            result.RemainingLabels = output;

            return result;
        }

        /// <summary>
        /// Adds up one scout's service hours across the service activities. Recno selects the
        /// scout. A non-empty AsOfDate keeps only activities started on or after that date.
        /// Conservation = true keeps only conservation activities.
        /// </summary>
        public static double GetServProjTotal(string Recno, string AsOfDate, bool Conservation = false)
        {
            // Every activity is read from the database and sorted on each call. The Life branch of
            // GetProgressNewData calls this twice.
            List<Activity> _Activities = App.Database.GetActivities().OrderBy(o => o.SortString).ToList();
            double ServProjTotal = 0;
            foreach (Activity item in _Activities)
            {
                // A null CreditToward is treated as empty, so the Contains tests below never run
                // on null.
                string _CreditTowardData = (item.CreditToward == null ? "" : item.CreditToward);
                // An activity counts if its Type is "Serv Proj" or its CreditToward text holds the
                // backtick-quoted tag "`Service Project`".
                if (item.Type == "Serv Proj" || _CreditTowardData.Contains("`Service Project`"))
                {
                    // && binds tighter than ||, so with an AsOfDate given, both values must parse
                    // as dates and the start must not be earlier. An activity whose StartDate is
                    // not a date is then left out, while an empty AsOfDate lets every activity
                    // through.
                    if (string.IsNullOrEmpty(AsOfDate) || (TSIFunctions.IsDate(AsOfDate) & TSIFunctions.IsDate(item.StartDate)) && Convert.ToDateTime(item.StartDate) >= Convert.ToDateTime(AsOfDate))
                    {
                        // In conservation mode, comma field 7 of ActDetails must be "yes" or
                        // CreditToward must carry "`Conservation Related`". ActDetails with fewer
                        // than eight fields skips the activity even when the tag is present.
                        if (Conservation) // Then the calling routine is looking for hours in conservation activities
                        {
                            string[] activitydetails = item.ActDetails.Split(',');
                            if (activitydetails.Length > 7)
                            {
                                if (activitydetails[7] != "yes" && !_CreditTowardData.Contains("`Conservation Related`"))
                                {
                                    continue;
                                }
                            }
                            else
                                continue;
                        }

                        // ScoutRecnos and ScoutMarkers are parallel tab lists. Only the first
                        // position matching Recno is used. A scout not listed leaves oneHour empty
                        // and adds nothing.
                        string[] recnos = item.ScoutRecnos.Split((char)9);
                        string[] hours = item.ScoutMarkers.Split((char)9);
                        string oneHour = "";
                        for (int i = 0; i <= recnos.Length - 1; i++)
                        {
                            if (recnos[i] == Recno)
                            {
                                oneHour = hours[i];
                                break;
                            }
                        }
                        // A numeric marker adds that many hours. Any other marker except "*" adds
                        // the activity's Amount when Amount is numeric, and nothing otherwise. For
                        // example, with markers "2", "x" and "*" and an Amount of "3", the three
                        // scouts get 2, 3 and 0.
                        if (TSIFunctions.IsNumeric(oneHour) == true) ServProjTotal = ServProjTotal + Convert.ToDouble(oneHour);
                        else if (!string.IsNullOrEmpty(oneHour) & oneHour != "*")
                        {
                            if (TSIFunctions.IsNumeric(item.Amount))
                            {
                                ServProjTotal = ServProjTotal + Convert.ToDouble(item.Amount);
                            }
                            else
                                ServProjTotal = ServProjTotal + 0;
                        }
                    }
                }
            }

            // The sum is returned unrounded as a double, so callers show fractional remainders
            // such as 0.5.
            return ServProjTotal;
        }

        /// <summary>
        /// Returns how many more days the scout must hold a leadership position for the next rank,
        /// or 0 when none are owed. CompletionDate comes back with the date the requirement was
        /// met, or empty. FutureDate, when not empty, replaces today as the date to measure to.
        /// </summary>
        public static int CheckLpReqt(AdvPageData pageData, ref string CompletionDate, ref string FutureDate)
        {
            int StarRank = 5;
            int LifeRank = 6;
            int EagleRank = 7;
            string[] Star = null;
            string[] Life = null;
            string[] Eagle = null;

            int NewRank;

            // The *New strings are read. Item 3 of Star or Life, and item 2 of Eagle, is treated
            // as the position requirement.
            Star = pageData.pageAdv.StarNew.Split((char)9);
            Life = pageData.pageAdv.LifeNew.Split((char)9);
            Eagle = pageData.pageAdv.EagleNew.Split((char)9);

            CompletionDate = "";
            // The next rank is the current rank plus one. A non-numeric current rank gives 0,
            // which falls outside the range check just below.
            NewRank = TSIFunctions.IsNumeric(pageData.pageAdv.CurrentRank) ? Convert.ToInt32(pageData.pageAdv.CurrentRank) + 1 : 0;

            // 0 is returned both when the rule does not apply and when the position item already
            // has a date, so a 0 from these early exits cannot be told apart from a met
            // requirement.
            if (NewRank < StarRank || NewRank > EagleRank) return 0;             // not star, life or eagle
            if (NewRank == StarRank & !string.IsNullOrEmpty(Star[3])) return 0;     // done star LP
            if (NewRank == LifeRank & !string.IsNullOrEmpty(Life[3])) return 0;     // done life lp
            if (NewRank == EagleRank & !string.IsNullOrEmpty(Eagle[2])) return 0;   // done eagle lp

            // Star needs 4 months in a position; Life and Eagle need 6.
            int intMonths = 6;
            if (NewRank == StarRank) intMonths = 4;

            string TargetDate = null;
            // Without a FutureDate the target is today, formatted "MM/dd/yy" so that it can be
            // parsed again and compared through ConvertToSortDate.
            if (!string.IsNullOrEmpty(FutureDate)) TargetDate = FutureDate; else TargetDate = DateTime.Now.ToString("MM/dd/yy");

            string EndDate = "";
            string StartDate = "";
            // CheckLPComplete merges the position periods that fall after the rank date. When it
            // finds the months already served, it has set CompletionDate, and 0 is returned.
            if (CheckLPComplete(pageData, pageData.pageAdv.RankDate, intMonths, ref StartDate, ref EndDate, ref CompletionDate, FutureDate))
            {
                return 0;
            }

            // On a false result, StartDate is the back-dated start of the time served and EndDate
            // its end, so StartDate plus the months is when the requirement would be met. For
            // example, a start of 02/01/20 plus 4 months gives 06/01/20. With an end of 05/01/20
            // the method returns 31 days.
            string ShouldBeComplete = System.Convert.ToString(System.Convert.ToDateTime(StartDate).AddMonths(intMonths));
            // Both comparisons use yyyyMMdd strings, and & evaluates both sides. The requirement
            // counts as met only if the due date is no later than both the service end and the
            // target date.
            if ((string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(EndDate)) <= 0) & (string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(TargetDate)) <= 0))
            {
                CompletionDate = ShouldBeComplete;
                return 0;
            }
            else return Convert.ToInt32((Convert.ToDateTime(ShouldBeComplete) - Convert.ToDateTime(EndDate)).TotalDays);
        }

        /// <summary>
        /// Works the same as CheckLpReqt, step for step, but reads the older Star, Life and Eagle
        /// item strings. It checks the same item positions, 3 for Star and Life and 2 for Eagle.
        /// </summary>
        public static int CheckLpReqtOld(AdvPageData pageData, ref string CompletionDate, ref string FutureDate)
        {
            int StarRank = 5;
            int LifeRank = 6;
            int EagleRank = 7;
            string[] Star = null;
            string[] Life = null;
            string[] Eagle = null;

            int NewRank;

            Star = pageData.pageAdv.Star.Split((char)9);
            Life = pageData.pageAdv.Life.Split((char)9);
            Eagle = pageData.pageAdv.Eagle.Split((char)9);

            CompletionDate = "";
            NewRank = TSIFunctions.IsNumeric(pageData.pageAdv.CurrentRank) ? Convert.ToInt32(pageData.pageAdv.CurrentRank) + 1 : 0;

            if (NewRank < StarRank || NewRank > EagleRank) return 0;             // not star, life or eagle
            if (NewRank == StarRank & !string.IsNullOrEmpty(Star[3])) return 0;     // done star LP
            if (NewRank == LifeRank & !string.IsNullOrEmpty(Life[3])) return 0;     // done life lp
            if (NewRank == EagleRank & !string.IsNullOrEmpty(Eagle[2])) return 0;   // done eagle lp

            int intMonths = 6;
            if (NewRank == StarRank) intMonths = 4;

            string TargetDate = null;
            if (!string.IsNullOrEmpty(FutureDate)) TargetDate = FutureDate; else TargetDate = DateTime.Now.ToString("MM/dd/yy");

            string EndDate = "";
            string StartDate = "";
            if (CheckLPComplete(pageData, pageData.pageAdv.RankDate, intMonths, ref StartDate, ref EndDate, ref CompletionDate, FutureDate))
            {
                return 0;
            }

            string ShouldBeComplete = System.Convert.ToString(System.Convert.ToDateTime(StartDate).AddMonths(intMonths));
            if ((string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(EndDate)) <= 0) & (string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(TargetDate)) <= 0))
            {
                CompletionDate = ShouldBeComplete;
                return 0;
            }
            else return Convert.ToInt32((Convert.ToDateTime(ShouldBeComplete) - Convert.ToDateTime(EndDate)).TotalDays);
        }

        /// <summary>
        /// Merges a scout's approved position periods after the rank date into runs. It returns
        /// true as soon as a run reaches the required months, with CompletionDate set. Otherwise it
        /// returns false, with EndDate set to the latest counted end and StartDate set to EndDate
        /// minus all days counted, so that the caller sees one continuous span of equal length.
        /// </summary>
        public static bool CheckLPComplete(AdvPageData pageData, string DateOfRank, int months, ref string StartDate, ref string EndDate, ref string CompletionDate, string FutureDate)
        {
            // LeaderHistory holds past positions and LeaderPOSString the current ones. Both are
            // tab lists of comma-separated records.
            string[] LeaderHistory = pageData.pageScout.LeaderHistory.Split((char)9);
            string[] LeaderList = pageData.pageScout.LeaderPOSString.Split((char)9);

            string TargetDate = null;
            if (!string.IsNullOrEmpty(FutureDate)) TargetDate = FutureDate;
            else TargetDate = DateTime.Now.ToString("MM/dd/yy");

            string NextStart = null;
            // These arrays have room for 18 periods in all, past and current together.
            string[] Pos1 = new string[18];
            string[] Pos2 = new string[18];
            int PositionCount = 0;
            int i = 0;
            int daystotal = 0;

            // In each history record, field 1 is the approval flag, field 2 the begin date and
            // field 3 the end date. A record flagged "no" is not counted. Each record needs at
            // least four fields.
            if (!string.IsNullOrEmpty(LeaderHistory[0]))
            {
                for (i = 0; i <= LeaderHistory.Length - 1; i++)
                {
                    string[] OnePos = LeaderHistory[i].Split(',');
                    if (OnePos[1] == "no") continue;        // skip because was not approved
                    Pos1[PositionCount] = OnePos[2];        // begin
                    Pos2[PositionCount] = OnePos[3];        // end
                    PositionCount = PositionCount + 1;
                }
            }

            // The first current position begins at its field 3 and runs until TargetDate, so an
            // open position counts up to today or to FutureDate.
            if (!string.IsNullOrEmpty(LeaderList[0]))
            {
                string[] OnePos = LeaderList[0].Split(',');
                if (OnePos[1] != "no")                          // skip if was not approved
                {
                    Pos1[PositionCount] = OnePos[3];            // begin
                    Pos2[PositionCount] = TargetDate;           // end
                    PositionCount = PositionCount + 1;
                }
            }

            // The second current position is read only when LeaderPOSString has a second tab
            // field. It is handled like the first.
            if (LeaderList.Length > 1)
            {
                string[] OnePos = LeaderList[1].Split(',');
                if (OnePos[1] != "no")
                {
                    Pos1[PositionCount] = OnePos[3];
                    Pos2[PositionCount] = TargetDate;
                    PositionCount = PositionCount + 1;
                }
            }

            // The arrays are cut to the number of periods actually gathered, so the sort sees no
            // null entries.
            string[] DatesBegan = new string[PositionCount];
            string[] DatesEnded = new string[PositionCount];
            for (i = 0; i <= PositionCount - 1; i++)
            {
                DatesBegan[i] = Pos1[i];
                DatesEnded[i] = Pos2[i];
            }

            // Periods are sorted by begin date, oldest first, and each end date moves with its
            // begin. The sort parses the first eight characters of each begin date, which fits the
            // "MM/dd/yy" form.
            BubbleSortarrays(ref DatesBegan, ref DatesEnded, true);

            daystotal = 0;
            for (i = 0; i <= PositionCount - 1; i++)
            {
                // A period is cut off at the target date, so service after the date being measured
                // to is not counted.
                if (string.Compare(ConvertToSortDate(TargetDate), ConvertToSortDate(DatesEnded[i])) < 0)
                {
                    NextStart = TargetDate;
                }
                else
                {
                    NextStart = DatesEnded[i];
                }

                // The first run opens with the first period ending after the rank date. It starts
                // at the later of the rank date and the period's begin. Periods that ended before
                // the rank date are passed over.
                if (string.IsNullOrEmpty(StartDate))    // first time calculating the sort
                {
                    if (string.Compare(ConvertToSortDate(DateOfRank), ConvertToSortDate(NextStart)) < 0)
                    {
                        if (string.Compare(ConvertToSortDate(DateOfRank), ConvertToSortDate(DatesBegan[i])) < 0)
                        {
                            StartDate = DatesBegan[i];
                        }
                        else
                        {
                            StartDate = DateOfRank;
                        }
                        EndDate = NextStart;
                    }
                }
                else if (string.Compare(ConvertToSortDate(EndDate), ConvertToSortDate(NextStart)) < 0)
                {
                    // A period starting after the current run ends leaves a gap. The run's days
                    // are added to the total first, and then the due date is checked before a new
                    // run opens at that period's begin.
                    if (string.Compare(ConvertToSortDate(EndDate), ConvertToSortDate(DatesBegan[i])) < 0)
                    {
                        System.TimeSpan diff = Convert.ToDateTime(EndDate) - Convert.ToDateTime(StartDate);
                        double days = diff.TotalDays;
                        daystotal = daystotal + Convert.ToInt32(days);
                        // StartDate is moved back from the run's end by every day counted so far,
                        // turning separate runs into one continuous span. For example, 60 days
                        // ending 03/01/20 gives a start of 01/01/20.
                        StartDate = Convert.ToString(Convert.ToDateTime(EndDate).AddDays(daystotal * -1));
                        string ShouldBeComplete = Convert.ToString(Convert.ToDateTime(StartDate).AddMonths(months));
                        // The requirement is met when the back-dated start plus the months falls
                        // on or before both the run's end and the target date.
                        if ((string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(EndDate)) <= 0) & (string.Compare(ConvertToSortDate(ShouldBeComplete), ConvertToSortDate(TargetDate)) <= 0))
                        {
                            CompletionDate = ShouldBeComplete;
                            return true;
                        }
                        StartDate = DatesBegan[i];
                        EndDate = NextStart;
                    }
                    else
                    {
                        // A period that overlaps or touches the current run only pushes its end
                        // later. A period lying wholly inside the run changes nothing.
                        EndDate = NextStart;
                    }
                }
            }

            // The last open run's days are added here, since the loop counts a run only when a gap
            // follows it.
            if (!string.IsNullOrEmpty(StartDate) & !string.IsNullOrEmpty(EndDate))
            {
                System.TimeSpan diff = Convert.ToDateTime(EndDate) - Convert.ToDateTime(StartDate);
                double days = diff.TotalDays;
                daystotal = daystotal + Convert.ToInt32(days);
            }

            // With no qualifying period, EndDate becomes the target date and the total stays 0, so
            // the caller's due date is the target date plus the months.
            if (string.IsNullOrEmpty(EndDate)) EndDate = TargetDate;
            // For example, with a rank date of 12/01/19, periods 01/01/20–03/01/20 and
            // 04/01/20–05/01/20, a target of 06/01/20 and 4 months: 60 plus 30 days give 90.
            // StartDate becomes 02/01/20, and false is returned.
            StartDate = Convert.ToString(Convert.ToDateTime(EndDate).AddDays(daystotal * -1));
            return false;
        }

        /// <summary>
        /// Turns any text that parses as a date into yyyyMMdd, so that ordinal string comparison
        /// follows calendar order. For example, "3/5/2020" under a month-first culture becomes
        /// "20200305". Text that is not a date, including an empty string, is returned unchanged.
        /// </summary>
        public static string ConvertToSortDate(string _Date)
        {
            if (TSIFunctions.IsDate(_Date))
            {
                DateTime adate = Convert.ToDateTime(_Date);
                string yyyy = adate.ToString("yyyy");
                string mm = adate.ToString("MM");
                string dd = adate.ToString("dd");
                return yyyy + mm + dd;
            }
            else
                return _Date;
        }

        /// <summary>
        /// Bubble-sorts data in ascending order and swaps the same positions in Values, so pairs
        /// stay together. Values must be at least as long as data. Passes repeat until one makes no
        /// swap.
        /// </summary>
        public static void BubbleSortarrays(ref string[] data, ref string[] Values, bool SortbyDate = false, int StartofWheretoSortInString = 1)
        {
            bool swap = false;
            int i;
            string TempString = null;
            string TempString2 = null;
            string TempString_Next = null;
            string TempString2_Next = null;
            DateTime TempDate;

            if (SortbyDate == false)
            {
                do
                {
                    swap = false;
                    for (i = 0; i <= data.Length - 2; i++)
                    {
                        // In text mode, only the last StartofWheretoSortInString - 1 characters
                        // are compared. For example, a value of 3 compares the last two
                        // characters. A pair is swapped only when the next suffix is not empty and
                        // the current one sorts after it.
                        string CompareData = data[i].Substring((data[i].Length - (StartofWheretoSortInString - 1)));
                        string Compare_Next = data[i + 1].Substring((data[i + 1].Length - (StartofWheretoSortInString - 1)));
                        if (string.Compare(CompareData, Compare_Next) == 1 & !string.IsNullOrEmpty(Compare_Next))
                        {
                            swap = true;
                            TempString = data[i];
                            TempString2 = Values[i];
                            TempString_Next = data[i + 1];
                            TempString2_Next = Values[i + 1];
                            data[i] = TempString_Next;
                            Values[i] = TempString2_Next;
                            data[i + 1] = TempString;
                            Values[i + 1] = TempString2;
                        }
                    }
                } while (swap);
            }
            else
            {
                do
                {
                    swap = false;
                    for (i = 0; i <= data.Length - 2; i++)
                    {
                        // In date mode, eight characters starting at StartofWheretoSortInString -
                        // 1 are parsed as a date, and a pair is swapped when the first date is
                        // later. Every value must be long enough to hold those eight characters.
                        if (!string.IsNullOrEmpty(data[i].Substring(StartofWheretoSortInString - 1, 8)) & !string.IsNullOrEmpty(data[i + 1].Substring(StartofWheretoSortInString - 1, 8)))
                        {
                            DateTime CompareDate = Convert.ToDateTime(data[i].Substring(StartofWheretoSortInString - 1, 8));
                            TempDate = Convert.ToDateTime(data[i + 1].Substring(StartofWheretoSortInString - 1, 8));
                            if (CompareDate > TempDate)
                            {
                                swap = true;
                                TempString = data[i];
                                TempString2 = Values[i];
                                TempString_Next = data[i + 1];
                                TempString2_Next = Values[i + 1];
                                data[i] = TempString_Next;
                                Values[i] = TempString2_Next;
                                data[i + 1] = TempString;
                                Values[i + 1] = TempString2;
                            }
                        }
                    }
                } while (swap);
            }
        }

        /// <summary>
        /// Maps rank numbers to display names: 0 is "None", 1 to 7 run from Scout to Eagle, and 8
        /// onward are palms. With currentpalm set, any number below 8 is raised to 8, so the result
        /// is always a palm name.
        /// </summary>
        public static string GetRankName(int rank, bool currentpalm=false)
        {
            if (currentpalm && rank < 8) rank = 8;

            // The table pairs each occurrence with Bronze, Gold and Silver in turn, so entry i is
            // occurrence i / 3 with type i % 3. Entry 0 is "1st Bronze", entry 2 "1st Silver" and
            // entry 3 "2nd Bronze".
            string[] PalmNames = new string[24];
            string[] PalmOccurrences = new string[] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th" };
            int z = 0;
            int j = 0;
            string[] PalmTypes = new string[] { "Bronze", "Gold", "Silver" };
            for (int i = 0; i <= 23; i++)
            {
                PalmNames[i] = PalmOccurrences[z] + " " + PalmTypes[j];
                j++;
                if (j == 3)
                {
                    j = 0;
                    z++;
                }
            }

            switch (rank)
            {
                case 0:
                    return "None";
                case 1:
                    return "Scout";
                case 2:
                    return "Tenderfoot";
                case 3:
                    return "Second Class";
                case 4:
                    return "First Class";
                case 5:
                    return "Star";
                case 6:
                    return "Life";
                case 7:
                    return "Eagle";
                default:
                    // Palm numbers index the table from 8, so 8 to 31 give names. Above 31, or a
                    // negative rank when currentpalm is false, the index leaves the 24-entry table
                    // and an IndexOutOfRangeException is thrown.
                    return PalmNames[rank - 8];
            }
        }
    }
}
