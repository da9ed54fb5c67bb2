/*
 * XML shapes for per-level data (LevelSequences and IngameSequence) and for the random enemy table
 * (RandomTable and RandomLevel).
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MyStalker
{
	[System.Serializable]
	public class LevelSequences
	{
		public int Level;
		public int Exp;
		public string BGM;
		public string MainCharacterPrefab;
		public string GenericEnemyPrefab;
		[XmlArray("IngameSequences")]
		[XmlArrayItem("IngameSequence")]
		public IngameSequence[] IngameSequences;
	}

	[System.Serializable]
	public class IngameSequence
	{
		public string Portrait;
		public string Text;
		public int TriggerExp;
		public bool TouchAbove;
		public bool TouchBelow;
		public bool TouchStatus;
		public bool TouchUsePheromone;
		/// <summary>
		/// The initializer runs before deserialization, so a sequence without this element keeps
		/// the next button. The other flags default to false.
		/// </summary>
		public bool ShowNextButton = true;
	}


	[System.Serializable]
	public class RandomTable
	{
		[XmlArray("Levels")]
		[XmlArrayItem("Level")]
		public RandomLevel[] Levels;
	}
	
	[System.Serializable]
	public class RandomLevel
	{
		/// <summary>
		/// GameMaster.GetNormalRandomLevel matches on this field after clamping to 25, so levels
		/// above 25 are never looked up.
		/// </summary>
		public int Level;
		public string GenericType;
		[XmlArray("RandomPair")]
		[XmlArrayItem("Pair")]
		public RandomPair[] Pairs;
	}
}
