/*
 * Shows and hides an Android icon ad through Unity's Java bridge. Initialize has to run first: it
 * fetches the current activity, activates the plugin, sizes and places the icon from the screen
 * size, loads it and leaves it hidden. ShowIconAd and HideIconAd then toggle it. Until Initialize
 * runs, plugin is null, so those two methods and the pause handling do nothing. Pausing stops the
 * ad and resuming activates the plugin again and restarts it.
 */
using UnityEngine;
using MyStalker;

public class GameFEATController : MonoBehaviour
{
	private AndroidJavaClass plugin;
	private AndroidJavaClass unityPlayer;
	private AndroidJavaClass gfAppController;
	private AndroidJavaObject activity;
	private void Awake()
	{
	}

	void Start ()
	{
	}

	public void Initialize()
	{
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		//API全てのセットアップ
		plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		plugin.CallStatic("activateGF", new object[]{activity, true, true, true});

		plugin.CallStatic("initIconAd", new object[]{activity});

		// The position is a fixed fraction of the helper's screen size, cut down to whole pixels.
		int y = (int) (UniWebViewHelper.screenHeight * 0.7965113f);
		int x = (int) (UniWebViewHelper.screenWidth * 0.7003219f);
		int size = 140;

		// This holds when width/height is above 9.9/16. At 1080x1920, 17280 > 19008 fails, so size
		// is 1080/5 = 216. At 1536x2048, 24576 > 20275.2 holds, so size is 1536/6 = 256.
		if(Screen.width * 16 > Screen.height * 9.9)
		{
			size = Screen.width / 6;

		}
		else
		{
			size = Screen.width / 5;
		}

		plugin.CallStatic("setIconAd", new object[]{activity, size, size, x, y});

		size = 120;
		// The same ratio test sizes the second placement. At 1080x1920 it gives 2*1080/11 - 18 =
		// 196 - 18 = 178.
		if(Screen.width * 16 > Screen.height * 9.9)
		{
			size = 2 * Screen.width / 13 - 10;
		}
		else
		{
			size = 2 * Screen.width / 11 - 18;
		}
		if(G.Profile.IconAdMode)
		{
			plugin.CallStatic("setIconAd", new object[]{activity, size, size, UniWebViewHelper.screenWidth / 2 + 10, 19});
		}
		plugin.CallStatic("loadIconAd", new object[]{activity});


		plugin.CallStatic("setIconTextDisplay", new object[]{activity, false});
		//最初は非表示
		HideIconAd();
	}

	public void ShowIconAd()
	{
		if(plugin != null)
		{
			plugin.CallStatic("visibleIconAd", new object[]{activity});
		}
	}

	public void HideIconAd()
	{
		if(plugin != null)
		{
			plugin.CallStatic("invisibleIconAd", new object[]{activity});
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			if(plugin != null)
			{
				plugin.CallStatic("stopIconAd", new object[]{activity});
			}
		}
		else
		{
			if(plugin != null)
			{
				// The activity and plugin handles are fetched again before the plugin is
				// reactivated, the same steps Initialize takes.
				unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

				//API全てのセットアップ
				plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
				plugin.CallStatic("activateGF", new object[]{activity, true, true, true});
				plugin.CallStatic("startIconAd", new object[]{activity});
			}
		}
	}

	/// <summary>
	/// Unity reaches a private handler like this only by its name through messaging, so the name
	/// and the single string parameter must stay as they are.
	/// </summary>
	void didShowGameFeatPopup(string msg)
	{
		//このアプリ内でポップアップが開かれた時の処理です。
		Debug.Log("didShowGameFeatPopup");
	}

	void didCloseGameFeatPopup(string msg)
	{
		// ポップアップが閉じられた時の処理です
		Debug.Log("didCloseGameFeatPopup");
	}

	void didFinishGameFeatPopup(string msg)
	{
		// ポップアップ上からセッションが開始された時の処理です
		Debug.Log("didFinishGameFeatPopup");
		// Quits the whole application once a session starts from the popup.
		Application.Quit();
	}

	void failGameFeatPopupData(string msg)
	{
		Debug.Log("failGameFeatPopupData");
	}
}
