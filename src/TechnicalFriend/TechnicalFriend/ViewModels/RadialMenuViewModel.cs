/*
 * Exposes the radial menu's items for binding. Assigning a new collection raises a property
 * change, while edits inside the collection rely on ObservableCollection's own events.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms.RadialMenu.Models;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace TechnicalFriend.ViewModels
{
    public class RadialMenuViewModel: BaseViewModel
    {
        ObservableCollection<RadialMenuItem> _menuItems;
        public ObservableCollection<RadialMenuItem> MenuItems
        {
            get { return _menuItems; }
            set
            {
                SetProperty(ref _menuItems, value);
            }
        }
    }
}
