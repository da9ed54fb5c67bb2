using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MyStalker;
using UnityEngine;
using static MyStalkerHost.Build;

namespace MyStalkerHost
{
	/// <summary>
	/// The three scenes, as the scene files would hold them. Objects (and their components) are made in an order where
	/// each Awake and Start finds what it reads: a scene's objects wake in creation order, all Awakes, then all Starts.
	/// Screen and world coordinates are the same (1080 x 1920); the gameplay floor is the middle of the screen.
	/// </summary>
	static class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("PreLaunch", PreLaunch);
			Engine.RegisterScene("Reconnect", Reconnect);
			Engine.RegisterScene("Main", MainScene);
		}

		/// <summary>The launcher: fetches the app settings, then loads Main (or Reconnect); it keeps itself across scenes.</summary>
		static void PreLaunch()
		{
			GameObject go = Obj("PreLaunch");
			go.AddComponent<PreLaunchScript>();
			go.AddComponent<reconnect>();
		}

		/// <summary>The reconnect button: pressing it (TouchOnReconnect) fetches the app settings again.</summary>
		static void Reconnect()
		{
			var sprite = Comp<UI2DSprite>("ReconnectButton", (Component)null, 540, 900);
			sprite.gameObject.AddComponent<UIButton>();
			sprite.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(400, 120);
			sprite.gameObject.AddComponent<OnReconnect>();
			OnReconnect.reconnectButtonSprite = sprite;
			OnReconnect.reconnectSprite = Sprite("reconnectButton");
		}

		static void MainScene()
		{
			var gm = Comp<GameMaster>("GameMaster");
			gm.levelBGTextures = Enumerable.Range(1, GameMaster.TOTAL_LEVEL).Select(i => Tex("levelBG" + i)).ToArray();
			gm.attackedSounds = Enumerable.Range(1, 5).Select(i => Clip("attackedSound" + i)).ToArray();
			Fill(gm);

			Comp<Profile>("Profile");
			UI();
			Talk();
			Ads();
			Comp<IAPController>("IAPController");
			Comp<NativeAlert>("NativeAlert");
			Comp<EnemySpawning>("EnemySpawning").enemyPrefab = Prefabs.Enemy;
			Gameplay();
		}

		// ---------------------------------------------------------------- UI

		static void UI()
		{
			var ui = Comp<UIController>("UIController");
			GameObject root = ui.gameObject;

			ui.backgroundSprite = Comp<UITexture>("backgroundSprite", root);
			ui.foregroundPanel = Comp<UIPanel>("foregroundPanel", root);

			// The game's own buttons and status (hidden while a story plays).
			ui.uiPanel = Comp<UIPanel>("uiPanel", root);
			ui.topPanel = Obj("topPanel", ui.uiPanel, 0, 1750);
			Fill(ui, ui.topPanel, new[] { "levelText", "expText", "expSlider", "cologneQuantity", "dailyTex", "x2Sprite", "x3Sprite", "rareSprite", "superrareSprite" });
			var blink = ui.dailyTex.gameObject.AddComponent<BlinkUITexture>();
			blink.images = new[] { Tex("dailyFree1"), Tex("dailyFree2") };
			ui.bottomPanel = Obj("bottomPanel", ui.uiPanel, 0, 150);
			Fill(ui, ui.bottomPanel, new[] { "storyBookButtonSprite", "collectionButtonSprite", "lineStickerButton", "wallAdButtonTexture" });
			ui.storyBookButtonSprite.gameObject.AddComponent<UIButton>();
			ui.collectionButtonSprite.gameObject.AddComponent<UIButton>();

			// The story list (menu 1): items go into storyList, which sits inside storyListScreen.
			ui.storyListScreen = Obj("storyListScreen", root);
			Fill(ui, ui.storyListScreen, new[] { "storyPage1", "storyPage2", "storyNextButton", "storyList" });
			ui.storyList.gameObject.AddComponent<UIScrollBar>();
			ui.storyListStartPos = Pos("storyListStartPos", ui.storyListScreen, 540, 1500);
			ui.storyListItemPrefab = Prefabs.StoryItem;

			// The collection (menu 0).
			ui.collectionScreen = Obj("collectionScreen", root);
			Fill(ui, ui.collectionScreen, new[] { "tabBG", "collectionBG", "collectionBorder", "collectionScrollView", "collectionNextPage", "collectionPrevPage",
				"collectionCompRate1", "collectionCompRate2", "mcUnlockedLabel", "enemyUnlockedLabel", "genericUnlockedLabel", "totalUnlockedLabel" });
			ui.collectionScrollView.gameObject.AddComponent<UIScrollBar>();
			ui.collectionStartPos = Pos("collectionStartPos", ui.collectionScreen, 320, 1400);
			ui.collectionItemPrefab = Prefabs.CollectionItem;

			ui.unlockPictureScreen = Obj("unlockPictureScreen", root);
			Fill(ui, ui.unlockPictureScreen, new[] { "unlockPictureSprite" });

			ui.profileScreenMC = ProfileScreen("profileScreenMC", root, "killCountLabel");
			ui.profileScreenEnemy = ProfileScreen("profileScreenEnemy", root, "attack1Label", "attack2Label");
			ui.newCharacterScreen = NewCharacterScreen(root);
			ui.ingameDialog = IngameDialog(root);
			ui.statusPanel = StatusPanel(root);
			ui.shopPage = ShopPage(root).gameObject;

			ui.wallAd = Obj("wallAd", root);
			Fill(ui, ui.wallAd, new[] { "headerTexture", "uniWebView" });

			ui.pheromoneTexture = Comp<UITexture>("pheromoneTexture", root, 540, 960);
			var rotate = ui.pheromoneTexture.gameObject.AddComponent<RotateObject>();
			rotate.duration = 3f;
			rotate.rotateMode = RotateMode.FastBeyond360;

			Fill(ui, root, skip: new[] { "uiCamera", "backgroundSpriteIOS", "backgroundSpriteAndroid", "bottomAd", "unlock1", "unlock2" });
			ui.transitionPanel.alpha = 0f;
			Hide(ui.storyListScreen, ui.collectionScreen, ui.unlockPictureScreen, ui.wallAd, ui.blackPanel, ui.inputBlocker, ui.shopPage);
			Hide(ui.statusPanel, ui.pheromoneTexture, ui.endingObject);
			Hide(ui.storyPage2);
		}

		static Stars Stars(string name, GameObject parent)
		{
			var stars = Comp<Stars>(name, parent);
			stars.stars = Enumerable.Range(1, 5).Select(i => Comp<UITexture>("star" + i, stars, i * 40, 0)).ToArray();
			Fill(stars);
			return stars;
		}

		static PictureLockButton LockButton(string name, GameObject parent)
		{
			var button = Comp<PictureLockButton>(name, parent);
			button.lockSprite = button.gameObject.AddComponent<UITexture>();
			Fill(button);
			return button;
		}

		/// <summary>One character's profile (menus 2 and 3): everything shows inside container. The main characters' page has attacks, the others' a kill count.</summary>
		static ProfileScreen ProfileScreen(string name, GameObject parent, params string[] unused)
		{
			var screen = Comp<ProfileScreen>(name, parent);
			screen.container = Obj("container", screen);
			screen.rarityStars = Stars("rarityStars", screen.container);
			screen.stalkerStars = Stars("stalkerStars", screen.container);
			screen.unlock1 = LockButton("unlock1", screen.container);
			screen.unlock2 = LockButton("unlock2", screen.container);
			Fill(screen, screen.container, skip: unused);
			Hide(screen.container);
			return screen;
		}

		static NewCharacterScreen NewCharacterScreen(GameObject parent)
		{
			var screen = Comp<NewCharacterScreen>("NewCharacterScreen", parent);
			screen.container = Obj("container", screen);
			screen.stars = Stars("stars", screen.container);
			Fill(screen, screen.container);
			Hide(screen.container);
			return screen;
		}

		/// <summary>The in-game dialog: its frame, text, next button (with the collider it switches) and the blinking touch hints.</summary>
		static IngameDialog IngameDialog(GameObject parent)
		{
			var dialog = Comp<IngameDialog>("IngameDialog", parent);
			dialog.container = Obj("container", dialog, 540, 400);
			dialog.frameButton = Comp<UIButton>("frameButton", dialog.container);
			dialog.frameButton.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(900, 300);
			foreach (string hint in new[] { "touchAboveGO", "touchBelowGO", "touchStatusGO", "touchUsePheromoneGO" })
			{
				var tex = Comp<UITexture>(hint, dialog.container);
				typeof(IngameDialog).GetField(hint).SetValue(dialog, tex.gameObject);
				Hide(tex);
			}
			Fill(dialog, dialog.container);
			Hide(dialog.container);
			return dialog;
		}

		/// <summary>The status panel (hidden until opened): colognes, completion, owned items in five slots, sound settings, the animated character.</summary>
		static StatusPanel StatusPanel(GameObject parent)
		{
			var panel = Comp<StatusPanel>("StatusPanel", parent, 0, 900);
			panel.characterSprite = Comp<UI2DSprite>("characterSprite", panel);
			panel.characterUIAnim = panel.characterSprite.gameObject.AddComponent<UI2DSpriteAnimation>();
			panel.characterUIAnim.frames = Enumerable.Range(1, 3).Select(i => Sprite("main_" + i)).ToArray();
			panel.ownPos = Enumerable.Range(1, 5).Select(i => Pos("ownPos" + i, panel, i * 150, 300)).ToArray();
			panel.ownJuzu = Comp<UITexture>("ownJuzu", panel).gameObject;
			panel.soundSetting = Obj("soundSetting", panel);
			Fill(panel, panel.soundSetting, new[] { "bgmTex", "soundTex" });
			Fill(panel);
			Hide(panel.ownJuzu, panel.ownX2, panel.ownX3, panel.ownRare, panel.ownSuperRare, panel.soundSetting);
			Hide(panel.buyExpX3Stamp, panel.buySuperRareStamp);
			return panel;
		}

		/// <summary>The shop (menu 4, hidden until opened): page 1 with the item offers, page 2 with the cologne batches.</summary>
		static ShopPage ShopPage(GameObject parent)
		{
			var shop = Comp<ShopPage>("ShopPage", parent);
			shop.page1 = Obj("page1", shop);
			shop.page2 = Obj("page2", shop);
			Fill(shop, shop.page1, new[] { "itemX2Region", "itemX3Region", "rareRegion", "superrareRegion", "juzuRegion", "firstTimeBuyer", "equalAndBelow16Text", "aboveLevel16Text" });
			Fill(shop, shop.itemX3Region, new[] { "x3Button", "x3Texture" });
			Fill(shop, shop.superrareRegion, new[] { "superRareButton", "superRareTexture" });
			Fill(shop, shop.juzuRegion, new[] { "juzuButton", "juzuTexture" });
			Fill(shop, shop.page2, new[] { "pheromoneBatchRegion", "firstTimeBuyerP2" });
			Hide(shop.itemX3Region, shop.superrareRegion, shop.page2);
			return shop;
		}

		// ---------------------------------------------------------------- story talk

		/// <summary>
		/// The story screen: background, the man's sprite, the text box, the camera it zooms, and one object for each
		/// effect, accessory and item name the story data shows (switched on by name).
		/// </summary>
		static void Talk()
		{
			var talk = Comp<TalkScreenController>("TalkScreenController");
			var camera = Obj("ZoomCamera", talk).AddComponent<Camera>();
			camera.orthographicSize = Screen.height / 2f;
			talk.zoomScript = camera.gameObject.AddComponent<ZoomCamera>();

			talk.talkPanel = Comp<UIPanel>("talkPanel", talk);
			Fill(talk, talk.talkPanel, new[] { "bgSprite", "manSprite", "rosaryPos1", "rosaryPos2" });
			var names = StoryObjectNames();
			talk.effectBacks = Group("effectBacks", talk.talkPanel, names["EffectBacks"]);
			talk.accessories = Group("accessories", talk.talkPanel, names["Accessories"]);
			talk.items = Group("items", talk.talkPanel, names["Items"]);
			talk.effectFronts = Group("effectFronts", talk.talkPanel, names["EffectFronts"]);

			talk.dialogPanel = Comp<UIPanel>("dialogPanel", talk, 540, 400);
			Fill(talk, talk.dialogPanel, new[] { "textBox", "frameText" });
			Fill(talk);
			Hide(talk.talkPanel, talk.dialogPanel);
			Hide(talk.rosaryPos1, talk.rosaryPos2, talk.endingEffect);
		}

		static GameObject[] Group(string name, Component parent, IEnumerable<string> members)
		{
			GameObject group = Obj(name, parent);
			GameObject[] objects = members.Select(m => Obj(m, group)).ToArray();
			Hide(objects);
			return objects;
		}

		/// <summary>Every name the stories switch on, per list (EffectBacks, Accessories, Items, EffectFronts).</summary>
		static Dictionary<string, SortedSet<string>> StoryObjectNames()
		{
			var names = new Dictionary<string, SortedSet<string>>
			{
				["EffectBacks"] = new SortedSet<string>(), ["Accessories"] = new SortedSet<string>(),
				["Items"] = new SortedSet<string>(), ["EffectFronts"] = new SortedSet<string>()
			};
			foreach (string book in new[] { "story_sequence_book1", "story_sequence_book2" })
				foreach (Story story in Prefabs.LoadXml<StoryCollection>(book).StorySequences ?? new Story[0])
					foreach (TalkSequence s in story.Sequences ?? new TalkSequence[0])
					{
						names["EffectBacks"].UnionWith(s.EffectBacks ?? new string[0]);
						names["Accessories"].UnionWith(s.Accessories ?? new string[0]);
						names["Items"].UnionWith(s.Items ?? new string[0]);
						names["EffectFronts"].UnionWith(s.EffectFronts ?? new string[0]);
					}
			return names;
		}

		// ---------------------------------------------------------------- ads

		/// <summary>The ad web views (banner, two icons, interstitial, special), their containers, the interstitial's frame and the GameFEAT bridge.</summary>
		static void Ads()
		{
			var ad = Comp<AdController>("AdController");
			ad.gameFEATController = Comp<GameFEATController>("GameFEATController", ad);
			ad.interAdContainer = Obj("interAdContainer", ad);
			ad.interAd = Comp<UniWebView>("interAd", ad.interAdContainer);
			ad.interAdController = Comp<InterAdController>("InterAdController", ad.interAdContainer);
			ad.interAdController.container = Obj("container", ad.interAdController);
			Fill(ad.interAdController, ad.interAdController.container);
			Hide(ad.interAdController.container);
			ad.specialAdContainer = Obj("specialAdContainer", ad);
			ad.specialAd = Comp<UniWebView>("specialAd", ad.specialAdContainer);
			Fill(ad);
			Hide(ad.interAdContainer, ad.specialAdContainer);
		}

		// ---------------------------------------------------------------- gameplay

		/// <summary>
		/// GameController with the field: the floor the characters wander on, ten spawn points inside it, where the main
		/// character appears, walks in and walks off, the camera taps go through, the tutorial with its dummy and the
		/// ending with its actors. Its own component comes last, so the tutorial's and the ending's Starts run before
		/// GameController.Start may need them.
		/// </summary>
		static void Gameplay()
		{
			GameObject root = Obj("GameController");
			var floorGO = Obj("floor", root);
			var region = floorGO.AddComponent<PolygonCollider2D>();
			region.points = new[] { new Vector2(80, 300), new Vector2(1000, 300), new Vector2(1000, 1100), new Vector2(80, 1100) };
			var floor = floorGO.AddComponent<MovableRegion>();
			floor.regionCollider = region;

			GameObject spawnPointsGO = Obj("spawnPointsGO", root);
			for (int i = 0; i < 10; i++)
				Pos("spawnPoint" + (i + 1), spawnPointsGO, 180 + (i % 5) * 180, i < 5 ? 900 : 500);

			var gameplayCamera = Comp<Camera>("gameplayCamera", root);
			GameObject gameplayRoot = Obj("gameplayRoot", root);
			GameObject foregroundGO = Obj("foregroundGO", root);
			GameObject mcSpawnPoint = Pos("mcSpawnPoint", root, -200, 700).gameObject;
			Transform mcIntroPos1 = Pos("mcIntroPos1", root, 250, 700);
			Transform mcIntroPos2 = Pos("mcIntroPos2", root, 540, 700);
			Transform outofscreenPos = Pos("outofscreenPos", root, 1300, 700);
			GameObject blackenScreen = Obj("blackenScreen", root);
			Hide(blackenScreen);

			Tutorial tutorial = Tutorial(root);
			EndingCutscene ending = Ending(root);

			var gc = root.AddComponent<GameController>();
			gc.floor = floor;
			gc.spawnPointsGO = spawnPointsGO;
			gc.spawnPoints = new List<Transform>();
			gc.gameplayCamera = gameplayCamera;
			gc.gameplayRoot = gameplayRoot;
			gc.foregroundGO = foregroundGO;
			gc.mcSpawnPoint = mcSpawnPoint;
			gc.mcIntroPos1 = mcIntroPos1;
			gc.mcIntroPos2 = mcIntroPos2;
			gc.outofscreenPos = outofscreenPos;
			gc.blackenScreen = blackenScreen;
			gc.pickLayer = new LayerMask { value = 1 << Prefabs.EnemyLayer };
			gc.enemyPrefab = Prefabs.Enemy;
			gc.tutorial = tutorial;
			gc.endingCutscene = ending;
		}

		/// <summary>The tutorial: its dummy enemy (a common generic, so its capture opens no new-character screen) and the spots the lesson points at.</summary>
		static Tutorial Tutorial(GameObject parent)
		{
			var tutorial = Comp<Tutorial>("Tutorial", parent);
			tutorial.container = Obj("container", tutorial);
			tutorial.mcInitialPos = Pos("mcInitialPos", tutorial.container, 300, 700);
			tutorial.touchBelowPos1 = Pos("touchBelowPos1", tutorial.container, 720, 520);
			tutorial.touchBelowPos2 = Pos("touchBelowPos2", tutorial.container, 720, 520);
			tutorial.touchStatus = Pos("touchStatus", tutorial.container, 900, 1700);
			tutorial.touchUsePheromone = Pos("touchUsePheromone", tutorial.container, 540, 1100);

			GameObject dummy = Obj("dummyEnemy", tutorial.container, 720, 700);
			CharacterData data = Prefabs.LoadXml<CharacterCollectionData>("character_info").Characters
				.First(c => c.Type == 2 && GameMaster.COMMON_ENEMIES.Contains(c.ResourceId) && c.ResourceId != "60");
			tutorial.dummyEnemy = Prefabs.EnemyBody<TutorialEnemy>(dummy, "enemy" + data.ResourceId);
			tutorial.dummyEnemy.characterData = data;
			tutorial.dummyEnemy.enemyId = data.ResourceId;
			tutorial.dummyEnemy.randomMoveFromStart = false;
			Hide(tutorial.container);
			return tutorial;
		}

		/// <summary>
		/// The endings of levels 15 and 26: the mom and the real mom (cutscene enemies on the pick layer, waiting off the
		/// right edge), the fake mom with the knife and the guy (off the left edge), their marks, and the talk frames.
		/// </summary>
		static EndingCutscene Ending(GameObject parent)
		{
			var ending = Comp<EndingCutscene>("EndingCutscene", parent);
			GameObject container = ending.container = Obj("container", ending);
			ending.momPrefab = Prefabs.Mom;
			ending.mom = Prefabs.EnemyBody<EnemyCharacter>(Obj("mom", container, 1250, 700), "mom");
			ending.realMom = Prefabs.EnemyBody<EnemyCharacter>(Obj("realMom", container, 1250, 650), "realMom");
			foreach (EnemyCharacter mom in new[] { ending.mom, ending.realMom })
			{
				mom.cutscene = true;
				mom.randomMoveFromStart = false;
			}
			ending.fakeMomKnife = Obj("fakeMomKnife", container, -250, 720);
			ending.fakeMomKnife.AddComponent<Animator>();
			ending.fakeMomKnife.AddComponent<SpriteRenderer>().sprite = Sprite("momWithKnife");
			ending.guy = Obj("guy", container, -250, 640);
			ending.guySprite = ending.guy.AddComponent<SpriteRenderer>();
			ending.guySprites = Enumerable.Range(1, 6).Select(i => Sprite("guy" + i)).ToArray();
			ending.guySprite.sprite = ending.guySprites[0];
			ending.MCPos1 = Pos("MCPos1", container, 420, 700);
			ending.MCPos2 = Pos("MCPos2", container, 200, 700);
			ending.momWalkToPos = Pos("momWalkToPos", container, 760, 700);
			ending.guyRunToPos = Pos("guyRunToPos", container, 300, 640);
			ending.guyJumpPos = Pos("guyJumpPos", container, 600, 950);
			ending.suprise = Obj("suprise", container, 420, 900);

			ending.endingSequences = Obj("endingSequences", ending);
			Fill(ending, ending.endingSequences, new[] { "shaderTop", "shaderBottom", "topChat", "bottomChat" });
			Fill(ending, ending.topChat, new[] { "topChatLabel" });
			Fill(ending, ending.bottomChat, new[] { "bottomChatLabel" });
			ending.endingSequencesLv26 = Obj("endingSequencesLv26", ending);
			Fill(ending, ending.endingSequencesLv26, new[] { "surpriseBackgroud", "mainChat", "realMomChat", "fakeMomChat", "guyChat" });
			Fill(ending, ending.mainChat, new[] { "mainChatLabel" });
			Fill(ending, ending.realMomChat, new[] { "realMomChatLabel" });
			Fill(ending, ending.fakeMomChat, new[] { "fakeMomChatLabel" });
			Fill(ending, ending.guyChat, new[] { "guyChatLabel" });
			Fill(ending);
			Hide(container, ending.suprise, ending.endingSequences, ending.endingSequencesLv26);
			Hide(ending.shaderTop, ending.shaderBottom, ending.topChat, ending.bottomChat);
			Hide(ending.surpriseBackgroud, ending.mainChat, ending.realMomChat, ending.fakeMomChat, ending.guyChat);
			return ending;
		}
	}
}
