/*
 * XML shape for the report_url resource: an Entries list of Entry items, each pairing an Index
 * string with a Url.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MyStalker
{
	[System.Serializable]
	public class ReportUrlCollection
	{
		[XmlArray("Entries")]
		[XmlArrayItem("Entry")]
		public ReportUrl[] Entries;
	}
	
	[System.Serializable]
	public class ReportUrl
	{
		public string Index;
		public string Url;
	}
}
