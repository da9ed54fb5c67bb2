using UnityEngine;

/// <summary>
/// Splash screen with no behavior.
/// </summary>
public class SplashScreen : MonoBehaviour
{
	#region Unity Functions

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private void LoadMain()
	{
	}
	#endregion
}
