/*
 * Keeps up to GameMaster.MAX_ENEMY_ONSCREEN enemy slots, each with its own countdown in spawnTimer
 * at the same index as spawnedCharacter. While spawning is on, Update counts down the empty slots,
 * fills a slot when its countdown runs out, and saves the countdowns every AUTOSAVE_TIME. Time
 * away from the game is taken off the empty slots' countdowns after a pause or since the last
 * save. Enemies can also be rebuilt from the saved list or replaced all at once.
 */
using System;
using UnityEngine;

namespace MyStalker
{
	public class EnemySpawning : MonoBehaviour
	{
		
		public bool IsStartSpawning
		{
			get
			{
				return _isStartSpawning;
			}
		}

		private void Awake()
		{
			G.Spawn = this;
		}

		private void Start()
		{
			// The arrays are sized in Start, so every other method here needs Start to have run
			// first.
			spawnTimer = new float[GameMaster.MAX_ENEMY_ONSCREEN];
			for (int i = 0; i < spawnTimer.Length; i++)
			{
				spawnTimer[i] = GameMaster.TIME_WAIT_BETWEEN_SPAWN;
			}
			spawnedCharacter = new Character[GameMaster.MAX_ENEMY_ONSCREEN];
			_timer = GameMaster.AUTOSAVE_TIME;
		}

		private void Update()
		{
			if (_isStartSpawning)
			{
				for (int i = 0; i < spawnedCharacter.Length; i++)
				{
					// A destroyed enemy compares equal to null, so its slot becomes empty again.
					// An occupied slot keeps its countdown full.
					if (spawnedCharacter[i] == null)
					{
						spawnTimer[i] -= Time.deltaTime;
						if (spawnTimer[i] <= 0f)
						{
							if (G.Profile.CurrentLevel == 1)
							{
								spawnTimer[i] = GameMaster.TIME_WAIT_BETWEEN_SPAWN;
								// On level 1, a slot spawns only while the enemies on screen
								// cannot cover the remaining exp. For example, with 10 exp per
								// kill, 3 enemies and 50 exp left, 30 < 50 and it spawns; with 30
								// exp left it does not. The countdown is reset either way.
								if (G.GC.EnemyList.Count * GameMaster.EXP_PER_KILL < G.Profile.CurrentLevelUpExp - G.Profile.CurrentExp)
								{
									SpawnEnemy(false, i);
								}
							}
							else
							{
								SpawnEnemy(false, i);
								spawnTimer[i] = GameMaster.TIME_WAIT_BETWEEN_SPAWN;
							}
						}
					}
					else
					{
						spawnTimer[i] = GameMaster.TIME_WAIT_BETWEEN_SPAWN;
					}
				}
				// The autosave countdown only runs while spawning is on.
				if (_timer > 0f)
				{
					_timer -= Time.deltaTime;
					if (_timer <= 0f)
					{
						_timer = GameMaster.AUTOSAVE_TIME;
						SaveSpawnTimer();
					}
				}
			}
		}

		public void FirstPlaySpawnTimer()
		{
			for (int i = 0; i < spawnTimer.Length; i++)
			{
				spawnTimer[i] = 1f;
			}
		}

		public void ResumeSpawning()
		{
			// Only the first call ever, tracked by a PlayerPrefs key, shortens every slot to 1 s.
			if (!PlayerPrefs.HasKey("first_spawn"))
			{
				PlayerPrefs.SetInt("first_spawn", 1);
				FirstPlaySpawnTimer();
			}
			foreach (EnemyCharacter enemyCharacter in G.GC.EnemyList)
			{
				enemyCharacter.gameObject.SetActive(true);
			}
			_isStartSpawning = true;
		}

		public void PauseSpawning()
		{
			_isStartSpawning = false;
		}

