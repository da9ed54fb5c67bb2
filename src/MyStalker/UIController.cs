/*
 * Drives the game's NGUI interface from one scene component and registers it in Awake as the
 * static Instance and as G.UI. Start subscribes to profile events, so experience gains can trigger
 * in-game dialogs and cologne changes redraw the stat panel. OpenScreen and CloseScreen switch
 * between the collection, story list, profile and shop screens. Along the way they turn touch
 * gameplay and ads on or off and count returns to play to time interstitial ads. FillCollection
 * and FillStoryList rebuild their scroll lists from character and story data, checked against the
 * profile's unlock state. The remaining methods handle music, fades, the status panel, the timed
 * cologne effect and the web-view wall ad.
 */
using UnityEngine;
using System.Collections;
using DG;
using DG.Tweening;
using System.Collections.Generic;
using System;

namespace MyStalker
{
    /// <summary>
    /// One instance per scene is expected, because Awake overwrites the static reference with
    /// whichever instance wakes last.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        public Camera uiCamera;
        public UIPanel uiPanel;

        public const string RARE_WALL_AD_URL = "http://wallad.example/stalker/ad/wallAdRare.html";
        public const string WALL_AD_URL = "http://wallad.example/stalker/ad/wallAd.html";

        /// <summary>
        /// Gate read by the story book, collection, status panel and shop handlers. When it is
        /// false they return without acting. OnOpenStatusPanel skips the gate only while
        /// isTutorialAllowOpenStatusPanel is set.
        /// </summary>
        public bool allowUIButtonInput = true;
        public ProfileScreen profileScreenMC;
        public ProfileScreen profileScreenEnemy;
        public NewCharacterScreen newCharacterScreen;
        public IngameDialog ingameDialog;

        public GameObject topPanel;
        public GameObject bottomPanel;
        public UIPanel transitionPanel;
        public UIPanel foregroundPanel;
        public UILabel levelText;
        public UILabel expText;

        public UILabel mcUnlockedLabel;
        public UILabel enemyUnlockedLabel;
        public UILabel genericUnlockedLabel;
        public UILabel totalUnlockedLabel;

        public UISlider expSlider;

        public UITexture dailyTex;
        public UIScrollView storyList;
        public UIScrollView collectionScrollView;
        public GameObject storyPage1;
        public GameObject storyPage2;
        public GameObject storyNextButton;
        public GameObject storyListScreen;
        public GameObject collectionScreen;
        public Transform storyListStartPos;
        public Transform collectionStartPos;
        public UITexture tabBG;
        public UITexture collectionBG;
        public UITexture collectionBorder;
        public GameObject collectionNextPage;
        public GameObject collectionPrevPage;

        public AudioClip buttonSound;
        public AudioClip newCharacterSound;
        public AudioClip talkFrameSound;
        public AudioClip levelUpSound;
        public AudioClip pheromoneSound;

        public GameObject unlockPictureScreen;
        public UITexture unlockPictureSprite;
        public UI2DSprite storyBookButtonSprite;
        public UI2DSprite collectionButtonSprite;
        public GameObject collectionCompRate1;
        public GameObject collectionCompRate2;
        public Sprite collectionSprite;
        public Sprite storyBookSprite01;
        public Sprite storyBookSprite02;
        public UITexture backgroundSprite;

        public UITexture backgroundSpriteIOS;
        public UITexture backgroundSpriteAndroid;

        public GameObject storyListItemPrefab;
        public GameObject collectionItemPrefab;
        public UITexture endingObject;

        /// <summary>
        /// A single AudioSource carries both the background music (clip, Play, Pause) and the
        /// one-shot effects from PlaySound.
        /// </summary>
        public AudioSource audio;
        public GameObject blackPanel;
        public StatusPanel statusPanel;
        public UITexture pheromoneTexture;
        public UILabel cologneQuantity;
        public UI2DSprite x2Sprite;
        public UI2DSprite rareSprite;
        public UI2DSprite x3Sprite;
        public UI2DSprite superrareSprite;
        public GameObject shopPage;

        public GameObject bottomAd;
        public GameObject inputBlocker;
        public GameObject wallAd;
        public UITexture wallAdButtonTexture;
        public GameObject lineStickerButton;
        public UITexture headerTexture;

        public UniWebView uniWebView;

        /// <summary>
        /// Collection tab from 0 to 5: 0–2 are the three tabs of book 1 and 3–5 the same tabs of
        /// book 2. FillCollection writes it. The tab handlers, the page buttons and
        /// UnlockPercentage read it to stay in the current book.
        /// </summary>
        private int _currentTab;
        /// <summary>
        /// Touch-gameplay state captured when the wall ad opens and restored when it closes, so
        /// closing the ad never turns touch on if it was off before.
        /// </summary>
        private bool _savedEnableTouchGameplayState;

        public bool isTutorialRunning = false;
        public bool isTutorial2Running = false;

        public bool isTutorialAllowOpenStatusPanel = false;
        public bool isTutorialAllowUsingPheromone = false;
        public bool isTutorialAllowClosingStatusPanel = false;

        // Inter Ad
        private int numberOfTimesBackToGame = 0;
        /// <summary>
        /// Stays false until the first interstitial from returning to play has been shown. While
        /// false, numberOfTimesBackToGame is compared with FirstInterAdWhenBackToGame; after that
        /// it is compared with FrequencyInterAdWhenBackToGame.
        /// </summary>
        private bool boolOfFirstInterAdWhenBackToGame;


        private static UIController _singleton;
        /// <summary>
        /// Last BGM name given to PlayMusic. It survives StopMusic, so a later call to PlayMusic
        /// with no name restarts the same track.
        /// </summary>
        private string _currentSong = string.Empty;

        public static UIController Instance
        {
            get
            {
                return _singleton;
            }
        }

        /// <summary>
        /// True while a clip is assigned. StopMusic clears the clip and so makes this false;
        /// PauseMusic keeps the clip, so this stays true.
        /// </summary>
        public bool IsBGMSet
        {
            get
            {
                return audio.clip != null;
            }
        }

        public bool IsStoryListMenuOpen
        {
            get
            {
                return storyListScreen.activeSelf;
            }
        }

        /// <summary>
        /// Backed by a flag rather than collectionScreen.activeSelf. EnableCollectionScreen is the
        /// one place that sets the flag and the object together.
        /// </summary>
        public bool IsCollectionMenuOpen
        {
            get
            {
                return _isCollectionMenuOpen;
            }
        }

        // Temp storage
        public PictureLockButton unlock1;
        public PictureLockButton unlock2;

        /// <summary>
        /// Unity runs Awake before Start, so other components can already use Instance or G.UI from
        /// their own Start.
        /// </summary>
        void Awake()
        {
            _singleton = this;
            G.UI = this;
        }

