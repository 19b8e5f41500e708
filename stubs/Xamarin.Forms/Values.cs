// Stand-in for Xamarin.Forms (not served here): plain value types the app's pages use.
// Written from TellaRa's callers; nothing is drawn.
using System;

namespace Xamarin.Forms
{
	public struct Color
	{
		/// <summary>
		/// No alpha channel here, unlike the Xamarin.Forms Color, so transparency is lost.
		/// </summary>
		public double R, G, B;
		public bool IsDefault;

		public static readonly Color Default = new Color { IsDefault = true };
		public static readonly Color White = FromRgb(255, 255, 255);
		public static readonly Color Black = FromRgb(0, 0, 0);
		public static readonly Color Blue = FromRgb(0, 0, 255);
		public static readonly Color Red = FromRgb(255, 0, 0);

		public static Color FromRgb(int r, int g, int b) => new Color { R = r / 255.0, G = g / 255.0, B = b / 255.0 };

		public static bool operator ==(Color a, Color b) => a.R == b.R && a.G == b.G && a.B == b.B && a.IsDefault == b.IsDefault;
		public static bool operator !=(Color a, Color b) => !(a == b);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => (R, G, B, IsDefault).GetHashCode();

		/// <summary>The name the phone prints: red, green, blue, white, black or #rrggbb.</summary>
		public override string ToString()
		{
			// Xamarin.Forms prints the channel values here; this stub prints a name or a hex code
			// instead.
			if (IsDefault) return "default";
			if (this == Red) return "red";
			if (this == Blue) return "blue";
			if (this == White) return "white";
			if (this == Black) return "black";
			if (R == 0 && B == 0 && G > 0) return "green";
			return $"#{(int)(R * 255):x2}{(int)(G * 255):x2}{(int)(B * 255):x2}";
		}
	}

	public struct Thickness
	{
		public double Left, Top, Right, Bottom;
		public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
		public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public static implicit operator Thickness(double uniform) => new Thickness(uniform);
	}

	public struct LayoutOptions
	{
		public string Name;
		public static readonly LayoutOptions Start = new LayoutOptions { Name = "Start" };
		public static readonly LayoutOptions Center = new LayoutOptions { Name = "Center" };
		public static readonly LayoutOptions End = new LayoutOptions { Name = "End" };
		public static readonly LayoutOptions StartAndExpand = new LayoutOptions { Name = "StartAndExpand" };
		public static readonly LayoutOptions CenterAndExpand = new LayoutOptions { Name = "CenterAndExpand" };
		public static readonly LayoutOptions FillAndExpand = new LayoutOptions { Name = "FillAndExpand" };
	}

	public enum GridUnitType { Absolute, Star, Auto }

	public struct GridLength
	{
		public double Value;
		public GridUnitType GridUnitType;
		public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
		public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
	}

	public class RowDefinition { public GridLength Height { get; set; } }
	public class ColumnDefinition { public GridLength Width { get; set; } }
	public class RowDefinitionCollection : System.Collections.Generic.List<RowDefinition> { }
	public class ColumnDefinitionCollection : System.Collections.Generic.List<ColumnDefinition> { }

	[Flags]
	public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

	public struct Font
	{
		public double FontSize;
		public FontAttributes FontAttributes;
		public static Font SystemFontOfSize(double size, FontAttributes attributes) => new Font { FontSize = size, FontAttributes = attributes };
	}

	public enum StackOrientation { Vertical, Horizontal }
	public enum ScrollToPosition { Center, End }
	public enum TargetPlatform { Other, iOS, Android, WinPhone, Windows }
	public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop }

	public class ImageSource
	{
		public static implicit operator ImageSource(string file) => new FileImageSource { File = file };
	}

	public class FileImageSource : ImageSource
	{
		public string File { get; set; }
		public static implicit operator FileImageSource(string file) => new FileImageSource { File = file };
		public static implicit operator string(FileImageSource source) => source?.File;
		public override string ToString() => File;
	}

	public class HtmlWebViewSource
	{
		public string Html { get; set; }
	}

	public static class Device
	{
		/// <summary>
		/// Fixed values: this stub always acts as an Android phone, and OnPlatform always gives its
		/// Android argument.
		/// </summary>
		public static TargetIdiom Idiom => TargetIdiom.Phone;
		public static TargetPlatform OS => TargetPlatform.Android;
		public static T OnPlatform<T>(T iOS, T Android, T WinPhone) => Android;
		/// <summary>
		/// Only prints the address as a phone line, where Xamarin.Forms hands it to the platform to
		/// open.
		/// </summary>
		public static void OpenUri(Uri uri) => Console.WriteLine($"[phone] open {uri}");
	}
}
