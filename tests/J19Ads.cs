// J19: the banner shows at start and rotates (hidden, then shown again, in 20-30 s steps); a ride asks
// Chartboost to cache the interstitial, Results to show it; the saved no-ads flag keeps the banner hidden.
using Xunit;

public class J19Ads
{
	const string Shown = "AdMob: hideBanner(False)", Hidden = "AdMob: hideBanner(True)";

	[Fact]
	public void BannerRotatesARideCachesTheInterstitialAndNoAdsHidesTheBanner()
	{
		using (Game game = new Game())
		{
			string start = game.Run("screen");
			Assert.Contains("AdMob: createBanner(YOUR_ADMOB_BANNER_UNIT_ID, Smart, TopCenter)", start);
			Assert.True(start.LastIndexOf(Shown) > start.LastIndexOf(Hidden));

			string later = game.Run("wait 61");
			int hide = later.IndexOf(Hidden);
			Assert.True(hide >= 0 && later.IndexOf(Shown, hide) > hide);

			Assert.Contains("Chartboost: cacheInterstitial(fullscreen)", game.Run("tap Play", "wait 1"));
			string results = game.Run("place Wreckage 8", "wait 4", "screen");
			Assert.Contains("state: Results", results);
			Assert.Contains("Chartboost: showInterstitial(fullscreen)", results);
		}
		using (Game game = new Game("i\t" + PurchaseFullversionButton.AdDisableName + "\t1"))
		{
			string output = game.Run("wait 2");
			Assert.Contains(Hidden, output);
			Assert.DoesNotContain(Shown, output);
		}
	}
}
