/*
 * Drives the status panel: it shows cologne stock, collection unlock percentages, owned upgrade
 * icons and sound toggles, and it opens buy, use and share flows. OnEnable syncs the toggle icons,
 * slides the panel in, starts the looping character animation coroutine, sets the sprite prefix
 * and refreshes every widget. Purchase success callbacks grant the item through G.Profile, then
 * refresh this panel and G.UI's stat panel. Most buttons lock UI input with
 * G.UI.EnableUIButton(false) and schedule DelayEnableUI by name through Invoke to unlock it later.
 * spritePrefix is shared by UpdateCharacterSkin, LateUpdate and the coroutine.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using MyStalker;

public class StatusPanel : MonoBehaviour {
	public UI2DSprite characterSprite;
	public UILabel cologneQuantity;

	public UI2DSpriteAnimation characterUIAnim;

	public UIButton buttonBuyX2;
	public UIButton buttonBuyRare;
	public UITexture iconUnlockX2;
	public UITexture iconUnlockRare;
	public UITexture level16AndAboveTexture; 

	/// <summary>
	/// Slots for owned-item icons, filled in order by UpdateStatusPanelUI. It needs as many entries
	/// as items that can be owned at once (up to five) or indexing throws.
	/// </summary>
	public Transform[] ownPos;
	public GameObject ownX2;
	public GameObject ownX3;
	public GameObject ownRare;
	public GameObject ownSuperRare;
	public GameObject ownJuzu;

	public UILabel unlockPercentage1;
	public UILabel unlockPercentage2;

	public GameObject soundSetting;
	public UITexture bgmTex;
	public UITexture soundTex;

	public UITexture buyPheromoneTex;
	public UITexture buyExpX3Stamp;
	public UITexture buySuperRareStamp;

	public Texture2D bgmOnSprite;
	public Texture2D bgmOffSprite;
	public Texture2D soundOnSprite;
	public Texture2D soundOffSprite;
	public Texture2D juzuOnSprite;
	public Texture2D juzuOffSprite;

	/// <summary>
	/// "main" plus the display level, written by UpdateCharacterSkin and read when composing sprite
	/// resource names under Textures/Characters/MC/.
	/// </summary>
	private string spritePrefix;

	private PlayerCharacter playerCharacter;

	private void Start() {
	
	}

	private void Update() {
	
	}

	/// <summary>
	/// Runs after the sprite animation has picked this frame's sprite. It keeps the frame number
	/// after the first underscore and swaps in the same frame from the current skin. For example,
	/// "main3_2" with prefix "main5" loads "main5_2". Sprites whose name has no underscore are left
	/// alone.
	/// </summary>
	void LateUpdate() {
		if (characterSprite.sprite2D == null) {
			return;
		}
		string[] split = characterSprite.sprite2D.name.Split('_');
		if (split.Length > 1) {
			string no = split[1];
			string toName = spritePrefix + "_" + no;
			if (toName != characterSprite.name) {
				characterSprite.sprite2D = Resources.Load<Sprite>("Textures/Characters/MC/" + toName);
			}
		}
	}

	/// <summary>
	/// For example, display level 7 gives the prefix "main7". OnEnable calls this right after
	/// starting the coroutine, which first loads a sprite by prefix three seconds later.
	/// </summary>
	public void UpdateCharacterSkin() {
		spritePrefix = "main" + Profile.Instance.DisplayLevel;
	}

	/// <summary>
	/// Endless 12-second cycle: 3 s animated facing right, 3 s on idle frame _1, 3 s animated
	/// mirrored (x scale -1), then 3 s idle. The animation component is disabled before each idle
	/// frame is loaded, so it does not overwrite that frame.
	/// </summary>
	public IEnumerator PlayCharacterUIAnim() {
		while (true) {
			characterSprite.gameObject.transform.localScale = Vector3.one;
			characterUIAnim.enabled = true;
			yield return new WaitForSeconds(3); 
			characterUIAnim.enabled = false;
			characterSprite.sprite2D = Resources.Load<Sprite>("Textures/Characters/MC/" + spritePrefix + "_1");
			yield return new WaitForSeconds(3); 
			characterSprite.gameObject.transform.localScale = new Vector3(-1, 1, 1);
			characterUIAnim.enabled = true;
			yield return new WaitForSeconds(3); 
			characterUIAnim.enabled = false;
			characterSprite.sprite2D = Resources.Load<Sprite>("Textures/Characters/MC/" + spritePrefix + "_1");
			yield return new WaitForSeconds(3); 
		}
	}

	private void Awake() {
		
	}

	/// <summary>
	/// Brings the BGM and sound icons in line with the saved flags before the panel is shown,
	/// because the toggles only update them when clicked.
	/// </summary>
	private void OnEnable() {
		if (G.Profile.BgmOn) {
			bgmTex.mainTexture = bgmOnSprite;
		} else {
			bgmTex.mainTexture = bgmOffSprite;
		}
		if (G.Profile.SoundOn) {
			soundTex.mainTexture = soundOnSprite;
		} else {
			soundTex.mainTexture = soundOffSprite;
		}

		// Touch input to gameplay stays off while the panel is open.
		G.GC.EnableTouchGameplay = false;
		// DOTween tweens the panel's local y to 80 over 0.25 seconds.
		gameObject.transform.DOLocalMoveY(80f, 0.25f);

		// It is started by name, so StopCoroutine("PlayCharacterUIAnim") can stop it.
		StartCoroutine("PlayCharacterUIAnim");
		
		UpdateCharacterSkin();
		UpdateStatusPanelUI();

		// While the second tutorial runs, it is told the panel is open (state 1).
		if (G.UI.isTutorial2Running) {
			G.GC.tutorial.NotifyStatusPanelState(1);
		}

		// G.Ad can be null, so the call is guarded.
		if (G.Ad != null) {
			G.Ad.ShowIconAd(false, true);
		}
	}

	private void OnDisable() {

	}

	/// <summary>
	/// Activates the cologne only when the clicked button text exactly equals "はい". Any other text
	/// just logs a cancel.
	/// </summary>
	void alertButtonClickedEvent(string text) {
			if (text == "はい") {
				Debug.Log("Prepare to spawn 10 enemies!!!");
				UIController.Instance.ActivateCologne(null);
			} else {
				Debug.Log("Cancel using Pheromone Cologne");
			}
	}

	/// <summary>
	/// The lockout lasts one second through the delayed DelayEnableUI, whatever the user chooses in
	/// the dialog.
	/// </summary>
	public void BuyCologne() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 1f);
		
		string message = string.Empty;
		// First-purchase wording applies while sale mode's first-time flag is set and the
		// "first_buy" PlayerPrefs key is absent.
		if (G.Profile.ItemSaleModeFirstTime && !PlayerPrefs.HasKey("first_buy")) {
			message = Language.Get("Pheromone1st", "Alert");
		} else {
			message = Language.Get("Pheromone400", "Alert");
		}
		// Confirming starts the store purchase. Declining and purchase failure both run empty
		// callbacks.
		NativeAlert.Show(Language.Get("Pheromone", "CommonStrings"), message, Language.Get("Buy", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
			G.IAP.BuyProduct("mystalker.pheromone1", () => {
				G.Profile.GiveItemBaseOnProductId("mystalker.pheromone1");

				// The condition is checked again when the purchase succeeds. If it still holds, 4
				// extra colognes are added on top of the product grant, and the key is saved so
				// the bonus happens once per PlayerPrefs store.
				if (G.Profile.ItemSaleModeFirstTime && !PlayerPrefs.HasKey("first_buy")) {
					G.Profile.pheromoneCologne += 4;
					PlayerPrefs.SetInt("first_buy", 1);
					PlayerPrefs.Save();
				}
				G.UI.UpdatePlayerStatPanel();
				UpdateStatusPanelUI();
			}, () => {});
		}, () => {});



	}

	/// <summary>
	/// Tiered offer: owning x3 only shows an info alert, owning x2 offers x3, and owning neither
	/// offers x2.
	/// </summary>
	public void BuyExpx2() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 1f);

		if (G.Profile.UnlockedExpx3) {
			NativeAlert.Show(Language.Get("ExpX3", "CommonStrings"), Language.Get("EXPx3Had", "Alert"), Language.Get("Yes", "CommonStrings"), () => {});
		} else if (G.Profile.UnlockedExpx2) {
			NativeAlert.Show(Language.Get("ExpX3", "CommonStrings"), Language.Get("EXPx3", "Alert"), Language.Get("Buy", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.IAP.BuyProduct("mystalker.expx3", () => {
					G.Profile.GiveItemBaseOnProductId("mystalker.expx3");
					UpdateStatusPanelUI();
					G.UI.UpdatePlayerStatPanel();
				}, () => {});
			}, () => {});
		} else {

			NativeAlert.Show(Language.Get("ExpX", "CommonStrings"), Language.Get("EXPx2", "Alert"), Language.Get("Buy", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.IAP.BuyProduct("mystalker.expx2", () => {
					G.Profile.GiveItemBaseOnProductId("mystalker.expx2");
					UpdateStatusPanelUI();
					G.UI.UpdatePlayerStatPanel();
				}, () => {});
			}, () => {});
		}
	}

	/// <summary>
	/// The same tiering as BuyExpx2: owning super rare shows info, owning rare offers super rare,
	/// otherwise rare is offered.
	/// </summary>
	public void BuyIncreaseRare() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 1f);

		if (G.Profile.UnlockedSuperRare) {
			NativeAlert.Show(Language.Get("SuperRareCologne", "CommonStrings"), Language.Get("SuperRareHad", "Alert"), Language.Get("Yes", "CommonStrings"), () => {});
		} else if (G.Profile.UnlockedRare) {
			NativeAlert.Show(Language.Get("SuperRareCologne", "CommonStrings"), Language.Get("SuperRare", "Alert"), Language.Get("Buy", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.IAP.BuyProduct("mystalker.superrare", () => {
					G.Profile.GiveItemBaseOnProductId("mystalker.superrare");
					G.UI.UpdatePlayerStatPanel();
					UpdateStatusPanelUI();
				}, () => {});
			}, () => {});
		} else {
			NativeAlert.Show(Language.Get("RareCologne", "CommonStrings"), Language.Get("Rare", "Alert"), Language.Get("Buy", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.IAP.BuyProduct("mystalker.rare", () => {
					G.Profile.GiveItemBaseOnProductId("mystalker.rare");
					G.UI.UpdatePlayerStatPanel();
					UpdateStatusPanelUI();
				}, () => {});
			}, () => {});
		}
	}

	/// <summary>
	/// This button checks the level-end flag rather than allowUIButtonInput, and it still locks
	/// input for one second.
	/// </summary>
	public void UsePheromone() {
		if (G.GC.IsLevelEnd) {
			return;
		}
		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 1f);

		// Use is possible with the daily free use, a stock above zero or tutorial permission.
		// Otherwise the empty-stock dialog is shown.
		if (G.Profile.DailyPheromone || G.Profile.pheromoneCologne > 0 || G.UI.isTutorialAllowUsingPheromone) {
			// During the second tutorial without permission the method returns silently. The
			// pending Invoke still unlocks the buttons.
			if (G.UI.isTutorial2Running && !G.UI.isTutorialAllowUsingPheromone) {
				return;
			}

			// On level 1 a notice is shown instead of using the item.
			if (G.Profile.CurrentLevel == 1) {
				NativeAlert.Show(Language.Get("Pheromone", "CommonStrings"), Language.Get("PheromoneLevel2", "Alert"), Language.Get("Yes", "CommonStrings"), () => {});
			} else {
				System.Action onPheromoneUse = OnPheromoneUse;
				System.Action onDenyUsePheromone = () => {};

				// Dialog priority is tutorial, then daily free, then paid. Saying no in the
				// tutorial plays a sound and shows an in-game dialog for 3 seconds.
				if (G.UI.isTutorialAllowUsingPheromone) {
					NativeAlert.Show(Language.Get("PheromoneUseFreeTitle", "Alert"), Language.Get("PheromoneUseFree", "Alert"), Language.Get("Use", "CommonStrings"), Language.Get("No", "CommonStrings"), onPheromoneUse, () => {
						G.UI.PlaySound(G.UI.talkFrameSound, 0.5f);
						G.UI.ingameDialog.Show(Language.Get("SayNoInTutorial", "Alert"), "1_0", 3f, true, 32, null);
					});
				} else if (G.Profile.DailyPheromone) {
					NativeAlert.Show(Language.Get("PheromoneUseFreeTitle", "Alert"), Language.Get("PheromoneUseFree", "Alert"), Language.Get("Use", "CommonStrings"), Language.Get("No", "CommonStrings"), onPheromoneUse, onDenyUsePheromone);
				} else {
					NativeAlert.Show(Language.Get("PheromoneUseTitle", "Alert"), Language.Get("PheromoneUse", "Alert"), Language.Get("Use", "CommonStrings"), Language.Get("No", "CommonStrings"), onPheromoneUse, onDenyUsePheromone);
				}
			}
		} else {
			NativeAlert.Show(Language.Get("PheromoneUseEmptyTitle", "Alert"), Language.Get("PheromoneUseEmpty", "Alert"), Language.Get("Yes", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				// "Yes" closes the status panel and opens the shop page.
				G.UI.OnCloseStatusPanel(true);
				G.UI.OnOpenShopPage();
			}, () => {
				
			});
			Debug.Log("Not enough Pheromone Cologne");
		}
	}

	/// <summary>
	/// Closes any in-game dialog, then activates the cologne. The completion callback tells the
	/// tutorial only if tutorial permission is still set at that moment.
	/// </summary>
	private void OnPheromoneUse() {
		G.UI.ingameDialog.Dismiss();
		G.UI.ActivateCologne(()=>{
			if (G.UI.isTutorialAllowUsingPheromone) {
				G.GC.tutorial.NotifyUsePheromone();
			}
		});
	}

	/// <summary>
	/// Rebuilds every widget from G.Profile and GameMaster. It is called on enable and after each
	/// successful purchase.
	/// </summary>
	public void UpdateStatusPanelUI() {
		if (G.Ad != null) {
			G.Ad.ShowIconAd(false, true);
		}
		if (G.Profile.CurrentLevel <= 15) {
			level16AndAboveTexture.gameObject.SetActive(false);
		} else {
			level16AndAboveTexture.gameObject.SetActive(true);
		}

		// The "0" format prints a whole number.
		cologneQuantity.text = G.Profile.pheromoneCologne.ToString("0");
		// The unlocked count times 100, divided by the book's weighted total, where enemy entries
		// count three times. For example, 30 unlocked with totals of 20 MC, 10 enemy and 10
		// generic gives 3000 / 60 = 50, shown as "50". N0 rounds and adds group separators. A zero
		// total gives a float infinity or NaN rather than an exception.
		unlockPercentage1.text = ((float)(G.Profile.TotalBook1Unlocked * 100) / (float)(GameMaster.CurrentMaximumMCBook1 + GameMaster.CurrentMaximumEnemyBook1 * 3 + GameMaster.CurrentMaximumGenericBook1)).ToString("N0");
		unlockPercentage2.text = ((float)(G.Profile.TotalBook2Unlocked * 100) / (float)(GameMaster.CurrentMaximumMCBook2 + GameMaster.CurrentMaximumEnemyBook2 * 3 + GameMaster.CurrentMaximumGenericBook2)).ToString("N0");

		// The use button shows the free-use texture while the daily free cologne is available.
		if (G.Profile.DailyPheromone) {
			buyPheromoneTex.mainTexture = Resources.Load<Texture2D>("Textures/Status/useItemFree");
		} else {
			buyPheromoneTex.mainTexture = Resources.Load<Texture2D>("Textures/Status/useItem");
		}

		if (G.Profile.UnlockedExpx2) {
			if (G.Profile.UnlockedExpx3) {
				buyExpX3Stamp.gameObject.SetActive(true);
			} else {
				buyExpX3Stamp.gameObject.SetActive(true);
			}
		}

		if (G.Profile.UnlockedRare) {
			if (G.Profile.UnlockedSuperRare) {
				buySuperRareStamp.gameObject.SetActive(true);
			} else {
				buySuperRareStamp.gameObject.SetActive(true);
			}
		}

		// The rosary icon texture follows the on/off flag even when the icon is not owned.
		if (G.Profile.JuzuOn) {
			ownJuzu.GetComponent<UITexture>().mainTexture = juzuOnSprite;
		} else {
			ownJuzu.GetComponent<UITexture>().mainTexture = juzuOffSprite;
		}

		// count packs owned icons into consecutive ownPos slots in a fixed order: rosary, x2, x3,
		// rare, super rare. For example, owning only the rosary and rare puts the rosary in slot 0
		// and rare in slot 1.
		int count = 0;
		if (G.Profile.UnlockedJuzu) {
			ownJuzu.SetActive(G.Profile.UnlockedJuzu);
			// Reparenting through transform.parent keeps the world position, so localPosition is
			// reset next to snap the icon onto its slot.
			ownJuzu.transform.parent = ownPos[count].transform;
			ownJuzu.transform.localPosition = Vector3.zero;
			count++;
		}

		if (G.Profile.UnlockedExpx2) {
			ownX2.SetActive(G.Profile.UnlockedExpx2);
			ownX2.transform.parent = ownPos[count];
			ownX2.transform.localPosition = Vector3.zero;
			count++;
		}

		if (G.Profile.UnlockedExpx3) {
			ownX3.SetActive(G.Profile.UnlockedExpx3);
			ownX3.transform.parent = ownPos[count];
			ownX3.transform.localPosition = Vector3.zero;
			count++;
		}

		if (G.Profile.UnlockedRare) {
			ownRare.SetActive(G.Profile.UnlockedRare);
			ownRare.transform.parent = ownPos[count];
			ownRare.transform.localPosition = Vector3.zero;
			count++;
		}

		if (G.Profile.UnlockedSuperRare) {
			ownSuperRare.SetActive(G.Profile.UnlockedSuperRare);
			ownSuperRare.transform.parent = ownPos[count];
			ownSuperRare.transform.localPosition = Vector3.zero;
			count++;
		}
	}

	/// <summary>
	/// Opening respects the input lock, but closing does not, so the settings can always be
	/// dismissed.
	/// </summary>
	public void OpenSoundSetting() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}
		soundSetting.SetActive(true);
	}
	public void BackFromSoundSetting() {
		soundSetting.SetActive(false);
	}

	/// <summary>
	/// Flips the saved flag, updates the icon, then starts or stops music to match.
	/// </summary>
	public void BGMToggle() {
		G.Profile.BgmOn = !G.Profile.BgmOn;
		if (G.Profile.BgmOn) {
			bgmTex.mainTexture = bgmOnSprite;
		} else {
			bgmTex.mainTexture = bgmOffSprite;
		}

		if (G.Profile.BgmOn) {
			G.UI.PlayMusic(string.Empty);
		} else {
			G.UI.StopMusic();
		}
	}

	/// <summary>
	/// Turning sound off sets the NGUI sound volume to 0, and turning it on restores GameMaster's
	/// default volume.
	/// </summary>
	public void SoundToggle() {
		G.Profile.SoundOn = !G.Profile.SoundOn;
		if (G.Profile.SoundOn) {
			soundTex.mainTexture = soundOnSprite;
		} else {
			soundTex.mainTexture = soundOffSprite;
		}
		
		if (G.Profile.SoundOn) {
			NGUITools.soundVolume = GameMaster.DEFAULT_SOUND_VOLUMNE;
		} else {
			NGUITools.soundVolume = 0f;
		}
	}

	/// <summary>
	/// Schedules an unlock after 0.5 s without locking first. The dialog asks about the opposite of
	/// the current state. Confirming flips the flag, swaps the icon, runs the profile's activate or
	/// deactivate step and redraws the EXP bar from current values.
	/// </summary>
	public void JuzuToggle() {
		Invoke("DelayEnableUI", 0.5f);


		if (!G.Profile.JuzuOn) {
			NativeAlert.Show("", Language.Get("RosaryOFF", "Alert"), Language.Get("Yes", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.Profile.JuzuOn = !G.Profile.JuzuOn;
				ownJuzu.GetComponent<UITexture>().mainTexture = juzuOnSprite;
				G.Profile.JuzuActivate();
				G.UI.SetExp(G.Profile.CurrentExp, G.Profile.CurrentLevelUpExp);
			}, () => {});
		} else {
			NativeAlert.Show("", Language.Get("RosaryON", "Alert"), Language.Get("Yes", "CommonStrings"), Language.Get("No", "CommonStrings"), () => {
				G.Profile.JuzuOn = !G.Profile.JuzuOn;
				ownJuzu.GetComponent<UITexture>().mainTexture = juzuOffSprite;
				G.Profile.JuzuDeActivate();
				G.UI.SetExp(G.Profile.CurrentExp, G.Profile.CurrentLevelUpExp);
			}, () => {});
		}
	}

	/// <summary>
	/// The Facebook Android package must be installed. Otherwise an alert is shown and the buttons
	/// are not locked.
	/// </summary>
	public void ShareFB() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}

		if( ! IsAppInstalled("com.facebook.katana") ){
			NativeAlert.Show("", "Facebook app is not installed", "OK", () => {});
			return;
		}

		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 0.5f);

		// The shared image is the collection texture for the character returned for index 0 and
		// the display level. It is written to "<Book>.png". The post text is the default share
		// text plus a localized line formatted with rarity and character name.
		CharacterData cData = G.Profile.GetCharacterData(0, G.Profile.DisplayLevel.ToString());
		Texture2D textureToShare = Resources.Load<Texture2D>("Textures/Collection/book" + cData.Book);
		string message = G.Profile.DefaultShareText;
		string imagePath = GameMaster.SaveTextureToFile(textureToShare, cData.Book + ".png");
		SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, message + string.Format(Language.Get("SocialNewFoundShare", "CommonStrings"), cData.Rarity, Language.Get("MC_" + cData.ID, "CharacterName")), string.Empty, imagePath);
	}

	/// <summary>
	/// The same as ShareFB for the Twitter Android package, with a two-second lockout.
	/// </summary>
	public void ShareTwitter() {
		if (!G.UI.allowUIButtonInput) {
			return;
		}

		if( ! IsAppInstalled("com.twitter.android") ){
			NativeAlert.Show("", "Twitter app is not installed", "OK", () => {});
			return;
		}

		G.UI.EnableUIButton(false);
		Invoke("DelayEnableUI", 2f);

		CharacterData cData = G.Profile.GetCharacterData(0, G.Profile.DisplayLevel.ToString());
		Texture2D textureToShare = Resources.Load<Texture2D>("Textures/Collection/book" + cData.Book);
		string message = G.Profile.DefaultShareText;
		string imagePath = GameMaster.SaveTextureToFile(textureToShare, cData.Book + ".png");
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, message + string.Format(Language.Get("SocialNewFoundShare", "CommonStrings"), cData.Rarity, Language.Get("MC_" + cData.ID, "CharacterName")), string.Empty, imagePath);
	}

	/// <summary>
	/// Target of every Invoke("DelayEnableUI", ...) call in this class. The method name must stay
	/// in step with those strings.
	/// </summary>
	public void DelayEnableUI() {
		G.UI.EnableUIButton(true);
	}

	/// <summary>
	/// Owned-item icons only show a description alert and change nothing.
	/// </summary>
	public void OwnedExpX2_OnClick() {
		NativeAlert.Show(string.Empty, Language.Get("EXPx2Desc", "Alert"), Language.Get("Yes", "CommonStrings"), () => {
		});
	}

	public void OwnedExpX3_OnClick() {
		NativeAlert.Show(string.Empty, Language.Get("EXPx3Desc", "Alert"), Language.Get("Yes", "CommonStrings"), () => {
		});
	}

	public void OwnedRare_OnClick() {
		NativeAlert.Show(string.Empty, Language.Get("RareDesc", "Alert"), Language.Get("Yes", "CommonStrings"), () => {
		});
	}

	public void OwnedSuperRare_OnClick() {
		NativeAlert.Show(string.Empty, Language.Get("SuperRareDesc", "Alert"), Language.Get("Yes", "CommonStrings"), () => {
		});
	}

	/// <summary>
	/// Uses the Android package manager of the current Unity activity. getLaunchIntentForPackage
	/// returns null when the package has no launchable activity. An exception is logged and also
	/// yields false.
	/// </summary>
	public bool IsAppInstalled(string bundleID)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		
		Debug.Log(" ********LaunchOtherApp ");
		
		AndroidJavaObject launchIntent = null;
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		}
		catch (System.Exception ex)
		{
			Debug.LogError("exception" + ex.Message);
		}
		
		if (launchIntent == null)
			return false;
		return true;
		
	}
}
