/*
 * Runs the bow shop. Start and ChangeBow show one bow at a time. Buy and UpgradeButton spend
 * YourMoney when it covers the price and persist ownership, the equipped bow and the balance
 * through Save, while LoadPP and SavePP keep a stabilisation level per bow. Update redraws the
 * buy, select and upgrade controls every frame from this state. The "YourMoney" and "selectedBow"
 * keys it writes are the ones the game scene reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

	public int stabilisationCount;
	public GameObject btnUpgrade;
	public Image barStabilisation;
	public GameObject ArrowsContiener;
	public GameObject BowsContiener;
	public GameObject[] BowS;
	public GameObject[] Arrows;
	public GameObject[] Equips;
	
	public int Price;
	public Text PriceT;
	public Text MoneyYour;
	public int NumberBuy;
	public Text Money;
	
	
	public int YourMoney;
	
	public int selectedBow;
	
	public GameObject[] bows;
	
	public int[] bowPrices;
	public bool[] boughtBows;
	
	public GameObject price;
	
	public Button btnBuy;
	
	public Text btnText;
	
	public int idBow;
	
	public int stabilisationLevel;
	
	public GameObject ButtonBUY;

	void Start () {
		
		// Opens on the equipped bow; LoadPP then loads its stabilisation level.
		idBow = selectedBow = PlayerPrefs.GetInt("idBow");
		LoadPP(selectedBow);

		foreach (var item in bows)
		{
			item.SetActive(false);
		}
		bows[selectedBow].SetActive(true);
		YourMoney = PlayerPrefs.GetInt("YourMoney", 0);
		
		
		
		// Ownership flags come from "boughtBows0", "boughtBows1" and so on; bow 0 counts as owned
		// even if never saved.
		for (int i =0;i<boughtBows.Length;i++)
		{


			boughtBows[i] = PlayerPrefs.GetInt("boughtBows" + i) != 0;
			if (i == 0 )
				boughtBows[i] = true;
		}
	}


	public void LoadPP(int n)
	{
		
		// An unsaved level defaults to the bow's index, so bow 3 starts at 3; indices above 5
		// leave stabilisationLevel unchanged.
		if(n == 0)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n,0);
		}
		
		if(n == 1)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 1);
		}
		else if(n == 2)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n , 2);
		}
		else if(n == 3)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n , 3);
		}
		else if(n == 4)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n , 4);
		}
		else if(n == 5)
		{
			stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n , 5);
		}
	}
	
	public void SavePP(int n)
	{
		PlayerPrefs.SetInt("stabilisation" + n, stabilisationLevel);
	}
	
	public void BowsContienerOn()
	{
		BowsContiener.SetActive(true);
		ArrowsContiener.SetActive(false);
	}
	
	public void ArrowsContienerOn()
	{
		BowsContiener.SetActive(false);
		ArrowsContiener.SetActive(true);
	}
	
	
	public void ChangeBow(int side)
	{
		// Wraps both ways: with 6 bows, stepping -1 from 0 gives 5 and +1 from 5 gives 0.
		selectedBow += side;
		if (selectedBow <0)
			selectedBow = bows.Length - 1;
		
		if (selectedBow > bows.Length - 1)
			selectedBow = 0;


		foreach (var item in bows)
		{
			item.SetActive(false);
		}
		
		bows[selectedBow].SetActive(true);
		
		
		// Browsing onto an owned bow equips and saves it at once; unowned bows are only shown.
		if(boughtBows[selectedBow])
		{
			idBow = selectedBow;
			Save();
		}	
		
		LoadPP(selectedBow);
		Debug.Log("SELECT" + selectedBow);
	}
	
	public void Buy()
	{
			
		
		// Buys only an unowned bow whose price fits the balance.
		if (selectedBow == 0)
		{

			if (!boughtBows[selectedBow] && bowPrices[0] <= YourMoney)
			{
				PlayerPrefs.SetInt("YourMoney",PlayerPrefs.GetInt("YourMoney") -  bowPrices[0]);
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		else if (selectedBow == 1)
		{
			if (!boughtBows[selectedBow] && bowPrices[1] <= YourMoney)
			{
				YourMoney -= bowPrices[1];
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		else if (selectedBow == 2)
		{
			if (!boughtBows[selectedBow] && bowPrices[2] <= YourMoney)
			{
				YourMoney -= bowPrices[selectedBow];
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		else if (selectedBow == 3)
		{
			if (!boughtBows[selectedBow] && bowPrices[3] <= YourMoney)
			{
				YourMoney -= bowPrices[selectedBow];
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		else if (selectedBow == 4)
		{
			if (!boughtBows[selectedBow] && bowPrices[4] <= YourMoney)
			{
				YourMoney -= bowPrices[selectedBow];
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		else if (selectedBow == 5)
		{
			if (!boughtBows[selectedBow] && bowPrices[5] <= YourMoney)
			{
				YourMoney -= bowPrices[selectedBow];
				GBNHZshow.Instance.Show("buyitem");
				boughtBows[selectedBow] = true;
			}
		}
		
		
		// Equips and saves after a purchase, or when the bow was already owned, which is how the
		// button's SELECT works.
		if (boughtBows[selectedBow])
		{
			idBow = selectedBow;
			Save();
		}
	}
	
	/// <summary>
	/// Saves selectedBow too; callers reach this only with an owned bow selected, so the game
	/// scene's "selectedBow" names an owned bow.
	/// </summary>
	public void Save()
	{
		
		
		PlayerPrefs.SetInt("YourMoney", YourMoney);
		PlayerPrefs.SetInt("idBow", idBow);
		for (int i =0;i<boughtBows.Length;i++)
		{
			PlayerPrefs.SetInt("boughtBows" + i, boughtBows[i] == false ? 0 : 1);
		}
		
		
		PlayerPrefs.SetInt("selectedBow", selectedBow);
	}
	
	public void UpgradeButton()
	{

		// Upgrades the selected owned bow by one level, up to 10, for stabilisationCount coins,
		// then saves both the level and the balance.
		if (boughtBows[selectedBow] && stabilisationLevel < 10 && YourMoney >= stabilisationCount)
		{

			YourMoney -= stabilisationCount;
				

			stabilisationLevel += 1;
			SavePP(selectedBow);
			Save ();
			
		}
	}
	
	void Update () {
		
		
		if(!boughtBows[selectedBow])
		{
			ButtonBUY.SetActive(true);
		}
		else 
		{
			ButtonBUY.SetActive(false);
		}
		
		// The bar fill is the level out of 10, so level 4 fills 0.4.
		barStabilisation.fillAmount = stabilisationLevel / 10.0f;
		
		if (stabilisationLevel >= 10)
		{
			btnUpgrade.SetActive(false);
		}
		else 
		{
			btnUpgrade.SetActive(true);
		}
		
		
		PriceT.text =  bowPrices[selectedBow].ToString();
		Money.text = YourMoney.ToString(" 0 ");
		MoneyYour.text = YourMoney.ToString(" 0 ");
		
		if (boughtBows[selectedBow])
		{
			price.SetActive(false);
			
			
			// An owned bow shows SELECT unless it is already equipped, in which case the button is
			// disabled.
			if(selectedBow != idBow)
			{
				btnText.text = "SELECT";
				btnBuy.interactable = true;
			}
			else 
			{
				btnText.text = "SELECTED"; 
				btnBuy.interactable = false;
			}
			
			
		}	
		else
		{
			btnBuy.interactable = true;
			
			btnText.text = "BUY";
			price.SetActive(true);
			
			
		}
		
	}
	
}