		private void SpawnEnemy(bool usePheromone, int spawnedIndex)
		{
			// Random.Range excludes its upper bound, so any spawn point can be picked, but
			// spawnPoints must not be empty.
			int index = UnityEngine.Random.Range(0, G.GC.spawnPoints.Count);
			Transform spawnPoint = G.GC.spawnPoints[index];
			GameObject enemyObject = NGUITools.AddChild(G.GC.gameplayRoot, enemyPrefab);
			enemyObject.layer = enemyPrefab.layer;
			enemyObject.SetActive(true);
			enemyObject.name = "Enemy_" + UnityEngine.Random.Range(1000, 9999);
			enemyObject.transform.position = spawnPoint.position;
			EnemyCharacter enemy = enemyObject.GetComponent<EnemyCharacter>();
			enemy.enemyId = this.SelectRandomEnemyId(usePheromone);
			enemy.characterData = G.Profile.GetNonMainCharacterDataByResourceId(enemy.enemyId);
			enemy.skinChangeScript.spritePrefix = "enemy" + enemy.enemyId;
			G.GC.EnemyList.Add(enemy);
			this.spawnedCharacter[spawnedIndex] = enemy;
		}

		/// <summary>
		/// Common ids are accepted even if one is already on screen. Any other id is drawn again
		/// while a listed enemy has the same trimmed id. The loop makes 999 draws, then logs and
		/// returns the last one, even if it is a duplicate.
		/// </summary>
		private string SelectRandomEnemyId(bool isUsePheromone = false)
		{
			bool isDuplicate = false;
			string enemyId = string.Empty;
			int tries = 0;
			do
			{
				tries++;
				if (tries >= 1000)
				{
					Debug.LogError(enemyId);
					return enemyId;
				}
				isDuplicate = false;
				enemyId = G.GM.GetRandomEnemyResourceId(isUsePheromone, G.Profile.UnlockedRare, G.Profile.UnlockedSuperRare, G.Profile.DisplayLevel);
				if (GameMaster.COMMON_ENEMIES.Contains(enemyId))
				{
					break;
				}
				foreach (EnemyCharacter enemyCharacter in G.GC.EnemyList)
				{
					if (enemyCharacter.enemyId.Trim() == enemyId.Trim())
					{
						isDuplicate = true;
						break;
					}
				}
			}
			while (isDuplicate);
			return enemyId;
		}

		/// <summary>
		/// Consumes SavedEnemies from the front and fills slots in order from 0, so the list ends
		/// up empty.
		/// </summary>
		public void SpawnEnemiesFromSave()
		{
			if (G.Profile.SavedEnemies.Count > 0)
			{
				int slot = 0;
				while (G.Profile.SavedEnemies.Count > 0)
				{
					string savedId = G.Profile.SavedEnemies[0];
					int index = UnityEngine.Random.Range(0, G.GC.spawnPoints.Count);
					Transform spawnPoint = G.GC.spawnPoints[index];
					GameObject enemyObject = NGUITools.AddChild(G.GC.gameplayRoot, enemyPrefab);
					enemyObject.layer = enemyPrefab.layer;
					enemyObject.SetActive(true);
					enemyObject.name = "Enemy_" + UnityEngine.Random.Range(1000, 9999);
					enemyObject.transform.position = spawnPoint.position;
					EnemyCharacter enemy = enemyObject.GetComponent<EnemyCharacter>();
					enemy.enemyId = savedId;
					enemy.characterData = G.Profile.GetNonMainCharacterDataByResourceId(enemy.enemyId);
					enemy.skinChangeScript.spritePrefix = "enemy" + enemy.enemyId;
					G.GC.EnemyList.Add(enemy);
					this.spawnedCharacter[slot] = enemy;
					slot++;
					G.Profile.SavedEnemies.RemoveAt(0);
				}
			}
		}

