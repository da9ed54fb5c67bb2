/*
 * Describes tutorial sequences for XML serialization as IngameSequence elements inside an
 * IngameSequences element.
 */
using System;
using System.Xml.Serialization;

namespace MyStalker
{
    [Serializable]
    public class TutorialTalks
    {
        [XmlArray("IngameSequences")]
        [XmlArrayItem("IngameSequence")]
        public IngameSequence[] Items;
    }
}
