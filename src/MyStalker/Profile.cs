/*
 * Holds the player's persistent progress and settings in one MonoBehaviour singleton: level,
 * experience, purchased boosts, cologne count, per-character unlock counts, sound toggles and
 * tutorial flags. It also copies remote-configurable settings out of G.GM. Awake loads those
 * settings, then restores the PlayerPrefs save, and only then does Update begin autosaving on a
 * timer. Purchase and unlock methods and the cologne setter write back through Save at once.
 * Level, experience and tutorial changes wait for the autosave or a later Save. Collection counts,
 * neighbour navigation and tracking reports all read the same three unlock tables, and each report
 * is marked by a PlayerPrefs key so it is not sent again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace MyStalker
{
    /// <summary>
    /// Singleton component. Awake must have run before any code reads G.Profile or Instance,
    /// because both are assigned there.
    /// </summary>
    public class Profile : MonoBehaviour
    {
        /// <summary>
        /// Store product identifiers matched in GiveItemBaseOnProductId. Each limited variant
        /// grants the same unlock as its regular product.
        /// </summary>
        public const string EXPX2 = "mystalker.expx2";
        public const string EXPX2Limited = "mystalker.expx2.limited";
        public const string EXPX3 = "mystalker.expx3";
        public const string JUZU = "mystalker.juzu";
        public const string RARE = "mystalker.rare";
        public const string SUPER_RARE = "mystalker.superrare";
        public const string RARE_LIMITED = "mystalker.rare.limited";

        /// <summary>
        /// Cologne packs. Granting one adds a fixed amount to pheromoneCologne: 4, 10, 20 or 80 for
        /// packs 1 to 4.
        /// </summary>
        public const string PHEROMONE = "mystalker.pheromone1";
        public const string PHEROMONE2 = "mystalker.pheromone2";
        public const string PHEROMONE3 = "mystalker.pheromone3";
        public const string PHEROMONE4 = "mystalker.pheromone4";
        public bool isDisplayStartupMessage;

        /// <summary>
        /// Raised from the pheromoneCologne setter with the new total, before that setter saves.
        /// </summary>
        public Action<int> OnCologneQuantityUpdate;
        /// <summary>
        /// Raised by IncreaseExp with the amount added (3, 6 or 9), not the clamped total, so
        /// listeners get the increment even when the bar was already full.
        /// </summary>
        public Action<int> OnExpIncrease;
        /// <summary>
        /// Absolute level counter that keeps climbing past GameMaster.TOTAL_LEVEL; DisplayLevel
        /// folds it back into the range 1 to TOTAL_LEVEL.
        /// </summary>
        private int _currentLevel = 1;
        private int _currentExp = 0;
        /// <summary>
        /// Experience needed to finish the current level. LoadLevelData and the juzu methods set
        /// it, and IncreaseExp uses it as its cap. It is not saved and is rebuilt on load.
        /// </summary>
        private int _currentLevelUpExp;
        /// <summary>
        /// Position in the current level's in-game sequences. LoadLevelData rebuilds it from the
        /// saved experience, and MoveToNextIngameDialog advances it.
        /// </summary>
        private int _dialogIndex = 0;

        /// <summary>
        /// Seconds left until Update's next autosave. It is reset to GameMaster.AUTOSAVE_TIME after
        /// loading and after each autosave.
        /// </summary>
        private float _autosaveTimer = 10;
        private string _currentBackgroundSprite;

        /// <summary>
        /// Each table maps a character ID to a stored count, one table per type 0, 1 and 2. Having
        /// a key means that character is unlocked, and the value is what GetKillCount returns. Save
        /// writes each entry as prefix_ID.
        /// </summary>
        private Hashtable mcUnLockedList = new Hashtable();
        private Hashtable enemyUnLockedList = new Hashtable();
        private Hashtable genericUnLockedList = new Hashtable();

        /// <summary>
        /// LoadDataFromSave replaces this initializer; a fresh install with no saved key gets 0.
        /// </summary>
        private int _pheromoneCologne = 20;
        /// <summary>
        /// Stays false until LoadDataFromSave finishes, so Update cannot save a half-loaded profile
        /// over the stored one.
        /// </summary>
        private bool _isAutosave;
        private bool _unlockedExpx2 = false;
        private bool _unlockedExpx3 = false;
        private bool _unlockedRare = false;
        private bool _unlockedSuperRare = false;

        private bool _unlockedJuzu = false;

        /// <summary>
        /// Daily free-cologne flag. It is set when a calendar day has passed since the last save,
        /// and read through DailyPheromone, which hides it while the campaign is disabled.
        /// </summary>
        private bool _dailyPheromone = false;
        private bool _tutorial = false;
        private bool _tutorial2 = false;
        private bool _enableDailyPheromone = false;
        private bool _bgmOn = true;
        private bool _soundOn = true;
        private bool _itemSaleModeFirstTime;
        private bool _itemSaleModeForNon;
        private bool _itemSaleMode;

        /// <summary>
        /// Player toggle. The juzu's shortened level threshold applies only when this and
        /// _unlockedJuzu are both true.
        /// </summary>
        private bool _juzuOn = true;
        private bool _giveDoubleExpWhenClearOnce;
        private bool _giveRarePheromoneWhenClearTwice;

        private string _defaultShareText = string.Empty;

        private int _openUrlAlertMode;
        private string _openUrlAlertTitle = string.Empty;
        private string _openUrlAlertMessage = string.Empty;
        private string _openUrlAlertButtonTitle = string.Empty;
        /// <summary>
        /// LoadFromAppliData parses every ...FromThisLv and inter-ad frequency field, so these
        /// initializers hold only until Awake.
        /// </summary>
        private int _openUrlAlertFromThisLv = 2;
        private string _openUrlString = string.Empty;
        private int _lineStickerMode;
        private string _lineStickerShopId = string.Empty;
        private int _lineStickerFromThisLv = 8;

        private int _shareWhenLvUpMode;
        private string _shareWhenLvUpTitle;
        private string _shareWhenLvUpMessage;
        private string _shareWhenLvUpCancelButtonTitle;
        private string _shareWhenLvUpTwitterButtonTitle;
        private string _shareWhenLvUpFacebookButtonTitle;

        private int _askReviewMode;
        private string _askReviewUrl;
        private string _askReviewTitle;
        private string _askReviewMessage;
        private string _askReviewCancelButtonTitle;
        private string _askReviewButtonTitle;

        private int _interAdFromThisLv;
        private bool _iconAdMode;
        private bool _interAdFrameLabelHideMode;

        /// <summary>
        /// Read-only views of values that LoadFromAppliData parsed; this class does not interpret
        /// the mode numbers itself.
        /// </summary>
        public int LineStickerMode
        {
            get { return _lineStickerMode; }
        }
        public string LineStickerShopId
        {
            get { return _lineStickerShopId; }
        }
        public int LineStickerFromThisLv
        {
            get { return _lineStickerFromThisLv; }
        }

        private int _interAdWhenBackFromThisLv = 3;
        private int _firstInterAdWhenBackToGame = 4;
        private int _frequencyInterAdWhenBackToGame = 10;

        public int InterAdWhenBackFromThisLv
        {
            get { return _interAdWhenBackFromThisLv; }
        }
        public int FirstInterAdWhenBackToGame
        {
            get { return _firstInterAdWhenBackToGame; }
        }
        public int FrequencyInterAdWhenBackToGame
        {
            get { return _frequencyInterAdWhenBackToGame; }
        }

        public string OpenUrlString
        {
            get { return _openUrlString; }
        }
        public int OpenUrlAlertMode
        {
            get { return _openUrlAlertMode; }
        }
        public string OpenUrlAlertTitle
        {
            get { return _openUrlAlertTitle; }
        }
        public string OpenUrlAlertMessage
        {
            get { return _openUrlAlertMessage; }
        }
        public string OpenUrlAlertButtonTitle
        {
            get { return _openUrlAlertButtonTitle; }
        }
        public int OpenUrlAlertFromThisLv
        {
            get { return _openUrlAlertFromThisLv; }
        }

        /// <summary>
        /// Treats 0 as unset and falls back to 10 seconds: an app-data value of "0" still yields
        /// 10. A negative value passes through unchanged.
        /// </summary>
        public int AdReloadSeconds
        {
            get
            {
                if (_adReloadSeconds == 0)
                    return 10;
                return _adReloadSeconds;
            }
        }

        public int ShareWhenLvUpMode
        {
            get { return _shareWhenLvUpMode; }
        }
        public string ShareWhenLvUpTitle
        {
            get { return _shareWhenLvUpTitle; }
        }
        public string ShareWhenLvUpMessage
        {
            get { return _shareWhenLvUpMessage; }
        }
        public string ShareWhenLvUpCancelButtonTitle
        {
            get { return _shareWhenLvUpCancelButtonTitle; }
        }
        public string ShareWhenLvUpTwitterButtonTitle
        {
            get { return _shareWhenLvUpTwitterButtonTitle; }
        }
        public string ShareWhenLvUpFacebookButtonTitle
        {
            get { return _shareWhenLvUpFacebookButtonTitle; }
        }

        public bool IconAdMode
        {
            get { return _iconAdMode; }
        }
        public bool ItemSaleModeFirstTime
        {
            get { return _itemSaleModeFirstTime; }
        }

        public int AskReviewMode
        {
            get { return _askReviewMode; }
        }
        public string AskReviewTitle
        {
            get { return _askReviewTitle; }
        }
        public string AskReviewMessage
        {
            get { return _askReviewMessage; }
        }
        public string AskReviewCancelButtonTitle
        {
            get { return _askReviewCancelButtonTitle; }
        }
        public string AskReviewButtonTitle
        {
            get { return _askReviewButtonTitle; }
        }
        public string AskReviewUrl
        {
            get { return _askReviewUrl; }
        }
        public bool InterAdFrameLabelHideMode
        {
            get { return _interAdFrameLabelHideMode; }
        }

        public bool ItemSaleModeForNon
        {
            get { return _itemSaleModeForNon; }
        }
        public bool ItemSaleMode
        {
            get { return _itemSaleMode; }
        }
        public bool GiveDoubleExpWhenClearOnce
        {
            get { return _giveDoubleExpWhenClearOnce; }
        }
        public bool GiveRarePheromoneWhenClearTwice
        {
            get { return _giveRarePheromoneWhenClearTwice; }
        }

        public DateTime LastSaveTime
        {
            get { return _lastSaveTime; }
        }

        public int InterAdFromThisLv
        {
            get { return _interAdFromThisLv; }
        }

        public string DefaultShareText
        {
            get { return _defaultShareText; }
        }

        public bool EnableDailyPheromone
        {
            get { return _enableDailyPheromone; }
        }

        /// <summary>
        /// Replaced during Awake by the parsed adReloadSeconds app-data value.
        /// </summary>
        private int _adReloadSeconds = 10;
        public int AdConftxtReloadSeconds = 60;
        /// <summary>
        /// Maps a level number to a lower-cased, trimmed ad-mode string. It is filled from a flat
        /// key/value array in LoadFromAppliData and read through GetInterAdModeForLevel.
        /// </summary>
        private Hashtable _mArrayInterAdForEachLevel = new Hashtable();
        /// <summary>
        /// IDs of the enemies that were on screen at the last save, restored by LoadEnemyOnScreen.
        /// </summary>
        private List<string> _savedEnemies = new List<string>();
        /// <summary>
        /// Time of the last Save or, after loading, the stored last_log_time. It is compared by
        /// calendar date to decide the daily cologne grant.
        /// </summary>
        private DateTime _lastSaveTime = DateTime.Now;

        /// <summary>
        /// Replaces the list reference outright. Update snapshots on-screen enemies on its own only
        /// while this list is empty.
        /// </summary>
        public List<string> SavedEnemies
        {
            get { return _savedEnemies; }
            set { _savedEnemies = value; }
        }

        public bool Tutorial
        {
            get { return _tutorial; }
        }

        public bool Tutorial2
        {
            get { return _tutorial2; }
        }

        /// <summary>
        /// Gated by the campaign switch: while _enableDailyPheromone is false the getter reports
        /// false and the setter does nothing. Update and LoadDataFromSave write the field directly
        /// and bypass this gate, so the stored flag can turn true while the campaign is off.
        /// </summary>
        public bool DailyPheromone
        {
            get
            {
                if (!_enableDailyPheromone)
                    return false;
                return _dailyPheromone;
            }
            set
            {
                if (!_enableDailyPheromone)
                    return;
                _dailyPheromone = value;
            }
        }

        public bool BgmOn
        {
            get { return _bgmOn; }
            set { _bgmOn = value; }
        }

        public bool SoundOn
        {
            get { return _soundOn; }
            set { _soundOn = value; }
        }

        public bool UnlockedJuzu
        {
            get { return _unlockedJuzu; }
        }

        public bool JuzuOn
        {
            get { return _juzuOn; }
            set { _juzuOn = value; }
        }


        public bool UnlockedExpx2
        {
            get { return _unlockedExpx2; }
        }

        public bool UnlockedExpx3
        {
            get { return _unlockedExpx3; }
        }

        public bool UnlockedRare
        {
            get { return _unlockedRare; }
        }

        public bool UnlockedSuperRare
        {
            get { return _unlockedSuperRare; }
        }

        /// <summary>
        /// Every assignment notifies listeners and runs a full Save, so one pack purchase rewrites
        /// every PlayerPrefs key. The value is stored as given, negatives included.
        /// </summary>
        public int pheromoneCologne
        {
            get { return _pheromoneCologne; }
            set
            {
                _pheromoneCologne = value;
                if (OnCologneQuantityUpdate != null)
                    OnCologneQuantityUpdate(value);
                Save();
            }
        }


        public int DialogIndex
        {
            get { return _dialogIndex; }
        }

        public int CurrentLevelUpExp
        {
            get { return _currentLevelUpExp; }
        }

        public int CurrentLevel
        {
            get { return _currentLevel; }
        }


        /// <summary>
        /// Folds the absolute level into 1 to TOTAL_LEVEL, showing exact multiples as TOTAL_LEVEL
        /// instead of 0. If TOTAL_LEVEL were 20: level 20 shows 20, level 21 shows 1, and level 45
        /// shows 5.
        /// </summary>
        public int DisplayLevel
        {
            get
            {
                if (_currentLevel % GameMaster.TOTAL_LEVEL == 0)
                {
                    return GameMaster.TOTAL_LEVEL;
                }
                return _currentLevel % GameMaster.TOTAL_LEVEL;
            }
        }

        public int CurrentExp
        {
            get { return _currentExp; }
        }

        public int TotalCharacter
        {
            get { return G.GM.characterData.Characters.Length; }
        }

        /// <summary>
        /// Adds the raw main and generic entries to EnemyUnlocked, which scores up to three per
        /// enemy. This total can therefore exceed TotalCharacter.
        /// </summary>
        public int TotalUnlocked
        {
            get { return mcUnLockedList.Count + EnemyUnlocked + genericUnLockedList.Count; }
        }

        public int MCUnlocked
        {
            get { return mcUnLockedList.Count; }
        }

        /// <summary>
        /// Counts only enemies whose Book starts with '2' or '5'. Unlocked enemies in any other
        /// book are left out, even though enemyUnLockedList.Count would include them.
        /// </summary>
        public int EnemyUnlocked
        {
            get { return EnemyBook1Unlocked + EnemyBook2Unlocked; }
        }

        public int GenericUnlocked
        {
            get { return genericUnLockedList.Count; }
        }

        /// <summary>
        /// The first character of Book selects the book. For main characters it is '1' for book 1
        /// and '4' for book 2; enemies use '2' and '5', and generic characters '3' and '6'. Every
        /// character record needs a non-empty Book, since Book[0] is read for each one.
        /// </summary>
        public int MCBook1Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '1' && mcUnLockedList.ContainsKey(character.ID))
                    {
                        i++;
                    }
                }


                return i;
            }
        }

        public int MCBook2Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '4' && mcUnLockedList.ContainsKey(character.ID))
                    {
                        i++;
                    }
                }


                return i;
            }
        }

        /// <summary>
        /// Each unlocked book-1 enemy scores 1, plus 1 once its kill count reaches Unlock1 and 1
        /// more at Unlock2. With Unlock1 10, Unlock2 30 and 12 kills it scores 2. The kill count is
        /// read through G.Profile, which is this same object once Awake has run.
        /// </summary>
        public int EnemyBook1Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '2' && enemyUnLockedList.ContainsKey(character.ID))
                    {
                        i++;

                        int killCount = G.Profile.GetKillCount(character.Type, character.ID);

                        if (killCount >= character.Unlock1)
                        {
                            i++;
                        }
                        if (killCount >= character.Unlock2)
                        {
                            i++;
                        }
                    }
                }


                return i;
            }
        }

        /// <summary>
        /// Same three-tier scoring as EnemyBook1Unlocked, applied to enemies whose Book starts with
        /// '5'.
        /// </summary>
        public int EnemyBook2Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '5' && enemyUnLockedList.ContainsKey(character.ID))
                    {
                        i++;
                        int killCount = G.Profile.GetKillCount(character.Type, character.ID);

                        if (killCount >= character.Unlock1)
                        {
                            i++;
                        }
                        if (killCount >= character.Unlock2)
                        {
                            i++;
                        }
                    }
                }
                return i;
            }
        }

        public int GenericBook1Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '3' && genericUnLockedList.ContainsKey(character.ID))
                    {
                        i++;
                    }
                }
                return i;
            }
        }

        public int GenericBook2Unlocked
        {
            get
            {
                int i = 0;
                foreach (CharacterData character in G.GM.characterData.Characters)
                {
                    if (character.Book[0] == '6' && genericUnLockedList.ContainsKey(character.ID))
                    {
                        i++;
                    }
                }
                return i;
            }
        }

        /// <summary>
        /// CheckUnlockLevel compares this against the GameMaster maxima, with enemies counted three
        /// times, to decide whether book 1 is complete.
        /// </summary>
        public int TotalBook1Unlocked
        {
            get
            {
                return MCBook1Unlocked + EnemyBook1Unlocked + GenericBook1Unlocked;
            }
        }

        public int TotalBook2Unlocked
        {
            get
            {
                return MCBook2Unlocked + EnemyBook2Unlocked + GenericBook2Unlocked;
            }
        }

        /// <summary>
        /// Set in Awake, so the last Profile to wake wins. Instance is null before any Profile has
        /// woken.
        /// </summary>
        private static Profile _singleton;

        public static Profile Instance
        {
            get { return _singleton; }
        }

        /// <summary>
        /// Registers this object as both Instance and G.Profile before loading. Members such as
        /// EnemyBook1Unlocked and UnlockJuzu reach the profile through G.Profile. Loading here in
        /// Awake gives Start methods of objects loaded alongside it a populated profile.
        /// </summary>
        void Awake()
        {
            _singleton = this;
            G.Profile = this;
            LoadFromAppliData();
            LoadDataFromSave();
        }
        /// <summary>
        /// The first-launch report is keyed on first_log. That key is set right after the request
        /// starts, whether or not the request succeeds, so a failed report is not retried.
        /// CheckUnlockLevel then reports any newly reached unlocks.
        /// </summary>
        void Start()
        {
            if (!PlayerPrefs.HasKey("first_log"))
            {
                PlayerPrefs.SetInt("first_log", 1);
                StartCoroutine(ReportUnlock("http://tracking.example/first_log"));
                PlayerPrefs.Save();
            }

            CheckUnlockLevel();
        }


        /// <summary>
        /// Counts down only after LoadDataFromSave has enabled autosave.
        /// </summary>
        void Update()
        {
            if (_isAutosave)
            {
                _autosaveTimer -= Time.deltaTime;
                if (_autosaveTimer <= 0)
                {
                    // Using this method, only recalculate once per day.
                    if ((DateTime.Today - LastSaveTime.Date).TotalDays > 0)
                    {
                        // Any change of calendar date counts. A save at 23:59 followed by a check
                        // at 00:01 grants the flag, and the Save just below stamps today's date,
                        // so the same day cannot grant again. A clock set backwards gives a
                        // negative difference and no grant.
                        _dailyPheromone = true;
                    }

                    Save();
                    // This extra snapshot runs only while the restored SavedEnemies list is empty.
                    // SaveEnemyOnScreen does not change that list, so the extra call repeats on
                    // every autosave until something replaces SavedEnemies.
                    if (_savedEnemies.Count <= 0)
                    {
                        SaveEnemyOnScreen(G.GC.enemyList);
                    }
                    _autosaveTimer = GameMaster.AUTOSAVE_TIME;
                }
            }
        }

        /// <summary>
        /// Copies remote-configurable settings out of G.GM's app data. Integer keys go through
        /// int.Parse, so a non-numeric value throws and aborts Awake before the save is loaded.
        /// Flag keys count as true only for exactly "1" after trimming, except
        /// interAdFrameLabelHideMode, which is true for anything but "0".
        /// </summary>
        private void LoadFromAppliData()
        {
            _adReloadSeconds = int.Parse(G.GM.GetAppDataSingleValue("adReloadSeconds"));
            _iconAdMode = G.GM.GetAppDataSingleValue("iconAdMode").Trim() == "1" ? true : false;
            _enableDailyPheromone = G.GM.GetAppDataSingleValue("freePheromoneCampaign").Trim() == "1" ? true : false;
            _defaultShareText = G.GM.GetAppDataSingleValue("shareText");

            _itemSaleModeFirstTime = G.GM.GetAppDataSingleValue("itemSaleModeFirstTime").Trim() == "1" ? true : false;

            _interAdFromThisLv = int.Parse(G.GM.GetAppDataSingleValue("interAdFromThisLv"));
            _interAdFrameLabelHideMode = G.GM.GetAppDataSingleValue("interAdFrameLabelHideMode").Trim() == "0" ? false : true;
            _giveDoubleExpWhenClearOnce = G.GM.GetAppDataSingleValue("giveDoubleExpWhenClearOnce").Trim() == "1" ? true : false;
            _giveRarePheromoneWhenClearTwice = G.GM.GetAppDataSingleValue("giveRarePheromoneWhenClearTwice").Trim() == "1" ? true : false;
            _itemSaleModeForNon = G.GM.GetAppDataSingleValue("itemSaleModeForNon").Trim() == "1" ? true : false;
            _itemSaleMode = G.GM.GetAppDataSingleValue("itemSaleMode").Trim() == "1" ? true : false;
            _askReviewButtonTitle = G.GM.GetAppDataSingleValue("askReviewButtonTitle");
            _askReviewCancelButtonTitle = G.GM.GetAppDataSingleValue("askReviewCancelButtonTitle");
            _askReviewMessage = G.GM.GetAppDataSingleValue("askReviewMessage");
            _askReviewMode = int.Parse(G.GM.GetAppDataSingleValue("askReviewMode"));
            _askReviewTitle = G.GM.GetAppDataSingleValue("askReviewTitle");
            _askReviewUrl = G.GM.GetAppDataSingleValue("askReviewUrl");
            _shareWhenLvUpMode = int.Parse(G.GM.GetAppDataSingleValue("shareWhenLvUpMode"));
            _shareWhenLvUpTitle = G.GM.GetAppDataSingleValue("shareWhenLvUpTitle");
            _shareWhenLvUpMessage = G.GM.GetAppDataSingleValue("shareWhenLvUpMessage");
            _shareWhenLvUpCancelButtonTitle = G.GM.GetAppDataSingleValue("shareWhenLvUpCancelButtonTitle");
            _shareWhenLvUpTwitterButtonTitle = G.GM.GetAppDataSingleValue("shareWhenLvUpTwitterButtonTitle");
            _shareWhenLvUpFacebookButtonTitle = G.GM.GetAppDataSingleValue("shareWhenLvUpFacebookButtonTitle");
            _openUrlAlertMode = int.Parse(G.GM.GetAppDataSingleValue("openUrlAlertMode"));
            _openUrlAlertTitle = G.GM.GetAppDataSingleValue("openUrlAlertTitle");
            _openUrlAlertMessage = G.GM.GetAppDataSingleValue("openUrlAlertMessage");
            _openUrlAlertButtonTitle = G.GM.GetAppDataSingleValue("openUrlAlertButtonTitle");
            _openUrlString = G.GM.GetAppDataSingleValue("openUrlString");
            _openUrlAlertFromThisLv = int.Parse(G.GM.GetAppDataSingleValue("openUrlAlertFromThisLv"));
            _lineStickerMode = int.Parse(G.GM.GetAppDataSingleValue("lineStickerMode"));
            _lineStickerShopId = G.GM.GetAppDataSingleValue("lineStickerShopId");
            _lineStickerFromThisLv = int.Parse(G.GM.GetAppDataSingleValue("lineStickerFromThisLv"));
            _interAdWhenBackFromThisLv = int.Parse(G.GM.GetAppDataSingleValue("interAdWhenBackFromThisLv"));
            _firstInterAdWhenBackToGame = int.Parse(G.GM.GetAppDataSingleValue("firstInterAdWhenBackToGame"));
            _frequencyInterAdWhenBackToGame = int.Parse(G.GM.GetAppDataSingleValue("frequencyInterAdWhenBackToGame"));

            // The entry is a flat array of alternating keys and values. Each key is trimmed, its
            // first two characters are dropped, and the rest is parsed as the level. For example,
            // the pair "xx12" and " N " stores 12 mapped to "n". An odd-length array makes i + 1
            // run past the end, and a repeated level makes Hashtable.Add throw.
            string[] mArrayInterAdForEachLevel = G.GM.GetAppDataEntry("mArrayInterAdForEachLevel");
            for (int i = 0; i < mArrayInterAdForEachLevel.Length; i += 2)
            {
                int level = int.Parse(mArrayInterAdForEachLevel[i].Trim().Substring(2));
                string value = mArrayInterAdForEachLevel[i + 1].ToLower().Trim();

                _mArrayInterAdForEachLevel.Add(level, value);
            }

        }

        /// <summary>
        /// Levels missing from the table get "n". The int argument is boxed and matches the int
        /// keys stored by LoadFromAppliData.
        /// </summary>
        public string GetInterAdModeForLevel(int lvl)
        {
            if (!_mArrayInterAdForEachLevel.ContainsKey(lvl))
                return "n";
            return  (string) _mArrayInterAdForEachLevel[lvl];
        }
        
        /// <summary>
        /// Purchase unlocks persist immediately through Save. Calling one again is harmless because
        /// it only sets the flag to true.
        /// </summary>
        public void UnlockExpx2()
        {
            _unlockedExpx2 = true;
            Save();
        }

        public void UnlockExpx3()
        {
            _unlockedExpx3 = true;
            Save();
        }

        public void UnlockRarePheromone()
        {
            _unlockedRare = true;
            Save();
        }
        public void UnlockSuperRarePheromone()
        {
            _unlockedSuperRare = true;
            Save();
        }

        /// <summary>
        /// Unlocking also switches the juzu on and applies its 30-experience threshold at once
        /// through JuzuActivate, which does nothing from display level 15 up. It saves last.
        /// </summary>
        public void UnlockJuzu()
        {
            _unlockedJuzu = true;
            _juzuOn = true;
            G.Profile.JuzuActivate();
            Save();
        }



        /// <summary>
        /// Linear search by type and ID. When nothing matches it logs an error and returns null, so
        /// callers must handle null.
        /// </summary>
        public CharacterData GetCharacterData(int type, string id)
        {
            foreach (CharacterData character in G.GM.characterData.Characters)
            {
                if (character.Type == type && character.ID == id)
                {
                    return character;
                }
            }

            Debug.LogError("There is no character with this type and Id");
            return null;
        }

        /// <summary>
        /// Skips type-0 main characters and returns the first match in character-table order, or
        /// null after logging.
        /// </summary>
        public CharacterData GetNonMainCharacterDataByResourceId(string id)
        {
            foreach (CharacterData character in G.GM.characterData.Characters)
            {
                if (character.Type != 0 && character.ResourceId == id)
                {
                    return character;
                }
            }
            Debug.LogError("There is no non-main character with this resourceId " + id);
            return null;
        }

        /// <summary>
        /// Any typeId other than 0, 1 or 2 reports false.
        /// </summary>
        public bool IsCharacterUnlocked(int typeId, string id)
        {
            if (typeId == 0 && mcUnLockedList.Contains(id))
                return true;
            if (typeId == 1 && enemyUnLockedList.Contains(id))
                return true;
            if (typeId == 2 && genericUnLockedList.Contains(id))
                return true;

            return false;
        }

        /// <summary>
        /// Returns true only when every listed resource ID resolves to an unlocked enemy (type 1)
        /// or generic (type 2) character; a main character in the list yields false. Entries are
        /// not trimmed, so "a, b" looks up " b".
        /// </summary>
        public bool IsEnemiesUnlockedByResourceIds(string commaSeparateEnemies)
        {
            string[] enemies = commaSeparateEnemies.Split(',');

            foreach (string enemy in enemies)
            {
                CharacterData characterData = G.GM.GetCharacterDataByResourceId(enemy);

                if (characterData.Type == 1 && enemyUnLockedList.ContainsKey(characterData.ID))
                    continue;
                if (characterData.Type == 2 && genericUnLockedList.ContainsKey(characterData.ID))
                    continue;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Upserts the count into the table for the given type, so a repeated call overwrites the
        /// stored value rather than adding to it. An unknown typeId changes no table but still
        /// triggers a full Save.
        /// </summary>
        public void UnlockCharacter(int typeId, string id, int value)
        {
            if (typeId == 0)
            {
                if (!mcUnLockedList.Contains(id))
                {
                    mcUnLockedList.Add(id, value);
                }
                else
                {
                    mcUnLockedList[id] = value;
                }
            }
            else if (typeId == 1)
            {
                if (!enemyUnLockedList.Contains(id))
                {
                    enemyUnLockedList.Add(id, value);
                }
                else
                {
                    enemyUnLockedList[id] = value;
                }
            }
            else if (typeId == 2)
            {
                if (!genericUnLockedList.Contains(id))
                {
                    genericUnLockedList.Add(id, value);
                }
                else
                {
                    genericUnLockedList[id] = value;
                }
            }

            Save();
        }

        /// <summary>
        /// Returns a new list of IDs in Hashtable enumeration order, which is not sorted. An
        /// unknown type gives an empty list.
        /// </summary>
        public List<string> GetUnlockedCharacters(int typeId)
        {
            List<string> unlockedCharacters = new List<string>();

            if (typeId == 0)
            {
                foreach (string o in mcUnLockedList.Keys)
                {
                    unlockedCharacters.Add(o);
                }
            }
            else if (typeId == 1)
            {
                foreach (string o in enemyUnLockedList.Keys)
                {
                    unlockedCharacters.Add(o);
                }
            }
            else if (typeId == 2)
            {
                foreach (string o in genericUnLockedList.Keys)
                {
                    unlockedCharacters.Add(o);
                }
            }

            return unlockedCharacters;
        }

        /// <summary>
        /// Returns 0 both for a locked character and for an unknown type, so 0 alone cannot tell a
        /// locked character from an unlocked one with no kills.
        /// </summary>
        public int GetKillCount(int type, string id)
        {
            if (type == 0 && mcUnLockedList.Contains(id))
            {
                return (int)mcUnLockedList[id];
            }

            if (type == 1 && enemyUnLockedList.Contains(id))
            {
                return (int)enemyUnLockedList[id];
            }

            if (type == 2 && genericUnLockedList.Contains(id))
            {
                return (int)genericUnLockedList[id];
            }

            return 0;
        }

        /// <summary>
        /// Restores scalar state using fresh-install defaults: level 1, 0 experience, 0 cologne,
        /// sound and music on, juzu owned and switched off, tutorials unfinished. Level data is set
        /// up and autosave enabled only after every table is loaded.
        /// </summary>
        public void LoadDataFromSave()
        {
            _currentLevel = PlayerPrefs.GetInt("level", 1);
            _currentExp = PlayerPrefs.GetInt("exp", 0);
            _pheromoneCologne = PlayerPrefs.GetInt("pheromone_normal", 0);
            _unlockedExpx2 = PlayerPrefs.GetInt("exp_x2", 0) == 1 ? true : false;
            _unlockedExpx3 = PlayerPrefs.GetInt("exp_x3", 0) == 1 ? true : false;
            _unlockedRare = PlayerPrefs.GetInt("rare", 0) == 1 ? true : false;
            _unlockedSuperRare = PlayerPrefs.GetInt("super_rare", 0) == 1 ? true : false;
            _unlockedJuzu = PlayerPrefs.GetInt("juzu", 0) == 1 ? true : false;
            _soundOn = PlayerPrefs.GetInt("sound", 1) == 1 ? true : false;
            _bgmOn = PlayerPrefs.GetInt("bgm", 1) == 1 ? true : false;
            _dailyPheromone = PlayerPrefs.GetInt("daily", 1) == 1 ? true : false;
            _tutorial = PlayerPrefs.GetInt("tutorial", 0) == 1 ? true : false;
            _tutorial2 = PlayerPrefs.GetInt("tutorial2", 0) == 1 ? true : false;
            _juzuOn = PlayerPrefs.GetInt("juzu_on", 0) == 1 ? true : false;

            string lastSaveTime = PlayerPrefs.GetString("last_log_time", string.Empty);

            // With no saved time, on first run, the daily flag is cleared and the last time
            // becomes now, so the date check below cannot grant on first launch. Otherwise the
            // stored FILETIME string is parsed back to local time.
            if (lastSaveTime == string.Empty)
            {
                _lastSaveTime = DateTime.Now;
                _dailyPheromone = false;
            }
            else
            {
                _lastSaveTime = DateTime.FromFileTime(long.Parse(lastSaveTime));
            }


            // A calendar date later than the last save grants the daily flag, whatever value was
            // stored.
            if ((DateTime.Today - LastSaveTime.Date).TotalDays > 0)
            {
                _dailyPheromone = true;
            }

            // Tables are rebuilt by walking the current character data, so saved counts for IDs no
            // longer in that data are ignored.
            mcUnLockedList = LoadCharacterData(0);
            enemyUnLockedList = LoadCharacterData(1);
            genericUnLockedList = LoadCharacterData(2);

            // Must follow the lines above because LoadLevelData reads _currentLevel, _currentExp
            // and both juzu flags.
            LoadLevelData();
            LoadEnemyOnScreen();
            _autosaveTimer = GameMaster.AUTOSAVE_TIME;
            _isAutosave = true;
        }

        /// <summary>
        /// The juzu's 30-experience threshold applies only to displayed levels 1 to 14, and only
        /// while the juzu is owned and switched on.
        /// </summary>
        public void LoadLevelData()
        {
            // Sequences are looked up by absolute level here, while GetCurrentIngameDialog and
            // JuzuDeActivate look them up by DisplayLevel.
            LevelSequences levelSequences = G.GM.GetLevelSequences(_currentLevel);

            if (DisplayLevel <= 14 && _unlockedJuzu && _juzuOn)
            {
                _currentLevelUpExp = 30;
            }
            else
            {
                _currentLevelUpExp = levelSequences.Exp;
            }
            _dialogIndex = 0;
            if (levelSequences.IngameSequences != null)
            {
                foreach (IngameSequence ingameSequence in levelSequences.IngameSequences)
                {
                    // Strict < leaves a sequence whose trigger equals the saved experience still
                    // pending. With triggers 0, 10 and 20 and 10 experience saved, the index
                    // becomes 1, so the sequence at 10 plays next.
                    if (ingameSequence.TriggerExp < _currentExp)
                    {
                        _dialogIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every persisted field, stamps last_log_time with the current local time as a
        /// FILETIME string, and sets _lastSaveTime to match. It finishes with PlayerPrefs.Save to
        /// flush. _dialogIndex and _currentLevelUpExp are not written; LoadLevelData rebuilds them.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetInt("level", _currentLevel);
            PlayerPrefs.SetInt("exp", _currentExp);
            PlayerPrefs.SetInt("pheromone_normal", _pheromoneCologne);
            PlayerPrefs.SetInt("exp_x2", _unlockedExpx2 ? 1 : 0);
            PlayerPrefs.SetInt("exp_x3", _unlockedExpx3 ? 1 : 0);
            PlayerPrefs.SetInt("rare", _unlockedRare ? 1 : 0);
            PlayerPrefs.SetInt("super_rare", _unlockedSuperRare ? 1 : 0);
            PlayerPrefs.SetInt("juzu", _unlockedJuzu ? 1 : 0);
            PlayerPrefs.SetInt("sound", _soundOn ? 1 : 0);
            PlayerPrefs.SetInt("bgm", _bgmOn ? 1 : 0);
            PlayerPrefs.SetString("last_log_time", DateTime.Now.ToFileTime().ToString());
            _lastSaveTime = DateTime.Now;
            PlayerPrefs.SetInt("daily", _dailyPheromone ? 1 : 0);
            PlayerPrefs.SetInt("tutorial", _tutorial ? 1 : 0);
            PlayerPrefs.SetInt("tutorial2", _tutorial2 ? 1 : 0);
            PlayerPrefs.SetInt("juzu_on", _juzuOn ? 1 : 0);

            // Only keys present in the tables are written, and no prefix_ID key is ever deleted.
            // The nearest-character searches depend on this, using mc_N and generic_N keys as
            // unlock markers.
            SaveHashTable("mc", mcUnLockedList);
            SaveHashTable("enemy", enemyUnLockedList);
            SaveHashTable("generic", genericUnLockedList);


            if (G.GC.enemyList != null)
            {
                SaveEnemyOnScreen(G.GC.enemyList);
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Writes slots 0 to MAX_ENEMY_ONSCREEN-1 and deletes the rest, so a shorter list clears
        /// stale slots and enemies beyond the maximum are dropped. It does not flush; the next
        /// PlayerPrefs.Save does that.
        /// </summary>
        public void SaveEnemyOnScreen(List<EnemyCharacter> enemies)
        {
            for (int i = 0; i < GameMaster.MAX_ENEMY_ONSCREEN; i++)
            {
                if (i < enemies.Count)
                {
                    PlayerPrefs.SetString("enemy_onscreen_" + i, enemies[i].enemyId);
                }
                else
                {
                    PlayerPrefs.DeleteKey("enemy_onscreen_" + i);
                }
            }
        }

        /// <summary>
        /// Missing slots are skipped, so the IDs keep their relative order but any gaps close up.
        /// </summary>
        public void LoadEnemyOnScreen()
        {
            List<string> ids = new List<string>();
            for (int i = 0; i < GameMaster.MAX_ENEMY_ONSCREEN; i++)
            {
                if (PlayerPrefs.HasKey("enemy_onscreen_" + i))
                {
                    ids.Add(PlayerPrefs.GetString("enemy_onscreen_" + i));
                }
            }

            SavedEnemies = ids;
        }

        /// <summary>
        /// Any type other than 0 or 1 uses the "generic" prefix. Only characters of the requested
        /// type are looked up, each under prefix_ID.
        /// </summary>
        public Hashtable LoadCharacterData(int type)
        {
            Hashtable killCounts = new Hashtable();
            string prefix = string.Empty;

            if (type == 0)
            {
                prefix = "mc";
            }
            else if (type == 1)
            {
                prefix = "enemy";
            }
            else
            {
                prefix = "generic";
            }

            foreach (CharacterData character in G.GM.characterData.Characters)
            {
                if (character.Type == type)
                {
                    if (PlayerPrefs.HasKey(prefix + "_" + character.ID))
                    {
                        killCounts.Add(character.ID, PlayerPrefs.GetInt(prefix + "_" + character.ID));
                    }
                }
            }

            return killCounts;
        }

        /// <summary>
        /// Returns null when the level has no sequences or when the index has passed the last one.
        /// </summary>
        public IngameSequence GetCurrentIngameDialog()
        {
            LevelSequences levelSequences = G.GM.GetLevelSequences(G.Profile.DisplayLevel);
            if (levelSequences.IngameSequences == null)
            {
                return null;
            }
            if (_dialogIndex < levelSequences.IngameSequences.Length)
            {
                return levelSequences.IngameSequences[_dialogIndex];
            }
            return null;
        }

        /// <summary>
        /// May step past the last sequence; GetCurrentIngameDialog then returns null.
        /// </summary>
        public void MoveToNextIngameDialog()
        {
            _dialogIndex++;
        }

        /// <summary>
        /// Each value is cast to int. The tables only receive ints, from UnlockCharacter and
        /// LoadCharacterData.
        /// </summary>
        public void SaveHashTable(string prefix, Hashtable table)
        {
            foreach (string key in table.Keys)
            {
                PlayerPrefs.SetInt(prefix + "_" + key, (int)table[key]);
            }
        }

        /// <summary>
        /// Each call adds 3 times the highest owned multiplier: 3, or 6 with expx2, or 9 with
        /// expx3, and expx3 wins when both are owned. Experience is clamped to the threshold: with
        /// threshold 30, 27 experience and expx2, 33 is clamped to 30 while listeners are told 6.
        /// Nothing is saved here.
        /// </summary>
        public void IncreaseExp()
        {
            int ext = 1;
            if (_unlockedExpx2)
                ext = 2;
            if (_unlockedExpx3)
                ext = 3;

            int increment = 3 * ext;
            _currentExp += increment;
            if (_currentExp > _currentLevelUpExp)
            {
                _currentExp = _currentLevelUpExp;
            }

            if (null != OnExpIncrease)
                OnExpIncrease(increment);
        }

        public void ClearExp()
        {
            _currentExp = 0;
        }

        /// <summary>
        /// Only bumps the counter. LoadLevelData must run afterward so that _currentLevelUpExp and
        /// the dialog index match the new level.
        /// </summary>
        public void IncreaseLevel()
        {
            _currentLevel++;
        }

        public void FinishTutorial()
        {
            _tutorial = true;
        }

        public void FinishTutorial2()
        {
            _tutorial2 = true;
        }

        /// <summary>
        /// Applies the 30 threshold only below display level 15, matching LoadLevelData's limit of
        /// 14. It does not check ownership or _juzuOn.
        /// </summary>
        public void JuzuActivate()
        {
            if (G.Profile.DisplayLevel >= 15)
            {
                return;
            }
            _currentLevelUpExp = 30;
        }

        /// <summary>
        /// Restores the level's own threshold, looked up by display level, and leaves levels from
        /// 15 up untouched.
        /// </summary>
        public void JuzuDeActivate()
        {
            if (G.Profile.DisplayLevel >= 15)
            {
                return;
            }
            LevelSequences levelSequences = G.GM.GetLevelSequences(G.Profile.DisplayLevel);
            _currentLevelUpExp = levelSequences.Exp;
        }

        /// <summary>
        /// Type 0 scans saved mc_N keys within index's book and returns the first unlocked number
        /// above index. If there is none, it wraps to the lowest unlocked number at or below index.
        /// With book 1 holding 1 to 10, numbers 2, 5 and 9 unlocked, and index 9, it returns "2";
        /// with nothing unlocked it returns "-1". Types 1 and 2 ignore unlock state and step to
        /// index + 1.
        /// </summary>
        public string NearestUnlockedCharacterToTheRight(int type, int index)
        {
            int maxIndex = -1;
            int minIndex = -1;
            string prefix = string.Empty;
            int wrapIndex = -1;

            if (type == 0)
            {
                prefix = "mc";

                if (index > GameMaster.CurrentMaximumMCBook1)
                {
                    minIndex = GameMaster.CurrentMaximumMCBook1 + 1;
                    maxIndex = GameMaster.CurrentMaximumMCCharacter;
                }

                else
                {
                    minIndex = 1;
                    maxIndex = GameMaster.CurrentMaximumMCBook1;
                }

            }
            else if (type == 1)
            {
                // Enemy book 2 runs from CurrentMaximumEnemyBook1 + 1 to
                // CurrentMaximumEnemyCharacter. Stepping past the end of either book wraps to that
                // book's first number.
                if (index > GameMaster.CurrentMaximumEnemyBook1)
                {
                    if (index + 1 > GameMaster.CurrentMaximumEnemyCharacter)
                    {
                        return (GameMaster.CurrentMaximumEnemyBook1 + 1).ToString();
                    }
                }
                else
                {
                    if (index + 1 > GameMaster.CurrentMaximumEnemyBook1)
                    {
                        return "1";
                    }
                }

                return (index + 1).ToString();

            }
            else if (type == 2)
            {
                prefix = "generic";
                Debug.LogError(GameMaster.CurrentMaximumGenericBook2);
                if (index > GameMaster.CurrentMaximumGenericBook1)
                {
                    if (index + 1 > GameMaster.CurrentMaximumGenericCharacter)
                    {
                        return (GameMaster.CurrentMaximumGenericBook1 + 1).ToString();
                    }
                }

                else
                {
                    if (index + 1 > GameMaster.CurrentMaximumGenericBook1)
                    {
                        return "1";
                    }
                }

                return (index + 1).ToString();
            }

            for (int i = minIndex; i <= maxIndex; i++)
            {
                if (PlayerPrefs.HasKey(prefix + "_" + i.ToString()))
                {
                    if (i <= index && wrapIndex == -1)
                    {
                        wrapIndex = i;
                    }
                    else if (i > index)
                    {
                        return i.ToString();
                    }
                }
            }

            return wrapIndex.ToString();
        }


        /// <summary>
        /// Each tracking report is sent at most once and is marked with a PlayerPrefs key right
        /// after its request starts. Extra ("E") stories share one counter across book 1 and then
        /// book 2, so the first extra in book 2 follows the last one in book 1. Special ("S")
        /// stories are numbered within book 2 only.
        /// </summary>
        public void CheckUnlockLevel()
        {
            for (int i = 1; i <= GameMaster.CURRENT_MAX_REPORTED_LEVEL; i++)
            {
                // Levels are reported in order from 1, and the loop stops at the first level above
                // CurrentLevel.
                if (CurrentLevel < i)
                    break;

                if (!PlayerPrefs.HasKey("report_level_" + i.ToString()))
                {
                    StartCoroutine(ReportUnlock(GetReportUrl(i.ToString())));
                    PlayerPrefs.SetInt("report_level_" + i.ToString(), 1);
                }
            }

            int aggregateExtra = 0;
            foreach (Story storyEntry in G.GM.storiesBook1.StorySequences)
            {
                if (storyEntry.Type == "E")
                {
                    aggregateExtra++;

                    if (G.Profile.IsEnemiesUnlockedByResourceIds(storyEntry.CharacterUnlocked) && !PlayerPrefs.HasKey("report_extra_" + aggregateExtra.ToString()))
                    {
                        StartCoroutine(ReportUnlock(GetReportUrl("E" + aggregateExtra.ToString())));
                        PlayerPrefs.SetInt("report_extra_" + aggregateExtra.ToString(), 1);

                    }
                }
            }

            int aggregateSpecial = 0;
            foreach (Story storyEntry in G.GM.storiesBook2.StorySequences)
            {
                if (storyEntry.Type == "E")
                {
                    aggregateExtra++;

                    if (G.Profile.IsEnemiesUnlockedByResourceIds(storyEntry.CharacterUnlocked) && !PlayerPrefs.HasKey("report_extra_" + aggregateExtra.ToString()))
                    {
                        StartCoroutine(ReportUnlock(GetReportUrl("E" + aggregateExtra.ToString())));
                        PlayerPrefs.SetInt("report_extra_" + aggregateExtra.ToString(), 1);
                    }
                }
                if (storyEntry.Type == "S")
                {
                    aggregateSpecial++;
                    bool isUnlocked = true;

                    // Each requirement is optional. A zero level, an empty character list and
                    // false book flags impose nothing, so an "S" entry with none of them counts as
                    // unlocked at once.
                    if (storyEntry.LevelUnlocked != 0)
                    {
                        isUnlocked = isUnlocked && G.Profile.CurrentLevel >= storyEntry.LevelUnlocked;
                    }

                    if (storyEntry.CharacterUnlocked != string.Empty)
                    {
                        isUnlocked = isUnlocked && G.Profile.IsEnemiesUnlockedByResourceIds(storyEntry.CharacterUnlocked);
                    }

                    if (storyEntry.CompleteBook1)
                    {
                        // A book counts as complete when its unlocked total equals the sum of its
                        // per-category maxima, enemies counted x3 for their kill-tier bonuses as in
                        // UnlockPercentage.
                        isUnlocked = isUnlocked && (G.Profile.TotalBook1Unlocked == GameMaster.CurrentMaximumEnemyBook1 * 3 + GameMaster.CurrentMaximumGenericBook1 + GameMaster.CurrentMaximumMCBook1);
                    }

                    if (storyEntry.CompleteBook2)
                    {
                        isUnlocked = isUnlocked && (G.Profile.TotalBook2Unlocked == GameMaster.CurrentMaximumEnemyBook2 * 3 + GameMaster.CurrentMaximumGenericBook2 + GameMaster.CurrentMaximumMCBook2);
                    }

                    if (isUnlocked && !PlayerPrefs.HasKey("report_special_" + aggregateSpecial.ToString()))
                    {
                        StartCoroutine(ReportUnlock(GetReportUrl("S" + aggregateSpecial.ToString())));
                        PlayerPrefs.SetInt("report_special_" + aggregateSpecial.ToString(), 1);
                    }


                }
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns an empty string when no entry matches. The caller still starts ReportUnlock with
        /// that empty URL and still sets the report key.
        /// </summary>
        string GetReportUrl(string index)
        {
            foreach (ReportUrl entry in G.GM.reportUrls.Entries)
            {
                if (entry.Index == index)
                {
                    return entry.Url;
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Starts a GET through Unity's WWW and waits for it to finish; the response and any error
        /// are ignored.
        /// </summary>
        private IEnumerator ReportUnlock(string url)
        {
            WWW www = new WWW(url);
            yield return www;
        }

        /// <summary>
        /// Mirrors the right-hand search. Type 0 scans down from the top of index's book and
        /// returns the nearest unlocked number below index, or wraps to the highest unlocked number
        /// at or above it. With 2, 5 and 9 unlocked and index 2, it returns "9". Types 1 and 2 step
        /// to index - 1, wrapping from a book's first number to its last.
        /// </summary>
        public string NearestUnlockedCharacterToTheLeft(int type, int index)
        {
            int minIndex = -1;
            int maxIndex = -1;
            string prefix = string.Empty;
            int wrapIndex = -1;

            if (type == 0)
            {
                prefix = "mc";

                if (index > GameMaster.CurrentMaximumMCBook1)
                {
                    minIndex = GameMaster.CurrentMaximumMCBook1 + 1;
                    maxIndex = GameMaster.CurrentMaximumMCCharacter;
                }
                else
                {
                    minIndex = 1;
                    maxIndex = GameMaster.CurrentMaximumMCBook1;
                }

            }
            else if (type == 1)
            {
                if (index > GameMaster.CurrentMaximumEnemyBook1)
                {
                    if (index - 1 == GameMaster.CurrentMaximumEnemyBook1)
                        return GameMaster.CurrentMaximumEnemyCharacter.ToString();
                }
                else
                {
                    if (index - 1 == 0)
                        return GameMaster.CurrentMaximumEnemyBook1.ToString();
                }
                return (index - 1).ToString();
            }
            else if (type == 2)
            {
                prefix = "generic";

                if (index > GameMaster.CurrentMaximumGenericBook1)
                {
                    if (index - 1 == GameMaster.CurrentMaximumGenericBook1)
                        return GameMaster.CurrentMaximumGenericCharacter.ToString();
                }
                else
                {
                    if (index - 1 == 0)
                        return GameMaster.CurrentMaximumGenericBook1.ToString();
                }
                return (index - 1).ToString();
            }

            for (int i = maxIndex; i >= minIndex; i--)
            {
                if (PlayerPrefs.HasKey(prefix + "_" + i.ToString()))
                {
                    if (i >= index && wrapIndex == -1)
                    {
                        wrapIndex = i;
                    }
                    else if (i < index)
                    {
                        return i.ToString();
                    }
                }
            }

            return wrapIndex.ToString();
        }

        /// <summary>
        /// Unknown IDs are ignored. Unlocks only set a flag, so repeating one changes nothing.
        /// Cologne packs add on every call, so delivering the same purchase twice doubles the
        /// cologne. Every branch ends in a Save.
        /// </summary>
        public void GiveItemBaseOnProductId(string productId)
        {
            switch (productId)
            {
                case EXPX2:
                case EXPX2Limited:
                    UnlockExpx2();
                    break;
                case EXPX3:
                    UnlockExpx3();
                    break;
                case JUZU:
                    UnlockJuzu();
                    break;
                case RARE:
                case RARE_LIMITED:
                    UnlockRarePheromone();
                    break;
                case SUPER_RARE:
                    UnlockSuperRarePheromone();
                    break;
                case PHEROMONE:
                    pheromoneCologne = pheromoneCologne + 4;
                    break;
                case PHEROMONE2:
                    pheromoneCologne = pheromoneCologne + 10;
                    break;
                case PHEROMONE3:
                    pheromoneCologne = pheromoneCologne + 20;
                    break;
                case PHEROMONE4:
                    pheromoneCologne = pheromoneCologne + 80;
                    break;
                default:
                    break;
            }

        }
    }
}
