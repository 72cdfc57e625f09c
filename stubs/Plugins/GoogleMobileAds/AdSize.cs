// Stand-in for Google Mobile Ads' AdSize: no banners are shown.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
