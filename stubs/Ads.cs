// Stand-in for the ads plug-in (GoogleMobileAds.Api): ads are not rebuilt; the app's scripts only
// name this type.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
