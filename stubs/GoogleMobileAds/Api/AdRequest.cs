// Stand-in for the AdRequest of Google's mobile ads plug-in for Unity: nothing calls a member of it.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
