/*
 * Drives a two-page in-app purchase shop. OnEnable rebuilds the offers from the profile each time
 * the shop is shown: an owned lower tier is swapped for the next tier, owned top tiers get the
 * gotOnShopPage texture and a disabled button, the level picks which text shows and whether the
 * juzu region shows, and a first-time-buyer banner stays until a first purchase is recorded in
 * PlayerPrefs. Each Buy method starts a purchase by product id; on success it grants the item
 * through the profile, returns to page 1, refreshes the stats or experience display and closes the
 * shop. Failure callbacks do nothing.
 */
using UnityEngine;

public class ShopPage : MonoBehaviour
{
	#region Additional Var

	public GameObject				itemX2Region;
	public GameObject				itemX3Region;

	public GameObject				rareRegion;
	public GameObject				superrareRegion;

	public UIButton					x3Button;
	public UIButton					superRareButton;

	public UITexture				x3Texture;
	public UITexture 				superRareTexture;

	public GameObject				equalAndBelow16Text;
	public GameObject				aboveLevel16Text;

	public GameObject				pheromoneBatchRegion;

    public GameObject               juzuRegion;
    public UITexture                juzuTexture;
    public UIButton                 juzuButton;

    public GameObject               page1;
    public GameObject               page2;

    public GameObject 				firstTimeBuyer;
    public GameObject               firstTimeBuyerP2;
	#endregion

	#region Unity Function

	// Use this for initialization
	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnEnable()
	{
		// Owning expx2 hides its offer and shows expx3's; owning expx3 as well disables that
		// button so it can't be bought twice. Without expx2, the regions' active states are left
		// unchanged here.
		if (MyStalker.G.Profile.UnlockedExpx2)
		{
			itemX2Region.SetActive(false);
			itemX3Region.SetActive(true);

            if (MyStalker.G.Profile.UnlockedExpx3)
            {
                x3Texture.mainTexture = Resources.Load<Texture2D> ("Textures/ShopPage/gotOnShopPage");
                x3Button.enabled = false;
            }
		}

		// Same tier swap for the rare and super-rare offers.
		if (MyStalker.G.Profile.UnlockedRare)
		{
			rareRegion.SetActive(false);
			superrareRegion.SetActive(true);

            if (MyStalker.G.Profile.UnlockedSuperRare)
            {
                superRareTexture.mainTexture = Resources.Load<Texture2D> ("Textures/ShopPage/gotOnShopPage");
                superRareButton.enabled = false;
            }
		}

		// Levels up to 15 show one text and 16 or above show the other; the juzu region below uses
		// the same split.
		if (MyStalker.G.Profile.CurrentLevel <= 15)
		{
			equalAndBelow16Text.SetActive(true);
			aboveLevel16Text.SetActive(false);
		}
		else
		{
			equalAndBelow16Text.SetActive(false);
			aboveLevel16Text.SetActive(true);
		}

        if (MyStalker.G.Profile.UnlockedJuzu)
        {
            juzuTexture.mainTexture = Resources.Load<Texture2D> ("Textures/ShopPage/gotOnShopPage");
            juzuButton.enabled = false;
        }

		// The banner shows only while sale mode is on and no first_buy key exists; BuyCologne
		// writes that key.
		if (MyStalker.G.Profile.ItemSaleModeFirstTime && !PlayerPrefs.HasKey ("first_buy")) {
			firstTimeBuyer.SetActive(true);
            firstTimeBuyerP2.SetActive(true);
		} else {
			firstTimeBuyer.SetActive(false);
            firstTimeBuyerP2.SetActive(false);
		}

        if (MyStalker.G.Profile.CurrentLevel >= 16)
        {
            juzuRegion.SetActive(true);
        }
        else
        {
            juzuRegion.SetActive(false);
        }
	}
	#endregion

	#region functions
    /// <summary>
    /// Every successful purchase calls BackToPage1, so the shop opens again on page 1.
    /// </summary>
    public void GoToPage2()
    {
        page2.SetActive(true);
        page1.SetActive(false);
    }

    public void BackToPage1()
    {
        page1.SetActive(true);
        page2.SetActive(false);
    }

	/// <summary>
	/// In sale mode the first purchase also adds 4 colognes on top of the normal grant and records
	/// first_buy, so the bonus and banner apply only once; PlayerPrefs.Save writes the key at once.
	/// </summary>
	public void BuyCologne()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.pheromone1", () => 
            {
                MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.pheromone1");
			if (MyStalker.G.Profile.ItemSaleModeFirstTime && !PlayerPrefs.HasKey ("first_buy")) {
				MyStalker.G.Profile.pheromoneCologne += 4;
				PlayerPrefs.SetInt("first_buy", 1);
				PlayerPrefs.Save();
			}
			BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	/// <summary>
	/// Batch purchases grant by their own product id and get no first-buy bonus.
	/// </summary>
	public void BuyCologneBatch1()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.pheromone2", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.pheromone2");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	public void BuyCologneBatch2()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.pheromone3", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.pheromone3");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	public void BuyCologneBatch3()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.pheromone4", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.pheromone4");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

    /// <summary>
    /// Juzu refreshes the experience bar instead of the stat panel.
    /// </summary>
    public void BuyJuzu()
    {
        MyStalker.G.IAP.BuyProduct("mystalker.juzu", () => 
            {
                MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.juzu");
                BackToPage1 ();
                MyStalker.G.UI.SetExp(MyStalker.G.Profile.CurrentExp, MyStalker.G.Profile.CurrentLevelUpExp);
                MyStalker.G.UI.OnCloseShopPage();
            }, () =>
            {
            });
    }

	public void BuyExpx2()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.expx2", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.expx2");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	public void BuyExpx3()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.expx3", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.expx3");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	public void BuyIncreaseRare()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.rare", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.rare");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{

        });
	}

	public void BuySuperIncreaseRare()
	{
        MyStalker.G.IAP.BuyProduct("mystalker.superrare", () => 
        {
            MyStalker.G.Profile.GiveItemBaseOnProductId("mystalker.superrare");
            BackToPage1 ();
			MyStalker.G.UI.UpdatePlayerStatPanel();
			MyStalker.G.UI.OnCloseShopPage();
		}, () =>
		{
            
        });
	}
	#endregion

}
