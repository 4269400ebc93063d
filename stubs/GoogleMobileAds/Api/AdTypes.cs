// Stand-in for the Google Mobile Ads plugin (an ad service: not rebuilt): the two types that the
// ad-client interfaces name. Nothing in the game calls those interfaces.
namespace GoogleMobileAds.Api
{
    public class AdSize { }

    public class AdRequest { }
}
