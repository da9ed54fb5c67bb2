using UnityEngine;
using DG.Tweening;

public class RotateObject : MonoBehaviour {

	public float duration;
	public RotateMode rotateMode;
	
	// Update is called once per frame
	void Update ()
	{
		// Starts a new tween on every frame without waiting for the last one to finish.
		transform.DOLocalRotate(new Vector3(0, 0, 360),duration ,rotateMode);;
	}
}
