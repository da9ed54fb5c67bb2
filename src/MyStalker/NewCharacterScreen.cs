/*
 * Shows a popup for a newly found character, looked up from the profile by type and id, with its
 * localized name, collection picture, rarity badge and stars. Gameplay touch stays disabled until
 * Back. The looked-up data is kept in a field for the collection and share buttons. Both share
 * methods block UI buttons briefly through Invoke, then post the saved picture with a formatted
 * caption.
 */
using UnityEngine;

namespace MyStalker {
public class NewCharacterScreen : MonoBehaviour {
	public GameObject container;
	/// <summary>
	/// Set by ShowNewCharacter; OpenCollection and the share methods read it, so they depend on an
	/// earlier show.
	/// </summary>
	CharacterData data;
	public UILabel characterNameLabel;
	public UITexture characterPic;
	public Stars stars;
	public UITexture rarityLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region button
	public void ShowNewCharacter(int type, string id) {
		G.UI.PlaySound(G.UI.newCharacterSound, 0.5f);

		G.GC.EnableTouchGameplay = false;
		container.SetActive(true);

		CharacterData data = G.Profile.GetCharacterData(type, id);
		this.data = data;
		string prefix = string.Empty;
		// Type 0 maps to MC, type 1 to Enemy and any other type to Generic. The prefix plus ID
		// forms the name key; for example, type 1 with ID 12 gives Enemy_12.
		if(data.Type == 0) {
			prefix = "MC";
		}
		else if(data.Type == 1) {
			prefix = "Enemy";
		}
		else {
			prefix = "Generic";
		}
		characterNameLabel.text = Language.Get(prefix + "_" + data.ID, "CharacterName");

		characterPic.mainTexture =  Resources.Load<Texture2D>("Textures/Collection/book" +  data.Book);

		// Rarities 3, 4 and 5 show badges rare1 to rare3; any other value hides the badge.
		if(data.Rarity == 3) {
			rarityLabel.gameObject.SetActive(true);
			rarityLabel.mainTexture = Resources.Load<Texture2D>("Textures/UI/rare1");
		}
		else if(data.Rarity == 4) {
			rarityLabel.gameObject.SetActive(true);
			rarityLabel.mainTexture = Resources.Load<Texture2D>("Textures/UI/rare2");
		}
		else if(data.Rarity == 5) {
			rarityLabel.gameObject.SetActive(true);
			rarityLabel.mainTexture = Resources.Load<Texture2D>("Textures/UI/rare3");
		}
		else {
			rarityLabel.gameObject.SetActive(false);
		}

		stars.DisplayStar(data.Rarity, true);
	}

	public void Back() {
		G.GC.EnableTouchGameplay = true;
		container.SetActive(false);
	}

	public void OpenCollection() {
		// Hides the popup and opens the enemy collection on this character's profile; unlike Back,
		// it does not re-enable gameplay touch.
		container.SetActive(false);
		G.UI.OnOpenCollectionBook();
		G.UI.OpenScreen((int)ScreenType.BookEnemy);
		G.UI.profileScreenEnemy.ShowInfo(data.Type, data.ID);
	}

	public void ShareFB() {
		// Returns while buttons are disabled, so repeated taps during the delay do nothing.
		// DelayEnableUI re-enables them after 2 seconds here and after 0.5 seconds in
		// ShareTwitter.
		if(!G.UI.allowUIButtonInput) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 2);

		Texture2D tex =  Resources.Load<Texture2D>("Textures/Collection/book" +  data.Book);
		string nameKey = string.Empty;
		if(data.Type == 0) {
			nameKey = "MC_" + data.ID;
		}
		else if(data.Type == 1) {
			nameKey = "Enemy_" + data.ID;
		}
		else {
			nameKey = "Generic_" + data.ID;
		}

		// The picture is written to a file named after Book, and the returned path is attached to
		// the post.
		string path = GameMaster.SaveTextureToFile(tex, data.Book+".png");
		
		string caption = G.Profile.DefaultShareText;
		// The caption is the profile's default share text followed by the SocialNewFoundShare
		// format, filled with the rarity and the localized name.
		SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, caption + string.Format(Language.Get( "SocialNewFoundShare", "CommonStrings" ), data.Rarity, Language.Get( nameKey, "CharacterName")), string.Empty, path);
	}

	public void ShareTwitter() {
		if(!G.UI.allowUIButtonInput) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 0.5f);

		string nameKey = string.Empty;
		if(data.Type == 0) {
			nameKey = "MC_" + data.ID;
		}
		else if(data.Type == 1) {
			nameKey = "Enemy_" + data.ID;
		}
		else {
			nameKey = "Generic_" + data.ID;
		}
		
		Texture2D tex =  Resources.Load<Texture2D>("Textures/Collection/book" +  data.Book);
		string path = GameMaster.SaveTextureToFile(tex, data.Book+".png");
		
		string caption = G.Profile.DefaultShareText;
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, caption + string.Format(Language.Get( "SocialNewFoundShare", "CommonStrings" ), data.Rarity, Language.Get( nameKey, "CharacterName")), string.Empty, path);
	}

	public void DelayEnableUI() {
		G.UI.EnableUIButton(true);
	}
	#endregion
}
}
