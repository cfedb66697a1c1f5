/*
 * Clears the ListView's selected item whenever the trigger that holds this action fires.
 */
using Xamarin.Forms;

namespace TechnicalFriend
{
    public class DeselectListViewItemAction : TriggerAction<ListView>
    {
        protected override void Invoke(ListView sender)
        {
            sender.SelectedItem = null;
        }
    }
}
