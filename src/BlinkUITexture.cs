/*
 * Cycles the attached UITexture through images, swapping to the next one every interval seconds
 * and wrapping to the first after the last.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class BlinkUITexture : MonoBehaviour {

	UITexture tex;
	public Texture2D[] images;
	float _timer;
	public float interval = 0.7f;
	int _imgIdx = 0;

	// Use this for initialization
	void Start ()
	{
		tex = GetComponent <UITexture> ();
		_timer = interval;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With interval zero or less the timer never runs, so no swap happens.
		if(_timer > 0)
		{
			_timer -= Time.deltaTime;
			if(_timer <= 0)
			{
				_timer = interval;
				_imgIdx ++;
				if(_imgIdx >= images.Length)
					_imgIdx = 0;

				tex.mainTexture = images[_imgIdx];
			}
		}
	}
}
