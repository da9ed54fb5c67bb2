/*
 * Describes ending dialogue for XML serialization as a list of talk entries, each with boolean
 * flags, display text and a font size.
 */
using System;
using System.Xml.Serialization;

namespace MyStalker
{
    [Serializable]
    public class EndingTalks
    {
        /// <summary>
        /// Items appear as Talk elements inside an EndingTalks element.
        /// </summary>
        [XmlArray("EndingTalks")]
        [XmlArrayItem("Talk")]
        public EndingTalkItem[] Items;
    }

    [Serializable]
    public struct EndingTalkItem
    {
        public bool Top;
        public bool Bottom;
        public bool Guy;
        public bool FakeMom;
        public bool RealMom;
        public bool Main;
        public String Text;
        public int FontSize;
    }
}
