/*
 * XML shape for the story_sequence_book resources: a Collection of Story items, each with the
 * unlock rules and the TalkSequence lines it plays.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MyStalker
{
	[System.Serializable]
	public class StoryCollection
	{
		[XmlArray("Collection")]
		[XmlArrayItem("Story")]
		public Story[] StorySequences;
	}
	
	[System.Serializable]
	public class Story
	{
		public string Title;
		public int LevelUnlocked;
		public string Background;
		public bool AfterLevel;
		public bool CompleteBook1;
		public bool CompleteBook2;
		/// <summary>
		/// These defaults apply when an element is missing. A story with no Type element counts as
		/// "N", so GetStoryByLevel can match it.
		/// </summary>
		public string Order = string.Empty;
		public string Type = "N";
		public string CharacterUnlocked = string.Empty;
		public string UnlockAlertRs = string.Empty;
		
		[XmlArray("Sequences")]
		[XmlArrayItem("Sequence")]
		public TalkSequence[] Sequences;
	}
}
