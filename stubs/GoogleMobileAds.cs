// Stand-in for the AdMob plugin's types that src/GoogleMobileAds lacks; no ad service is reached.
// Every load succeeds, and each banner shown, hidden or destroyed and each interstitial shown
// prints a line with its ad unit id.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { TopRight }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		string adUnitId;
		bool loaded;
		EventHandler<EventArgs> loadedHandlers;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		// As with the plugin, which loads later, a handler added after the load is called too.
		public event EventHandler<EventArgs> OnAdLoaded {
			add {
				loadedHandlers += value;
				if (loaded) {
					value (this, EventArgs.Empty);
				}
			}
			remove { loadedHandlers -= value; }
		}

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Console.WriteLine ("AdMob banner " + adUnitId + " shown");
			loadedHandlers?.Invoke (this, EventArgs.Empty);
		}

		public void Hide ()
		{
			Console.WriteLine ("AdMob banner " + adUnitId + " hidden");
		}

		public void Destroy ()
		{
			Console.WriteLine ("AdMob banner " + adUnitId + " destroyed");
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Console.WriteLine ("AdMob interstitial " + adUnitId + " shown");
		}

		public void Destroy ()
		{
			loaded = false;
		}
	}
}
