/*
 * Lazily created singleton around the Prime31 Twitter Android plugin. PostMessage tweets at once
 * when logged in; otherwise it holds the text and optional image and opens the login dialog. The
 * login-success handler first calls onLoginSucceeded, then posts and clears what was held. Both
 * posting paths show the success alert right after calling postStatusUpdate, without waiting for a
 * result.
 */
using UnityEngine;
using Prime31;
using MyStalker;

public class SNSTwitterFeature : MonoBehaviour
{
	private static SNSTwitterFeature _singleton;
	private string _currentMessage;
	private byte[] _currentImage;

	public System.Action onLoginSucceeded;
    public System.Action<bool> onPostCompleted;

	public static SNSTwitterFeature instance
	{
		get
		{
			if (_singleton == null)
			{
				TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin");

                GameObject holder = new GameObject("SNSTwitterFeature");
				_singleton = holder.AddComponent<SNSTwitterFeature>();
				DontDestroyOnLoad(_singleton);
			}

			return _singleton;
		}
	}

	void Start()
	{
		TwitterManager.loginSucceededEvent += TwitterManager_loginSucceededEvent;
	}

	/// <summary>
	/// Posts any held tweet after login.
	/// </summary>
	private void TwitterManager_loginSucceededEvent(string obj)
	{
		if (onLoginSucceeded != null)
		{
			Debug.Log("Login Succeeded");
			onLoginSucceeded();
		}

		if (string.IsNullOrEmpty(_currentMessage))
			return;

		if (_currentImage != null)
		{
			TwitterAndroid.postStatusUpdate(_currentMessage, _currentImage);
		}
		else
		{
			TwitterAndroid.postStatusUpdate(_currentMessage);
		}
		// The held tweet is cleared after posting so a later login does not post it again.
		_currentMessage = string.Empty;
		_currentImage = null;
		EtceteraAndroid.showAlert("Twitter", Language.Get("TweetSuccess", "CommonStrings"), "OK");
	}

	public void LoginToTwitter()
	{
		// Clearing the held tweet keeps an explicit login from posting an old message.
		_currentMessage = string.Empty;
		_currentImage = null;

		TwitterAndroid.showLoginDialog(false);
	}

	public void LogoutOfTwitter()
	{
		TwitterAndroid.logout();
	}

	public bool IsAppAuthorized()
	{
		return TwitterAndroid.isLoggedIn();
	}

	public void PostMessage(string message, byte[] image = null)
	{
		// Literal backslash-n sequences become real newlines before the text is held or posted.
		message = message.Replace("\\n", System.Environment.NewLine);

		if (!TwitterAndroid.isLoggedIn())
		{
			_currentMessage = message;
			_currentImage = image;
			TwitterAndroid.showLoginDialog(false);
		}
		else
		{
			if (image != null)
			{
				TwitterAndroid.postStatusUpdate(message, image);
			}
			else
			{
				TwitterAndroid.postStatusUpdate(message);
			}

			EtceteraAndroid.showAlert("Twitter", Language.Get("TweetSuccess", "CommonStrings"), "OK");
		}
	}
}