		public void SpawnEnemiesBetweenStart()
		{
			// Time since Profile.LastSaveTime is taken off the empty slots' countdowns. A negative
			// gap, such as a clock set back, leaves every countdown unchanged.
			double totalSeconds = (DateTime.Now - G.Profile.LastSaveTime).TotalSeconds;
			if (totalSeconds < 0.0)
			{
				totalSeconds = 0.0;
				return;
			}
			for (int i = 0; i < spawnTimer.Length; i++)
			{
				if (spawnedCharacter[i] == null)
				{
					spawnTimer[i] -= (float)totalSeconds;
					if (spawnTimer[i] <= 0f)
					{
						// Clamped to 0.3 rather than left at zero or below, so Update still spawns
						// in that slot shortly afterwards.
						spawnTimer[i] = 0.3f;
					}
				}
			}
		}

		/// <summary>
		/// Destroys every current enemy, then fills every slot. Only slot 0 draws with the
		/// pheromone flag.
		/// </summary>
		public void SpawnEnemiesUsingPheromone()
		{
			while (G.GC.EnemyList.Count > 0)
			{
				EnemyCharacter enemyCharacter = G.GC.EnemyList[0];
				G.GC.enemyList.RemoveAt(0);
				UnityEngine.Object.Destroy(enemyCharacter.gameObject);
			}
			G.GC.EnemyList.Clear();
			for (int i = 0; i < GameMaster.MAX_ENEMY_ONSCREEN; i++)
			{
				if (i == 0)
				{
					SpawnEnemy(true, i);
				}
				else
				{
					SpawnEnemy(false, i);
				}
			}
		}

		protected void OnApplicationPause(bool pauseStatus)
		{
			// Nothing is tracked or deducted during either tutorial or while the ending container
			// is active.
			if (G.UI.isTutorial2Running || G.UI.isTutorialRunning || G.GC.endingCutscene.IsEndingCutsceneRunning)
			{
				return;
			}
			if (pauseStatus)
			{
				_lastPauseTime = DateTime.Now;
				return;
			}
			double totalSeconds = (DateTime.Now - _lastPauseTime).TotalSeconds;
			if (totalSeconds < 0.0)
			{
				totalSeconds = 0.0;
				return;
			}
			if (G.Spawn.IsStartSpawning)
			{
				for (int i = 0; i < spawnTimer.Length; i++)
				{
					if (spawnedCharacter[i] == null)
					{
						spawnTimer[i] -= (float)totalSeconds;
						if (spawnTimer[i] <= 0f)
						{
							spawnTimer[i] = 0.3f;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only empty slots store a countdown. An occupied slot has any old key removed.
		/// </summary>
		public void SaveSpawnTimer()
		{
			for (int i = 0; i < spawnedCharacter.Length; i++)
			{
				if (spawnedCharacter[i] != null)
				{
					if (PlayerPrefs.HasKey("spawn_timer_" + i))
					{
						PlayerPrefs.DeleteKey("spawn_timer_" + i);
					}
				}
				else
				{
					PlayerPrefs.SetFloat("spawn_timer_" + i, spawnTimer[i]);
				}
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Each empty slot takes the lowest-numbered stored key that is still left and deletes it,
		/// so keys are handed out in order rather than by index. For example, with keys 2 and 4
		/// stored and slots 0 and 1 empty, slot 0 gets key 2 and slot 1 gets key 4.
		/// </summary>
		public void LoadSpawnTimer()
		{
			for (int i = 0; i < spawnedCharacter.Length; i++)
			{
				if (spawnedCharacter[i] == null)
				{
					for (int j = 0; j < GameMaster.MAX_ENEMY_ONSCREEN; j++)
					{
						if (PlayerPrefs.HasKey("spawn_timer_" + j))
						{
							spawnTimer[i] = PlayerPrefs.GetFloat("spawn_timer_" + j);
							PlayerPrefs.DeleteKey("spawn_timer_" + j);
							break;
						}
					}
				}
			}
			PlayerPrefs.Save();
		}

		public float[] spawnTimer;

		public Character[] spawnedCharacter;

		public GameObject enemyPrefab;

		private bool _isStartSpawning;

		private DateTime _lastPauseTime;

		/// <summary>
		/// Start replaces this with GameMaster.AUTOSAVE_TIME before Update first reads it.
		/// </summary>
		private float _timer = 10f;

	}
}
