/*
 * Runs the game's ad slots: a bottom banner, top and bottom icon ads, an interstitial and a
 * special full-panel ad. Start sizes each UniWebView from the screen aspect, creates two Google
 * Mobile Ads banners and loads a first set; Update then reloads the banner and icons on a timer.
 * Each slot's content comes from pickAnAd, a weighted random draw over lists on G.GM, where the
 * keyword "admob" or "gamefeat" routes to those controllers instead of a web page. The
 * temporaryHideAds flag and the active state of the icon web view GameObjects are shared switches
 * that load and display paths read before calling Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

namespace MyStalker
{
	public class AdController : MonoBehaviour
	{
		public UniWebView bottomWebviewIconAd;
		public UniWebView topWebviewIconAd;
		public UniWebView bottomWebviewBannerAd;
		public UniWebView interAd;
		public UniWebView specialAd;
		public GameObject interAdContainer;
		public GameObject specialAdContainer;
		public GameObject topAdPlaceholder;
		public GameObject bottomAdPlaceholder;
		public GameObject bannerAdPlaceholder;
		public InterAdController interAdController;

		/// <summary>
		/// Bottom banner, used while the picked banner entry is "admob"; created once and reloaded
		/// by LoadBannerAd.
		/// </summary>
		BannerView admobBanner;
		/// <summary>
		/// Centered rectangle, loaded by ShowInterAd when the interstitial pick is "admob" and
		/// hidden by InterAd_Back.
		/// </summary>
		BannerView admobBannerC;

		/// <summary>
		/// Last picks from pickAnAd: a page URL, a keyword, or empty when nothing was drawn.
		/// </summary>
		string _bannerAdUrl = string.Empty;
		string _topIconAdUrl = string.Empty;
		string _bottomIconAdUrl = string.Empty;

		float _timer;
		/// <summary>
		/// While true, the load paths still load pages but skip Show on the web views.
		/// </summary>
		bool temporaryHideAds = false;

		public GameFEATController gameFEATController;

		void Awake()
		{
			// Registered in Awake so other scripts can reach this instance from their own Start.
			G.Ad = this;
		}
		// Use this for initialization
		void Start()
		{
			admobBanner = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.SmartBanner, AdPosition.Bottom);
			admobBannerC = new BannerView("ca-app-pub-0000000000000000/1111111111", AdSize.MediumRectangle, AdPosition.Center);

			// Initialized before ReloadAd, because DisplayIconAds may call it during the first
			// load.
			gameFEATController.Initialize();

			//initial settings for IconAd
			//bottom
			int top = (int)(UniWebViewHelper.screenHeight * 0.79351133f);
			// Only top and left survive from these fractional formulas; bottom and right are
			// replaced in the branches below.
			int left = (int)(UniWebViewHelper.screenWidth * 0.7003219f);
			int bottom = UniWebViewHelper.screenHeight - top - 130;
			int right = UniWebViewHelper.screenWidth - left - 130;

			// Aspect test: 1200x1920 gives 19200 > 19008 and takes the first branch, while
			// 1080x1920 gives 17280 < 19008 and takes the second.
			if (Screen.width * 16 > Screen.height * 9.9)
			{
				int realWidth = Screen.width;
				int realHeight = Screen.height;

				// At 1200x1920: right = 133 + 15 = 148, bottom = 192.
				right = realWidth / 9 + 15;
				bottom = realHeight / 10;
			}
			else
			{
				int realWidth = Screen.width;
				int realHeight = Screen.height;

				// At 1080x1920: right = 108, bottom = 174.
				right = realWidth / 10;
				bottom = realHeight / 11;
			}
			bottomWebviewIconAd.SetShowSpinnerWhenLoading(false);
			bottomWebviewIconAd.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
			bottomWebviewIconAd.SetTransparentBackground(true);
			bottomWebviewIconAd.backButtonEnable = false;
			bottomWebviewIconAd.OnReceivedMessage += OnUni_ReceivedMessage;

			//top
			if (Screen.width * 16 > Screen.height * 9.9)
			{
				int realWidth = Screen.width;
				int realHeight = Screen.height;
				int iconSize = Screen.height / 118;
				left = realWidth / 2 + 4;
				top = iconSize;
				right = realWidth / 3 + 4;
				// At 1920 high: iconSize 16, top 16, bottom 1760 - 16 = 1744, leaving a 160 px
				// tall strip between half and about two thirds of the width.
				bottom = 11 * realHeight / 12 - iconSize;
			}
			else
			{
				int realWidth = Screen.width;
				int realHeight = Screen.height;
				int iconSize = Screen.height / 118;
				left = realWidth / 2 + 10;
				top = iconSize + 5;
				right = realWidth / 3 -10 + 4;
				bottom = 11 * realHeight / 12 - iconSize - 26;
			}
			topWebviewIconAd.SetShowSpinnerWhenLoading(false);
			topWebviewIconAd.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
			topWebviewIconAd.SetTransparentBackground(true);
			topWebviewIconAd.backButtonEnable = false;
			topWebviewIconAd.OnReceivedMessage += OnUni_ReceivedMessage;

			//for Banner Ad
			if (Screen.width * 16 > Screen.height * 9.9)
			{
				int realHeight = Screen.height;
				// At 1920 high: top = 1706 + 15 = 1721, so the banner fills the bottom 199 px at
				// full width.
				top = 8 * realHeight / 9 + 15;
				left = 0;
				bottom = 0;
				right = 0;
			}
			else
			{
				int realHeight = Screen.height;
				top = 10 * realHeight / 11 + 8;
				left = 0;
				bottom = 0;
				right = 0;
			}
			bottomWebviewBannerAd.SetShowSpinnerWhenLoading(false);
			bottomWebviewBannerAd.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
			bottomWebviewBannerAd.SetTransparentBackground(true);
			bottomWebviewBannerAd.backButtonEnable = false;
			bottomWebviewBannerAd.OnReceivedMessage += OnUni_ReceivedMessage;

			ReloadAd();

			// First reload after three seconds; later reloads use G.Profile.AdReloadSeconds.
			_timer = 3f;
			bannerAdPlaceholder.SetActive(true);
			topAdPlaceholder.SetActive(false);
			bottomAdPlaceholder.SetActive(false);

			//for InterAd
			if (Screen.width * 16 > Screen.height * 9.9)
			{
				int realWidth = Screen.width;
				// The interstitial and special ad share this top inset; their sides differ by
				// aspect.
				top = (int)(0.2731506849315068 * Screen.height);
				bottom = 3 * Screen.height / 10;

				left = realWidth / 10;
				right = realWidth / 10;
			}
			else
			{
				int realWidth = Screen.width;
				top = (int)(0.2731506849315068 * Screen.height);
				bottom = 3 * Screen.height / 10 + 6;

				left = realWidth / 14 + 11;
				right = realWidth / 14 + 11;
			}
			Debug.LogError("InterAd Start: " + top + "_" + bottom);
			interAd.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
			interAd.SetTransparentBackground(true);
			interAd.backButtonEnable = false;

			//for SpecialAd
			{
				// The special ad uses one layout regardless of aspect.
				int realWidth = Screen.width;

				top = (int)(0.2731506849315068 * Screen.height);
				bottom = 3 * Screen.height / 10;
				left = realWidth / 14;
				right = realWidth / 14;
			}
			specialAd.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
			specialAd.SetTransparentBackground(true);
			specialAd.backButtonEnable = false;

		}

		// Update is called once per frame
		void Update()
		{
			if (_timer > 0)
			{
				_timer -= Time.deltaTime;
				if (_timer <= 0)
				{
					// If AdReloadSeconds is zero or less, _timer stays non-positive and reloading
					// stops.
					_timer = G.Profile.AdReloadSeconds;
					ReloadAd();
				}
			}

		}

		/// <summary>
		/// Hides only the web views; the Google banners keep their state.
		/// </summary>
		public void TemporaryHideAllWebviewAd()
		{
			Debug.Log("Hide all webview ad");
			temporaryHideAds = true;
			bottomWebviewIconAd.Hide();
			topWebviewIconAd.Hide();
			bottomWebviewBannerAd.Hide();
			interAd.Hide();
			specialAd.Hide ();
		}

		/// <summary>
		/// Reloads rather than re-showing, so fresh ads are drawn.
		/// </summary>
		public void ReDisplayAds()
		{
			temporaryHideAds = false;
			ReloadAd();
		}

		void OnApplicationFocus(bool hasFocus)
		{
		}

		/// <summary>
		/// Both calls draw new random picks each time.
		/// </summary>
		public void ReloadAd()
		{
			LoadBannerAd();

			LoadIconAd();

			Debug.Log("new top ad: " + _topIconAdUrl);
			Debug.Log("new bottom ad: " + _bottomIconAdUrl);
		}

		void LoadBannerAd()
		{
			_bannerAdUrl = pickAnAd(0);

			Debug.Log("new Banner ad: " + _bannerAdUrl);
			// Case-insensitive; any other value, including empty, is loaded as a page URL.
			if (_bannerAdUrl.ToLower() == "admob")
			{
				AdRequest request = new AdRequest.Builder().Build();
				admobBanner.LoadAd(request);
				// The bottom icon web view's active state serves as the switch for showing the
				// banner.
				if (bottomWebviewIconAd.gameObject.activeSelf)
				{
					admobBanner.Show();
				}
				bottomWebviewBannerAd.Hide();
			}
			else 
			{
				// Schemes are removed so the ad page itself loads inside the view;
				// webview_OnLoadComplete restores them.
				bottomWebviewBannerAd.RemoveUrlScheme("http");
				bottomWebviewBannerAd.RemoveUrlScheme("https");
				bottomWebviewBannerAd.RemoveUrlScheme ("market");
				bottomWebviewBannerAd.url = _bannerAdUrl;
				bottomWebviewBannerAd.OnLoadComplete += webview_OnLoadComplete;
				bottomWebviewBannerAd.Load();
				if (bottomWebviewIconAd.gameObject.activeSelf && !temporaryHideAds)
				{
					bottomWebviewBannerAd.Show();
				}
				admobBanner.Hide();
			}
		}

		/// <summary>
		/// Re-registers the schemes after loading, so later http, https or market link taps arrive
		/// as messages instead of navigating the view. It unsubscribes itself, so it runs once per
		/// Load, and ignores success.
		/// </summary>
		void webview_OnLoadComplete(UniWebView webView, bool success, string errorMessage)
		{
			webView.AddUrlScheme ("http");
			webView.AddUrlScheme("https");
			webView.AddUrlScheme ("market");
			webView.OnLoadComplete -= webview_OnLoadComplete;
		}

		/// <summary>
		/// Hides icon ads, blocks gameplay touches and shows the interstitial container before
		/// loading content; InterAd_Back undoes these steps.
		/// </summary>
		public void ShowInterAd()
		{
			ShowIconAd(false, false);
			string dfpAd = pickAnAd(2);
			
			Debug.Log ("InterAd: " + interAd.insets.top + "_" + interAd.insets.bottom);

			G.GC.EnableTouchGameplay = false;
			interAdController.Show ();
			interAdContainer.SetActive (true);

			if (dfpAd.ToLower() == "admob")
			{
				AdRequest request = new AdRequest.Builder().Build();
				admobBannerC.LoadAd(request);
			}
			else if(!temporaryHideAds)
			{
				interAd.url = dfpAd;
				interAd.RemoveUrlScheme("http");
				interAd.RemoveUrlScheme("https");
				interAd.RemoveUrlScheme ("market");
				interAd.OnLoadComplete += webview_OnLoadComplete;
				interAd.SetShowSpinnerWhenLoading(true);
				// Removing before adding keeps one subscription however often this runs.
				interAd.OnReceivedMessage -= OnUni_ReceivedMessage;
				interAd.OnReceivedMessage += OnUni_ReceivedMessage;
				interAd.Show();
				interAd.Load();
				interAd.autoShowWhenLoadComplete = true;
			}
			
			ShowIconAd(false, false);
		}

		/// <summary>
		/// Touch is disabled even when ads are temporarily hidden; only the container and page are
		/// skipped.
		/// </summary>
		public void ShowSpecialAd(string url)
		{
			G.GC.EnableTouchGameplay = false;

			if (!temporaryHideAds)
			{
				specialAdContainer.SetActive (true);
				specialAd.url = url;
				specialAd.RemoveUrlScheme("http");
				specialAd.RemoveUrlScheme("https");
				specialAd.RemoveUrlScheme ("market");
				specialAd.OnLoadComplete += webview_OnLoadComplete;
				specialAd.SetShowSpinnerWhenLoading(true);
				specialAd.OnReceivedMessage -= OnUni_ReceivedMessage;
				specialAd.OnReceivedMessage += OnUni_ReceivedMessage;
				specialAd.backButtonEnable = false;
				specialAd.Show();
				specialAd.Load();
				specialAd.autoShowWhenLoadComplete = true;
			}

			ShowIconAd(false, false);
		}

		/// <summary>
		/// Restores touch and both icon slots; the top slot still depends on IconAdMode.
		/// </summary>
		public void SpecialAd_Back()
		{
			if (specialAd != null)
				specialAd.Hide ();
			specialAdContainer.SetActive (false);
			G.GC.EnableTouchGameplay = true;
			ShowIconAd(true, true);
		}

		public void InterAd_Back()
		{
			interAd.Hide();
			interAdContainer.SetActive (false);
			admobBannerC.Hide ();

			G.GC.EnableTouchGameplay = true;
			ShowIconAd(true, true);
		}

		public void ShowAllAd(bool isShow = true)
		{
			ShowBannerAd(isShow);
			ShowIconAd(isShow, isShow);
		}

		/// <summary>
		/// Showing reuses the last banner pick without drawing a new one.
		/// </summary>
		public void ShowBannerAd(bool isShow)
		{
			if (isShow)
			{
				if (_bannerAdUrl.ToLower() == "admob")
				{
					admobBanner.Show();
				}
				else
				{
					bottomWebviewBannerAd.gameObject.SetActive(true);
					if (!temporaryHideAds)
					{
						bottomWebviewBannerAd.Show();
					}
				}
			}
			else
			{
				bottomWebviewBannerAd.gameObject.SetActive(false);
				bottomWebviewBannerAd.Hide();
				admobBanner.Hide();
			}
		}

		/// <summary>
		/// List 1 feeds the top slot and list 3 the bottom slot.
		/// </summary>
		void LoadIconAd()
		{
			_topIconAdUrl = pickAnAd(1);
			_bottomIconAdUrl = pickAnAd(3);

			Debug.Log ("top icon ad: " + _topIconAdUrl);
			Debug.Log ("bottom icon ad: " + _bottomIconAdUrl);

			DisplayIconAds();
		}

		/// <summary>
		/// Four exclusive cases by whether each pick is "gamefeat". A "gamefeat" slot hides its web
		/// view, and gameFEATController follows the top object's active state. Web view slots show
		/// only if their GameObject is active, and the top one also needs IconAdMode. For example,
		/// top "gamefeat" and bottom a URL takes the second case.
		/// </summary>
		void DisplayIconAds()
		{
			if (_topIconAdUrl.ToLower() == "gamefeat" && _bottomIconAdUrl.ToLower()== "gamefeat")
			{
				if (topWebviewIconAd.gameObject.activeSelf)
				{
					gameFEATController.ShowIconAd ();
				}
				else
				{
					gameFEATController.HideIconAd ();
				}
					
				topWebviewIconAd.Hide ();
				bottomWebviewIconAd.Hide ();
			}
			if (_topIconAdUrl.ToLower() == "gamefeat"  && _bottomIconAdUrl.ToLower()!= "gamefeat")
			{
				topWebviewIconAd.Hide();
				if (topWebviewIconAd.gameObject.activeSelf)
				{
					gameFEATController.ShowIconAd();
					//display bottom with webview
					LoadWebviewIconAd(bottomWebviewIconAd, _bottomIconAdUrl);
					// When hidden, the page is loaded but this return skips its Show.
					if (temporaryHideAds)
						return;
					
					bottomWebviewIconAd.Show();
				}
				else
				{
					gameFEATController.HideIconAd();
					//display bottom with webview
					if (bottomWebviewIconAd.gameObject.activeSelf)
					{		
						LoadWebviewIconAd(bottomWebviewIconAd, _bottomIconAdUrl);
						if (temporaryHideAds)
							return;
						bottomWebviewIconAd.Show();
					}
					else
						bottomWebviewIconAd.Hide();
				}
			}
			if(_topIconAdUrl.ToLower() != "gamefeat"  && _bottomIconAdUrl.ToLower()== "gamefeat")
			{
				bottomWebviewIconAd.Hide();
				//display top with webview
				if (topWebviewIconAd.gameObject.activeSelf)
				{
					gameFEATController.ShowIconAd();
					if (G.Profile.IconAdMode){
						LoadWebviewIconAd(topWebviewIconAd, _topIconAdUrl);
						if (temporaryHideAds)
							return;
						topWebviewIconAd.Show();
					}
				}
				else
				{
					topWebviewIconAd.Hide();
					gameFEATController.HideIconAd();
				}
			}
			if(_topIconAdUrl.ToLower() != "gamefeat"  && _bottomIconAdUrl.ToLower()!= "gamefeat")
			{
				gameFEATController.HideIconAd();
				//display top ad
				if (topWebviewIconAd.gameObject.activeSelf)
				{
					if (G.Profile.IconAdMode)
					{
						LoadWebviewIconAd(topWebviewIconAd, _topIconAdUrl);
						// Returning here also skips the bottom slot below.
						if (temporaryHideAds)
							return;
						topWebviewIconAd.Show();
					}
				}
				else
				{				
					topWebviewIconAd.Hide();
				}

				//display bottom ad
				if (bottomWebviewIconAd.gameObject.activeSelf)
				{		
					LoadWebviewIconAd(bottomWebviewIconAd, _bottomIconAdUrl);
					if (temporaryHideAds)
						return;
					bottomWebviewIconAd.Show();
				}
				else
					bottomWebviewIconAd.Hide();
			}
		}

		/// <summary>
		/// Loads without showing; callers decide visibility.
		/// </summary>
		void LoadWebviewIconAd(UniWebView webview, string adUrl)
		{
			webview.RemoveUrlScheme("http");
			webview.RemoveUrlScheme("https");
			webview.RemoveUrlScheme("market");
			webview.url = adUrl;
			webview.OnLoadComplete += webview_OnLoadComplete;
			webview.Load();
		}

		/// <summary>
		/// The GameObject active states set here persist and are read by DisplayIconAds and
		/// LoadBannerAd on every reload.
		/// </summary>
		public void ShowIconAd(bool showTop, bool showBottom)
		{
			if (!G.Profile.IconAdMode)
			{
				showTop = false;
			}
			topWebviewIconAd.gameObject.SetActive(showTop);
			bottomWebviewIconAd.gameObject.SetActive(showBottom);

			DisplayIconAds();
		}

		/// <summary>
		/// The bottom slot is always switched on.
		/// </summary>
		public void ShowTopAd(bool isShow)
		{
			ShowIconAd(isShow, true);
		}

		/// <summary>
		/// Types: 0 banner, 1 top icon, 2 interstitial, 3 bottom icon. Draws rate in 0 to 100 and
		/// returns the first ad whose running chance total reaches it. With chances 30, 50, 20 and
		/// rate 65 the totals are 30 then 80, so the second wins. Returns empty for an empty list,
		/// an unknown type or a rate above the chance sum.
		/// </summary>
		string pickAnAd(int type)
		{
			if (type == 0)
			{
				float rate = (UnityEngine.Random.Range(0f, 1f) * 100);
				float total = 0f;
				foreach (GameAd ad in G.GM.listBannerAds)
				{
					total += ad.chance;
					if (total >= rate)
					{
						return ad.url;
					}
				}
			}
			else if (type == 1)
			{
				float rate = (UnityEngine.Random.Range(0f, 1f) * 100);
				float total = 0f;
				foreach (GameAd ad in G.GM.listTopIconAds)
				{
					total += ad.chance;
					if (total >= rate)
					{
						return ad.url;
					}
				}
			}
			else if (type == 2)
			{
				float rate = (UnityEngine.Random.Range(0f, 1f) * 100);
				float total = 0f;
				foreach (GameAd ad in G.GM.listInterAds)
				{
					total += ad.chance;
					if (total >= rate)
					{
						return ad.url;
					}
				}
			}
			else if (type == 3)
			{
				float rate = (UnityEngine.Random.Range(0f, 1f) * 100);
				float total = 0f;
				foreach (GameAd ad in G.GM.listBottomIconAds)
				{
					total += ad.chance;
					if (total >= rate)
					{
						return ad.url;
					}
				}
			}
			return string.Empty;
		}

		void OnUni_ReceivedMessage(UniWebView webview, UniWebViewMessage message)
		{
			// The raw message string from the page is handed to OpenUrl.
			StartCoroutine(OpenUrl(message.rawMessage));
		}

		IEnumerator OpenUrl(string url)
		{
			// Opens at once; the yield makes this a valid coroutine.
			Application.OpenURL(url);
			yield return null;
		}
	}
}
