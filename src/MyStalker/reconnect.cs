using UnityEngine;

namespace MyStalker
{
	/// <summary>
	/// Marker on the PreLaunch object, looked up by the name "reconnect"; PreLaunchScript turns it
	/// off once the app settings are loaded.
	/// </summary>
	public class reconnect : MonoBehaviour
	{
	}
}
