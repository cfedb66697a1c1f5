/*
 * A ContentPage whose only addition is a settable EnableBackButtonOverride flag.
 */
using Xamarin.Forms;

namespace TechnicalFriend.Views
{
    public class ExtendedContentPage : ContentPage
    {
        public bool EnableBackButtonOverride { get; set; }
    }
}