        void Start()
        {
            G.Profile.OnExpIncrease += ShowIngameDialogByExp;
            // The increase amount is ignored; any cologne change redraws the whole stat panel.
            G.Profile.OnCologneQuantityUpdate += (quantityIncrease) =>
            {
                UpdatePlayerStatPanel();
            };

            UpdatePlayerStatPanel();


            // NGUITools.soundVolume is also the volume PlaySound passes to PlayOneShot, so setting
            // it to zero here silences every effect.
            if (G.Profile.SoundOn)
            {
                NGUITools.soundVolume = GameMaster.DEFAULT_SOUND_VOLUMNE;
            }
            else
            {
                NGUITools.soundVolume = 0f;
            }

            if (G.Profile.DailyPheromone)
            {
                dailyTex.gameObject.SetActive(true);
            }
            else
            {
                dailyTex.gameObject.SetActive(false);
            }

            uniWebView.SetShowSpinnerWhenLoading(true);
            // Android reports the back key as key code 4, so the hardware back button closes the
            // wall ad while the web view is in front. The web view's own back navigation is
            // switched off just below.
            uniWebView.OnReceivedKeyCode += (webView, keyCode) =>
            {
                if (keyCode == 4)
                {
                    OnCloseWallAd();
                }
            };
            uniWebView.backButtonEnable = false;
            // Only URLs whose scheme was registered through AddUrlScheme in OnOpenWallAd reach
            // this handler.
            uniWebView.OnReceivedMessage += OnUni_ReceivedMessage;

            // The sticker button is shown only in mode 1. Below LineStickerFromThisLv it is hidden
            // again. In any other mode ShowLineStickerButton leaves it alone.
            lineStickerButton.SetActive(G.Profile.LineStickerMode == 1);

            if (G.Profile.CurrentLevel < G.Profile.LineStickerFromThisLv)
            {
                ShowLineStickerButton(false);
            }

            // Picks the wall ad variant now, so the button texture and URL are set before the
            // first open.
            SelectWallAd();
            StartCoroutine(stopIndicator());

        }

        IEnumerator stopIndicator()
        {
            Handheld.StopActivityIndicator();
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Store links are opened through the operating system instead of inside the web view. Any
        /// other message is only logged.
        /// </summary>
        void OnUni_ReceivedMessage(UniWebView webview, UniWebViewMessage message)
        {
            Debug.LogError("Scheme: " + message.scheme + ", path: " + message.path);
            if (message.scheme == "market" || message.path.Contains("play.google.com"))
            {
                StartCoroutine(OpenUrl(message.rawMessage));
            }
        }

        /// <summary>
        /// Application.OpenURL hands the URL to the operating system, which picks the app that
        /// opens it.
        /// </summary>
        IEnumerator OpenUrl(string url)
        {
            Application.OpenURL(url);
            yield return null;
        }

        void Update()
        {
            // Escape is how Unity reports the Android back button. Each active overlay is checked
            // separately, so one press can close both the wall ad and the special ad.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (wallAd.activeSelf)
                {
                    OnCloseWallAd();
                }

                if (G.Ad.specialAdContainer.activeSelf)
                {
                    G.Ad.SpecialAd_Back();
                }
            }

            // Brings back the daily indicator once DailyPheromone turns true. ActivateCologne
            // hides it again when the free daily use is spent.
            if (!dailyTex.gameObject.activeSelf && G.Profile.DailyPheromone)
            {
                dailyTex.gameObject.SetActive(true);
            }

        }

        void OnApplicationPause(bool pauseStatus)
        {

        }

        /// <summary>
        /// These show and hide helpers only toggle active state. Ads, touch gameplay and the
        /// interstitial counter are left to OpenScreen and CloseScreen.
        /// </summary>
        public void ShowUIPanel()
        {
            uiPanel.gameObject.SetActive(true);
        }

        public void HideUIPanel()
        {
            uiPanel.gameObject.SetActive(false);
        }

        public void HideTopPanel()
        {
            topPanel.gameObject.SetActive(false);
        }

        public void HideBottomPanel()
        {
            bottomPanel.gameObject.SetActive(false);
        }

        public void ShowBottomPanel()
        {
            bottomPanel.gameObject.SetActive(true);
        }

        public void ShowTopPanel()
        {
            topPanel.gameObject.SetActive(true);
        }

        public void HideStoryListScreen()
        {
            storyListScreen.SetActive(false);
        }

        public void ShowStoryListScreen()
        {
            storyListScreen.SetActive(true);
        }

        public void SetLevelText(int level)
        {
            levelText.text = level.ToString();
        }

        /// <summary>
        /// Clamps before display, so exp 120 with max 100 shows "100/100" and a full slider rather
        /// than overflowing.
        /// </summary>
        public void SetExp(int exp, int maxExp)
        {
            if (exp > maxExp)
                exp = maxExp;

            expText.text = exp.ToString() + "/" + maxExp.ToString();
            // Both values are cast to float, so 45 of 100 gives 0.45 instead of the integer result
            // 0.
            expSlider.value = ((float)exp / (float)maxExp);
        }

        public void DisplayBackground(int index)
        {
            // The index must lie within levelBGTextures on G.GM; an index outside it throws.
            backgroundSprite.mainTexture = G.GM.levelBGTextures[index];
        }

        public void ClearBackground()
        {
            backgroundSprite.mainTexture = null;
        }

        /// <summary>
        /// Loads a prefab named after the level number, so level 7 looks up
        /// "Prefabs/LevelForeground/7". The clone is created with no parent, leaving placement and
        /// destruction to the caller. Returns null when no prefab of that name exists.
        /// </summary>
        public GameObject AddForeGround(int level)
        {
            if (Resources.Load("Prefabs/LevelForeground/" + level) != null)
                return Instantiate(Resources.Load("Prefabs/LevelForeground/" + level)) as GameObject;
            else
                return null;
        }

        public void PlaySound(AudioClip clip, float volumeScale = 0.5f)
        {
            // Layers the clip over any music on the same source. The volume comes from
            // NGUITools.soundVolume.
            audio.PlayOneShot(clip, NGUITools.soundVolume);
        }

        /// <summary>
        /// With an empty name the last song is replayed. For example, PlayMusic("A"), then
        /// StopMusic, then PlayMusic() loads A again and starts it from the beginning. Any
        /// non-empty name becomes the new _currentSong.
        /// </summary>
        public void PlayMusic(string musicName = "")
        {
            if (musicName == string.Empty && _currentSong != string.Empty)
            {
                musicName = _currentSong;
            }
            else
            {
                _currentSong = musicName;
            }

            // Volume follows the BGM setting at the moment of the call. Changing the setting later
            // does not affect a track that is already playing through this method.
            if (G.Profile.BgmOn)
            {
                audio.volume = GameMaster.DEFAULT_MUSIC_VOLUMNE;
            }
            else
            {
                audio.volume = 0f;
            }

            // Resources.Load returns null for an unknown name, which leaves no clip and IsBGMSet
            // false.
            audio.clip = Resources.Load<AudioClip>("Audio/BGM/" + musicName);
            audio.Play();
        }

        public void StopMusic()
        {
            // Clearing the clip is what makes IsBGMSet report false after a stop.
            audio.clip = null;
            audio.Stop();
        }

