/*
 * Shows a dialog box with text and a portrait prefab loaded from Resources. The content comes
 * either from an IngameSequence tutorial step (ShowTut) or from direct arguments (Show). Update
 * counts down an optional auto-dismiss timer and blinks the touch hints every half second while
 * any of them is active. OnButtonClick passes control to the stored next callback, or hides the
 * box when no callback is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MyStalker {
public class IngameDialog : MonoBehaviour {
	const int DEFAULT_FONT_SIZE = 32;

	public GameObject container;
	public GameObject portraitRoot;
	public UILabel frameText;
	public UITexture buttonTexture;
	public UIButton frameButton;
	public GameObject touchAboveGO;
	public GameObject touchBelowGO;
	public GameObject touchStatusGO;
	public GameObject touchUsePheromoneGO;

	/// <summary>
	/// A value above zero means an auto-dismiss is pending; zero turns it off, which is why ShowTut
	/// and OnButtonClick reset it.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Seconds left until the next blink toggle; it is reset to 0.5 after each toggle.
	/// </summary>
	private float _blinkTimer = 0.5f;

	public Action onClickNextButton;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if(_timer > 0) {
			_timer -= Time.deltaTime;
			// Example: Show with timer 3 hides the container about three seconds later, unless a
			// click resets the timer first.
			if(_timer <= 0) {
				Dismiss();
			}
		}

		// The countdown runs while any hint is visible. Each of the four textures then flips
		// between alpha 0 and 1, including those whose object is inactive.
		if(touchAboveGO.activeSelf || touchBelowGO.activeSelf || touchUsePheromoneGO.activeSelf || touchStatusGO.activeSelf) {
			_blinkTimer -= Time.deltaTime;
			if(_blinkTimer <= 0) {
				_blinkTimer = 0.5f;
				UITexture aboveTexture = touchAboveGO.GetComponent<UITexture>();
				if(aboveTexture.alpha > 0) {
					aboveTexture.alpha = 0;
				}
				else {
					aboveTexture.alpha = 1;
				}
				UITexture belowTexture = touchBelowGO.GetComponent<UITexture>();
				if(belowTexture.alpha > 0) {
					belowTexture.alpha = 0;
				}
				else {
					belowTexture.alpha = 1;
				}
				UITexture statusTexture = touchStatusGO.GetComponent<UITexture>();
				if(statusTexture.alpha > 0) {
					statusTexture.alpha = 0;
				}
				else {
					statusTexture.alpha = 1;
				}
				UITexture usePheromoneTexture = touchUsePheromoneGO.GetComponent<UITexture>();
				if(usePheromoneTexture.alpha > 0) {
					usePheromoneTexture.alpha = 0;
				}
				else {
					usePheromoneTexture.alpha = 1;
				}
			}
		}
	}

	public void ShowTut(IngameSequence sequence, Action onClickNext) {
		string text = sequence.Text;
		string portrait = sequence.Portrait;
		bool touchAbove = sequence.TouchAbove;
		bool touchBelow = sequence.TouchBelow;
		bool touchStatus = sequence.TouchStatus;
		bool touchUsePheromone = sequence.TouchUsePheromone;

		_timer = 0;
		container.SetActive(true);
		// Turns literal backslash-n sequences into real line breaks before trimming.
		text = text.Replace("\\n", System.Environment.NewLine).Trim();
		frameText.text = text;
		frameText.fontSize = DEFAULT_FONT_SIZE;
		// Button visibility and its collider both follow ShowNextButton, so a hidden button also
		// ignores taps.
		buttonTexture.gameObject.SetActive(sequence.ShowNextButton);
		frameButton.collider2D.enabled = sequence.ShowNextButton;

		//touch
		touchAboveGO.SetActive(touchAbove);
		touchBelowGO.SetActive(touchBelow);
		touchStatusGO.SetActive(touchStatus);
		touchUsePheromoneGO.SetActive(touchUsePheromone);

		string portraitPath = "Prefabs/UI/Portrait/" + portrait;
		// Children are copied to a list before being destroyed, so the transform is not changed
		// while it is being enumerated.
		List<GameObject> portraits = new List<GameObject>();
		foreach(Transform child in portraitRoot.transform) {
			portraits.Add(child.gameObject);
		}
		portraits.ForEach(child => Destroy(child));
		GameObject portraitPrefab = Resources.Load<GameObject>(portraitPath);
		// A missing prefab is only logged; the old portrait is already destroyed, so the root is
		// left empty.
		if(portraitPrefab) {
			NGUITools.AddChild(portraitRoot, portraitPrefab);
		}
		else {
			Debug.Log("Can't find portrait prefab named " + portrait);
		}
		// ShowTut leaves _timer at 0, so a tutorial step never auto-dismisses.
		onClickNextButton = onClickNext;
	}

	/// <summary>
	/// withoutButton defaults to true, so a plain Show call has no tappable button; with timer 0
	/// the box then stays until Dismiss is called.
	/// </summary>
	public void Show(string text, string portrait, float timer = 0, bool withoutButton = true, int fontSize = DEFAULT_FONT_SIZE, Action onClickNext = null) {
		text = text.Replace("\\n", System.Environment.NewLine).Trim();
		frameText.text = text;
		frameText.fontSize = fontSize;
		_timer = timer;
		buttonTexture.gameObject.SetActive(!withoutButton);
		frameButton.collider2D.enabled = !withoutButton;
		container.SetActive(true);
		onClickNextButton = onClickNext;

		string portraitPath = "Prefabs/UI/Portrait/" + portrait;
		List<GameObject> portraits = new List<GameObject>();
		foreach(Transform child in portraitRoot.transform) {
			portraits.Add(child.gameObject);
		}
		portraits.ForEach(child => Destroy(child));
		GameObject portraitPrefab = Resources.Load<GameObject>(portraitPath);
		if(portraitPrefab) {
			NGUITools.AddChild(portraitRoot, portraitPrefab);
		}
		else {
			Debug.Log("Can't find portrait prefab named " + portrait);
		}
	}

	public void Dismiss() {
		container.SetActive(false);
	}

	public void OnButtonClick() {
		// Clears the timer so a pending auto-dismiss cannot hide whatever the callback shows next.
		_timer = 0;
		if(onClickNextButton != null) {
			// The field is cleared before the callback runs, so a callback that calls Show or
			// ShowTut keeps the new callback it installs.
			Action callback = onClickNextButton;
			onClickNextButton = null;
			callback();
		}
		else {
			Dismiss();
		}
	}
}
}
