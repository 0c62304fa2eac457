// Plain stand-ins for the ad plug-ins: no ads are shown in this build.
using System;

namespace AdmobAdLib
{
	public static class AdmobAdAgent
	{
		/// <summary>Raised only when the host says an ad was shown.</summary>
		public static event Action OnAdShown;

		/// <summary>Host side: an ad was shown.</summary>
		public static void AdShown()
		{
			if (OnAdShown != null)
				OnAdShown();
		}
	}
}

public class ManagerGoogle
{
	public static ManagerGoogle Instance { get; } = new ManagerGoogle();

	/// <summary>Whether the small banner was last asked to hide.</summary>
	public bool isSmallBannerHidden { get; private set; }

	public void HideSmallBanner(bool hide) { isSmallBannerHidden = hide; }
}