        public void PauseMusic()
        {
            audio.Pause();
        }

        public void ResumeMusic()
        {
            audio.Play();
        }

        public void TransitionFadeIn(Action onComplete)
        {
            // Tweens from the panel's current alpha, not from 0, always over two seconds. A fade
            // started at alpha 0.5 therefore covers the remaining half at half the usual rate.
            DOTween.To(x => transitionPanel.alpha = x, transitionPanel.alpha, 1f, 2f)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    if (onComplete != null)
                        onComplete();
                });
        }

        public void TransitionFadeOut(Action onComplete = null)
        {
            // Mirror of TransitionFadeIn toward alpha 0. Here the callback is optional.
            DOTween.To(x => transitionPanel.alpha = x, transitionPanel.alpha, 0f, 2f)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    if (onComplete != null)
                        onComplete();
                });
        }

        /// <summary>
        /// Toggles the story list from its toolbar button. Closing goes through CloseScreen, which
        /// also counts as a return to play for interstitial ads.
        /// </summary>
        public void OnOpenStoryBook()
        {
            if (!allowUIButtonInput)
                return;

            if (IsStoryListMenuOpen)
            {
                G.GC.EnableTouchGameplay = true;
                G.UI.ShowTopPanel();
                CloseScreen();
            }
            else
            {
                G.GC.EnableTouchGameplay = false;
                G.UI.HideTopPanel();
                // Every opening rebuilds the list from scratch and starts on page 1.
                OpenScreen(1);
                FillStoryList(1);
            }
        }

        public void OnOpenCollectionBook()
        {

            if (!allowUIButtonInput)
                return;

            if (IsCollectionMenuOpen)
            {
                G.GC.EnableTouchGameplay = true;
                G.UI.ShowTopPanel();
                CloseScreen();
            }
            else
            {
                // While a character profile is open (reached from a collection entry), this button
                // closes everything and returns to play instead of reopening the collection.
                if (profileScreenEnemy.container.activeSelf == true || profileScreenMC.container.activeSelf == true)
                {
                    profileScreenEnemy.container.SetActive(false);
                    profileScreenMC.container.SetActive(false);
                    G.GC.EnableTouchGameplay = true;
                    G.UI.ShowTopPanel();
                    CloseScreen();
                }
                else
                {
                    G.GC.EnableTouchGameplay = false;
                    G.UI.HideTopPanel();
                    OpenScreen(0);
                    // Both calls read _currentTab, so the collection reopens on the book and tab
                    // used last. forceClear makes FillCollection rebuild even though the tab is
                    // unchanged.
                    UnlockPercentage();
                    FillCollection(_currentTab, true);
                }
            }
        }


        /// <summary>
        /// Fills the four percentage labels for the book of _currentTab. The float cast keeps
        /// fractions, so 7 of 9 gives 77.78, which the "N0" format shows as "78". The enemy maximum
        /// is multiplied by 3 in the denominator: 10 enemies are counted out of 30, and the total
        /// for 9 MC, 10 enemies and 5 generic is out of 9 + 30 + 5 = 44.
        /// </summary>
        private void UnlockPercentage()   //for update unlock percentage || and check game level
        {
            if (_currentTab < 3)  //Book 1
            {
                mcUnlockedLabel.text = ((float)G.Profile.MCBook1Unlocked * 100 / GameMaster.CurrentMaximumMCBook1).ToString("N0");
                enemyUnlockedLabel.text = ((float)G.Profile.EnemyBook1Unlocked * 100 / (GameMaster.CurrentMaximumEnemyBook1 * 3)).ToString("N0");
                genericUnlockedLabel.text = ((float)G.Profile.GenericBook1Unlocked * 100 / GameMaster.CurrentMaximumGenericBook1).ToString("N0");
                totalUnlockedLabel.text = ((float)G.Profile.TotalBook1Unlocked * 100 / (GameMaster.CurrentMaximumMCBook1 + GameMaster.CurrentMaximumEnemyBook1 * 3 + GameMaster.CurrentMaximumGenericBook1)).ToString("N0");
            }
            else  //Book 2
            {
                mcUnlockedLabel.text = ((float)G.Profile.MCBook2Unlocked * 100 / GameMaster.CurrentMaximumMCBook2).ToString("N0");
                enemyUnlockedLabel.text = ((float)G.Profile.EnemyBook2Unlocked * 100 / (GameMaster.CurrentMaximumEnemyBook2 * 3)).ToString("N0");
                genericUnlockedLabel.text = ((float)G.Profile.GenericBook2Unlocked * 100 / GameMaster.CurrentMaximumGenericBook2).ToString("N0");
                totalUnlockedLabel.text = ((float)G.Profile.TotalBook2Unlocked * 100 / (GameMaster.CurrentMaximumMCBook2 + GameMaster.CurrentMaximumEnemyBook2 * 3 + GameMaster.CurrentMaximumGenericBook2)).ToString("N0");
            }

            // Change for page 2

            if (G.Profile.CurrentLevel < 16)            //Book page no change
            {
                collectionCompRate1.SetActive(false);
                collectionCompRate2.SetActive(false);
                collectionNextPage.SetActive(false);
                collectionPrevPage.SetActive(false);
            }
            else if (_currentTab < 3)                  //To next book page
            {
                collectionCompRate1.SetActive(true);
                collectionCompRate2.SetActive(false);
                collectionNextPage.SetActive(true);
                collectionPrevPage.SetActive(false);
            }
            else                                       //To previous book page
            {
                collectionCompRate1.SetActive(false);
                collectionCompRate2.SetActive(true);
                collectionNextPage.SetActive(false);
                collectionPrevPage.SetActive(true);
            }
        }

        bool _isCollectionMenuOpen = false;

        /// <summary>
        /// Keeps _isCollectionMenuOpen and the screen's active state in step; IsCollectionMenuOpen
        /// reads the flag.
        /// </summary>
        void EnableCollectionScreen(bool isEnable)
        {
            _isCollectionMenuOpen = isEnable;
            collectionScreen.SetActive(isEnable);
        }

        /// <summary>
        /// Has an effect only in sticker mode 1; in other modes the button's state is left as Start
        /// set it.
        /// </summary>
        void ShowLineStickerButton(bool isShow)
        {
            if (G.Profile.LineStickerMode == 1)
            {
                lineStickerButton.SetActive(isShow);
            }
        }

        /// <summary>
        /// Switches to one menu by id: 0 collection, 1 story list, 2 MC profile, 3 enemy profile, 4
        /// shop. Any other id does nothing. Each branch first closes an open status panel, then
        /// turns off touch gameplay, deactivates the other screens and sets the ads. The helper
        /// that closes the status panel re-enables touch, which is why touch is turned off again
        /// after it.
        /// </summary>
        public void OpenScreen(int menuId)
        {
            if (menuId == 0) // Collection
            {
                if (statusPanel.gameObject.activeSelf)
                {
                    // Takes one off the counter because closing the status panel below adds one
                    // back from the interstitial level on. Switching straight from the status panel
                    // to this screen therefore doesn't count as a return to the game.
                    if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
                    {
                        numberOfTimesBackToGame--;
                    }
                    OnCloseStatusPanelAndEnableTouchGameplay();
                }
                G.GC.EnableTouchGameplay = false;
                EnableCollectionScreen(true);
                storyListScreen.SetActive(false);
                profileScreenMC.container.SetActive(false);
                profileScreenEnemy.container.SetActive(false);
                unlockPictureScreen.SetActive(false);
                shopPage.SetActive(false);
                // Gives the collection button storyBookSprite02 and resets the story button to
                // storyBookSprite01. Each sprite is also written to the UIButton's normalSprite2D
                // so that the button keeps it on its next state change.
                collectionButtonSprite.sprite2D = storyBookSprite02;
                collectionButtonSprite.GetComponent<UIButton>().normalSprite2D = storyBookSprite02;
                storyBookButtonSprite.sprite2D = storyBookSprite01;
                storyBookButtonSprite.GetComponent<UIButton>().normalSprite2D = storyBookSprite01;
                // Menus keep the banner and icon ads visible; only the shop branch hides all ads.
                G.Ad.ShowBannerAd(true);
                G.Ad.ShowIconAd(true, true);
                ShowLineStickerButton(false);
            }
            else if (menuId == 1) // Story List
            {
                if (statusPanel.gameObject.activeSelf)
                {
                    if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
                    {
                        numberOfTimesBackToGame--;
                    }
                    OnCloseStatusPanelAndEnableTouchGameplay();
                }
                G.GC.EnableTouchGameplay = false;
                EnableCollectionScreen(false);
                storyListScreen.SetActive(true);
                unlockPictureScreen.SetActive(false);
                profileScreenMC.container.SetActive(false);
                profileScreenEnemy.container.SetActive(false);
                shopPage.SetActive(false);
                collectionButtonSprite.sprite2D = collectionSprite;
                collectionButtonSprite.GetComponent<UIButton>().normalSprite2D = collectionSprite;
                storyBookButtonSprite.sprite2D = storyBookSprite02;
                storyBookButtonSprite.GetComponent<UIButton>().normalSprite2D = storyBookSprite02;
                // At level 15 or below the story list's next-page button is deactivated.
                if (G.Profile.CurrentLevel <= 15)
                {
                    storyNextButton.SetActive(false);
                }
                G.Ad.ShowBannerAd(true);
                G.Ad.ShowIconAd(true, true);
                ShowLineStickerButton(false);
            }
            else if (menuId == 2) // Character Profile
            {
                if (statusPanel.gameObject.activeSelf)
                {
                    if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
                    {
                        numberOfTimesBackToGame--;
                    }
                    OnCloseStatusPanelAndEnableTouchGameplay();
                }
                G.GC.EnableTouchGameplay = false;
                EnableCollectionScreen(false);
                // EnableCollectionScreen(false) has already set this object inactive; the explicit
                // call leaves the same state.
                collectionScreen.SetActive(false);
                storyListScreen.SetActive(false);
                unlockPictureScreen.SetActive(false);
                profileScreenMC.container.SetActive(true);
                profileScreenEnemy.container.SetActive(false);
                shopPage.SetActive(false);
                G.Ad.ShowBannerAd(true);
                G.Ad.ShowIconAd(true, true);
                ShowLineStickerButton(false);
            }
            else if (menuId == 3) // Enemy Profile
            {
                if (statusPanel.gameObject.activeSelf)
                {
                    if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
                    {
                        numberOfTimesBackToGame--;
                    }
                    OnCloseStatusPanelAndEnableTouchGameplay();
                }
                G.GC.EnableTouchGameplay = false;
                EnableCollectionScreen(false);
                collectionScreen.SetActive(false);
                storyListScreen.SetActive(false);
                unlockPictureScreen.SetActive(false);
                profileScreenMC.container.SetActive(false);
                profileScreenEnemy.container.SetActive(true);
                shopPage.SetActive(false);
                G.Ad.ShowBannerAd(true);
                G.Ad.ShowIconAd(true, true);
                ShowLineStickerButton(false);
            }
            else if (menuId == 4) // Shop page
            {
                if (statusPanel.gameObject.activeSelf)
                {
                    if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
                    {
                        numberOfTimesBackToGame--;
                    }
                    OnCloseStatusPanelAndEnableTouchGameplay();
                }
                G.GC.EnableTouchGameplay = false;
                EnableCollectionScreen(false);
                storyListScreen.SetActive(false);
                unlockPictureScreen.SetActive(false);
                profileScreenMC.container.SetActive(false);
                profileScreenEnemy.container.SetActive(false);
                shopPage.SetActive(true);
                // The shop is the one menu that hides every ad. CloseScreen brings them all back.
                G.Ad.ShowAllAd(false);
                ShowLineStickerButton(false);
            }
        }


        /// <summary>
        /// Returns from any menu to play. It resets both toolbar sprites, hides every menu screen,
        /// restores ads and the top panel, and re-enables touch. It then counts a return for the
        /// interstitial schedule.
        /// </summary>
        private void CloseScreen()
        {
            storyBookButtonSprite.sprite2D = storyBookSprite01;
            storyBookButtonSprite.GetComponent<UIButton>().normalSprite2D = storyBookSprite01;
            collectionButtonSprite.sprite2D = collectionSprite;
            collectionButtonSprite.GetComponent<UIButton>().normalSprite2D = collectionSprite;
            EnableCollectionScreen(false);
            storyListScreen.SetActive(false);
            shopPage.SetActive(false);
            unlockPictureScreen.SetActive(false);
            // The sticker button comes back only from LineStickerFromThisLv on, and only in mode 1
            // through ShowLineStickerButton.
            if (G.Profile.CurrentLevel >= G.Profile.LineStickerFromThisLv)
            {
                ShowLineStickerButton(true);
            }
            G.Ad.ShowAllAd(true);
            if (G.UI.statusPanel.gameObject.activeSelf)
            {
                // ShowAllAd runs first; the icon ad is then set again when the status panel is
                // still open.
                G.Ad.ShowIconAd(true, true);
            }
            ShowTopPanel();
            G.GC.EnableTouchGameplay = true;


            //Inter Ad
            if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
            {
                // Example with FirstInterAdWhenBackToGame 3 and FrequencyInterAdWhenBackToGame 2.
                // Returns 1 and 2 show nothing; the 3rd shows the first ad, sets the flag and
                // resets the count. After that every 2nd return shows one.
                // OnCloseStatusPanelAndEnableTouchGameplay shares this counter and flag.
                numberOfTimesBackToGame++;
                if (!boolOfFirstInterAdWhenBackToGame)
                {
                    if (numberOfTimesBackToGame >= G.Profile.FirstInterAdWhenBackToGame)
                    {
                        boolOfFirstInterAdWhenBackToGame = true;
                        numberOfTimesBackToGame = 0;
                        G.Ad.ShowInterAd();
                    }
                }
                else
                {
                    if (numberOfTimesBackToGame >= G.Profile.FrequencyInterAdWhenBackToGame)
                    {
                        numberOfTimesBackToGame = 0;
                        G.Ad.ShowInterAd();
                    }
                }
            }
        }

        /// <summary>
        /// Each tab handler keeps the current book: tab 1 maps to 0 in book 1 and to 3 in book 2.
        /// Tabs 2 and 3 follow the same pattern with 1/4 and 2/5.
        /// </summary>
        public void OnTab01Click()
        {
            if (_currentTab > 2)
            {
                FillCollection(3);
            }
            else
            {
                FillCollection(0);
            }
        }

        public void OnTab02Click()
        {

            if (_currentTab > 2)
            {
                FillCollection(4);
            }
            else
            {
                FillCollection(1);
            }
        }

        public void OnTab03Click()
        {
            if (_currentTab > 2)
            {
                FillCollection(5);
            }
            else
            {
                FillCollection(2);
            }
        }

        /// <summary>
        /// Rebuilds the collection grid for one tab. It destroys the old items, sets the border
        /// colour and backgrounds, then adds one item for each matching character in a
        /// three-per-row layout and wires its click.
        /// </summary>
        private void FillCollection(int tab = 0, bool forceClear = false)
        {
            // Clicking the tab already shown does nothing unless forceClear is set.
            if (forceClear == false && _currentTab == tab)
                return;

            _currentTab = tab;
            int type = 0;
            // The character type is the tab within its book: tab 4 gives type 1, the same as tab
            // 1.
            if (tab > 2)
            {
                type = tab - 3;
            }
            else
            {
                type = tab;
            }

            List<GameObject> toClear = new List<GameObject>();

            foreach (GenericScrollItem item in collectionScrollView.transform.GetComponentsInChildren<GenericScrollItem>())
            {
                toClear.Add(item.gameObject);
            }

            toClear.ForEach(child =>
            {
                // Unity's Destroy takes effect at the end of the frame, so the old items still
                // exist while the new ones are added below.
                Destroy(child);
            });

            Vector3 pos = collectionStartPos.position;
            Vector3 nextRowStartPos = collectionStartPos.position;

            Color borderColor = Color.white;
            // Tabs 0–2 use the book 1 colours and 3–5 darker versions of the same hues. Any other
            // tab keeps white.
            switch (tab)
            {
                case 0:
                    borderColor = new Color(255f / 255f, 86f / 255f, 116f / 255f);//normal pink
                    break;
                case 1:
                    borderColor = new Color(32f / 255f, 168f / 255f, 146f / 255f);//normal blue
                    break;
                case 2:
                    borderColor = new Color(101f / 255f, 101f / 255f, 101f / 255f);//normal gray
                    break;
                case 3:
                    borderColor = new Color(188f / 255f, 0f / 255f, 101f / 255f);//extension pink
                    break;
                case 4:
                    borderColor = new Color(0f / 255f, 109f / 255f, 135f / 255f);//extension blue
                    break;
                case 5:
                    borderColor = new Color(64f / 255f, 64f / 255f, 64f / 255f);//extension gray
                    break;
            }

            collectionBorder.color = borderColor;

            // The background is numbered from 1: tab 0 loads BG_1 and tab 5 loads BG_6.
            tabBG.mainTexture = Resources.Load<Texture2D>("Textures/Collection/BG_" + (tab + 1));

            if (tab < 3)
            {
                collectionBG.mainTexture = Resources.Load<Texture2D>("Textures/Collection/bookSubFrame1");
            }
            else
            {
                collectionBG.mainTexture = Resources.Load<Texture2D>("Textures/Collection/bookSubFrame4");
            }

            int amount = 0;
            foreach (CharacterData item in G.GM.characterData.Characters)
            {
                // Keeps characters of this tab's type whose Book contains the page prefix. Tab 3
                // looks for "4_" in Book.
                if (item.Type == type && item.Book.Contains((tab + 1) + "_"))
                {
                    amount++;

                    var child = NGUITools.AddChild(collectionScrollView.gameObject, collectionItemPrefab);
                    child.transform.position = pos;

                    GenericScrollItem genericItem = child.GetComponent<GenericScrollItem>();

                    // The unlock state is read once while the list is built. The click handler
                    // below uses this stored value, not the state at click time.
                    bool isUnlocked = G.Profile.IsCharacterUnlocked(type, item.ID);

                    if (isUnlocked)
                    {
                        genericItem.texture.mainTexture = Resources.Load<Texture2D>("Textures/Collection/book" + item.Book);
                    }
                    else
                    {
                        genericItem.texture.mainTexture = Resources.Load<Texture2D>("Textures/Collection/book" + item.Book + "Locked");
                    }

                    // Position and size overrides for particular IDs on particular tabs. Entry
                    // "24" on tab 3 is adjusted only when unlocked, so its locked image keeps the
                    // prefab's sizing.
                    if (tab == 0 && item.ID == "4")
                    {
                        genericItem.texture.transform.localPosition = new Vector3(10.37f, 0, 0);
                        genericItem.texture.width = 150;
                        genericItem.texture.height = 175;
                    }


                    if (tab == 3 && item.ID == "23")
                    {
                        genericItem.texture.transform.localPosition = new Vector3(-1f, 4.7f, 0f);
                        genericItem.texture.width = 176;
                        genericItem.texture.height = 176;
                    }
                    if (tab == 3 && item.ID == "24" && isUnlocked)
                    {
                        genericItem.texture.transform.localPosition = new Vector3(0f, 3.05f, 0f);
                        genericItem.texture.width = 142;
                        genericItem.texture.height = 177;
                    }

                    // The ID and type are stored as strings on the item.
                    genericItem.data1 = item.ID;
                    genericItem.data2 = item.Type.ToString();

                    if (type == 1)//show star for enemy
                    {
                        // Enemies get a star once their kill count has reached Unlock2.
                        if (item.Unlock2 <= G.Profile.GetKillCount(type, item.ID))
                        {
                            genericItem.SetStar(true);
                        }
                        else
                        {
                            genericItem.SetStar(false);
                        }
                    }

                    var characterId = item.ID;
                    // A locked type 0 entry only shows an alert. Every other type, locked or not,
                    // opens the enemy profile screen.
                    genericItem.onClick = () =>
                    {
                        if (type == 0)
                        {
                            if (isUnlocked == false)
                            {
                                NativeAlert.Show(string.Empty, Language.Get("MC_CannotView", "Alert"), Language.Get("Yes", "CommonStrings"),
                                    () =>
                                    {
                                    });
                                return;
                            }

                            OpenScreen(2);
                            profileScreenMC.ShowInfo(type, characterId);
                        }
                        else
                        {
                            OpenScreen(3);
                            profileScreenEnemy.ShowInfo(type, characterId);
                        }
                    };



                    // Row layout example. Item 1 sits at the start and records its nextRowPos.
                    // Items 2 and 3 each follow the previous item's nextItemPos. After item 3
                    // (amount 3, remainder 0) the position jumps back to the recorded row start,
                    // so item 4 begins the next row.
                    if (amount % 3 == 1)
                    {
                        nextRowStartPos = genericItem.nextRowPos.position;
                    }
                    if (amount % 3 == 0)
                    {
                        pos = nextRowStartPos;
                    }
                    else
                    {
                        pos = genericItem.nextItemPos.position;
                    }
                }
            }

            // Scrolls the rebuilt list back to its top.
            collectionScrollView.GetComponent<UIScrollBar>().value = 0;
        }

        /// <summary>
        /// Rebuilds one page of the story list. It shows the matching page object, destroys the old
        /// items, then chains one item for each story in the page's book, each placed at the
        /// previous item's nextItemPos.
        /// </summary>
        private void FillStoryList(int page = 1)
        {
            if (page == 2)
            {
                storyPage2.SetActive(true);
                storyPage1.SetActive(false);
            }
            else
            {
                storyPage1.SetActive(true);
                storyPage2.SetActive(false);
            }

            Transform startupPos = storyListStartPos;
            List<GameObject> toClear = new List<GameObject>();

            foreach (GenericScrollItem item in storyListScreen.GetComponentsInChildren<GenericScrollItem>())
            {
                toClear.Add(item.gameObject);
            }

            toClear.ForEach(child =>
            {
                // The start marker is kept even if it carries a GenericScrollItem; every other
                // item is destroyed.
                if (child.transform != storyListStartPos) Destroy(child);
            });

            // Page 1 reads storiesBook1 on G.GM and any other page reads storiesBook2.
            StoryCollection storySequences = (page == 1) ? G.GM.storiesBook1 : G.GM.storiesBook2;
            foreach (Story story in storySequences.StorySequences)
            {
                GameObject item = NGUITools.AddChild(storyList.gameObject, storyListItemPrefab);
                item.transform.position = startupPos.position;
                GenericScrollItem newItem = item.GetComponent<GenericScrollItem>();

                // Normal Story
                if (story.Type == "N")
                {
                    // A normal story is locked while its LevelUnlocked is above the current level.
                    // Locked entries get the locked texture and a click that only shows an alert.
                    if (story.LevelUnlocked > G.Profile.CurrentLevel)
                    {
                        newItem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/StoryList/storyListButtonLocked");
                        // Locked stories tied to level 15 or 26, unless marked AfterLevel, still
                        // show their title. AfterLevel entries show a fixed placeholder of
                        // question marks, and the rest show the number with a hidden title.
                        if ((story.LevelUnlocked == 15 || story.LevelUnlocked == 26) && story.AfterLevel == false)
                        {
                            newItem.Text = string.Format("第{0}話 {1}", story.Order, story.Title);
                            newItem.data1 = "N" + story.Order;
                        }
                        else if (story.AfterLevel)
                        {
                            newItem.Text = string.Format("  ？？？？？？？？？？？？？？？？？？？？？", story.Order);
                            newItem.data1 = "N" + story.Order;
                        }
                        else
                        {
                            newItem.Text = string.Format("第{0}話       ？？？      ", story.Order);
                            newItem.data1 = "N" + story.Order;
                        }

                        newItem.onClick = () =>
                        {
                            NativeAlert.Show(string.Empty, Language.Get("StoryNotUnlock", "Alert"), Language.Get("Yes", "CommonStrings"),
                                () =>
                                {
                                });
                        };
                    }
                    else
                    {
                        // Unlocked entries on page 2 switch to the blue button texture; page 1
                        // keeps the prefab's texture.
                        if (page == 2)
                            newItem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/StoryList/storyListButton_blue");

                        newItem.Text = string.Format("第{0}話 {1}", story.Order, story.Title);
                        newItem.data1 = "N" + story.Order;
                        // Declared inside the loop body, so each button's closure keeps its own
                        // story id.
                        string storyId = "N" + story.Order;
                        newItem.onClick = () =>
                        {
                            // The UI panel is hidden as soon as the talk screen starts. The talk
                            // screen's completion callback shows the panel again and leaves touch
                            // gameplay off, because the player is back in the story list.
                            G.Talk.StartTalkScreen(storyId, () =>
                            {
                                ShowUIPanel();
                                G.GC.EnableTouchGameplay = false;
                            }, false, true);
                            HideUIPanel();
                        };
                    }
                }
                //Extra Story
                else if (story.Type == "E")
                {
                    newItem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/StoryList/storyListButtonOtherStory");
                    // An extra story with an empty CharacterUnlocked gets the extra-story texture,
                    // but no text or click handler is assigned here.
                    if (story.CharacterUnlocked != string.Empty)
                    {
                        // The alert's hint text comes from the key "Story_E" plus the order, so E3
                        // reads "Story_E3".
                        if (!G.Profile.IsEnemiesUnlockedByResourceIds(story.CharacterUnlocked))
                        {
                            newItem.Text = string.Format("番外編{0}        ？？？      ", story.Order);
                            newItem.data1 = "E" + story.Order;
                            string unlockHintKey = "Story_E" + story.Order;
                            newItem.onClick = () =>
                            {
                                NativeAlert.Show(Language.Get("Story_UnlockTitle", "Alert"), Language.Get(unlockHintKey, "Alert"), Language.Get("Yes", "CommonStrings"),
                                    () =>
                                    {
                                    });
                            };
                        }
                        else
                        {
                            newItem.Text = string.Format("番外編{0} {1}", story.Order, story.Title);
                            newItem.data1 = "E" + story.Order;
                            string storyId = "E" + story.Order;
                            newItem.onClick = () =>
                            {
                                G.Talk.StartTalkScreen(storyId, () =>
                                {
                                    ShowUIPanel();
                                    G.GC.EnableTouchGameplay = false;
                                }, false, true);
                                HideUIPanel();
                            };
                        }
                    }

                }
                //Special Story
                else if (story.Type == "S")
                {
                    // A special story must pass every requirement that is set. LevelUnlocked 0 and
                    // an empty CharacterUnlocked each mean no such requirement, and the
                    // book-completion flags add further checks.
                    bool unlocked = true;

                    if (story.LevelUnlocked != 0)
                    {
                        unlocked = unlocked && G.Profile.CurrentLevel >= story.LevelUnlocked;
                    }

                    if (story.CharacterUnlocked != string.Empty)
                    {
                        unlocked = unlocked && G.Profile.IsEnemiesUnlockedByResourceIds(story.CharacterUnlocked);
                    }

                    if (story.CompleteBook1)
                    {
                        // Needs an exact match with the sum of the maximums, enemies counted ×3 as
                        // in the total shown in UnlockPercentage.
                        unlocked = unlocked && (G.Profile.TotalBook1Unlocked == GameMaster.CurrentMaximumEnemyBook1 * 3 + GameMaster.CurrentMaximumGenericBook1 + GameMaster.CurrentMaximumMCBook1);
                    }

                    if (story.CompleteBook2)
                    {
                        // Same exact-total check for book 2.
                        unlocked = unlocked && (G.Profile.TotalBook2Unlocked == GameMaster.CurrentMaximumEnemyBook2 * 3 + GameMaster.CurrentMaximumGenericBook2 + GameMaster.CurrentMaximumMCBook2);
                    }

                    // Locked specials show no text at all, and their hint key is "Story_S" plus
                    // the order.
                    if (unlocked == false)
                    {
                        newItem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/StoryList/storyListButtonSecretLocked");
                        newItem.Text = string.Empty;
                        newItem.data1 = "S" + story.Order;
                        string unlockHintKey = "Story_S" + story.Order;
                        newItem.onClick = () =>
                        {
                            NativeAlert.Show(Language.Get("Story_UnlockTitle", "Alert"), Language.Get(unlockHintKey, "Alert"), Language.Get("Yes", "CommonStrings"), 
                                () =>
                            {
                            });
                        };
                    }
                    else
                    {
                        newItem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/StoryList/storyListButtonSecret");
                        newItem.Text = string.Format("特別編{0} {1}", story.Order, story.Title);
                        newItem.data1 = "S" + story.Order;
                        string storyId = "S" + story.Order;
                        newItem.onClick = () =>
                        {
                            // Same flow as the other entries, except the last argument to
                            // StartTalkScreen is false here.
                            G.Talk.StartTalkScreen(storyId, () =>
                            {
                                ShowUIPanel();
                                G.GC.EnableTouchGameplay = false;
                            }, false, false);
                            HideUIPanel();
                        };
                    }

                }

                startupPos = newItem.nextItemPos;
            }
            // Scrolls the rebuilt list back to its top.
            storyList.GetComponent<UIScrollBar>().value = 0;
        }

        public void SetForegroundAlpha(float alpha)
        {
            foregroundPanel.alpha = alpha;
        }

        /// <summary>
        /// lockNo 1 loads the first picture and 2 the second. Any other value shows the screen with
        /// whatever texture it had before.
        /// </summary>
        public void ShowUnlockPic(string bookId, int lockNo)
        {
            unlockPictureScreen.SetActive(true);
            if (lockNo == 1)
                unlockPictureSprite.mainTexture = Resources.Load<Texture2D>("Textures/UnlockPictures/charaPic" + bookId);
            if (lockNo == 2)
                unlockPictureSprite.mainTexture = Resources.Load<Texture2D>("Textures/UnlockPictures/secondCharaPic" + bookId);
        }

        public void UnlockPicBackButton_OnClick()
        {
            unlockPictureScreen.SetActive(false);
        }

        /// <summary>
        /// Subscribed to OnExpIncrease in Start. The increase itself is ignored; the profile's
        /// total CurrentExp is compared with the next dialog's TriggerExp. At most one dialog shows
        /// per call, so passing several thresholds at once shows the rest on later gains.
        /// </summary>
        public void ShowIngameDialogByExp(int expIncrease)
        {
            LevelSequences ls = G.GM.GetLevelSequences(G.Profile.DisplayLevel);

            IngameSequence ingame = G.Profile.GetCurrentIngameDialog();

            if (ingame != null && G.Profile.CurrentExp >= ingame.TriggerExp)
            {
                PlaySound(talkFrameSound);

                ingameDialog.Show(ingame.Text, ingame.Portrait, 3, true, 32, null);

                // Advancing right after showing keeps the same dialog from showing again on the
                // next gain.
                G.Profile.MoveToNextIngameDialog();
            }

            // Shows endingObject once at display level 15 or 26 when exp has reached 870; the
            // activeSelf check prevents repeats. At level 26 it also swaps in oldpicture2, while
            // level 15 keeps the texture already assigned.
            if (G.Profile.CurrentExp >= 870 && G.Profile.DisplayLevel == 15 && endingObject.gameObject.activeSelf == false)
            {
                endingObject.gameObject.SetActive(true);
            }
            else if (G.Profile.CurrentExp >= 870 && G.Profile.DisplayLevel == 26 && endingObject.gameObject.activeSelf == false)
            {
                endingObject.gameObject.SetActive(true);
                endingObject.mainTexture = Resources.Load<Texture2D>("Textures/oldpicture2");
            }
        }

        public void OnOpenStatusPanel()
        {
            // When the tutorial allows opening, every other check is skipped, allowUIButtonInput
            // included.
            if (isTutorialAllowOpenStatusPanel == false)
            {
                if (isTutorialRunning || isTutorial2Running || !allowUIButtonInput)
                {
                    return;
                }
            }

            blackPanel.SetActive(true);
            statusPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// The counter is raised before the allowUIButtonInput check. A close that is then refused
        /// still counts as a return to play and can still trigger an interstitial.
        /// </summary>
        public void OnCloseStatusPanelAndEnableTouchGameplay()
        {
            //Inter ad
            if (G.Profile.CurrentLevel >= G.Profile.InterAdWhenBackFromThisLv)
            {
                numberOfTimesBackToGame++;
                if (!boolOfFirstInterAdWhenBackToGame)
                {
                    if (numberOfTimesBackToGame >= G.Profile.FirstInterAdWhenBackToGame)
                    {
                        boolOfFirstInterAdWhenBackToGame = true;
                        numberOfTimesBackToGame = 0;
                        G.Ad.ShowInterAd();
                    }
                }
                else
                {
                    if (numberOfTimesBackToGame >= G.Profile.FrequencyInterAdWhenBackToGame)
                    {
                        numberOfTimesBackToGame = 0;
                        G.Ad.ShowInterAd();
                    }
                }
            }

            if (!G.UI.allowUIButtonInput)
            {
                return;
            }

            OnCloseStatusPanel(true);
        }

        /// <summary>
        /// During the second tutorial, before pheromone use is allowed, the panel refuses to close.
        /// Passing false leaves touch gameplay as it is, which ActivateCologne relies on.
        /// </summary>
        public void OnCloseStatusPanel(bool reEnableTouchGameplay = true)
        {
            if (G.UI.isTutorial2Running && G.UI.isTutorialAllowUsingPheromone == false)
            {
                return;
            }

            if (reEnableTouchGameplay == true)
            {
                G.GC.EnableTouchGameplay = true;
            }

            // Slides the panel to local Y 900 over a quarter second, then deactivates it and the
            // black backdrop. StopCoroutine with a name stops any coroutine of that name that this
            // component started by name.
            statusPanel.gameObject.transform.DOLocalMoveY(900, 0.25f).OnComplete(() =>
            {
                StopCoroutine("PlayCharacterUIAnim");
                blackPanel.gameObject.SetActive(false);
                statusPanel.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Runs the cologne effect. It closes the status panel without re-enabling touch, spends
        /// one use, fades the overlay in over 3 s, spawns enemies, then fades out over 3 s and
        /// re-enables touch. onComplete runs after about 6 s in total.
        /// </summary>
        public void ActivateCologne(Action onComplete = null)
        {
            OnCloseStatusPanel(false);

            pheromoneTexture.gameObject.SetActive(true);
            PlaySound(pheromoneSound);

            // The free daily use is spent before the paid stock and is saved straight away. While
            // the tutorial allows pheromone use, nothing is spent at all.
            if (G.Profile.DailyPheromone == true && !isTutorialAllowUsingPheromone)
            {
                G.Profile.DailyPheromone = false;
                G.Profile.Save();
                dailyTex.gameObject.SetActive(false);
            }
            else if (!isTutorialAllowUsingPheromone)
            {
                G.Profile.pheromoneCologne -= 1;
            }

            G.GC.EnableTouchGameplay = false;
            G.Ad.ShowIconAd(false, false);
            DOTween.To(x => pheromoneTexture.alpha = x, 0, 1, 3)
                .OnComplete(() =>
                {
                    // Enemies spawn only after the overlay is fully opaque, and ads return at the
                    // same moment.
                    G.Spawn.SpawnEnemiesUsingPheromone();

                    G.Ad.ShowAllAd(true);

                    DOTween.To(x => pheromoneTexture.alpha = x, 1, 0, 3)
                        .OnComplete(() =>
                        {
                            pheromoneTexture.gameObject.SetActive(false);

                            G.GC.EnableTouchGameplay = true;

                            if (onComplete != null)
                                onComplete();
                        });
                });
        }

        public void OnOpenShopPage()
        {
            if (!allowUIButtonInput)
            {
                return;
            }

            // Touch is turned off here and again inside OpenScreen(4).
            G.GC.EnableTouchGameplay = false;
            OpenScreen(4);
        }

        public void OnCloseShopPage()
        {
            // Closing the shop goes through CloseScreen, so it also counts as a return to play for
            // interstitials.
            CloseScreen();
        }

        public void UpdatePlayerStatPanel()
        {
            // The "0" format shows the cologne count without decimals.
            cologneQuantity.text = G.Profile.pheromoneCologne.ToString("0");
            x2Sprite.gameObject.SetActive(G.Profile.UnlockedExpx2);
            x3Sprite.gameObject.SetActive(G.Profile.UnlockedExpx3);

            // Only one badge of each pair shows: the x3 badge hides x2, and the super rare badge
            // hides rare.
            if (x3Sprite.gameObject.activeSelf)
            {
                x2Sprite.gameObject.SetActive(false);
            }

            rareSprite.gameObject.SetActive(G.Profile.UnlockedRare);
            superrareSprite.gameObject.SetActive(G.Profile.UnlockedSuperRare);

            if (superrareSprite.gameObject.activeSelf)
            {
                rareSprite.gameObject.SetActive(false);
            }
        }

        public void ShowBannerAd(bool isShowing)
        {
            // Skips the call while G.Ad is not set.
            if (G.Ad != null)
            {
                G.Ad.ShowBannerAd(isShowing);
            }
        }

        public void Story_GotoPage2()
        {
            // Page switches rebuild the whole list for the requested page.
            FillStoryList(2);
        }

        public void Story_BacktoPage1()
        {
            FillStoryList(1);
        }


        public void Collection_GotoPage2()
        {
            // Assumes the current tab is in book 1: tab 1 becomes 4. UnlockPercentage runs after
            // FillCollection, so it reads the new tab and sets the arrows and rates to match.
            collectionNextPage.SetActive(false);
            collectionPrevPage.SetActive(true);
            FillCollection(_currentTab + 3);
            UnlockPercentage();
        }

        public void Collection_GotoPage1()
        {
            collectionNextPage.SetActive(true);
            collectionPrevPage.SetActive(false);
            // Reverse of Collection_GotoPage2: tab 4 becomes 1.
            FillCollection(_currentTab - 3);
            UnlockPercentage();
        }

        /// <summary>
        /// Opens the wall ad's web view over the game. It hides ads and saves and then disables
        /// touch gameplay; OnCloseWallAd restores both.
        /// </summary>
        public void OnOpenWallAd()
        {
            wallAd.SetActive(true);
            G.Ad.ShowAllAd(false);
            _savedEnableTouchGameplayState = G.GC.EnableTouchGameplay;
            G.GC.EnableTouchGameplay = false;

            // The top inset leaves about 17.5 % of the screen for the header. On a 1920-pixel-high
            // screen that is (int)(1920 × 0.1751026) = 336 pixels.
            int top = (int)(Screen.height * 0.1751026f);

            uniWebView.insets = new UniWebViewEdgeInsets(top, 1, 1, 1);
            uniWebView.backButtonEnable = false;

            // Registering "market" routes such links to OnUni_ReceivedMessage instead of loading
            // them in the page.
            uniWebView.AddUrlScheme("market");
            uniWebView.Show();
            // Loads whichever URL SelectWallAd chose last.
            uniWebView.Load();
        }

        public void SelectWallAd()
        {
            // Random.value lies in 0 to 1, so the rare variant is chosen about 5 % of the time.
            // The button texture, header and URL always change together.
            if (UnityEngine.Random.value <= 0.05f)
            {
                wallAdButtonTexture.mainTexture = Resources.Load<Texture2D>("Textures/wallAd/rareWallAd");
                headerTexture.mainTexture = Resources.Load<Texture2D>("Textures/wallAd/wallAdHeaderRare");
                uniWebView.url = RARE_WALL_AD_URL;
            }
            else
            {
                wallAdButtonTexture.mainTexture = Resources.Load<Texture2D>("Textures/wallAd/wallAd");
                headerTexture.mainTexture = Resources.Load<Texture2D>("Textures/wallAd/wallAdHeader");
                uniWebView.url = WALL_AD_URL;
            }
        }

        public void OnCloseWallAd()
        {
            wallAd.SetActive(false);
            uniWebView.Hide();
            // Restores the touch state saved in OnOpenWallAd.
            G.GC.EnableTouchGameplay = _savedEnableTouchGameplayState;
            G.Ad.ShowAllAd(true);
            // A new variant is drawn on every close, so the next open may show the other ad.
            SelectWallAd();
        }

        public void EnableUIButton(bool isEnable = true)
        {
            // Inverted: disabling UI buttons activates the input blocker object.
            inputBlocker.SetActive(!isEnable);
        }

        public void OnLineStickerClick()
        {
            // With the app installed, opens its sticker shop page for LineStickerShopId through a
            // deep link. Otherwise it opens the app's store page.
            if (IsAppInstalled("jp.naver.line.android"))
            {
                Application.OpenURL("line://shop/detail/" + G.Profile.LineStickerShopId);
            }
            else
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=jp.naver.line.android");
            }
        }

        /// <summary>
        /// Asks Android's PackageManager for a launch intent for the package through Unity's Java
        /// bridge. getLaunchIntentForPackage returns null when the package has no launch intent,
        /// for example when it is not installed. A thrown Java exception is logged, and the method
        /// then returns false as well.
        /// </summary>
        public bool IsAppInstalled(string bundleID)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
            Debug.Log(" ********LaunchOtherApp ");

            AndroidJavaObject launchIntent = null;
            //if the app is installed, no errors. Else, doing something else

            try
            {
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            }
            catch (Exception ex)
            {
                Debug.LogError("exception" + ex.Message);
            }

            if (launchIntent == null)
            {
                return false;
            }
            return true;
        }
    }

}
