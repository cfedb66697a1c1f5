/*
 * Loads the master-detail page from its XAML, then sets a MainPageViewModel for the given topic
 * and title as the context its bindings read.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TechnicalFriend.ViewModels;

namespace TechnicalFriend.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainView : MasterDetailPage
	{
		public MainView(string topic, string title)
		{
			InitializeComponent();
			BindingContext = new MainPageViewModel(topic, title);
		}
	}
}
