/*
 * Builds the menu list from the data store's items for App.Category, preselects the first item and
 * copies its title into App.Title, or sets App.Title to empty when the category has no items.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TechnicalFriend.Models;
using TechnicalFriend.Services;

namespace TechnicalFriend.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuPage : ContentPage
	{
		/// <summary>
		/// This is resolved again on every access, and falls back to a new MockDataStore when
		/// DependencyService has no registered implementation.
		/// </summary>
		public IDataStore<HomeMenuItem> DataStore => DependencyService.Get<IDataStore<HomeMenuItem>>() ?? new MockDataStore();
		private MainView RootPage => Application.Current.MainPage as MainView;
		List<HomeMenuItem> menuItems;

		public MenuPage ()
		{
			InitializeComponent ();
		

			menuItems = new List<HomeMenuItem> ();
			menuItems.AddRange(DataStore.GetItemAsync(App.Category));
			ListViewMenu.ItemsSource = menuItems;

			if (menuItems.Count > 0) {
				ListViewMenu.SelectedItem = menuItems[0];
				App.Title = menuItems[0].Title;
			} else {
				App.Title = string.Empty;
			}

			ListViewMenu.ItemSelected += async (sender, e) =>
			{
				if (e.SelectedItem == null)
					return;
				var id = ((HomeMenuItem)e.SelectedItem).Id;
			};

		}
	}
}
