// Stand-in for the Xamarin.Forms.RadialMenu control (not served by NuGet here), written from
// TechnicalFriend's calls. OpenMenu shows the main ring, each item drawn by its own Draw() and tappable.
// Tapping a main item raises ItemTapped and, when it has child items, shows them as the ring with a back
// item that returns to the main ring. Tapping a child raises ChildItemTapped, then goes back to the main
// ring, or closes the menu when CloseMenuWhenChildTapped is set. Images and animation settings are kept
// as set; nothing draws or animates them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms.RadialMenu.Models;
using static Xamarin.Forms.RadialMenu.Enumerations.Enumerations;

namespace Xamarin.Forms.RadialMenu
{
	public class RadialMenu : ContentView
	{
		public event EventHandler<RadialMenuLocation> ItemTapped;
		public event EventHandler<ChildItemTapped> ChildItemTapped;

		public ObservableCollection<RadialMenuItem> MenuItemsSource { get; set; }
		public ImageSource BackButtonImageSource { get; set; }
		public ImageSource OuterCircleImageSource { get; set; }
		public ImageSource MainMenuImageSource { get; set; }
		public ImageSource MainMenuCloseButtonImageSource { get; set; }
		public bool CloseMenuWhenChildTapped { get; set; }
		public bool IsShadowVisible { get; set; }
		public uint ChildGrowAnimationDuration { get; set; }
		public uint ChildShrinkAnimationDuration { get; set; }
		public uint MenuOpenAnimationDuration { get; set; }
		public uint MenuCloseAnimationDuration { get; set; }
		public bool IsOpened { get; set; }

		/// <summary>
		/// The returned task is already complete and nothing animates, unlike the library control,
		/// which animates the ring open over MenuOpenAnimationDuration.
		/// </summary>
		public Task OpenMenu()
		{
			IsOpened = true;
			ShowRing(MenuItemsSource, null);
			return Task.CompletedTask;
		}

		void ShowRing(IEnumerable<RadialMenuItem> items, RadialMenuItem parent)
		{
			var ring = new AbsoluteLayout();
			foreach (var item in items)
			{
				item.Draw();
				ring.Children.Add(Tappable(item, () => Tapped(item, parent)));
			}
			if (parent != null)
				ring.Children.Add(Tappable(new Image { Source = BackButtonImageSource }, () => ShowRing(MenuItemsSource, null)));
			Content = ring;
		}

		static View Tappable(View view, Action tapped)
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, e) => tapped();
			view.GestureRecognizers.Clear();
			view.GestureRecognizers.Add(tap);
			return view;
		}

		void Tapped(RadialMenuItem item, RadialMenuItem parent)
		{
			if (parent == null)
			{
				ItemTapped?.Invoke(this, item.Location);
				if (item.ChildItems?.Count > 0)
					ShowRing(item.ChildItems, item);
				return;
			}
			ChildItemTapped?.Invoke(this, new ChildItemTapped { Parent = parent, ItemTapped = item.Location });
			if (!CloseMenuWhenChildTapped)
				ShowRing(MenuItemsSource, null);
			else
			{
				IsOpened = false;
				Content = null;
			}
		}
	}
}

namespace Xamarin.Forms.RadialMenu.Models
{
	public class RadialMenuItem : ContentView
	{
		public ImageSource Source { get; set; }
		public string Title { get; set; }
		public RadialMenuLocation Location { get; set; }
		public ObservableCollection<RadialMenuItem> ChildItems { get; set; }

		public virtual void Draw() => Content = new Image { Source = Source };
	}

	public class ChildItemTapped
	{
		public RadialMenuItem Parent { get; set; }
		public RadialMenuLocation ItemTapped { get; set; }
	}
}

namespace Xamarin.Forms.RadialMenu.Enumerations
{
	public class Enumerations
	{
		public enum RadialMenuLocation { N, Ne, E, Se, S, Sw, W, Nw }
	}
}
