/*
 * Queues alert requests from any caller and shows them one at a time through the EtceteraAndroid
 * native alert. Update takes the head of the static queue only while no alert is showing. Each
 * alert shown replaces the previous button and cancel handlers and hides webview ads. A button
 * press or a cancel clears the showing flag and redisplays the ads.
 */
using UnityEngine;
using System;
using System.Collections.Generic; 
using MyStalker;

public class NativeAlert : MonoBehaviour {
	public NativeAlert() {
	}
	
	/// <summary>
	/// Static so that Show works without an instance; only an instance's Update drains it, at most
	/// one entry per frame.
	/// </summary>
	static List<AlertParams> alertQueue = new List<AlertParams>();

	// Use this for initialization
	void Start () {
	
	}

	private static Action<string> _cachedAlertButtonClickedEvent;
	private static Action _cachedAlertCancelledEvent;

	/// <summary>
	/// True from showAlert until a button or cancel callback arrives; while true, the queue waits.
	/// </summary>
	private bool isAlertDisplay;
	
	// Update is called once per frame
	void Update () {
		if(!isAlertDisplay && alertQueue.Count > 0) {
			AlertParams pr = alertQueue[0];
			alertQueue.RemoveAt(0);

			//register ok button
			EtceteraAndroidManager.clearAllAlertButtonClickedEvent();
			EtceteraAndroidManager.alertCancelledEvent -= _cachedAlertCancelledEvent;
			_cachedAlertCancelledEvent = delegate {
				isAlertDisplay = false;
				MyStalker.G.Ad.ReDisplayAds();
			};
			EtceteraAndroidManager.alertCancelledEvent += _cachedAlertCancelledEvent;
			
			_cachedAlertButtonClickedEvent = (button) => {
				// The OK action runs when the pressed label equals OkButton, and the cancel action
				// only when a cancel label exists and matches; if both labels are equal, both run.
				if(button == pr.OkButton) {
					pr.OnAlertButtonClicked();
				}
				if(!string.IsNullOrEmpty(pr.CancelButton) && button == pr.CancelButton) {
					pr.OnCancelButtonClicked();
				}

				MyStalker.G.Ad.ReDisplayAds();
				isAlertDisplay = false;
			};
			EtceteraAndroidManager.alertButtonClickedEvent += _cachedAlertButtonClickedEvent;
			MyStalker.G.Ad.TemporaryHideAllWebviewAd();
			// show alert
			if(!string.IsNullOrEmpty(pr.CancelButton)) {
				// For Japanese, the cancel label is passed before the OK label.
				if(Language.CurrentLanguage() == LanguageCode.JA) {
					EtceteraAndroid.showAlert(pr.Title.Replace("\\n", System.Environment.NewLine), pr.Message.Replace("\\n", System.Environment.NewLine), pr.CancelButton, pr.OkButton);
				}
				else {
					EtceteraAndroid.showAlert(pr.Title.Replace("\\n", System.Environment.NewLine), pr.Message.Replace("\\n", System.Environment.NewLine), pr.OkButton, pr.CancelButton );
				}
			}
			else {
				EtceteraAndroid.showAlert(pr.Title.Replace("\\n", System.Environment.NewLine), pr.Message.Replace("\\n", System.Environment.NewLine), pr.OkButton);
			}
			isAlertDisplay = true;

			Debug.LogError("Display Alert: " + pr.Title + "__" + pr.Message);
		}
	}

	public static void Show(string title, string message, string okButton, Action onAlertButtonClicked) {
		alertQueue.Add(new AlertParams {
			Title = title,
			Message = message,
			OkButton = okButton,
			OnAlertButtonClicked = onAlertButtonClicked
		});
	}

	public static void Show(string title, string message, string okButton, string cancelButton, Action onOKButtonClicked, Action onCancelButtonClicked) {
		alertQueue.Add(new AlertParams {
			Title = title,
			Message = message,
			OkButton = okButton,
			OnAlertButtonClicked = onOKButtonClicked,
			CancelButton = cancelButton,
			OnCancelButtonClicked = onCancelButtonClicked
		});
	}
}

/// <summary>
/// One queued alert; a null or empty CancelButton means a single-button alert.
/// </summary>
public class AlertParams {
	public string Title;
	public string Message;
	public string OkButton;
	public string CancelButton;
	public Action OnAlertButtonClicked;
	public Action OnCancelButtonClicked;
}
