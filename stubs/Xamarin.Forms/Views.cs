// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: the views
// and layouts that its pages hold. Nothing renders them; a host delivers button clicks and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
	public class VisualElement : Element
	{
		public static readonly BindableProperty BackgroundColorProperty = new BindableProperty(),
			OpacityProperty = new BindableProperty(), IsFocusedProperty = new BindableProperty();

		public VisualElement()
		{
			var triggers = new ObservableCollection<TriggerBase>();
			triggers.CollectionChanged += (sender, e) =>
			{
				foreach (TriggerBase trigger in e.NewItems)
					trigger.AttachTo(this);
			};
			Triggers = triggers;
		}

		public IList<TriggerBase> Triggers { get; }
		public Style Style { get; set; }
		public Color BackgroundColor { get; set; }
		public bool IsEnabled { get; set; } = true;
		public double WidthRequest { get; set; }
		public double HeightRequest { get; set; }
	}

	public class View : VisualElement
	{
		public static readonly BindableProperty HorizontalOptionsProperty = new BindableProperty();

		public LayoutOptions HorizontalOptions { get; set; }
		public LayoutOptions VerticalOptions { get; set; }
		public Thickness Margin { get; set; }
		public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
	}

	public class TapGestureRecognizer
	{
		public event EventHandler Tapped;

		// The platform's part: a host calls it when the user taps the view.
		public void SendTapped(View sender) => Tapped?.Invoke(sender, EventArgs.Empty);
	}

	[ContentProperty("Content")]
	public class ContentView : View
	{
		public View Content { get; set; }

		internal override IEnumerable<Element> LogicalChildren => Present(Content);
	}

	public abstract class Layout : View
	{
		public Thickness Padding { get; set; }
	}

	[ContentProperty("Children")]
	public abstract class Layout<T> : Layout where T : View
	{
		public IList<T> Children { get; } = new List<T>();

		internal override IEnumerable<Element> LogicalChildren => Children;
	}

	public class AbsoluteLayout : Layout<View>
	{
		public static readonly BindableProperty LayoutFlagsProperty = new BindableProperty(), LayoutBoundsProperty = new BindableProperty();

		public static void SetLayoutFlags(BindableObject view, AbsoluteLayoutFlags flags) => view.SetValue(LayoutFlagsProperty, flags);

		public static void SetLayoutBounds(BindableObject view, Rectangle bounds) => view.SetValue(LayoutBoundsProperty, bounds);
	}

	public class Grid : Layout<View>
	{
		public static readonly BindableProperty RowProperty = new BindableProperty();

		public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

		public static void SetRow(BindableObject view, int row) => view.SetValue(RowProperty, row);
	}

	public class RowDefinition
	{
		public GridLength Height { get; set; }
	}

	public class StackLayout : Layout<View>
	{
		public double Spacing { get; set; }
		public StackOrientation Orientation { get; set; }
	}

	public class Label : View
	{
		public static readonly BindableProperty FontSizeProperty = new BindableProperty(),
			FontFamilyProperty = new BindableProperty(), TextColorProperty = new BindableProperty();

		public string Text { get; set; }
		public Color TextColor { get; set; }
		public double FontSize { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
	}

	public class Button : View
	{
		public static readonly BindableProperty FontSizeProperty = new BindableProperty(),
			FontFamilyProperty = new BindableProperty(), TextColorProperty = new BindableProperty(),
			FontAttributesProperty = new BindableProperty(), BorderRadiusProperty = new BindableProperty(),
			BorderWidthProperty = new BindableProperty(), BorderColorProperty = new BindableProperty();

		public string Text { get; set; }
		public Command Command { get; set; }

		// The platform's part: a host calls it when the user clicks the button; a disabled one takes no click.
		public void SendClicked()
		{
			// Xamarin.Forms also raises Clicked and passes CommandParameter to the command; here
			// the command always gets null.
			if (IsEnabled)
				Command?.Execute(null);
		}
	}

	public class Entry : View
	{
		public static readonly BindableProperty TextColorProperty = new BindableProperty(),
			PlaceholderColorProperty = new BindableProperty(), FontFamilyProperty = new BindableProperty(),
			FontSizeProperty = new BindableProperty(), FontAttributesProperty = new BindableProperty();
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
		public Aspect Aspect { get; set; }
	}

	public abstract class ImageSource
	{
		/// <summary>
		/// Xamarin.Forms turns an absolute non-file URI string into a UriImageSource; this stub
		/// makes every string a FileImageSource.
		/// </summary>
		public static implicit operator ImageSource(string file) => new FileImageSource { File = file };
	}

	public class FileImageSource : ImageSource
	{
		public string File { get; set; }
	}

	public class BoxView : View
	{
	}

	public class ActivityIndicator : View
	{
		public static readonly BindableProperty ColorProperty = new BindableProperty();

		public bool IsRunning { get; set; }
	}

	public class ListView : View
	{
		public static readonly BindableProperty SeparatorColorProperty = new BindableProperty(), SeparatorVisibilityProperty = new BindableProperty();

		IEnumerable itemsSource;
		object selectedItem;
		List<Cell> cells = new List<Cell>();

		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

		public bool HasUnevenRows { get; set; }
		public int RowHeight { get; set; }
		public SeparatorVisibility SeparatorVisibility { get; set; }
		public DataTemplate ItemTemplate { get; set; }

		public IEnumerable ItemsSource
		{
			get => itemsSource;
			set
			{
				itemsSource = value;
				// Unlike Xamarin.Forms, the cells are built once here, when ItemsSource is set. So
				// ItemTemplate must be set first, a null source or template throws, and later
				// changes to an observable collection are not picked up.
				cells = value.Cast<object>().Select(item =>
				{
					var cell = (Cell)ItemTemplate.CreateContent();
					cell.BindingContext = item;
					return cell;
				}).ToList();
			}
		}

		public object SelectedItem
		{
			get => selectedItem;
			set
			{
				if (Equals(selectedItem, value))
					return;
				selectedItem = value;
				ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
			}
		}

		internal override IEnumerable<Element> LogicalChildren => cells;
	}

	public class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs(object selectedItem) => SelectedItem = selectedItem;

		public object SelectedItem { get; }
	}

	public class DataTemplate
	{
		readonly Func<object> loadTemplate;

		public DataTemplate(Func<object> loadTemplate) => this.loadTemplate = loadTemplate;

		public object CreateContent() => loadTemplate();
	}

	public abstract class Cell : Element
	{
	}

	[ContentProperty("View")]
	public class ViewCell : Cell
	{
		public View View { get; set; }

		internal override IEnumerable<Element> LogicalChildren => Present(View);
	}

	public class TextCell : Cell
	{
		public static readonly BindableProperty TextColorProperty = new BindableProperty(), DetailColorProperty = new BindableProperty();
	}

	public class ImageCell : TextCell
	{
	}
}
