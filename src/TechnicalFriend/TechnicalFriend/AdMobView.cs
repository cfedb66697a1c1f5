// Ads are not rebuilt here: AdMobView stands in for the ad banner that a platform renderer draws,
// as a plain View that shows nothing.
using Xamarin.Forms;

namespace TechnicalFriend
{
    public class AdMobView : View
    {
    }
}
