/*
 * Central singleton that loads the game's static data. Awake registers it in Instance and G.GM,
 * deserializes the XML resources (characters, levels, random table, tutorials, endings, stories,
 * report urls), counts characters per type and per book, copies appData from G.PreLaunch when that
 * exists, and starts downloading the ad config. Update downloads the ad config again, first after
 * 60 seconds and then every G.Profile.AdConftxtReloadSeconds. Each download replaces the four ad
 * lists and tells G.Ad to reload. The lookup methods search the loaded arrays in order and return
 * the first match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace MyStalker
{
	public class GameMaster : MonoBehaviour
	{
		#region member variable
		public const float MOVE_CHECK_RANGE = 75f;
		public const int MAX_ENEMY_ONSCREEN = 10;
		public const float TIME_WAIT_BETWEEN_SPAWN = 55f;
		public const float UNCONCIOUS_TIME = 30f;
		public const int EXP_PER_KILL = 3;
		public const float AUTOSAVE_TIME = 5f;
		public const int DEFAULT_FONT_SIZE = 41;
		public const int TOTAL_LEVEL = 26;
		public const float INGAME_DIALOG_TIMER = 5f;
		public const float DEFAULT_SOUND_VOLUMNE = 0.5f;
		public const float DEFAULT_MUSIC_VOLUMNE = 0.8f;
		public const int CURRENT_MAX_REPORTED_LEVEL = 54;
		public const string FIRST_LOG_URL = "http://bit.ly/1z5g9SK";
		public const string UPDATE_URL = "http://bit.ly/184KvQ5";

		public const float AD_TIMER = 10f;
		public const bool ENABLE_IAP = true;

		/// <summary>
		/// Holds whichever instance ran Awake last, and is null before any has.
		/// </summary>
		private static GameMaster _singleton;
		/// <summary>
		/// Eight grid steps that are not normalized, so the diagonals have length √2.
		/// </summary>
		public static Vector2[] DIRECTIONS = new Vector2[]
		{
			new Vector2(1f, 0f),
			new Vector2(1f, 1f),
			new Vector2(0f, 1f),
			new Vector2(-1f, 0f),
			new Vector2(-1f, 1f),
			new Vector2(-1f, -1f),
			new Vector2(0f, -1f),
			new Vector2(1f, -1f)
		};
		public static List<string> COMMON_ENEMIES = new List<string>
		{
			"26","27","28","56","57","58","59","60"
		};

		public Texture2D[] levelBGTextures;
		public string[] levelBGCodes;
		public int[] maxExpPerLevel;
		public CharacterCollectionData characterData;
		public LevelData levelData;
		public RandomTable randomTable;
		public EndingTalks endingTalks;
		public EndingTalks endingTalks2;
		public TutorialTalks tutorialTalks;
		public TutorialTalks tutorialTalks2;
		public StoryCollection storiesBook1;
		public StoryCollection storiesBook2;
		public ReportUrlCollection reportUrls;
		public AudioClip[] attackedSounds;
		/// <summary>
		/// Maps an id to a string array, as the getters below cast it. It stays null when no
		/// G.PreLaunch existed at Awake.
		/// </summary>
		public System.Collections.Hashtable appData;
		/// <summary>
		/// These counts are static and set by CountMaximumCharacter, so they keep the values from
		/// the last GameMaster to wake.
		/// </summary>
		public static int CurrentMaximumMCCharacter;
		public static int CurrentMaximumEnemyCharacter;
		public static int CurrentMaximumGenericCharacter;

		public static int CurrentMaximumMCBook1;
		public static int CurrentMaximumMCBook2;
		public static int CurrentMaximumEnemyBook1;
		public static int CurrentMaximumEnemyBook2;
		public static int CurrentMaximumGenericBook1;
		public static int CurrentMaximumGenericBook2;

		/// <summary>
		/// Each successful download assigns new lists rather than changing these in place, so a
		/// caller that kept a reference still sees the old entries.
		/// </summary>
		public List<GameAd> listBannerAds = new List<GameAd>();
		public List<GameAd> listBottomIconAds = new List<GameAd>();
		public List<GameAd> listTopIconAds = new List<GameAd>();
		public List<GameAd> listInterAds = new List<GameAd>();

		public MonoBehaviour[] Controllers;
		#endregion

		#region properties
		public static GameMaster Instance
		{
			get
			{
				return _singleton;
			}
		}
		#endregion

		#region functions
		// Use this for initialization
		void Awake()
		{
			_singleton = this;
			G.GM = this;

			// Recycling off, safe mode on, and only errors logged.
			DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);

			LoadCharacterData();
			LoadLevelData();
			LoadRandomTable();
			LoadTutorialSequence();
			LoadEndingSequence();
			LoadEndingSequence2();
			// This has to come after LoadCharacterData, because it walks characterData.Characters.
			CountMaximumCharacter();
			LoadStoryCollectionBook1();
			LoadStoryCollectionBook2();
			// The download runs over later frames, so Awake returns before any ad list is filled.
			StartCoroutine(LoadAdsData());

			if(G.PreLaunch != null)
			{
				appData = G.PreLaunch.appData;
			}

			LoadReportUrlCollection();
		}

		/// <summary>
		/// Makes nine passes: totals for Type 0, 1 and 2, then per-book counts keyed by the first
		/// character of Book (type 0 with '1' or '4', type 1 with '2' or '5', type 2 with '3' or
		/// '6'). Book is read only for the matching type. For example, three type-0 characters with
		/// books "1", "1" and "4" give an MC total of 3, book 1 a count of 2 and book 2 a count of
		/// 1.
		/// </summary>
		private void CountMaximumCharacter()
		{
			int counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 0)
				{
					counter++;
				}
			}
			CurrentMaximumMCCharacter = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 1)
				{
					counter++;
				}
			}
			CurrentMaximumEnemyCharacter = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 2)
				{
					counter++;
				}
			}
			CurrentMaximumGenericCharacter = counter;

			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 0 && cd.Book[0] == '1')
				{
					counter++;
				}
			}
			CurrentMaximumMCBook1 = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 0 && cd.Book[0] == '4')
				{
					counter++;
				}
			}
			CurrentMaximumMCBook2 = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 1 && cd.Book[0] == '2')
				{
					counter++;
				}
			}
			CurrentMaximumEnemyBook1 = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 1 && cd.Book[0] == '5')
				{
					counter++;
				}
			}
			CurrentMaximumEnemyBook2 = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 2 && cd.Book[0] == '3')
				{
					counter++;
				}
			}
			CurrentMaximumGenericBook1 = counter;
			counter = 0;
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.Type == 2 && cd.Book[0] == '6')
				{
					counter++;
				}
			}
			CurrentMaximumGenericBook2 = counter;
		}

		/// <summary>
		/// The first reload comes 60 seconds after start. If AdConftxtReloadSeconds is zero or
		/// less, the timer stays non-positive and no later reload is started.
		/// </summary>
		private float _timer = 60f;
		void Update()
		{
			if(_timer > 0f)
			{
				_timer -= Time.deltaTime;

				if(_timer <= 0f)
				{
					_timer = G.Profile.AdConftxtReloadSeconds;
					StartCoroutine(LoadAdsData());
				}
			}
		}

		/// <summary>
		/// Picks the config URL with the same aspect test as the icon ad, then waits for the
		/// download. On a network error or a bad layout it logs and leaves the current lists
		/// untouched.
		/// </summary>
		private IEnumerator LoadAdsData()
		{
			string url = "http://ads.example/stalker/ad/adConfJapanese.txt";
			if(Screen.width * 16 > Screen.height * 9.9)
			{
				url = "http://ads.example/stalker/ad/adConfJapaneseTablet.txt";
			}
			WWW www = new WWW(url);

			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
                // handle error
                Debug.LogError("Network Error: " + www.error);
                yield break; // Abort
            }
			else
			{
				string rawData = www.text ?? string.Empty;
				// The markers are split off from the end, so the expected order is [banner],
				// [iconTop], [iconBottom], [interAd]. Empty pieces are dropped, so each of the
				// last three sections must have content or the parse aborts.
				string[] sections = rawData.Split(new string[]{"[interAd]"}, System.StringSplitOptions.RemoveEmptyEntries);
				if(sections.Length < 2)
				{
					Debug.LogError("Invalid ad config data");
					yield break;
				}
				string interAd = sections[1];
				sections = sections[0].Split(new string[]{"[iconBottom]"}, System.StringSplitOptions.RemoveEmptyEntries);
				if(sections.Length < 2)
				{
					Debug.LogError("Invalid ad config data");
					yield break;
				}
				string iconBottomAds = sections[1];
				sections = sections[0].Split(new string[]{"[iconTop]"}, System.StringSplitOptions.RemoveEmptyEntries);
				if(sections.Length < 2)
				{
					Debug.LogError("Invalid ad config data");
					yield break;
				}
				string iconTopAds = sections[1];
				// The first non-empty piece is taken, so text placed before [banner] would be read
				// as the banner section.
				sections = sections[0].Split(new string[]{"[banner]"}, System.StringSplitOptions.RemoveEmptyEntries);
				if(sections.Length < 1)
				{
					Debug.LogError("Invalid ad config data");
					yield break;
				}
				string bannerAds = sections[0];

				listBannerAds = ParseAdData(bannerAds);
				listBottomIconAds = ParseAdData(iconBottomAds);
				listTopIconAds = ParseAdData(iconTopAds);
				listInterAds = ParseAdData(interAd);

				if(G.Ad != null)
				{
					G.Ad.ReloadAd();
				}
			}
		}

		/// <summary>
		/// Returns null for a missing id, and throws when appData is null.
		/// </summary>
		public string[] GetAppDataEntry(string id)
		{
			return (string[])appData[id];
		}

		/// <summary>
		/// Returns an empty string when there is no appData or no entry for the id, and otherwise
		/// the first element of the array.
		/// </summary>
		public string GetAppDataSingleValue(string id)
		{
			if(appData == null)
			{
				return string.Empty;
			}
			else
			{
				if(appData[id] == null)
				{
					return string.Empty;
				}
				else
				{
					return ((string[])appData[id])[0];
				}
			}
		}

		/// <summary>
		/// Reads one ad per line as "order,url,chance" and skips blank lines, malformed lines and
		/// lines with zero chance. The chances share a budget of 100: with 50, 30 and 40, the third
		/// is cut to 20, the budget reaches 0 and any later lines are ignored.
		/// </summary>
		private List<GameAd> ParseAdData(string rawData)
		{
			List<GameAd> result =  new List<GameAd>();

			float remainingChance = 100f;

			string[] lines = rawData.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
			foreach(string line in lines)
			{
				if(line.Trim() == string.Empty)
				{
					// ignore this line
					continue;
				}
				else
				{
					// parse ad data
					string[] fields = line.Split(new char[]{','});
					int order;
					float chance;
					if(fields.Length < 3 || !int.TryParse(fields[0], out order) || !float.TryParse(fields[2], out chance))
					{
						// ignore malformed line
						continue;
					}
					GameAd ad = new GameAd()
					{
						order = order,
						url = fields[1],
						chance = chance
					};
					if(ad.chance == 0)
					{
						continue;
					}
					if(ad.chance > remainingChance)
					{
						ad.chance = remainingChance;
					}
					remainingChance -= ad.chance;
					result.Add(ad);

					if(remainingChance == 0f)
						break;

				}
			}

			return result;
		}

		/// <summary>
		/// Returns the first character with a matching ResourceId, or logs an error and returns
		/// null.
		/// </summary>
		public CharacterData GetCharacterDataByResourceId(string resourceId)
		{
			foreach(CharacterData cd in characterData.Characters)
			{
				if(cd.ResourceId == resourceId)
					return cd;
			}
			Debug.LogError("ERROR character data");
			return null;
		}

		/// <summary>
		/// Each loader reads a TextAsset by its resource name and deserializes it with
		/// XmlSerializer. A missing resource makes asset null, so reading asset.text throws.
		/// </summary>
		private void LoadTutorialSequence()
		{
			TextAsset asset = Resources.Load("tutorial_talk") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(TutorialTalks));
			using (StringReader reader = new StringReader(asset.text))
			{
				tutorialTalks = serializer.Deserialize(reader) as TutorialTalks;
			}

			TextAsset asset2 = Resources.Load("tutorial_talk_2") as TextAsset;
			XmlSerializer serializer2 = new XmlSerializer(typeof(TutorialTalks));
			using (StringReader reader = new StringReader(asset2.text))
			{
				tutorialTalks2 = serializer2.Deserialize(reader) as TutorialTalks;
			}
		}

		private void LoadReportUrlCollection()
		{
			TextAsset asset = Resources.Load("report_url") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(ReportUrlCollection));
			using (StringReader reader = new StringReader(asset.text))
			{
				reportUrls = serializer.Deserialize(reader) as ReportUrlCollection;
			}
		}

		private void LoadEndingSequence()
		{
			TextAsset asset = Resources.Load("ending_talk") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(EndingTalks));
			using (StringReader reader = new StringReader(asset.text))
			{
				endingTalks = serializer.Deserialize(reader) as EndingTalks;
			}
		}

		private void LoadEndingSequence2()
		{
			TextAsset asset = Resources.Load("ending_talk_2") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(EndingTalks));
			using (StringReader reader = new StringReader(asset.text))
			{
				endingTalks2 = serializer.Deserialize(reader) as EndingTalks;
			}
		}

		private void LoadStoryCollectionBook1()
		{
			TextAsset asset = Resources.Load("story_sequence_book1") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(StoryCollection));
			using (StringReader reader = new StringReader(asset.text))
			{
				storiesBook1 = serializer.Deserialize(reader) as StoryCollection;
			}
		}

		private void LoadStoryCollectionBook2()
		{
			TextAsset asset = Resources.Load("story_sequence_book2") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(StoryCollection));
			using (StringReader reader = new StringReader(asset.text))
			{
				storiesBook2 = serializer.Deserialize(reader) as StoryCollection;
			}
		}

		private void LoadCharacterData()
		{
			TextAsset asset = Resources.Load("character_info") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(CharacterCollectionData));
			using (StringReader reader = new StringReader(asset.text))
			{
				characterData = serializer.Deserialize(reader) as CharacterCollectionData;
			}
		}

		private void LoadLevelData()
		{
			TextAsset asset = Resources.Load("level_data") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(LevelData));
			using (StringReader reader = new StringReader(asset.text))
			{
				levelData = serializer.Deserialize(reader) as LevelData;
			}
		}

		private void LoadRandomTable()
		{
			TextAsset asset = Resources.Load("random_normal") as TextAsset;
			XmlSerializer serializer = new XmlSerializer(typeof(RandomTable));
			using (StringReader reader = new StringReader(asset.text))
			{
				randomTable = serializer.Deserialize(reader) as RandomTable;
			}
		}

		/// <summary>
		/// Levels above 25 are clamped, so 30 looks up level 25. Returns null when no entry
		/// matches.
		/// </summary>
		public RandomLevel GetNormalRandomLevel(int level)
		{
			if(level > 25)
			{
				level = 25;
			}
			foreach(RandomLevel rl in randomTable.Levels)
			{
				if(rl.Level == level)
				{
					return rl;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches only "N" stories that are not AfterLevel. Book 1 is searched first, so it wins
		/// when both books have a match.
		/// </summary>
		public Story GetStoryByLevel(int level)
		{
			foreach(Story s in storiesBook1.StorySequences)
			{
				if(s.Type == "N" && !s.AfterLevel && s.LevelUnlocked == level)
				{
					return s;
				}
			}
			
			foreach(Story s in storiesBook2.StorySequences)
			{
				if(s.Type == "N" && !s.AfterLevel && s.LevelUnlocked == level)
				{
					return s;
				}
			}
			
			Debug.LogError("No story sequence with level " + level);
			return null;
		}
		
		/// <summary>
		/// The first character of the id is the Type and the rest is the Order, so "N12" looks for
		/// type "N" and order "12". An empty id makes Substring throw.
		/// </summary>
		public Story GetStory(string id)
		{
			string type = id.Substring(0, 1);
			string order = id.Substring(1);
			foreach(Story s in storiesBook1.StorySequences)
			{
				if(s.Type == type && s.Order == order)
				{
					return s;
				}
			}
			
			foreach(Story s in storiesBook2.StorySequences)
			{
				if(s.Type == type && s.Order == order)
				{
					return s;
				}
			}
			
			Debug.LogError("No story sequence with the id " + id);
			return null;
		}
		
		/// <summary>
		/// Wraps levels into 1..26: 27 becomes 1, 52 becomes 0 and then 26, and 26 stays 26.
		/// Negative levels pass through unchanged and match nothing unless the data has them.
		/// </summary>
		public LevelSequences GetLevelSequences(int level)
		{
			if(level > GameMaster.TOTAL_LEVEL)
			{
				level %= GameMaster.TOTAL_LEVEL;

			}
			if(level == 0)
			{
				level = GameMaster.TOTAL_LEVEL;
			}
			foreach(LevelSequences ls in levelData.Levels)
			{
				if(ls.Level == level)
				{
					return ls;
				}
			}
			return null;
		}

		public string GetRandomEnemyResourceId(bool isUsePheromone, bool isUnlockRarePheromone, bool isUnlockSuperRarePheromone, int level)
		{
			return GetRandomEnemyId.Get(isUsePheromone, isUnlockRarePheromone, isUnlockSuperRarePheromone, level).ToString();
		}

		/// <summary>
		/// Writes the texture as PNG under persistentDataPath, replacing any file with the same
		/// name, and returns the full path. It is static, so no instance is needed.
		/// </summary>
		public static string SaveTextureToFile(Texture2D texture, string fileName)
		{
			byte[] bytes = texture.EncodeToPNG();
			FileStream file = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create);
			BinaryWriter binary = new BinaryWriter(file);
			binary.Write(bytes);
			file.Close();
			return Application.persistentDataPath + "/" + fileName;
		}
		#endregion
	}
}
