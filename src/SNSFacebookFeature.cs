/*
 * Lazily created singleton around the Prime31 Facebook Android plugin for sharing text or images.
 * Without a valid session, the message, and for images also the bytes and callback, are held in
 * fields while a publish-permission login starts; the login-success handler posts whatever is held
 * and clears it. With a session, text opens the share dialog and images post at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System;
using MyStalker;

public class SNSFacebookFeature : MonoBehaviour
{
	private static SNSFacebookFeature _singleton;
    private string _currentMessage;
    private byte[] _currentImage;
    private Action<string, object> _cachedAction;

    /// <summary>
    /// First access initializes the plugin with web-only login and creates a persistent GameObject
    /// that hosts the component; later accesses reuse it.
    /// </summary>
    public static SNSFacebookFeature instance
	{
		get
		{
			if (_singleton == null)
			{
                Prime31.FacebookAndroid.init(true);
                Prime31.FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.WebOnly);

                GameObject holder = new GameObject("SNSFacebookFeature");
				_singleton = holder.AddComponent<SNSFacebookFeature>();
				DontDestroyOnLoad(_singleton);
			}

			return _singleton;
		}
	}

	/// <summary>
	/// The event handlers are not attached until Unity calls Start on the new component.
	/// </summary>
	void Start()
	{
		FacebookManager.preLoginSucceededEvent += FacebookManager_loginSucceededEvent;
		FacebookManager.facebookComposerCompletedEvent += FacebookManager_composeSucceededEvent;
	}

	/// <summary>
	/// Only a successful compose shows the alert; a failed one is silent.
	/// </summary>
	private void FacebookManager_composeSucceededEvent(bool obj)
	{
		if (obj)
		{
			EtceteraAndroid.showAlert(Language.Get("Facebook", "CommonStrings"), Language.Get("FacebookShareSuccess", "CommonStrings"), "OK");
		}
	}

	private void FacebookManager_loginSucceededEvent()
	{
		// A login with no held message posts nothing.
		if (string.IsNullOrEmpty(_currentMessage))
			return;

        // The held share is cleared after posting so a later login does not post it again.
        if (_currentImage != null)
        {
            Facebook.instance.postImage(_currentImage, _currentMessage, _cachedAction);
            _currentImage = null;
            _cachedAction = null;
        }
        else
        {
            var dict = new Dictionary<string, object>();
            dict.Add("description", _currentMessage.Replace("\\n", System.Environment.NewLine));

            FacebookAndroid.showFacebookShareDialog(dict);
        }
        _currentMessage = string.Empty;
	}

	public void LogoutOfFacebook()
	{
		FacebookAndroid.logout();
	}

	public void LoginToFacebook()
	{
		// Clears any held message so that an explicit login does not trigger a post.
		_currentMessage = string.Empty;
		FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
	}

	public bool IsAppAuthorized()
	{
		return FacebookAndroid.isSessionValid();
	}

    public void PostMessage(string message)
    {
        message = message.Replace("\\n", System.Environment.NewLine);
        if (!FacebookAndroid.isSessionValid())
        {
            _currentMessage = message;
            FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
        }
        else
        {
            var dict = new Dictionary<string, object>();
            dict.Add("description", message);

            FacebookAndroid.showFacebookShareDialog(dict);
        }
    }

    /// <summary>
    /// onComplete is passed straight on with a session, or held with the image until the login
    /// handler posts it.
    /// </summary>
    public void PostImage(byte[] image, string message, Action<string, object> onComplete)
    {
        message = message.Replace("\\n", System.Environment.NewLine);
        if (!FacebookAndroid.isSessionValid())
        {
            _currentMessage = message;
            _currentImage = image;
            _cachedAction = onComplete;
            FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
        }
        else
        {
            Facebook.instance.postImage(image, message, onComplete);
        }
    }
}
