// Stand-in for Xamarin.Forms (not served here): application, pages, navigation with a real page stack,
// alerts a person answers, and DependencyService. Written from TellaRa's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application : Element
	{
		Page mainPage;
		public static Application Current { get; set; }

		public Application() { Current = this; }

		public Page MainPage
		{
			get => mainPage;
			set { mainPage = value; (value as NavigationPage)?.CurrentPage.SendAppearing(); }
		}
	}

	public interface INavigation
	{
		Task PushAsync(Page page);
		Task<Page> PopAsync();
		Task PopToRootAsync();
		void RemovePage(Page page);
	}

	public class Page : Element
	{
		internal NavigationPage Host;

		public string Title { get; set; }
		public Thickness Padding { get; set; }
		public Color BackgroundColor { get; set; } = Color.Default;
		public IList<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();
		/// <summary>
		/// Null for a page outside any NavigationPage, whereas Xamarin.Forms never gives a null
		/// Navigation.
		/// </summary>
		public INavigation Navigation => Host?.Stack ?? (this as NavigationPage)?.Stack;

		/// <summary>
		/// Pages get no OnDisappearing call in this stub, unlike Xamarin.Forms, which calls it on
		/// the page being left.
		/// </summary>
		protected virtual void OnAppearing() { }
		internal void SendAppearing() => OnAppearing();

		public async Task DisplayAlert(string title, string message, string cancel) =>
			await Dialog.Show(title, message, new[] { cancel }, false);

		public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel) =>
			string.Equals(await Dialog.Show(title, message, new[] { accept, cancel }, false), accept, StringComparison.OrdinalIgnoreCase);

		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons) =>
			Dialog.Show(title, null, buttons.Concat(new[] { destruction, cancel }).Where(b => b != null).ToArray(), false);
	}

	public class ContentPage : Page
	{
		public View Content { get; set; }
		public override IEnumerable<Element> LogicalChildren => new Element[] { Content };
	}

	public class NavigationPage : Page
	{
		internal readonly PageStack Stack;

		public NavigationPage(Page root)
		{
			Stack = new PageStack(this);
			Stack.Push(root);
		}

		public Page CurrentPage => Stack.Pages.Last();

		internal class PageStack : INavigation
		{
			readonly NavigationPage owner;
			internal readonly List<Page> Pages = new List<Page>();
			public PageStack(NavigationPage owner) { this.owner = owner; }

			internal void Push(Page page) { page.Host = owner; Pages.Add(page); }

			public Task PushAsync(Page page)
			{
				Push(page);
				page.SendAppearing();
				return Task.CompletedTask;
			}

			public Task<Page> PopAsync()
			{
				if (Pages.Count < 2) return Task.FromResult<Page>(null);
				var page = Pages.Last();
				Pages.Remove(page);
				owner.CurrentPage.SendAppearing();
				return Task.FromResult(page);
			}

			public Task PopToRootAsync()
			{
				if (Pages.Count > 1)
				{
					Pages.RemoveRange(1, Pages.Count - 1);
					owner.CurrentPage.SendAppearing();
				}
				return Task.CompletedTask;
			}

			public void RemovePage(Page page)
			{
				if (page != owner.CurrentPage) Pages.Remove(page);
			}
		}
	}

	/// <summary>An alert, action sheet or prompt waiting for a person's answer (the stand-in phone shows it).</summary>
	public class Dialog
	{
		public static readonly List<Dialog> Pending = new List<Dialog>();

		public string Title { get; private set; }
		public string Message { get; private set; }
		public string[] Buttons { get; private set; }
		public bool TakesText { get; private set; }
		TaskCompletionSource<string> answer;

		public static Task<string> Show(string title, string message, string[] buttons, bool takesText)
		{
			var dialog = new Dialog { Title = title, Message = message, Buttons = buttons, TakesText = takesText, answer = new TaskCompletionSource<string>() };
			Pending.Add(dialog);
			return dialog.answer.Task;
		}

		/// <summary>The person's answer: a button's text, or for a prompt the text typed (null = cancelled).</summary>
		public void Answer(string text)
		{
			if (!TakesText)
			{
				text = Buttons.FirstOrDefault(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase))
					?? throw new ArgumentException($"no button '{text}': {string.Join(", ", Buttons)}");
			}
			Pending.Remove(this);
			answer.SetResult(text);
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class DependencyAttribute : Attribute
	{
		public Type Implementor { get; }
		public DependencyAttribute(Type implementor) { Implementor = implementor; }
	}

	public static class DependencyService
	{
		static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public static T Get<T>() where T : class
		{
			var type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
				.Select(d => d.Implementor)
				.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
			if (type == null) return null;
			if (!instances.TryGetValue(type, out var instance))
				instances[type] = instance = Activator.CreateInstance(type, true);
			return (T)instance;
		}
	}
}

namespace Xamarin.Forms.PlatformConfiguration { internal static class Namespace { } }
namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific { internal static class Namespace { } }
