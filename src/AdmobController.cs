using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Start and Update are left empty, so this component does nothing.
/// </summary>
public class AdmobController : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
