/*
 * Fills and shows an interstitial frame with a randomly chosen character. Index 0 is the male
 * character, index 1 is the main character, and higher indices are unlocked type-1 characters from
 * the profile. Each branch sets the title, background, quote text and which character texture is
 * visible. The talk bubble is hidden when the profile's hide mode flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyStalker {
public class InterAdController : MonoBehaviour {
	public GameObject container;
	public GameObject talkBubble;
	public UITexture titleTexture;
	public UITexture characterTexture;
	public UITexture characterMCTexture;
	public UILabel quoteLabel;
	public UITexture backgroundTexture;
	public AudioClip interAdSound;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show() {
		container.SetActive(true);
		Debug.LogError(G.Profile.InterAdFrameLabelHideMode);
		talkBubble.SetActive(!G.Profile.InterAdFrameLabelHideMode);
		// Set here and again in every branch, so the final title depends on the chosen index.
		titleTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameTitleEnemy");
		string id = string.Empty;
		CharacterData data = null;

		//play show sound
		G.UI.PlaySound(interAdSound, 0.5f);

		int index = 0;
		List<string> unlockedEnemiesId = G.Profile.GetUnlockedCharacters(1);
		// Inserting "0" and then "1" at the front puts "1" at index 0 and "0" at index 1; only the
		// index, not these strings, picks the branch below.
		unlockedEnemiesId.Insert(0, "0"); //insert Main's gender 
		unlockedEnemiesId.Insert(0, "1"); //insert male
		// The integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
		// Example: three unlocked characters give a Count of 5, and indices 2 to 4 pick those
		// characters.
		index = UnityEngine.Random.Range(0, unlockedEnemiesId.Count);

		if (index == 0) { //male charater
			titleTexture.gameObject.SetActive(true);
			titleTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameTitleMan");
			quoteLabel.text =  Language.Get( "Man", "CharacterInterAd" );
			backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground1");
			characterTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameCharacterMan");
			characterTexture.gameObject.SetActive(true);
			characterMCTexture.gameObject.SetActive(false);
		}
		else if(index == 1) { //female charater, main character
			titleTexture.gameObject.SetActive(true);
			titleTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameTitleMain");
			quoteLabel.text =  Language.Get( "Main1_1", "CharacterInterAd" );
			backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground1");
			characterTexture.gameObject.SetActive(false);
			characterMCTexture.gameObject.SetActive(true);
		}
		else {
			// The list entry is used as the type-1 character id, and its ResourceId builds the
			// texture path "enemy" + ResourceId + "_1".
			data = G.Profile.GetCharacterData(1, unlockedEnemiesId[index]);
			id = "enemy" + data.ResourceId;

			titleTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameTitleEnemy");
			
			characterTexture.mainTexture = Resources.Load<Texture2D>("Textures/Characters/Enemy/" + id + "_1");
			characterTexture.gameObject.SetActive(true);
			characterMCTexture.gameObject.SetActive(false);
			titleTexture.gameObject.SetActive(true);
			
			// Rarity below 3 uses background 1, and rarities 3 to 5 use backgrounds 2 to 4; any
			// other value keeps the background from the previous Show.
			if (data.Rarity < 3) {
				backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground1");
			}
			else if(data.Rarity == 3) {
				backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground2");
			}
			else if(data.Rarity == 4) {
				backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground3");
			}
			else if(data.Rarity == 5) {
				backgroundTexture.mainTexture = Resources.Load<Texture2D>("Textures/InterAd/interAdFrameBackground4");
			}
			quoteLabel.text = Language.Get(  "Enemy_" + data.ID, "CharacterInterAd" );
		}
	}
}
}
