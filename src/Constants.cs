namespace Assets.Scripts
{
	public class Constants
	{
		// Game states of GameManager.
		public const int PLAYING = 0;
		public const int WON = 1;
		public const int LOST = 2;

		// Campaign tag of the store link.
		public const string APP_NAME = "AirPlane";

		// AdMob's sample ad units.
		public const string AdMobBannerTopID = "ca-app-pub-3940256099942544/6300978111";
		public const string AdMobInterstitialID = "ca-app-pub-3940256099942544/1033173712";
	}
}
