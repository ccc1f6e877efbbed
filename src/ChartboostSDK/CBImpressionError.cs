/// <summary>
/// The different CBImpression error values that can be communicated back from the Chartboost SDK
// CBImpressionError.Internal: An internal error occurred during ad processing.
// CBImpressionError.InternetUnavailable: No Internet connection found for the device.
// CBImpressionError.TooManyConnections: Too many requests at once.
// CBImpressionError.WrongOrientation: The orientation of the ad didn't match the UI orientation of the host activity.
// CBImpressionError.FirstSessionInterstitialsDisabled: No interstitials allowed in the first session of the app.
// CBImpressionError.NetworkFailure: An error occured when trying to send the request.
// CBImpressionError.NoAdFound: No ad was served for this impression.
// CBImpressionError.ImpressionAlreadyVisible: An impression is already visible.
// CBImpressionError.NoHostActivity: No ad is available because there is no host activity.
// CBImpressionError.UserCancellation: The user manually navigated away from the video 
/// </summary>

namespace ChartboostSDK{
	/// <summary>
	/// The explicit values are kept as numbers so codes from the native SDK convert directly. There
	/// is no value 7, so a cast from 7 does not match any named member. The values must stay fixed
	/// for the conversion to keep working correctly.
	/// </summary>
	public enum CBImpressionError {
		Internal=0,
		InternetUnavailable=1,        
		TooManyConnections=2,
		WrongOrientation=3,
		FirstSessionInterstitialsDisabled=4,
		NetworkFailure=5,
		NoAdFound=6,
		ImpressionAlreadyVisible=8,
		NoHostActivity=9,
		UserCancellation=10
	}
}
