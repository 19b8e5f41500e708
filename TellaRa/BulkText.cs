/*
 * A page for messaging a group. It lists every member by name, toggles a member's selected flag on
 * tap, and on Send passes the chosen members to Send before going back one page. The base Send
 * texts the editor's content to each chosen member's cell phone. BulkEmail overrides Send and
 * inserts controls into the protected Stack relative to MessageLabel. Those fields must therefore
 * exist before a subclass constructor body runs, which the protected constructor ensures.
 */
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;
using TellaRa.ViewCells;

namespace TellaRa
{
    // Group text: pick members, write the message, text it to each chosen member's cell phone.
    // BulkEmail shares this page and sends one e-mail instead.
    public class BulkText : TMContentPage
    {
        // A row of MultiSelectCell (binds Name and Color).
        class MemberRow
        {
            public Members Member { get; set; }
            public string Name => Member.Name;
            /// <summary>
            /// Blue marks a selected member; the cell reads Color only when the row is redrawn.
            /// </summary>
            public Color Color => Member.selected ? Color.Blue : Color.Black;
        }

        /// <summary>
        /// Built once in the constructor, sorted by name. The selection lives in each Members
        /// object's selected flag, not in the row.
        /// </summary>
        List<MemberRow> Rows;
        protected TMStackLayout Stack;
        protected TMLabel MessageLabel;
        protected Editor Message;

        private async void LoadToolBar()
        {
            var home = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            ToolbarItems.Add(home);
        }

        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// The public page is the text variant, and subclasses supply their own title through the
        /// protected constructor.
        /// </summary>
        public BulkText() : this("Group Text")
        {
        }

        protected BulkText(string title) : base(true)
        {
            LoadToolBar();
            Title = title;
            var header = new TMHeader(true) { Text = title };

            Rows = App.Database.GetMembers().OrderBy(m => m.Name).Select(m => new MemberRow { Member = m }).ToList();
            var LV = new ListView { ItemTemplate = new DataTemplate(typeof(MultiSelectCell)), ItemsSource = Rows };
            LV.ItemTapped += (s, e) =>
            {
                var row = (MemberRow)e.Item;
                row.Member.selected = !row.Member.selected;
                LV.ItemsSource = null;  // redraw the row's colour
                LV.ItemsSource = Rows;
            };

            MessageLabel = new TMLabel(true) { Text = "Message:" };
            Message = new Editor { HeightRequest = 150 };
            var send = new TMButton { Text = "Send" };
            send.Clicked += async (s, e) =>
            {
                // Only members selected at the moment of the tap are sent to. The page pops
                // without checking whether sending succeeded.
                Send(DependencyService.Get<MyPhoneService>(), Rows.Where(r => r.Member.selected).Select(r => r.Member).ToList());
                await Navigation.PopAsync();
            };

            Stack = new TMStackLayout(false, true);
            Stack.Children.Add(header);
            Stack.Children.Add(LV);
            Stack.Children.Add(MessageLabel);
            Stack.Children.Add(Message);
            Stack.Children.Add(send);
            Content = Stack;
        }

        protected virtual void Send(MyPhoneService phone, List<Members> chosen)
        {
            // Members without a cell phone are skipped, and a null message is sent as "".
            foreach (var member in chosen.Where(m => !string.IsNullOrEmpty(m.CellPhone)))
                phone.SMS(member.CellPhone, Message.Text ?? "");
        }
    }
}
