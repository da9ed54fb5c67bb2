/*
 * One ad entry built by GameMaster.ParseAdData from an "order,url,chance" line.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MyStalker
{
	public class GameAd
	{
		public int order;
		public string url;
		public float chance;
	}
}
