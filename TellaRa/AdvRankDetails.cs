/*
 * Shows a rank's requirements by reading the embedded resource
 * TellaRa.RankRequirements.rank_<rank>.html from the assembly containing AdvRank into a WebView; a
 * missing resource gives an empty page.
 */
using System.IO;
using System.Reflection;
using Xamarin;
using Xamarin.Forms;

namespace TellaRa
{
	public class AdvRankDetails : ContentPage
	{
		public AdvRankDetails(string rank)
		{
			WebView webView = new WebView();

			var source = new HtmlWebViewSource();
			var assembly = typeof(AdvRank).GetTypeInfo().Assembly;
			string res = "rank_" + rank + ".html";
			Stream stream = assembly.GetManifestResourceStream("TellaRa.RankRequirements." + res);
			if (stream == null)
			{
				source.Html = "";
			}
			else
			{
				using (var reader = new System.IO.StreamReader(stream))
				{
					source.Html = reader.ReadToEnd();
				}
			}

			webView.Source = source;

			Content = webView;
		}
	}
}
