// Stand-in for Google Mobile Ads' AdRequest: no ads are requested.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
