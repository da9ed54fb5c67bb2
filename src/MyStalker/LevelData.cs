/*
 * XML shapes for level_data and for the talk lines that stories play. RandomPair and TalkSequence
 * are structs, so their arrays hold the values themselves. Any element missing from the XML leaves
 * its field at the default: false, 0 or null.
 */
using System;
using System.Xml.Serialization;

namespace MyStalker
{
    [Serializable]
    public class LevelData
    {
        /// <summary>
        /// XmlSerializer names the root after the type, so the XML nests LevelData inside
        /// LevelData, with one Level item for each entry.
        /// </summary>
        [XmlArray("LevelData")]
        [XmlArrayItem("Level")]
        public LevelSequences[] Levels;
    }

    [Serializable]
    public struct RandomPair
    {
        public int MaxValue;

        public String EnemyType;
    }

    [Serializable]
    public struct TalkSequence
    {
        public String ManSprite;

        public String Text;

        public String Background;

        public bool HideTextBox;

        /// <summary>
        /// EffectBacks and EffectFronts both use Effect items, and only their wrapping element
        /// tells them apart.
        /// </summary>
        [XmlArray("EffectBacks")]
        [XmlArrayItem("Effect")]
        public String[] EffectBacks;

        public bool ClearEffectBacks;

        [XmlArray("Accessories")]
        [XmlArrayItem("Accessory")]
        public String[] Accessories;

        public bool ClearAccessories;

        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public String[] Items;

        [XmlArray("EffectFronts")]
        [XmlArrayItem("Effect")]
        public String[] EffectFronts;

        public bool ClearItems;

        public bool ClearEffectFronts;

        public int FontSize;

        public bool ZoomIn;

        public bool ZoomOut;

        public String Color;

        public String Music;

        public bool EndingEffect;
    }
}
