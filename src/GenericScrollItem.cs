/*
 * A scroll-list entry view: Text reads and writes the label, OnButtonClick calls the optional
 * onClick callback, the two transforms anchor the items that follow, and SetStar keeps exactly one
 * of the two star objects visible.
 */
using UnityEngine;

public class GenericScrollItem : MonoBehaviour
{
	public UILabel label;
	public System.Action onClick;
	public Transform nextItemPos;
	public Transform nextRowPos;
	public UITexture texture;
	public GameObject goldStar;
	public GameObject greyStar;

	public string data1;
	public string data2;
	
	public string Text
	{
		get
		{
			return label.text;
		}
		set
		{
			label.text = value;
		}
	}

	void Start ()
	{
	
	}

	void Update ()
	{
		
	}

	public void OnButtonClick()
	{
		if(onClick != null)
		{
			onClick();
		}
	}

	public void SetStar(bool isGold)
	{
		if(isGold)
		{
			goldStar.SetActive(true);
			greyStar.SetActive(false);
		}
		else
		{
			goldStar.SetActive(false);
			greyStar.SetActive(true);
		}
	}
}
