/*
 * Draws a radial menu item as its image stacked above a small, white, centered caption that shows
 * the item's title.
 */
using Xamarin.Forms;
using Xamarin.Forms.RadialMenu.Models;

namespace TechnicalFriend.Views
{
    public class CustomizedItem : RadialMenuItem
    {
        public override void Draw()
        {
            var stack = new StackLayout { Spacing = 0 };
            // With no Source, Content is left untouched, so an item without an image shows no
            // caption either.
            if (Source != null)
            {
                stack.Children.Add(new Image { Source = Source });
                var label = new Label
                {
                    FontSize = 10,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Title,
                    Margin = new Thickness(0, 1, 0, 0)
                };
                stack.Children.Add(label);
                Content = stack;
            }
        }
    }
}
