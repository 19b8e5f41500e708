// Stand-in for Acr.UserDialogs (not served here): the loading indicator and the prompt TellaRa calls.
// A prompt waits, like an alert, for the person at the stand-in phone (or a test) to answer it.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
	public enum MaskType { None, Clear, Black, Gradient }
	public enum InputType { Default, Number, Password }

	public interface IProgressDialog : IDisposable
	{
		string Title { get; }
	}

	public class PromptConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; }
		public bool IsCancellable { get; set; } = true;
		public InputType InputType { get; private set; }
		public PromptConfig SetInputMode(InputType inputType) { InputType = inputType; return this; }
	}

	public class PromptResult
	{
		public bool Ok { get; }
		public string Text { get; }
		public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
	}

	public interface IUserDialogs
	{
		IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
		Task<PromptResult> PromptAsync(PromptConfig config);
	}

	public class UserDialogs : IUserDialogs
	{
		public static IUserDialogs Instance { get; } = new UserDialogs();

		/// <summary>How many loading indicators are showing: the phone waits while one is.</summary>
		public static int LoadingCount { get; private set; }

		public static void Init(Func<Android.App.Activity> topActivity) { }

		public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
		{
			LoadingCount++;
			return new ProgressDialog { Title = title };
		}

		public async Task<PromptResult> PromptAsync(PromptConfig config)
		{
			var text = await Xamarin.Forms.Dialog.Show(config.Title, config.Message, new[] { config.OkText ?? "OK" }, true);
			return new PromptResult(text != null, text ?? "");
		}

		class ProgressDialog : IProgressDialog
		{
			bool disposed;
			public string Title { get; set; }
			public void Dispose()
			{
				if (!disposed) LoadingCount--;
				disposed = true;
			}
		}
	}
}
