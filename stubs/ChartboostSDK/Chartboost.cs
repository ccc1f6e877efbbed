// Stand-in for Chartboost's ad SDK, not the SDK itself: no ad is shown, only a line says which
// location asked for one.
namespace ChartboostSDK{
	public enum CBLocation {
		LevelComplete
	}

	public static class Chartboost {
		public static void showInterstitial(CBLocation location) {
			System.Console.WriteLine("Ad stand-in: an interstitial is asked for at " + location);
		}
	}
}
