// Stand-in for the Heyzap ad SDK (not rebuilt): Fetch makes an ad ready and says "available";
// Show of a ready ad logs that it is shown, says "show" then "hide" (rewarded: also
// "incentivized_result_complete") and uses the ad up; Show with none ready says "failed". One
// display listener is kept per ad type.
using System;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		/// <summary>Host-side: the publisher ID the SDK was started with, null before.</summary>
		public static string StartedWith;

		public static void Start(string publisherId, int options)
		{
			StartedWith = publisherId;
			Debug.Log("Heyzap started");
		}

		internal static void Reset()
		{
			StartedWith = null;
			HZVideoAd.Clear();
			HZIncentivizedAd.Clear();
		}
	}

	/// <summary>What the video and rewarded ads share: one ready ad and one listener.</summary>
	public class AdSlot
	{
		bool ready;
		Action<string, string> listener;
		readonly bool rewarded;
		internal AdSlot(bool rewarded) { this.rewarded = rewarded; }

		internal void Fetch() { ready = true; listener?.Invoke("available", "default"); }
		internal bool IsAvailable() => ready;
		internal void SetListener(Action<string, string> l) => listener = l;
		internal void Clear() { ready = false; listener = null; }

		internal void Show()
		{
			if (!ready) { listener?.Invoke("failed", "default"); return; }
			ready = false;
			Debug.Log(rewarded ? "Rewarded ad shown" : "Video ad shown");
			listener?.Invoke("show", "default");
			if (rewarded) listener?.Invoke("incentivized_result_complete", "default");
			listener?.Invoke("hide", "default");
		}
	}

	public static class HZVideoAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static readonly AdSlot slot = new AdSlot(false);
		public static void Fetch() => slot.Fetch();
		public static bool IsAvailable() => slot.IsAvailable();
		public static void Show() => slot.Show();
		public static void SetDisplayListener(AdDisplayListener listener) => slot.SetListener((s, t) => listener(s, t));
		internal static void Clear() => slot.Clear();
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static readonly AdSlot slot = new AdSlot(true);
		public static void Fetch() => slot.Fetch();
		public static bool IsAvailable() => slot.IsAvailable();
		public static void Show() => slot.Show();
		public static void SetDisplayListener(AdDisplayListener listener) => slot.SetListener((s, t) => listener(s, t));
		internal static void Clear() => slot.Clear();
	}

	public static class HZInterstitialAd
	{
		public static void Show() => Debug.Log("Interstitial ad shown");
	}
}
