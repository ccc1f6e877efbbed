// Stand-in for the AdSize of Google's mobile ads plug-in for Unity: nothing calls a member of it.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
