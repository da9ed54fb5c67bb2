/*
 * Runs a full-screen story scene: a Story from G.GM is shown one TalkSequence at a time, each
 * setting text, colour, font size, the character sprite, background, music, camera zoom and which
 * named objects are lit in four layer arrays. A screen tap goes through OnClickOnScreen to
 * NextSequence, which moves _sequenceIndex on. After the last entry it fades out, hides the
 * panels, gives back UI buttons and touch gameplay, and fires the stored callback once. Awake
 * registers the instance as Instance and G.Talk. A StartTalkScreen overload must run before any
 * tap, since NextSequence reads _currentStory.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MyStalker {
	public class TalkScreenController : MonoBehaviour {
		/// <summary>
		/// Set in Awake, so whichever instance ran Awake last is the one returned.
		/// </summary>
		private static TalkScreenController _singleton;
		public static TalkScreenController Instance {
			get {
				return _singleton;
			}
		}
		
		/// <summary>
		/// _talkEnd = true. When last sequence has been shown.
		/// _talkEnd = false. When sequence is not last. Or back to game screen.
		/// </summary>

		public UIPanel talkPanel;
		
		public UIPanel dialogPanel;
		
		public UI2DSprite manSprite;
		
		public UITexture bgSprite;
		
		public UILabel frameText;
		
		public GameObject textBox;

		public GameObject[] effectBacks; //shown @ behind
		
		public GameObject[] accessories; //shown @ face
		
		public GameObject[] items; //shown @ hand

		public GameObject[] effectFronts; //all the thing on FRONT of her.
		
		public ZoomCamera zoomScript;
		
		//handle pos for rosary
		public GameObject rosaryPos1;
		public GameObject rosaryPos2;
		
		//ending effect at the end
		public GameObject endingEffect;
		public AudioClip endingSound;
		
		
		private bool _talkEnd;
		public bool TalkEnd {
			get {
				return _talkEnd;
			}
		}
		
		/// <summary>
		/// Replaced on every StartTalkScreen and cleared just before it is invoked, so it fires at
		/// most once per story.
		/// </summary>
		public Action OnEndTalkSequence;
		
		/// <summary>
		/// Stays -1 until a story starts; StartTalkScreen resets it to 0 and NextSequence
		/// increments it before the bounds check.
		/// </summary>
		private int _sequenceIndex = -1;
		private Story _currentStory = null;
		
		/// <summary>
		/// When true, ShowSequence neither stops music nor starts a sequence's own track, so
		/// whatever is playing carries on.
		/// </summary>
		private bool _replay;

		void Awake() {
			_singleton = this;
			G.Talk = this;
		}
		
		// Use this for initialization
		void Start () {
		
		}

		// Update is called once per frame
		void Update () {
		
		}
		
		public void OnClickOnScreen() {
			
			// Taps are ignored while the camera is zooming. They are also ignored once the story
			// has ended, so NextSequence cannot run past the end again and start a second fade.
			if (zoomScript.isZooming) {
				return;
			}
			
			if (_talkEnd) {
				return;
				
			} else {
				G.UI.PlaySound(G.UI.buttonSound);
				NextSequence();
			}
			
		}
		
		
		/// <summary>
		/// Uses the default options of the main overload, so new music plays and replay is off.
		/// </summary>
		public void StartTalkScreenByLevel(int level, Action onTalkSequenceEnd = null) {
			Story story = G.GM.GetStoryByLevel(level);
			StartTalkScreen(story, onTalkSequenceEnd);
		}
		
		
		
		public void StartTalkScreen(string id, Action onTalkSequenceEnd = null, bool playNewMusic = true, bool replay = false) {
			Story story = G.GM.GetStory(id);
			StartTalkScreen(story, onTalkSequenceEnd, playNewMusic, replay);
		}
		
		
		/// <summary>
		/// Assumes the story has at least one entry; an empty Sequences array throws on the first
		/// ShowSequence.
		/// </summary>
		public void StartTalkScreen(Story story, Action onTalkSequenceEnd = null, bool playNewMusic = true, bool replay = false) {
			
			G.Ad.ShowBannerAd(true);
			G.Ad.ShowIconAd(false, false);
			
			OnEndTalkSequence = onTalkSequenceEnd;
			
			// hide the normal UI first
			G.UI.HideUIPanel();
			G.UI.EnableUIButton(false);
			G.GC.EnableTouchGameplay = false;
		
			_talkEnd = false;
			
			_replay = replay;
			
			// All four layers are cleared so objects from a previous story do not carry over; each
			// sequence then only adds to or clears this state.
			ClearAllEffects();
			talkPanel.gameObject.SetActive(true);
			dialogPanel.gameObject.SetActive(true);

			
			SetBackground(story.Background);
			
			if (playNewMusic) {

				// The opening track comes from the profile's DisplayLevel, not from the story; a
				// sequence with its own Music can still replace it.
				LevelSequences levelSeq = G.GM.GetLevelSequences(G.Profile.DisplayLevel);
				G.UI.PlayMusic(levelSeq.BGM);
			}
			
			// The index and story must be set before ShowSequence, because NextSequence reads both
			// on the next tap.
			_sequenceIndex = 0;
			_currentStory = story;
			ShowSequence(_currentStory.Sequences[_sequenceIndex]);

		}


		/// <summary>
		/// Waits 0.1s, shows endingEffect and plays endingSound at volume 0.5, then hides the
		/// effect 0.5s later, about 0.6s in all.
		/// </summary>
		IEnumerator EndingEffect() {
			yield return new WaitForSeconds(0.1f);

			endingEffect.SetActive(true);
			G.UI.PlaySound(endingSound, 0.5f);

			yield return new WaitForSeconds(0.5f);
			endingEffect.SetActive(false);
		}

		void HideEndingEffect() {
			endingEffect.SetActive(false);
		}
		
		public void NextSequence() {
			_sequenceIndex ++;
			
			// Example: with 3 sequences, taps move the index to 1 and 2, and the third tap makes
			// it 3, which ends the story.
			if (_sequenceIndex >= _currentStory.Sequences.Length) {

				// play the ending effect
				if (_currentStory.Order != null &&
					_currentStory.Order == "28" &&
					_currentStory.AfterLevel) {
					StartCoroutine(EndingEffect());
				}

				// global endings
				_talkEnd = true;
				
				G.UI.TransitionFadeIn(() => {

					talkPanel.gameObject.SetActive(false);
					dialogPanel.gameObject.SetActive(false);
					
					Debug.Log("Start Transition Fade out");
					G.UI.TransitionFadeOut();
					G.UI.EnableUIButton(true);
					G.GC.EnableTouchGameplay = true;
					
					// Callback
					if (OnEndTalkSequence != null) {
						// Copied and cleared before invoking, so a callback that starts another
						// talk screen keeps the new callback it assigns.
						Action action = OnEndTalkSequence;
						OnEndTalkSequence = null;
						action();
					}
				});
			} else {
				ShowSequence(_currentStory.Sequences[_sequenceIndex]);
			}
			
		}
		
		
		
		void ClearAllEffects() {
			foreach(GameObject go in accessories) {
				go.SetActive(false);
			}
			
			foreach(GameObject go in effectBacks) {
				go.SetActive(false);
			}
			
			foreach(GameObject go in effectFronts) {
				go.SetActive(false);
			}
			
			foreach(GameObject go in items) {
				go.SetActive(false);
			} 
				
		}
		
		/// <summary>
		/// Text, colour, font size and character sprite are always set. Background, music and zoom
		/// change only when the sequence asks for them. The four layers are cleared by their flags
		/// before the named objects are lit, so one step can swap a layer's contents. Anything not
		/// cleared stays visible from earlier steps.
		/// </summary>
		public void ShowSequence(TalkSequence sequence) {
			
			/// Set information of sequence
			
			/// Set Text
			SetText(sequence.Text);
			
			/// Set Text color
			SetTextColor(sequence.Color);
			
			/// Set Font size
			SetFontSize(sequence.FontSize);

			/// Set Man's sprite
			SetManSprite(sequence.ManSprite);
			
			/// Change background music
			/// Special value "0" -> stop playing music
			if (sequence.Music == "0" && _replay == false) {
				G.UI.StopMusic();
			}
			
			if (string.IsNullOrEmpty(sequence.Music) == false && _replay == false) {
				G.UI.PlayMusic(sequence.Music);
			}
			
			/// Set Background
			if (string.IsNullOrEmpty(sequence.Background) == false) {
				SetBackground(sequence.Background);
			}

			/// Hidden text box
			
			if (sequence.HideTextBox) {
				textBox.SetActive(false);
				frameText.gameObject.SetActive(false);
			}
			else {
				textBox.SetActive(true);
				frameText.gameObject.SetActive(true);
			}
			
			// Zoom camera
			if (sequence.ZoomIn) {
				zoomScript.ZoomInDefault();	
			}
			
			if (sequence.ZoomOut) {
				zoomScript.ZoomOut();
			}

			// Clear accessories
			if (sequence.ClearAccessories) {
				// These clears run before the show loops below; reversing the order would hide
				// objects the same sequence just turned on.
				foreach(GameObject go in accessories) {
					go.SetActive(false);
				}
			}
			
			if (sequence.ClearEffectBacks) {
				foreach(GameObject go in effectBacks) {
					go.SetActive(false);
				}
			}
			
			if (sequence.ClearEffectFronts) {
				foreach(GameObject go in effectFronts) {
					go.SetActive(false);
				}
			}
			
			if (sequence.ClearItems) {
				foreach(GameObject go in items) {
					go.SetActive(false);
				}
			}
			
			// Show Items
			
			if (sequence.Items != null) {
				
				foreach(string prName in sequence.Items) {
					SetItemByName(prName);
				}
				
			}
			
			// Show Effect back array
			if (sequence.EffectBacks != null) {
				
				foreach(string prName in sequence.EffectBacks) {
					SetEffectBackByName(prName);
				}
				
			}

			// Show Effect front array
			if (sequence.EffectFronts != null) {
				
				foreach(string prName in sequence.EffectFronts) {
					SetEffectFrontByName(prName);
				}
				
			}
			
			// Show accessory array
			
			if (sequence.Accessories != null) {
				
				foreach(string prName in sequence.Accessories) {
					SetAccessoryByName(prName);
				}
				
			}

			
			// show juzu 
			if(G.Profile.UnlockedJuzu == true && G.Profile.JuzuOn == true){
			// The rosary shows only when it is unlocked and switched on. Its position comes from
			// "_1" or "_2" in the sprite name, checked in that order, so a name containing both
			// uses position 1. When the feature is off, both objects keep their previous state.
			if(sequence.ManSprite.Contains("_1")){
				rosaryPos1.SetActive(true);
				rosaryPos2.SetActive(false);	
			} else if(sequence.ManSprite.Contains("_2")){
				rosaryPos1.SetActive(false);
				rosaryPos2.SetActive(true);
			} else {
				rosaryPos1.SetActive(false);
				rosaryPos2.SetActive(false);
				}
			
			}

		}
		
		public void SetBackground (string backgroundSprite) {
			// Loaded from Resources by name; if no texture is found, the as-cast gives null and
			// the background shows no texture.
			bgSprite.mainTexture = Resources.Load("Textures/Talk Page/1_talkBackground/" + backgroundSprite) as Texture;
		}
		
		public void SetManSprite (string spriteName) {
			// An empty or whitespace-only name clears the sprite, while a null name throws at
			// Trim.
			if (spriteName.Trim() == string.Empty) {
				manSprite.sprite2D = null;
			} else {
				manSprite.sprite2D = Resources.Load("Textures/Talk Page/3_talkHuman/" + spriteName, typeof(Sprite)) as Sprite;
			}
		}
		
		public void SetText (string text) {
			if (text == null) {
				text = string.Empty;	
			}
			// Turns the two-character sequence backslash-n in data into real line breaks, then
			// trims, so "Hi\nthere" shows on two lines.
			text = text.Replace(@"\n", Environment.NewLine).Trim();
			frameText.text = text;
		}
		
		public void SetTextColor (string color) {
			if (string.IsNullOrEmpty(color)) {
				frameText.color = Color.black;
				return;
			}
			// Matching ignores case, and any name other than red, green or blue falls back to
			// black, as does an empty or null value.
			switch(color.ToLower()) {
				case "red":
					frameText.color = Color.red;
					break;
				case "green":
					frameText.color = Color.green;
					break;
				case "blue":
					frameText.color = Color.blue;
					break;
				default:
					frameText.color = Color.black;
					break;
			}
			
		}
		
		public void SetFontSize (int size = 0) {
			// Zero means no size was given and uses GameMaster.DEFAULT_FONT_SIZE.
			if (size == 0) {
				frameText.fontSize = GameMaster.DEFAULT_FONT_SIZE;
			}
			else {
				frameText.fontSize = size;
			}
		}
		
		/// <summary>
		/// This and the three similar methods below light every object in their layer whose name
		/// matches exactly. A name with no match does nothing, and none of them ever hides an
		/// object.
		/// </summary>
		public void SetEffectBackByName(string prName) {
			foreach (GameObject go in effectBacks) {
				if (go.name == prName) {
					go.SetActive(true);
				}
			}
		}
		
		public void SetAccessoryByName(string prName) {
			foreach (GameObject go in accessories) {
				if (go.name == prName) {
					go.SetActive(true);
				}
			}
		}
		
		public void SetItemByName (string prName) {
			foreach (GameObject go in items) {
				if (go.name == prName) {
					go.SetActive(true);
				}
			}
		}

		public void SetEffectFrontByName(string prName) {
			foreach (GameObject go in effectFronts) {
				if (go.name == prName) {
					go.SetActive(true);
				}
			}
		}

	}
}
