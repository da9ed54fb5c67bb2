using UnityEngine;
using DG.Tweening;

public class RotateObject : MonoBehaviour {

	public float duration;
	public RotateMode rotateMode;
	
	// Update is called once per frame
	void Update ()
	{
		// Starts the next turn once the last one has finished.
		if (!DOTween.IsTweening(transform))
			transform.DOLocalRotate(new Vector3(0, 0, 360),duration ,rotateMode);;
	}
}
