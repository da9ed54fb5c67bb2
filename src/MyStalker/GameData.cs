/*
 * XML shapes for the character_info resource: a Characters element holding Character items, each
 * deserialized into CharacterData.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MyStalker
{
	[System.Serializable]
	public class CharacterCollectionData
	{
		[XmlArray("Characters")]
		[XmlArrayItem("Character")]
		public CharacterData[] Characters;
	}
	
	[System.Serializable]
	public class CharacterData
	{
		public string ID;
		public int Type;
		public string ResourceId;
		/// <summary>
		/// GameMaster.CountMaximumCharacter reads only the first character of Book, from '1' to
		/// '6', so a character whose Type is counted must have a non-empty Book.
		/// </summary>
		public string Book;
		public int Rarity;
		public int StalkerRate;
		public int Unlock1;
		public int Unlock2;
	}
}
