// Stand-in for Xamarin.Forms (not served here): the element tree, a small binding and the controls
// TellaRa's pages use. Views do not draw; each control has the plain call a touch would make
// (Tap, Click, TapRow, SelectedIndex, Date, Time, Text), which the stand-in phone calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class BindableProperty
	{
		public string Name { get; }
		internal Action<object, object> Set;
		internal BindableProperty(string name, Action<object, object> set) { Name = name; Set = set; }
	}

	public class Element
	{
		object bindingContext;
		readonly List<(BindableProperty property, string path)> bindings = new List<(BindableProperty, string)>();

		public string ClassId { get; set; }

		/// <summary>The children a BindingContext flows to, and that the phone shows.</summary>
		public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

		public object BindingContext
		{
			get => bindingContext;
			set
			{
				bindingContext = value;
				foreach (var b in bindings) Apply(b.property, b.path);
				// Unlike Xamarin.Forms, where a child whose BindingContext was set on its own
				// keeps it, this stub overwrites the context of every child with the parent's.
				foreach (var child in LogicalChildren.Where(c => c != null)) child.BindingContext = value;
			}
		}

		public void SetBinding(BindableProperty property, string path)
		{
			bindings.Add((property, path));
			if (bindingContext != null) Apply(property, path);
		}

		void Apply(BindableProperty property, string path)
		{
			var value = bindingContext;
			foreach (var name in path.Split('.').Where(n => n != ""))
				value = value?.GetType().GetProperty(name)?.GetValue(value);
			property.Set(this, value);
		}
	}

	public class GestureRecognizer : Element { }

	public class TapGestureRecognizer : GestureRecognizer
	{
		public event EventHandler Tapped;
		public void Tap(View view) => Tapped?.Invoke(view, EventArgs.Empty);
	}

	public class View : Element
	{
		public LayoutOptions HorizontalOptions { get; set; }
		public LayoutOptions VerticalOptions { get; set; }
		public Color BackgroundColor { get; set; } = Color.Default;
		public double HeightRequest { get; set; } = -1;
		public Thickness Margin { get; set; }
		public IList<GestureRecognizer> GestureRecognizers { get; } = new List<GestureRecognizer>();
		internal int Row, Column;

		/// <summary>A touch on this view: runs its tap gesture recognizers.</summary>
		public virtual void Tap()
		{
			foreach (var g in GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.Tap(this);
		}
	}

	public class Label : View
	{
		public static readonly BindableProperty TextProperty = new BindableProperty("Text", (o, v) => ((Label)o).Text = v?.ToString());
		public static readonly BindableProperty TextColorProperty = new BindableProperty("TextColor", (o, v) => ((Label)o).TextColor = v is Color c ? c : Color.Default);
		public static readonly BindableProperty FontAttributesProperty = new BindableProperty("FontAttributes", (o, v) => ((Label)o).FontAttributes = v is FontAttributes f ? f : FontAttributes.None);

		public string Text { get; set; }
		public Color TextColor { get; set; } = Color.Default;
		public FontAttributes FontAttributes { get; set; }
		public double FontSize { get; set; }
		public Font Font { get => Font.SystemFontOfSize(FontSize, FontAttributes); set { FontSize = value.FontSize; FontAttributes = value.FontAttributes; } }
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
	}

	public class Button : View
	{
		public string Text { get; set; }
		public Color TextColor { get; set; } = Color.Default;
		public FileImageSource Image { get; set; }
		public event EventHandler Clicked;

		public void Click() => Clicked?.Invoke(this, EventArgs.Empty);
		public override void Tap() { Click(); base.Tap(); }
	}

	public class Entry : View
	{
		public string Text { get; set; }
		public bool IsPassword { get; set; }
	}

	public class Editor : View
	{
		public string Text { get; set; }
	}

	public class Picker : View
	{
		int selectedIndex = -1;
		public string Title { get; set; }
		public IList<string> Items { get; } = new List<string>();
		public event EventHandler SelectedIndexChanged;

		public int SelectedIndex
		{
			get => selectedIndex;
			set
			{
				// No range check: Xamarin.Forms clamps SelectedIndex to between -1 and the last
				// item's index, but this stub stores any value and raises SelectedIndexChanged for
				// it.
				if (selectedIndex == value) return;
				selectedIndex = value;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Empty here: the Xamarin.Forms class carries OldDate and NewDate, so a DateSelected handler
	/// in this stub cannot read them.
	/// </summary>
	public class DateChangedEventArgs : EventArgs { }

	public class DatePicker : View
	{
		DateTime date = DateTime.Today;
		public string Format { get; set; } = "d";
		public event EventHandler<DateChangedEventArgs> DateSelected;

		public DateTime Date
		{
			get => date;
			set
			{
				var old = date;
				date = value.Date;
				if (old != date) DateSelected?.Invoke(this, new DateChangedEventArgs());
			}
		}
	}

	public class TimePicker : View
	{
		public TimeSpan Time { get; set; }
		public string Format { get; set; } = "t";
	}

	public class WebView : View
	{
		public HtmlWebViewSource Source { get; set; }
	}

	public abstract class Layout : View
	{
		public Thickness Padding { get; set; }
	}

	public class StackLayout : Layout
	{
		public StackOrientation Orientation { get; set; }
		public double Spacing { get; set; } = 6;
		public IList<View> Children { get; } = new ChildList();
		public override IEnumerable<Element> LogicalChildren => Children;
	}

	public class ChildList : List<View> { }

	public class Grid : Layout
	{
		public class GridChildren : ChildList
		{
			public void Add(View view, int left, int top)
			{
				view.Column = left;
				view.Row = top;
				Add(view);
			}
		}

		public GridChildren Children { get; } = new GridChildren();
		public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
		public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
		public double RowSpacing { get; set; }
		public double ColumnSpacing { get; set; }

		/// <summary>The children row by row, as a person reads them.</summary>
		public override IEnumerable<Element> LogicalChildren => Children.OrderBy(c => c.Row).ThenBy(c => c.Column);
	}

	public class ScrollView : Layout
	{
		public View Content { get; set; }
		public override IEnumerable<Element> LogicalChildren => new Element[] { Content };
	}

	public class Cell : Element { }

	public class ViewCell : Cell
	{
		public View View { get; set; }
		public override IEnumerable<Element> LogicalChildren => new Element[] { View };
	}

	public class DataTemplate
	{
		readonly Type type;
		public DataTemplate(Type type) { this.type = type; }
		public object CreateContent() => Activator.CreateInstance(type, true);
	}

	public class ItemTappedEventArgs : EventArgs
	{
		public object Item { get; }
		public ItemTappedEventArgs(object item) { Item = item; }
	}

	public class ListView : View
	{
		public IEnumerable ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public object SelectedItem { get; set; }
		public bool HasUnevenRows { get; set; }
		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		/// <summary>
		/// Does nothing in this stub, whereas Xamarin.Forms scrolls the list to the item.
		/// </summary>
		public void ScrollTo(object item, ScrollToPosition position, bool animated) { }

		/// <summary>The rows as shown: a cell made from the template for each item, bound to it.</summary>
		public IEnumerable<(object item, Cell cell)> Rows()
		{
			foreach (var item in ItemsSource ?? Enumerable.Empty<object>())
			{
				var cell = ItemTemplate?.CreateContent() as Cell ?? new TextCellFallback();
				cell.BindingContext = item;
				yield return (item, cell);
			}
		}

		/// <summary>A touch on row i.</summary>
		public void TapRow(int index)
		{
			var item = (ItemsSource ?? Enumerable.Empty<object>()).Cast<object>().ElementAt(index);
			// SelectedItem is a plain property here, so no ItemSelected event is raised;
			// Xamarin.Forms raises it on a tap as well as ItemTapped.
			SelectedItem = item;
			ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
		}

		class TextCellFallback : ViewCell
		{
			public TextCellFallback()
			{
				var label = new Label();
				label.SetBinding(Label.TextProperty, ".");
				View = label;
			}
		}
	}

	public class Command : ICommand
	{
		readonly Action action;
		public Command(Action execute) { action = execute; }
		public event EventHandler CanExecuteChanged { add { } remove { } }
		public bool CanExecute(object parameter) => true;
		public void Execute(object parameter) => action();
	}

	public class ToolbarItem : Element
	{
		public FileImageSource Icon { get; set; }
		public string Name { get; set; }
		public ICommand Command { get; set; }
		public void Activate() => Command?.Execute(null);
	}
}
