/*
 * Draws a row of star textures: the first number slots get gold or magenta and the rest white, so
 * 3 of 5 colours slots 0 to 2; zero or less gives all white.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
	public UITexture[] stars;
	public Texture2D whiteStar;
	public Texture2D magentaStar;
	public Texture2D goldStar;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void DisplayStar(int number, bool isGold)
	{
		int i = 0;

		foreach (var star in stars)
		{
			if (number > i)
			{
				if (isGold)
				{
					stars[i].mainTexture = goldStar;
				}
				else
				{
					stars[i].mainTexture = magentaStar;
				}
			}
			else
			{
				stars[i].mainTexture = whiteStar;
			}

			i++;
		}
	}
}
