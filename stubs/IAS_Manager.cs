// Stand-in for the ad-banner service (IAS_Manager and IAS_Placement): no banners here.
using System;

public enum IAS_Placement
{
	garage
}

public static class IAS_Manager
{
	public static void RefreshBanners(int bannerId, IAS_Placement placement, bool force, Action onRefreshed)
	{
	}
}
