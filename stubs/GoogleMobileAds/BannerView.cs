// Stand-in for the Google Mobile Ads plug-in (no ad network here): the banner's API runs through
// the project's own IGoogleMobileAdsBannerClient, and StandInBannerClient plays the ad network.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public readonly int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
		public override string ToString() { return width + "x" + height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new StandInBannerClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { client.CreateBannerView(adUnitId, adSize, position); }
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>Keeps the banner's state and prints each change; a destroyed banner takes no more calls.</summary>
	internal class StandInBannerClient : IGoogleMobileAdsBannerClient
	{
		string state;

		void Change(string next)
		{
			if (state == next || state == "destroyed") { return; }
			state = next;
			Console.WriteLine("ad: banner " + next);
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { Change("created, " + adSize + " at " + position + ", for " + adUnitId); }
		public void LoadAd(AdRequest request) { Change("loaded"); }
		public void ShowBannerView() { Change("shown"); }
		public void HideBannerView() { Change("hidden"); }
		public void DestroyBannerView() { Change("destroyed"); }
	}
}
