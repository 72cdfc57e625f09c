namespace GoogleMobileAds.Api
{
    // Enum for specification of Banner Ad Position on screen
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
	}
}
