using System.Collections.ObjectModel;
using Xamarin.Forms.RadialMenu.Models;
using Xamarin.Forms.RadialMenu.Enums;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using Xamarin.Forms.RadialMenu.Items;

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
