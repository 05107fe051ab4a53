// Plain stand-in for the Google Mobile Ads SDK: no network and no real adverts. A load is answered
// on the next frame (a failure with "No fill" where ADS_NO_FILL is set), and each step prints one
// [ads] line naming the ad unit, size and position.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// The real SDK starts its ad services here; this stub only prints the ID.
        /// </summary>
        public static void Initialize(string appId)
        {
            Console.WriteLine("[ads] initialized " + appId);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("320x50");
        public static readonly AdSize MediumRectangle = new AdSize("300x250");
        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        Center
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>What a banner and an interstitial share: the answer to a load, on the next frame.</summary>
    public abstract class Ad
    {
        readonly string name;
        protected bool destroyed;

        protected Ad(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The real SDK requests an ad over the network. Here the request argument is ignored, and
        /// the answer is dropped if Destroy ran first.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Player.Later(() =>
            {
                if (destroyed)
                {
                    return;
                }
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ADS_NO_FILL")))
                {
                    Print("loaded");
                    Loaded();
                }
                else
                {
                    Print("failed to load: No fill");
                    Failed();
                }
            });
        }

        protected abstract void Loaded();

        protected virtual void Failed()
        {
        }

        protected void Print(string step)
        {
            Console.WriteLine("[ads] " + name + " " + step);
        }
    }

    public class BannerView : Ad
    {
        static readonly List<BannerView> onScreen = new List<BannerView>();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
            : base("banner " + adUnitId + " " + adSize + " " + position)
        {
        }

        /// <summary>The user taps the newest banner on screen.</summary>
        public static void Tap()
        {
            if (onScreen.Count > 0)
            {
                BannerView tapped = onScreen[onScreen.Count - 1];
                tapped.Print("tapped");
                tapped.OnAdOpening?.Invoke(tapped, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            destroyed = true;
            onScreen.Remove(this);
            Print("destroyed");
        }

        protected override void Loaded()
        {
            onScreen.Add(this);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected override void Failed()
        {
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        }
    }

    public class InterstitialAd : Ad
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
            : base("interstitial " + adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// The real Show displays a full-screen ad; here it only prints and clears loaded, so a
        /// second Show with no new load does nothing.
        /// </summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Print("shown");
            }
        }

        protected override void Loaded()
        {
            loaded = true;
        }
    }
}
