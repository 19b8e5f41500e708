// The stand-in phone (no Android device or emulator is available here): it does Android's part at
// launch (create the [Activity(MainLauncher = true)] class, call OnCreate), shows the page on top of
// the navigation stack as text and takes one command a line. App code runs on this one thread,
// continuations included. Tests drive it the same way through Do().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace StandInPhone
{
	public sealed class Phone : IDisposable
	{
		public const string Help = "commands: tap N | type N text | pick N i | date N MM/dd/yy | time N HH:mm | row N i | toolbar NAME | answer TEXT | cancel | back | show | quit";

		readonly Loop loop = new Loop();
		readonly TextWriter console = Console.Out;
		readonly List<string> errors = new List<string>();
		List<Element> numbered = new List<Element>();

		/// <summary>What the phone printed: dials, texts, e-mails, opened links.</summary>
		public List<string> Printed { get; } = new List<string>();

		Phone() { }

		/// <summary>Launches the app as Android does.</summary>
		public static Phone Start()
		{
			var phone = new Phone();
			Dialog.Pending.Clear();
			// the phone's locale: a US phone, as the app's dates (MM/dd/yy) and times expect
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Console.SetOut(new Tee(phone));
			var launcher = AppAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
			phone.Run(() => Android.App.Activity.Launch(launcher));
			return phone;
		}

		static IEnumerable<Assembly> AppAssemblies()
		{
			foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				Assembly assembly;
				try { assembly = Assembly.LoadFrom(file); }
				catch (BadImageFormatException) { continue; }
				if (assembly.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android")) yield return assembly;
			}
		}

		public Page Page
		{
			get
			{
				var main = Application.Current?.MainPage;
				return main is NavigationPage nav ? nav.CurrentPage : main;
			}
		}

		/// <summary>Runs one command line and returns the screen; throws when the app crashed doing it.</summary>
		public string Do(string command)
		{
			_ = Screen;   // numbers the elements as the person sees them
			Run(Command(command.Trim()));
			if (errors.Count > 0)
			{
				var message = string.Join("\n", errors);
				errors.Clear();
				throw new InvalidOperationException($"'{command}' failed: {message}");
			}
			return Screen;
		}

		void Run(Action action)
		{
			var previous = SynchronizationContext.Current;
			// The loop is the thread's context only while a command or the launch runs, so awaits
			// in app code resume on it; Xamarin.Android's UI thread keeps its context for the
			// app's whole life.
			SynchronizationContext.SetSynchronizationContext(loop);
			try
			{
				loop.Execute(action, errors);
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		/// <summary>What a command line asks for, as the touch to make; a command that makes no sense throws ArgumentException.</summary>
		Action Command(string line)
		{
			var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException(Help);
			string Rest(int i) => string.Join(" ", parts.Skip(i));
			int Number(int i) => int.TryParse(Arg(i), out var n) ? n : throw new ArgumentException(Help);
			Dialog Pending(bool text = false) => Dialog.Pending.FirstOrDefault(d => !text || d.TakesText) ?? throw new ArgumentException("nothing to answer");
			switch (parts.FirstOrDefault()?.ToLowerInvariant())
			{
				case null: case "show": return () => { };
				case "tap": return Element<View>(Arg(1)).Tap;
				case "type":
					var target = Element<View>(Arg(1));
					if (target is Entry entry) return () => entry.Text = Rest(2);
					var editor = Element<Editor>(Arg(1));
					return () => editor.Text = Rest(2);
				case "pick":
					var picker = Element<Picker>(Arg(1));
					var index = Number(2);
					if (index < 0 || index >= picker.Items.Count) throw new ArgumentException($"picker {Arg(1)} has no item {index}");
					return () => picker.SelectedIndex = index;
				case "date":
					var date = DateTime.TryParseExact(Arg(2), "MM/dd/yy", null, System.Globalization.DateTimeStyles.None, out var d) ? d : throw new ArgumentException("date N MM/dd/yy");
					var datePicker = Element<DatePicker>(Arg(1));
					return () => datePicker.Date = date;
				case "time":
					var time = TimeSpan.TryParse(Arg(2), out var t) ? t : throw new ArgumentException("time N HH:mm");
					var timePicker = Element<TimePicker>(Arg(1));
					return () => timePicker.Time = time;
				case "row":
					var list = Element<ListView>(Arg(1));
					var row = Number(2);
					if (row < 0 || row >= list.Rows().Count()) throw new ArgumentException($"list {Arg(1)} has no row {row}");
					return () => list.TapRow(row);
				case "toolbar":
					var item = Page.ToolbarItems.FirstOrDefault(i => string.Equals(i.Name, Rest(1), StringComparison.OrdinalIgnoreCase))
						?? throw new ArgumentException($"no toolbar item '{Rest(1)}'");
					return item.Activate;
				case "answer":
					var dialog = Pending();
					if (!dialog.TakesText && !dialog.Buttons.Any(b => string.Equals(b, Rest(1), StringComparison.OrdinalIgnoreCase)))
						throw new ArgumentException($"no button '{Rest(1)}': " + string.Join(", ", dialog.Buttons));
					return () => dialog.Answer(Rest(1));
				case "cancel":
					var prompt = Pending(true);
					return () => prompt.Answer(null);
				case "back": return () => Page.Navigation.PopAsync();
				default: throw new ArgumentException(Help);
			}
		}

		T Element<T>(string number) where T : Element
		{
			var index = int.TryParse(number, out var n) ? n - 1 : -1;
			if (index < 0 || index >= numbered.Count || !(numbered[index] is T element))
				throw new ArgumentException($"element {number} is not a {typeof(T).Name.ToLowerInvariant()}");
			return element;
		}

		/// <summary>The page as text: title, toolbar, each element numbered, then what waits for an answer.</summary>
		public string Screen
		{
			get
			{
				var text = new StringBuilder();
				numbered = new List<Element>();
				var page = Page;
				text.AppendLine($"== {page?.Title} ==");
				if (page != null && page.ToolbarItems.Count > 0)
					text.AppendLine("toolbar: " + string.Join(" | ", page.ToolbarItems.Select(t => t.Name)));
				if (page is ContentPage content) Show(content.Content, text);
				foreach (var dialog in Dialog.Pending.Take(1))
				{
					text.AppendLine($"** {dialog.Title}: {dialog.Message}");
					text.AppendLine(dialog.TakesText ? "** (answer with the text, or cancel)" : "** " + string.Join(" ", dialog.Buttons.Select(b => $"[{b}]")));
				}
				return text.ToString();
			}
		}

		void Show(Element element, StringBuilder text)
		{
			if (element == null) return;
			var line = Describe(element);
			if (line != null)
			{
				numbered.Add(element);
				text.AppendLine($"{numbered.Count} {line}");
				if (element is ListView list)
				{
					var i = 0;
					foreach (var row in list.Rows())
						text.AppendLine($"    row {i++}: " + string.Join(" | ", Labels(row.cell)));
				}
			}
			foreach (var child in element.LogicalChildren) Show(child, text);
		}

		static string Describe(Element element)
		{
			var tap = element is View v && v.GestureRecognizers.Count > 0 ? " (tap)" : "";
			switch (element)
			{
				case Label label: return $"label \"{label.Text}\"{Colour(label.TextColor)}{tap}";
				case Image image: return $"image {(image.Source as FileImageSource)?.File}{tap}";
				case Button button: return $"button \"{button.Text}\"{(button.Image != null ? $" [{button.Image.File}]" : "")}{Colour(button.TextColor)}";
				case Entry entry: return $"entry \"{(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text)}\"";
				case Editor editor: return $"editor \"{editor.Text}\"";
				case Picker picker:
					return $"picker \"{picker.Title}\": " + string.Join(" | ", picker.Items.Select((item, i) => $"{i} {item}"))
						+ (picker.SelectedIndex >= 0 ? $" -> {picker.Items[picker.SelectedIndex]}" : "");
				case DatePicker date: return $"date {date.Date.ToString(date.Format)}";
				case TimePicker time: return $"time {time.Time:hh\\:mm}";
				case ListView list: return $"list ({list.Rows().Count()} rows)";
				case WebView web: return "web: " + Regex.Replace(Regex.Replace(web.Source?.Html ?? "", "<[^>]*>", " "), @"\s+", " ").Trim();
				case View view when tap != "": return "area" + tap;
				default: return null;
			}
		}

		static IEnumerable<string> Labels(Element element)
		{
			if (element is Label label) yield return label.Text + Colour(label.TextColor);
			foreach (var child in element.LogicalChildren.Where(c => c != null))
				foreach (var text in Labels(child)) yield return text;
		}

		static string Colour(Color color) => color.IsDefault || color == Color.Black ? "" : $" ({color})";

		public void Dispose() => Console.SetOut(console);

		/// <summary>The console program: the README's start command.</summary>
		public static void Main()
		{
			var phone = Start();
			Console.WriteLine(Help);
			Console.Write(phone.Screen);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				try { Console.Write(phone.Do(line)); }
				catch (ArgumentException e) { Console.WriteLine("! " + e.Message); }
				catch (InvalidOperationException) { Console.Write(phone.Screen); }   // the crash is printed already
			}
		}

		/// <summary>The phone's one thread: runs posted continuations until the app waits for a person.</summary>
		sealed class Loop : SynchronizationContext
		{
			readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

			public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));
			public override void Send(SendOrPostCallback d, object state) => d(state);
			public override SynchronizationContext CreateCopy() => this;

			public void Execute(Action action, List<string> errors)
			{
				Post(_ => action(), null);
				while (true)
				{
					// while a loading indicator shows, the app is working: wait for it
					var wait = UserDialogs.LoadingCount > 0 ? 60000 : 50;
					// Unlike Android's main looper, which runs as long as the app does, this loop
					// returns once nothing is posted within the wait, and anything posted later
					// stays queued until the next command runs.
					if (!queue.TryTake(out var work, wait)) break;
					try { work.callback(work.state); }
					catch (Exception e) { errors.Add(e.ToString()); Console.WriteLine("[crash] " + e.Message); }
				}
			}
		}

		/// <summary>Console output, with the phone's own lines kept for tests.</summary>
		sealed class Tee : TextWriter
		{
			readonly Phone phone;
			public Tee(Phone phone) { this.phone = phone; }
			public override Encoding Encoding => Encoding.UTF8;
			public override void Write(char value) => phone.console.Write(value);
			public override void Write(string value) => phone.console.Write(value);
			public override void WriteLine(string value)
			{
				if (value != null && value.StartsWith("[phone] ")) phone.Printed.Add(value.Substring(8));
				phone.console.WriteLine(value);
			}
		}
	}
}
