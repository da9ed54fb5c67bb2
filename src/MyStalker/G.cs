/*
 * Static registry of shared controllers that other code reads as G.xxx. GameMaster.Awake assigns
 * GM, and each field stays null until it is assigned.
 */
using UnityEngine;

namespace MyStalker
{
	public class G
	{
		public static GameMaster GM;
		public static GameController GC;
		public static UIController UI;
		public static TalkScreenController Talk;
		public static Profile Profile;
		public static AdController Ad;
		public static PreLaunchScript PreLaunch;
		public static EnemySpawning Spawn;
		public static IAPController IAP;
	}
}
