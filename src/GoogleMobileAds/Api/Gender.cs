using System;

namespace GoogleMobileAds.Api
{
    // Enum for specification of Gender
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}
}
