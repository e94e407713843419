/*
 * Handles the coin store menu. Start hides the remove-ads sprite when UserPrefs.isIgnoreAds is set
 * and shows UserPrefs.totalCoins in the tagged coin label. BtnOnClick tells buttons apart by the
 * GameObject's name and plays the click sound. It asks GameManager to buy a product or, for the
 * back button, closes the menu and returns to the previous state. Unlock takes a product
 * identifier, switches ads off for an empty one, and otherwise refreshes the coin label.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuListener : MonoBehaviour {

	/// <summary>
	/// Cached in Start; the parameterless UpdateCoins uses it, so Start must have run first.
	/// </summary>
	GameObject coinsLabel;
	GameObject PurchasePanel;

	// Use this for initialization
	void Start () {
		// Hides the remove-ads offer once ads are off. The null test covers the case where no
		// active object carries the tag.
		if(UserPrefs.isIgnoreAds)
			if(GameObject.FindWithTag("sprite_PurchaseAddRemove") != null)
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);

		coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}

	/// <summary>
	/// Each button has its own instance, so this.name selects the action. An unknown name only
	/// plays the sound and refreshes the coin label.
	/// </summary>
	public void BtnOnClick(){
		SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(this.name.Equals("btn_Package1"))
		{
			Debug.LogError("click package 1");
			SingeltonBase <GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins2500");
		}
		else if (this.name.Equals("btn_Package2"))
		{
			Debug.LogError("click package 2");
			SingeltonBase <GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins8000");
		}
		else if (this.name.Equals("btn_Package3"))
		{
			Debug.LogError("click package 3");
			SingeltonBase <GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins11000");
		}
		else if (this.name.Equals("btn_Package4"))
		{
			Debug.LogError("click package 4");
			SingeltonBase <GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins23500");
		}
		else if (this.name.Equals("btn_Package5"))
		{
			Debug.LogError("click package 5");
			SingeltonBase <GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins40000");
		}
		else if (this.name.Equals("removAds"))//Remove Ads
		{
			// Both the remove-ads and store buttons request the product with an empty identifier,
			// which Unlock treats as removing ads.
			SingeltonBase <GameManager>.Instance.PurchasePackage (string.Empty);
		}
		else if (this.name.Equals("btn_Store"))
		{
			SingeltonBase <GameManager>.Instance.PurchasePackage (string.Empty);
		}
		else if (this.name.Equals("btn_Back"))
		{
			Destroy(GameObject.FindWithTag("StoreMenu"));
			Resources.UnloadUnusedAssets();
			// Returns to the state saved before the store. The start menu is rebuilt only if that
			// state was neither CRASHED nor TIMEOVER.
			if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.CRASHED && SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.TIMEOVER)
			{
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				SingeltonBase<MenuManager>.Instance.StartMenu();
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			}
		}
		this.UpdateCoins();
	}

	public void UpdateCoins (int coins)
	{
		// The label is read from UserPrefs.totalCoins.
		GameObject.FindWithTag("lbl_CoinsStoreMenu").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		Debug.Log("enter in purchase updated ");
	}
	
	
	public void Removeads ()
	{
		UserPrefs.isIgnoreAds = true;
	}

	/// <summary>
	/// An identifier that matches no branch falls through and changes nothing.
	/// </summary>
	public void Unlock (string package)
	{
		Debug.Log("enter in purchase "+package);
		if(package == string.Empty)//Remove Ads
		{
			Removeads();
		}
		else if (package == "com.brilaro.wildtiger.coins2500")
		{
			Debug.Log("enter in purchase package 1 ");
				UpdateCoins(2500);
		}
		else if (package == "com.brilaro.wildtiger.coins8000")
		{
				UpdateCoins(8000);
		}
		else if (package == "com.brilaro.wildtiger.coins11000")
		{
				UpdateCoins(11000);
		}
		else if (package == "com.brilaro.wildtiger.coins23500")
		{
				UpdateCoins(23500);
		}
		else if (package == "com.brilaro.wildtiger.coins40000")
		{
				UpdateCoins(40000);
		}
		else if (package == "com.brilaro.wildtiger.vgpcoins40000")
		{
				UpdateCoins(40000);
		}
	}

	public void UpdateCoins ()
	{
		if(UserPrefs.isIgnoreAds)
			if(GameObject.FindWithTag("sprite_PurchaseAddRemove") != null)
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
		
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}


}
