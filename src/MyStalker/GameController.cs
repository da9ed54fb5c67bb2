/*
 * Runs one gameplay scene. On start it reads the saved profile and chooses a talk screen, a
 * tutorial or normal play, then builds the level: background, foreground, main character, enemies
 * and music. Touches become either queued attacks or disposals. When a disposal brings exp up to
 * the level-up threshold, OnGameEnd either walks the character off and opens the next level's talk
 * screen, or plays the ending cutscene on display levels 15 and 26. Shared services live on the
 * static G holder, which Awake points at this instance, so Awake must run before anything reads
 * G.GC. Touch input only acts while _enableTouchGameplay is true; intro walks, level end and
 * cutscenes switch it off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityTweetSharer;
using GoogleMobileAds.Api;

namespace MyStalker
{
	public class GameController : MonoBehaviour {
		/// <summary>
		/// Set true by OnGameEnd and StartEndingCutscene, and reset to false by StartTutorial and
		/// StartGameplay; other code reads it through IsLevelEnd.
		/// </summary>
		private bool _isLevelEnd = false;
		/// <summary>
		/// Gates EasyTouch_On_TouchDown. StartTutorial and StartGameplay write this field directly,
		/// so they skip the property setter and show no ads.
		/// </summary>
		private bool _enableTouchGameplay = false;

		/// <summary>
		/// Whichever instance ran Awake last is the one Instance returns.
		/// </summary>
		private static GameController _singleton;

		/// <summary>
		/// Replaced each time StartTutorial or StartGameplay instantiates the level's prefab. The
		/// old one is removed by ScheduleAutoDestroy in CleanUpForNextLevel or by AutoDestroy after
		/// the cutscene.
		/// </summary>
		public PlayerCharacter mc;
		public MovableRegion floor;
		public EndingCutscene endingCutscene;
		public Tutorial tutorial;
		
		public GameObject spawnPointsGO;
		public GameObject enemyPrefab;
		public GameObject gameplayRoot;
		public GameObject foregroundGO;
		public GameObject mcSpawnPoint;
		public Transform outofscreenPos;
		public Camera gameplayCamera;
		public GameObject blackenScreen;
		public Transform polePosition;
		public Transform mcIntroPos1;
		public Transform mcIntroPos2;
		public LayerMask pickLayer;
		
		/// <summary>
		/// Disposed enemies are removed from this list. Tutorial 2 empties it, and
		/// CleanUpForNextLevel wakes every entry still in it.
		/// </summary>
		public List<EnemyCharacter> enemyList = new List<EnemyCharacter>();
		/// <summary>
		/// Queue of tapped, conscious enemies with no duplicates. Update consumes it front first,
		/// and it is cleared after each finished disposal.
		/// </summary>
		public List<EnemyCharacter> targetList = new List<EnemyCharacter>();

		/// <summary>
		/// Awake adds to this list, so it must already exist (for example, assigned in the
		/// inspector) before Awake runs.
		/// </summary>
		public List<Transform> spawnPoints;

		public static GameController Instance {
			get {
				return _singleton;
			}
		}
		
		/// <summary>
		/// Returns the same list object as enemyList, so callers that add or remove through it
		/// change the shared list.
		/// </summary>
		public List<EnemyCharacter> EnemyList {
			get {
				lock (enemyList) {
					return enemyList;
				}
			}
		}

		public bool IsLevelEnd {
			get {
				return _isLevelEnd;
			}
		}

		public bool EnableTouchGameplay {
			get {
				return _enableTouchGameplay;
			}
			// Enabling shows all ads every time, even if touch was already enabled; disabling only
			// stores the flag.
			set {
				if (value) {
					if(G.Ad != null){
						G.Ad.ShowAllAd();
					}
				}

				_enableTouchGameplay = value;
			}
		}

		/// <summary>
		/// Registers the singleton and fills spawnPoints from the direct children of spawnPointsGO,
		/// in hierarchy order.
		/// </summary>
		private void Awake() {
			_singleton = this;
			G.GC = this;

			foreach (Transform child in spawnPointsGO.transform) {
				spawnPoints.Add(child);
			}
		}

		private void Start () {
			// Zero exp marks a fresh level, so the talk screen plays first. OnTalkSequenceEnd then
			// makes the same tutorial-or-gameplay choice as the else branch.
			if(G.Profile.CurrentExp == 0){
				G.UI.HideUIPanel();

				G.Talk.StartTalkScreenByLevel(G.Profile.DisplayLevel, OnTalkSequenceEnd);
			} else {
				// Inside this branch CurrentExp is never 0, so the level-2 half is always false
				// here; only an unfinished first tutorial on level 1 leads to the tutorial.
				if ( ( (!G.Profile.Tutorial && G.Profile.CurrentLevel == 1) ) || (G.Profile.CurrentLevel == 2 && !G.Profile.Tutorial2 && G.Profile.CurrentExp == 0) ){
					StartTutorial();
				} else {
					StartGameplay();
				}
			}
		}
		
		/// <summary>
		/// Sends at most one queued target per frame and waits while the main character is locked
		/// in a disposal. For example, three quick taps produce attacks on three successive
		/// unlocked frames. Display levels 1 and 2 use their own attack call.
		/// </summary>
		private void Update() {
			if(targetList.Count > 0 && !G.GC.mc.IsLockedInDisposed){
				if(G.Profile.DisplayLevel == 1 || G.Profile.DisplayLevel == 2){
					G.GC.mc.AttackLvl1NLvl2(targetList[0]);
				} else {
					G.GC.mc.Attack(targetList[0]);
				}
				targetList.RemoveAt(0);
			}
		}

		
		private void OnApplicationPause( bool pauseStatus ) {
		}

		/// <summary>
		/// Tutorial setup always uses background 0 and pauses spawning instead of spawning enemies.
		/// </summary>
		private void StartTutorial(){	//<= Level 1 and Level 2_Tutorial
			G.UI.ShowUIPanel ();
			_isLevelEnd = false;
			_enableTouchGameplay = true;

			G.UI.DisplayBackground(0);
			G.UI.SetLevelText(G.Profile.CurrentLevel);
			G.UI.SetExp(G.Profile.CurrentExp, G.Profile.CurrentLevelUpExp);
			G.UI.UpdatePlayerStatPanel();

			tutorial.container.SetActive(true);
			G.Profile.CheckUnlockLevel();
			
			G.Spawn.PauseSpawning();
			
			// Children are gathered into a list first, so the loop over the transform finishes
			// before any Destroy call is made.
			List<GameObject> childs = new List<GameObject>();
			foreach (Transform child in foregroundGO.transform) {
				childs.Add(child.gameObject);
			}
			childs.ForEach(child => Destroy(child));
			
			// The level's foreground is reparented under foregroundGO at local origin and unit
			// scale; a null result leaves the foreground empty.
			GameObject foregroundPrefab = G.UI.AddForeGround(G.Profile.DisplayLevel);
			if(foregroundPrefab != null){
				foregroundPrefab.transform.parent = foregroundGO.transform;
				foregroundPrefab.transform.localPosition = Vector3.zero;
				foregroundPrefab.transform.localScale = Vector3.one;
			}

			LevelSequences levelSequences = G.GM.GetLevelSequences(G.Profile.DisplayLevel);
			if(!G.UI.IsBGMSet){
				G.UI.PlayMusic(levelSequences.BGM);
			}

			// The prefab is loaded from Prefabs/MC/ plus the name in the level sequence, and
			// AddChild parents it under gameplayRoot.
			GameObject mcGO = NGUITools.AddChild(gameplayRoot, Resources.Load<GameObject>("Prefabs/MC/" + levelSequences.MainCharacterPrefab));
			mcGO.transform.position = mcSpawnPoint.transform.position;
			mc = mcGO.GetComponent<PlayerCharacter>();

			// Tutorial 2 branch. It pops and destroys enemies from the front until the list is
			// empty, hides the dummy enemy, and starts Tutorial2 only after the walk-in finishes.
			if(G.Profile.CurrentLevel == 2 && !G.Profile.Tutorial2 && G.Profile.CurrentExp == 0){
				while (enemyList.Count > 0) {
					EnemyCharacter eChar = enemyList[0];
					enemyList.RemoveAt(0);
					Destroy(eChar.gameObject);
				}
				EnemyList.Clear();

				// Same unlock that StartGameplay makes with the level number as a string, fixed
				// here to "2"; the else branch uses "1".
				G.Profile.UnlockCharacter(0, "2", 0);

				if(tutorial.dummyEnemy != null)
					tutorial.dummyEnemy.gameObject.SetActive(false);
				MCWalkIntro(()=>{			//<= for tutorial2: mc walk in
					tutorial.StartTutorial2();
				});
			} else {
				G.Profile.UnlockCharacter(0, "1", 0);

				tutorial.StartTutorial();
			}
		}

		public void StartGameplay() {
			G.UI.ShowUIPanel ();
			_isLevelEnd = false;
			_enableTouchGameplay = true;

			// The startup alert is shown only while isDisplayStartupMessage is false and the level
			// has reached the threshold. Mode 1 shows one button, mode 2 adds a second button that
			// does nothing, and mode 3 shows the special ad instead.
			if(!G.Profile.isDisplayStartupMessage && G.Profile.CurrentLevel >= G.Profile.OpenUrlAlertFromThisLv){
				if(G.Profile.OpenUrlAlertMode == 1){
					NativeAlert.Show(G.Profile.OpenUrlAlertTitle, G.Profile.OpenUrlAlertMessage, G.Profile.OpenUrlAlertButtonTitle, ()=>{
						Application.OpenURL(G.Profile.OpenUrlString);
					});
				} else if(G.Profile.OpenUrlAlertMode == 2){
					NativeAlert.Show(G.Profile.OpenUrlAlertTitle, G.Profile.OpenUrlAlertMessage, G.Profile.OpenUrlAlertButtonTitle, "閉じる", ()=>{
						Application.OpenURL(G.Profile.OpenUrlString);
					}, ()=>{});
				}
				if(G.Profile.OpenUrlAlertMode == 3){	// Special Ad
					G.Ad.ShowSpecialAd(G.Profile.OpenUrlString);
				}
				G.Profile.isDisplayStartupMessage = true;
			}

			// The background index is zero-based: display level 3 uses background 2, while the
			// tutorial always uses 0.
			G.UI.DisplayBackground(G.Profile.DisplayLevel - 1);
			if(G.Profile.JuzuOn)
				G.Profile.JuzuActivate();

			G.UI.SetLevelText(G.Profile.CurrentLevel);
			G.UI.SetExp(G.Profile.CurrentExp, G.Profile.CurrentLevelUpExp);
			G.UI.UpdatePlayerStatPanel();

			G.Profile.CheckUnlockLevel();

			List<GameObject> childs = new List<GameObject>();
			foreach (Transform child in foregroundGO.transform) {
				childs.Add(child.gameObject);
			}
			childs.ForEach(child => Destroy(child));
			
			GameObject foregroundPrefab = G.UI.AddForeGround(G.Profile.DisplayLevel);
			if(foregroundPrefab != null){
				foregroundPrefab.transform.parent = foregroundGO.transform;
				foregroundPrefab.transform.localPosition = Vector3.zero;
				foregroundPrefab.transform.localScale = Vector3.one;
			}

			// Saved enemies are restored and the spawn timer loaded before the start-time spawn
			// runs and spawning resumes.
			G.Spawn.SpawnEnemiesFromSave();
			G.Spawn.LoadSpawnTimer();
			G.Spawn.SpawnEnemiesBetweenStart();
			G.Spawn.ResumeSpawning();

			LevelSequences levelSequences = G.GM.GetLevelSequences(G.Profile.DisplayLevel);
			if(!G.UI.IsBGMSet){
				G.UI.PlayMusic(levelSequences.BGM);
			}
			GameObject mcGO = NGUITools.AddChild(gameplayRoot, Resources.Load<GameObject>("Prefabs/MC/" + levelSequences.MainCharacterPrefab));
			mcGO.transform.position = mcSpawnPoint.transform.position;
			mc = mcGO.GetComponent<PlayerCharacter>();

			G.Profile.UnlockCharacter(0, levelSequences.Level.ToString(), 0);

			if(G.Profile.CurrentLevel == 16)	//<= 15クリア
				NativeAlert.Show(string.Empty, Language.Get("Clear15", "Alert"), Language.Get("Yes", "CommonStrings"), ()=>{});

			// Guarded by UnlockedExpx2, so the alert and unlock happen once even if level 27
			// starts again.
			if(G.Profile.CurrentLevel == 27 && G.Profile.GiveDoubleExpWhenClearOnce && !G.Profile.UnlockedExpx2){	//<= 26クリア
				NativeAlert.Show(string.Empty, Language.Get("ClearOnce", "Alert"), Language.Get("Yes", "CommonStrings"), ()=>{});
				G.Profile.UnlockExpx2();
				G.UI.UpdatePlayerStatPanel();
			}

			// Same one-time pattern as above, guarded by UnlockedRare.
			if(G.Profile.CurrentLevel == 53 && G.Profile.GiveRarePheromoneWhenClearTwice && !G.Profile.UnlockedRare){	//<= 52クリア
				NativeAlert.Show(string.Empty, Language.Get("ClearTwice", "Alert"), Language.Get("Yes", "CommonStrings"), ()=>{});
				G.Profile.UnlockRarePheromone();
				G.UI.UpdatePlayerStatPanel();
			}

			// Levels 1 and 2 skip the walk-in and place the character at its final intro position.
			if(G.Profile.CurrentLevel == 1 || G.Profile.CurrentLevel == 2){
				mc.transform.position = mcIntroPos2.position;
				mc.Idle2 ();

				G.UI.ShowIngameDialogByExp(0);
			} else {
				if(G.Profile.CurrentExp == 0){	//<= if no exp : play mc walk in
					MCWalkIntro();
				} else {
					mc.transform.position = mcIntroPos2.position;
					mc.Idle2 ();
					G.UI.ShowIngameDialogByExp(0);

					// Resuming with saved exp restarts random movement directly, because no
					// walk-in will do it.
					RandomMove.ResumeAllRandomMove();

					// On display levels 15 and 26, resuming with exp exactly 900 goes straight
					// into the ending cutscene.
					if (G.Profile.DisplayLevel == 15 && G.Profile.CurrentExp == 900) {
						mc.RemoveRandomMoveComponent ();
						StartEndingCutscene ();
					}
					else if (G.Profile.DisplayLevel == 26 && G.Profile.CurrentExp == 900) {
						mc.RemoveRandomMoveComponent ();
						StartEndingCutscene ();
					}
				}
			}
		}

		/// <summary>
		/// Waits three seconds of scaled time before the interstitial ad.
		/// </summary>
		IEnumerator DelayShowAd(){
			yield return new WaitForSeconds(3);
			G.Ad.ShowInterAd();
		}

		/// <summary>
		/// Walk-in sequence: disable touch, walk to mcIntroPos1 over 4 seconds, play a sound, wait
		/// 2 seconds, walk to mcIntroPos2 over 3 seconds, then wait 0.5 seconds. Input, UI and
		/// random movement are restored only in the innermost callback, so onComplete runs last.
		/// </summary>
		private void MCWalkIntro(System.Action onComplete = null){         //<= for mc walk in
			G.GC.EnableTouchGameplay = false;
			G.UI.EnableUIButton (false);
			RandomMove.PauseAllRandomMove ();
			mc.WalkTo(mcIntroPos1, 4f, ()=>{
				G.UI.PlaySound(G.UI.levelUpSound, 0.5f);
				
				mc.Idle2();
				mc.DoWaitAndRun(2.0f, ()=>{
					mc.WalkTo(mcIntroPos2, 3f, ()=>{
						mc.Idle2();
						mc.DoWaitAndRun(0.5f, ()=>{
							G.UI.ShowIngameDialogByExp(0);
							
							G.UI.EnableUIButton(true);
							RandomMove.ResumeAllRandomMove ();
							// Goes through the property setter, so re-enabling touch also shows
							// ads.
							G.GC.EnableTouchGameplay = true;

							// The interstitial is skipped below InterAdFromThisLv or when the
							// level's mode is "n".
							if(G.Profile.CurrentLevel >= G.Profile.InterAdFromThisLv){
								if(G.Profile.GetInterAdModeForLevel(G.Profile.DisplayLevel) != "n") StartCoroutine(DelayShowAd());
							}

							// Only one prompt is shown per intro; sharing is asked only when
							// AskReview showed nothing.
							if(!AskReview()){
								AskSharing ();
							}

							if(onComplete != null)
								onComplete.Invoke();

						});
					});
				});
			});
		}

		/// <summary>
		/// Loads the collection texture for the current display level's character, saves it to a
		/// file, and posts the default text plus a formatted line with rarity and name to Facebook.
		/// </summary>
		private void AskSharing_FB(){
			CharacterData characterData = G.Profile.GetCharacterData(0, G.Profile.DisplayLevel.ToString());
			Texture2D tex = Resources.Load<Texture2D>("Textures/Collection/book"+characterData.Book);
			string description = G.Profile.DefaultShareText;
			string path;
			path = GameMaster.SaveTextureToFile(tex, characterData.Book+".png");
			SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, description + string.Format(Language.Get("SocialNewFoundShare", "CommonStrings"), characterData.Rarity, Language.Get("MC_"+characterData.ID, "CharacterName")), string.Empty, path);
		}

		/// <summary>
		/// Builds the same text and image as AskSharing_FB but sends them through TweetSharer,
		/// which reports the outcome to callBack.
		/// </summary>
		private void AskSharing_Twitter(System.Action<TweetResult> callBack){
			CharacterData characterData = G.Profile.GetCharacterData(0, G.Profile.DisplayLevel.ToString());
			Texture2D tex = Resources.Load<Texture2D>("Textures/Collection/book"+characterData.Book);
			string description = G.Profile.DefaultShareText;
			string path;
			path = GameMaster.SaveTextureToFile(tex, characterData.Book+".png");
			TweetSharer.Instance.Tweet(description + string.Format(Language.Get("SocialNewFoundShare", "CommonStrings"), characterData.Rarity, Language.Get("MC_"+characterData.ID, "CharacterName")), callBack, null, path);
		}

		/// <summary>
		/// Returns early below level 4, on display levels 1–14 while the unlocked juzu is on, or
		/// once this level was already shared. Mode 0 does nothing.
		/// </summary>
		private void AskSharing(){
			if(G.Profile.CurrentLevel < 4)
				return;

			if(G.Profile.DisplayLevel >= 1 && G.Profile.DisplayLevel <= 14)
				if(G.Profile.UnlockedJuzu && G.Profile.JuzuOn)
					return;
			
			if(PlayerPrefs.HasKey("isLevelSocialSharing") && PlayerPrefs.GetInt("isLevelSocialSharing") == 1)
				return;

			if(G.Profile.ShareWhenLvUpMode == 0){
			}
			else if(G.Profile.ShareWhenLvUpMode == 1){	//<= Sharing
				NativeAlert.Show(G.Profile.ShareWhenLvUpTitle, G.Profile.ShareWhenLvUpMessage, G.Profile.ShareWhenLvUpTwitterButtonTitle, "閉じる", 
				()=>{ 
					// A missing Twitter app gets a notice, and no share is attempted.
					if(!IsAppInstalled("com.twitter.android")){
						NativeAlert.Show(string.Empty, "Twitter app is not installed", "OK", ()=>{});
						return;
					}
					AskSharing_Twitter((TweetResult result)=>{
						if(result == TweetResult.Done){
							Debug.Log("SHARE DONE");
							// This flag is set only on a completed share. OnGameEnd and the ending
							// cutscene reset it to 0, so the prompt can return on each new level.
							PlayerPrefs.SetInt("isLevelSocialSharing", 1);
							PlayerPrefs.Save();
						}
						else {
							Debug.Log("SHARE CANCEL");
						}
					});
					
				}, ()=>{});
			}
			else if(G.Profile.ShareWhenLvUpMode == 2){	//<= Share for Phe
				NativeAlert.Show(G.Profile.ShareWhenLvUpTitle, G.Profile.ShareWhenLvUpMessage, G.Profile.ShareWhenLvUpTwitterButtonTitle, "閉じる", 
				()=>{ 
					if(!IsAppInstalled("com.twitter.android")){
						NativeAlert.Show(string.Empty, "Twitter app is not installed", "OK", ()=>{});
						return;
					}
					AskSharing_Twitter((TweetResult result)=>{
						if(result == TweetResult.Done){
							Debug.Log("SHARE DONE");
							PlayerPrefs.SetInt("isLevelSocialSharing", 1);
							PlayerPrefs.Save();
							// Mode 2 also rewards one cologne per completed share.
							G.Profile.pheromoneCologne++;
						}
						else {
							Debug.Log("SHARE CANCEL");
						}
					});
					
				}, ()=>{});	
			}
		}

		/// <summary>
		/// Returns true only when an alert was shown, which happens only on odd levels: level 5
		/// asks (5 % 2 == 1) and level 6 does not. "reviewed" is set only by the accept button, so
		/// cancelling means the player is asked again on later odd levels.
		/// </summary>
		private bool AskReview(){
			if(PlayerPrefs.HasKey("reviewed"))
			return false;

			if(G.Profile.AskReviewMode == 0)
			return false;

			if(G.Profile.AskReviewMode == 1){
				if(G.Profile.CurrentLevel % 2 == 1){
					NativeAlert.Show(G.Profile.AskReviewTitle, G.Profile.AskReviewMessage, G.Profile.AskReviewButtonTitle, G.Profile.AskReviewCancelButtonTitle, ()=>{
						Application.OpenURL(G.Profile.AskReviewUrl);
						PlayerPrefs.SetInt("reviewed", 1);
						PlayerPrefs.Save();
					}, ()=>{});		
					return true;
				}
			}
			else if(G.Profile.AskReviewMode == 2){	//<= Cologne Phe
				if(G.Profile.CurrentLevel % 2 == 1){
					NativeAlert.Show(G.Profile.AskReviewTitle, G.Profile.AskReviewMessage, G.Profile.AskReviewButtonTitle, G.Profile.AskReviewCancelButtonTitle, ()=>{
						Application.OpenURL(G.Profile.AskReviewUrl);
						G.Profile.pheromoneCologne++;
						PlayerPrefs.SetInt("reviewed", 1);
						PlayerPrefs.Save();
					}, ()=>{});	
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Handlers are added here and removed in both OnDisable and OnDestroy. Removing a handler
		/// that is not subscribed leaves the event unchanged.
		/// </summary>
		private void OnEnable(){
			EasyTouch.On_TouchDown += EasyTouch_On_TouchDown;
			EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		}

		private void OnDisable(){
			EasyTouch.On_TouchDown -= EasyTouch_On_TouchDown;
			EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
		}	

		private void OnDestroy(){
			EasyTouch.On_TouchDown -= EasyTouch_On_TouchDown;
			EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
		}	

		private void EasyTouch_On_SimpleTap(Gesture gesture){
			
		}

		/// <summary>
		/// Tap handler. A locked enemy cancels the tap. A conscious enemy is queued for attack, or
		/// triggers a cutscene step on display levels 15 and 26. An unconscious enemy starts a
		/// disposal.
		/// </summary>
		private void EasyTouch_On_TouchDown(Gesture gesture){
			if(!_enableTouchGameplay)
				return;

			// The one-element buffer means at most one collider on pickLayer is handled per touch.
			RaycastHit2D[] hits = new RaycastHit2D[1];
			Ray ray = gameplayCamera.ScreenPointToRay(gesture.position);

			if(Physics2D.GetRayIntersectionNonAlloc(ray, hits, Mathf.Infinity, Instance.pickLayer) > 0) {
				bool anyEnemyDisposing = false;
				
				foreach (RaycastHit2D hit in hits) {
					EnemyCharacter ch = hit.collider.GetComponent<EnemyCharacter>();
					if (ch != null) {
						if(ch.IsLockedInAnimation){
							return;
						}

						if(!ch.IsUnconcious){
							if(ch.cutscene && G.Profile.DisplayLevel == 26){  //<= level 27 cutscene!!!
								endingCutscene.AttackRealMomScene();
							}
							else if(ch.cutscene && G.Profile.DisplayLevel == 15){  //<= level 16 cutscene!!!
								endingCutscene.Ending1TapToAttack();
							}
							else{
								if(!targetList.Contains(ch))
									targetList.Add(ch);
							}
						}
						else{
							if(!anyEnemyDisposing){
								if(ch.cutscene && G.Profile.DisplayLevel == 15){  //<= level 16 cutscene!!!
									endingCutscene.Ending1TapToDispose();
									return;
								}

								anyEnemyDisposing = true;
								// killCount is read before the unlock adds one, so killCount == 0
								// means this is the first kill. Exp reaching CurrentLevelUpExp
								// ends the level. Otherwise a first kill of a type 1 enemy, or of
								// a type 2 enemy with ResourceId "60", opens the new-character
								// screen.
								G.GC.mc.Dispose(ch, ()=>{
									CharacterData characterData = ch.characterData;
									int killCount = G.Profile.GetKillCount(characterData.Type, characterData.ID);
									G.Profile.UnlockCharacter(characterData.Type, characterData.ID, killCount + 1);
									targetList.Clear();
									G.Profile.IncreaseExp();
									G.UI.SetExp(G.Profile.CurrentExp, G.Profile.CurrentLevelUpExp);
									
									EnemyList.Remove(ch);
									if(G.Profile.CurrentExp >= G.Profile.CurrentLevelUpExp){
										OnGameEnd();
									}
									else{
										if(((characterData.Type == 1 && killCount == 0) || (characterData.Type == 2 && characterData.ResourceId == "60" && killCount == 0))){
											G.UI.newCharacterScreen.ShowNewCharacter(characterData.Type, characterData.ID);
										}
									}
								});	
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Display levels 15 and 26 go to the ending cutscene; every other level takes the walk-off
		/// path.
		/// </summary>
		private void OnGameEnd() {
			if(G.Profile.DisplayLevel == 15){ // Ending cutscene!!!
				StartEndingCutscene();
			}
			else if(G.Profile.DisplayLevel == 26){
				StartEndingCutscene();
			}
			else{
				// Blocks input and UI, pauses random movement, dims the scene, and keeps the
				// character drawn at sort layer 4000 above the black screen while it walks off.
				_isLevelEnd = true;
				EnableTouchGameplay = false;
				G.UI.EnableUIButton (false);
				RandomMove.PauseAllRandomMove ();
				blackenScreen.SetActive(true);

				mc.ForceSortLayer(4000);
				G.UI.SetForegroundAlpha(0.1f);
				G.UI.StopMusic();	
				
				mc.StopAllCoroutines ();
				// After the walk-off the level is advanced, exp cleared, the profile saved and
				// reloaded, and the share flag reset. Then the next talk screen leads through
				// OnTalkSequenceEnd into the next level.
				mc.WalkToX(outofscreenPos, 4f, ()=>{
					CleanUpForNextLevel();

					G.Profile.IncreaseLevel();
					G.Profile.ClearExp();
					G.Profile.Save();
					
					G.Profile.LoadLevelData ();

					blackenScreen.SetActive(false);

					PlayerPrefs.SetInt("isLevelSocialSharing", 0);
					PlayerPrefs.Save();

					G.UI.SetForegroundAlpha(1);
					G.Talk.StartTalkScreenByLevel(G.Profile.DisplayLevel, OnTalkSequenceEnd);
				});
			}
		}

		/// <summary>
		/// The character is destroyed after a 1-second delay. Enemies are woken rather than
		/// removed, so they stay in enemyList.
		/// </summary>
		public void CleanUpForNextLevel(){
			mc.ScheduleAutoDestroy(1);

			ClearForeground ();
			G.UI.ClearBackground();
			
			foreach (EnemyCharacter e in enemyList) {
				e.WakeUp();
			}
		}

		/// <summary>
		/// Shows ads, then applies the same tutorial-or-gameplay rule as Start's else branch, this
		/// time including the level-2 case.
		/// </summary>
		private void OnTalkSequenceEnd(){
			if(G.Ad != null){
				G.Ad.ShowAllAd();
			}
			
			if ( ( (!G.Profile.Tutorial && G.Profile.CurrentLevel == 1) ) || (G.Profile.CurrentLevel == 2 && !G.Profile.Tutorial2 && G.Profile.CurrentExp == 0) ){
				StartTutorial();
			} else {
				StartGameplay();
			}
		}

		private void ClearForeground(){
			List<GameObject> childs = new List<GameObject>();
			foreach (Transform child in foregroundGO.transform) {
				childs.Add(child.gameObject);
			}
			childs.ForEach(child => Destroy(child));
		}

		/// <summary>
		/// Stops spawning, disables every enemy and removes the character's collider before the
		/// cutscene. Afterwards it fades back to the normal UI. DisplayLevel still holds 15 or 26
		/// here, because the level is advanced only inside the talk callback.
		/// </summary>
		public void StartEndingCutscene(){
			_isLevelEnd = true;

			G.Spawn.PauseSpawning();
			foreach (EnemyCharacter e in EnemyList) {
				e.StopRandomMove();
				e.Disable();
			}
			mc.DestroyCollider ();
			mc.StopRandomMove();

			G.UI.lineStickerButton.SetActive(false);

			endingCutscene.StartCutscene(()=>{
				mc.AutoDestroy ();
				
				blackenScreen.SetActive(false);
				G.UI.SetForegroundAlpha(1);

				G.UI.TransitionFadeIn(()=>{
					G.UI.EnableUIButton(true);
					ClearForeground ();
					G.UI.ClearBackground();
					endingCutscene.container.SetActive(false);
					endingCutscene.endingSequences.SetActive(false);
					endingCutscene.endingSequencesLv26.SetActive(false);
					
					G.UI.ShowTopPanel();
					G.UI.ShowBottomPanel();
					
					G.UI.TransitionFadeOut();
					G.UI.lineStickerButton.SetActive(true);
					
					if(G.Profile.DisplayLevel == 15){
						G.UI.PlayMusic("stageMusic1");
						G.Talk.StartTalkScreen("N16", ()=>{ // Talk N16
							// Advances past the cutscene level and unlocks type 1 character "25"
							// by one more kill, then opens level 16's talk screen.
							G.Profile.IncreaseLevel();
							G.Profile.ClearExp();
							G.Profile.Save();
							
							G.Profile.LoadLevelData();
							
							int killCount = G.Profile.GetKillCount(1, "25");
							G.Profile.UnlockCharacter(1, "25", killCount + 1);

							PlayerPrefs.SetInt("isLevelSocialSharing", 0);
							PlayerPrefs.Save();
							
							G.Talk.StartTalkScreenByLevel (16, ()=>{ 
								OnTalkSequenceEnd();
							});
						}, false, false);
					}
					else if(G.Profile.DisplayLevel == 26){	// Talk N28
						G.UI.PlayMusic("stageMusic1");
						G.Talk.StartTalkScreen("N28", ()=>{ 
							// Same advance as the level-15 branch, but it unlocks character "45"
							// and opens the talk screen for level 1.
							G.Profile.IncreaseLevel();
							G.Profile.ClearExp();
							G.Profile.Save();
							
							G.Profile.LoadLevelData();
							
							int killCount = G.Profile.GetKillCount(1, "45");
							G.Profile.UnlockCharacter(1, "45", killCount + 1);

							PlayerPrefs.SetInt("isLevelSocialSharing", 0);
							PlayerPrefs.Save();

							G.Talk.StartTalkScreenByLevel (1, ()=>{
								OnTalkSequenceEnd();
							});
						}, false, false);
					}
				});
			});
		}

		/// <summary>
		/// Asks the Android package manager for a launch intent. A null intent, or an exception
		/// that was logged, both count as not installed.
		/// </summary>
		public bool IsAppInstalled(string bundleID){
			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ca =  up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
			Debug.Log(" ********LaunchOtherApp ");
			AndroidJavaObject launchIntent = null;
			try{    
				launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);
			}catch(System.Exception e){
				Debug.LogError("exception" + e.Message);
			}
			if(launchIntent == null){
				return false;
			}
			else{
				return true;
			}
		}
	}
}
