using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using MyStalker;
using UnityEngine;
using static MyStalkerHost.Build;

namespace MyStalkerHost
{
	/// <summary>
	/// The prefabs, as the project's asset files would hold them: built once per boot as assets (Engine.NewPrefab), the
	/// main characters registered under the Resources paths GameController loads, the others handed to the inspector
	/// fields that name them.
	/// </summary>
	static class Prefabs
	{
		public const int EnemyLayer = 8;

		public static GameObject Enemy, Mom, StoryItem, CollectionItem;

		public static void RegisterAll()
		{
			var registered = new HashSet<string>();
			foreach (LevelSequences level in LoadXml<LevelData>("level_data").Levels)
				if (registered.Add(level.MainCharacterPrefab))
					Engine.RegisterPrefab("Prefabs/MC/" + level.MainCharacterPrefab, MainCharacter(level.MainCharacterPrefab, level.Level));

			Enemy = Engine.NewPrefab("Enemy");
			EnemyBody<EnemyCharacter>(Enemy, "enemy");
			Enemy.AddComponent<RandomMove>();

			// The ending's mom, rebuilt from this when an earlier run destroyed her.
			Mom = Engine.NewPrefab("mom");
			EnemyBody<EnemyCharacter>(Mom, "mom").cutscene = true;
			Mom.GetComponent<EnemyCharacter>().randomMoveFromStart = false;

			StoryItem = ScrollItem("StoryItem", true);
			CollectionItem = ScrollItem("CollectionItem", false);
		}

		public static T LoadXml<T>(string resource)
		{
			var asset = (TextAsset)Resources.Load(resource);
			using (var reader = new StringReader(asset.text))
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}

		/// <summary>
		/// A main character: its level's PlayerNNCharacter (PlayerCharacter when the level has none), an animator, the
		/// wandering, a body collider (off the pick layer), a sprite whose skin follows the level ("mainN_k"), and what its
		/// class reads: projectile prefabs, the hand position, sounds and sprites.
		/// </summary>
		static GameObject MainCharacter(string prefabName, int level)
		{
			Type cls = typeof(PlayerCharacter).Assembly.GetType("MyStalker.Player" + level.ToString("00") + "Character") ?? typeof(PlayerCharacter);
			GameObject root = Engine.NewPrefab(prefabName);
			var pc = (PlayerCharacter)root.AddComponent(cls);
			root.AddComponent<Animator>();
			root.AddComponent<RandomMove>();
			root.AddComponent<BoxCollider2D>().size = new Vector2(140, 220);
			pc.sprite = CharacterSprite(root, "MC", "main" + level);

			foreach (FieldInfo f in InspectorFields(cls))
			{
				if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Prefab"))
					f.SetValue(pc, Projectile(prefabName + "_" + f.Name.Substring(0, f.Name.Length - "Prefab".Length)));
				else if (f.FieldType == typeof(GameObject[]))
					f.SetValue(pc, Enumerable.Range(1, 3).Select(i => Projectile(prefabName + "_" + f.Name.Replace("Prefabs", "") + i)).ToArray());
				else if (f.FieldType == typeof(Transform) && f.Name == "handPos")
					f.SetValue(pc, Pos("handPos", root, 40, 60));
			}
			Fill(pc, root);
			return root;
		}

		/// <summary>A thrown object: a sprite under an empty root (Player07 looks the sprite up among the children).</summary>
		static GameObject Projectile(string name)
		{
			GameObject root = Engine.NewPrefab(name);
			Comp<SpriteRenderer>("sprite", root).sprite = Sprite(name);
			return root;
		}

		/// <summary>The drawn body of a character: a SpriteRenderer whose skin follows spritePrefix and whose sort order follows the character's height.</summary>
		public static SpriteRenderer CharacterSprite(GameObject character, string folder, string spritePrefix)
		{
			var sr = Comp<SpriteRenderer>("sprite", character);
			sr.sprite = Sprite(spritePrefix + "_1");
			var skin = sr.gameObject.AddComponent<CharacterSkinChange>();
			skin.characterFolder = folder;
			skin.spritePrefix = spritePrefix;
			sr.gameObject.AddComponent<UpdateSortLayer>().positionToCalculate = character.transform;
			return sr;
		}

		/// <summary>
		/// An enemy's body on go: the enemy class, an animator, a collider on the pick layer, the sprite, where attackers
		/// stand and where thrown things land, and the extra sprites some finishing moves draw.
		/// </summary>
		public static T EnemyBody<T>(GameObject go, string spritePrefix) where T : EnemyCharacter
		{
			go.layer = EnemyLayer;
			var e = go.AddComponent<T>();
			go.AddComponent<Animator>();
			go.AddComponent<BoxCollider2D>().size = new Vector2(140, 220);
			e.sprite = CharacterSprite(go, "Enemy", spritePrefix);
			e.skinChangeScript = e.sprite.GetComponent<CharacterSkinChange>();
			e.attackedPos = Pos("attackedPos", go, -100, 0);
			e.attackedPosRight = Pos("attackedPosRight", go, 100, 0);
			e.attackedPos2 = Pos("attackedPos2", go, 80, -20);
			e.weaponPos = Pos("weaponPos", go, 0, 60);
			e.zapSprite = Comp<SpriteRenderer>("zapSprite", go);
			e.charredBody = Comp<SpriteRenderer>("charredBody", go);
			e.weaponObject = Comp<SpriteRenderer>("weaponObject", go, 0, 40);
			e.hookObject = Comp<SpriteRenderer>("hookObject", go, 0, 160);
			return e;
		}

		/// <summary>
		/// A list item (GenericScrollItem): its label, picture, the gold and grey stars (off until SetStar) and where the
		/// next item and the next row go. A story item carries its button picture on the root (FillStoryList sets it
		/// there) and lays out in one column; a collection item lays out three to a row.
		/// </summary>
		static GameObject ScrollItem(string name, bool story)
		{
			GameObject root = Engine.NewPrefab(name);
			var item = root.AddComponent<GenericScrollItem>();
			if (story) item.texture = root.AddComponent<UITexture>();
			item.nextItemPos = Pos("nextItemPos", root, story ? 0 : 220, story ? -130 : 0);
			item.nextRowPos = Pos("nextRowPos", root, 0, -260);
			Fill(item, root);
			Hide(item.goldStar, item.greyStar);
			return root;
		}
	}
}
