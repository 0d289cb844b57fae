/*
 * Keeps one car's purchase state in PlayerPrefs under its CarName key, as "Locked" or "Unlocked",
 * and shows the matching buy, select, customize and upgrade buttons. Awake loads that state, and
 * Buy spends Coins, or Gold for pro cars, then asks CreditManager to refresh the displayed
 * balances. OnEnable reapplies the select label and the saved body colour. SelectCar stores
 * myCarIndex as "SelectedIndex". The colour choice is saved under CarName+"_Color" plus a
 * CarName+"_StockColor" flag.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour
{
	public int CarPrice;
	public bool locked;
	public bool show;
	public int TotalCredits;
	public int TotalFPoints;
	public CreditManager creditManager;
	public int myCarIndex;
	
	[Header("Car Details")]
	public string CarName = "HondaCivic";
	
	[Space(10)]
	[Header("Car Color Details")]
	public Material Body;
	public Color[] Colors;
	public int ColorIndex;
	public Color StockColor;
	
	[Space(10)]
	[Header("Car specs")]
	public bool isPro;

	public GameObject SelectButton;
	public UILabel SelectLabel;
	private int SelectedIndex;
	
	public GameObject BuyButton;
	public UILabel PriceLabel;

	public bool isSignature;
	
	
		
	public GameObject CustomizeButton;
	public GameObject UpgradesButton;

	// Use this for initialization
	void Awake () 
	{
		SelectedIndex = PlayerPrefs.GetInt ("SelectedIndex");
	
		// Buy calls UpdateCredits on this, so a scene object with exactly this name must exist.
		creditManager = GameObject.Find ("CreditManager").GetComponent<CreditManager> ();	
		TotalCredits = PlayerPrefs.GetInt ("Coins");
		TotalFPoints = PlayerPrefs.GetInt ("Gold");
		
		// The default car is written "Unlocked" before the state check, so it always takes the
		// unlocked branch.
		if (CarName == "HondaCivic") 
		{
			PlayerPrefs.SetString (CarName, "Unlocked");		
		}
		
		// A missing or empty key means first load, so "Locked" is saved. A stored value other than
		// "Locked" or "Unlocked" changes no buttons.
		if (string.IsNullOrEmpty (PlayerPrefs.GetString (CarName))) 
		{
			PlayerPrefs.SetString (CarName, "Locked");
			locked = true;
			show = true;
			BuyButton.SetActive (true);
			PriceLabel.text = CarPrice.ToString ();
		} 
		else if (PlayerPrefs.GetString (CarName) == "Locked") 
		{
			locked = true;
			show = true;			
			BuyButton.SetActive (true);
			PriceLabel.text = CarPrice.ToString ();
		} 
		else if (PlayerPrefs.GetString (CarName) == "Unlocked") 
		{
			locked = false;
			show = false;	
			BuyButton.SetActive (false);
			SelectButton.SetActive (true);
			CustomizeButton.SetActive (true);
			UpgradesButton.SetActive (true);
		}
	}

	public void Buy()
	{
		// Balances are read again here rather than taken from Awake, so any change made since then
		// is used.
		TotalCredits = PlayerPrefs.GetInt ("Coins");
		TotalFPoints = PlayerPrefs.GetInt ("Gold");

		// Normal cars cost Coins; pro cars cost Gold. Equal balance is enough: 500 Coins buys a
		// 500 car, leaving 0.
		if (isPro == false) 
		{
			if (TotalCredits >= CarPrice && locked == true) 
			{
				PlayerPrefs.SetString (CarName, "Unlocked");
				int MoneyMinus = TotalCredits - CarPrice;
				PlayerPrefs.SetInt ("Coins", MoneyMinus);
				locked = false;				
				// This runs after SetInt, so the refreshed display shows the reduced balance.
				creditManager.UpdateCredits ();
				show = false;
				BuyButton.SetActive (false);
				SelectButton.SetActive (true);						
				CustomizeButton.SetActive (true);
				UpgradesButton.SetActive (true);
			} 
			else 
			{
	
			}
		}
		else if(isPro == true && TotalFPoints >= CarPrice && locked == true)
		{
			PlayerPrefs.SetString (CarName, "Unlocked");
			int MoneyMinus = TotalFPoints - CarPrice;
			PlayerPrefs.SetInt ("Gold", MoneyMinus);
			locked = false;				
			creditManager.UpdateCredits ();
			show = false;
			BuyButton.SetActive (false);
			SelectButton.SetActive (true);	
			CustomizeButton.SetActive (true);
			UpgradesButton.SetActive (true);
		}
		else 
		{
			
		}
	}

	/// <summary>
	/// myColor indexes Colors, and an out-of-range value throws before anything is saved. For
	/// example, ChangeColor(2) saves _Color=2 and _StockColor=0, so OnEnable restores Colors[2].
	/// </summary>
	public void ChangeColor(int myColor)
	{	
		Body.SetColor ("_DiffuseColor",Colors[myColor]);	
		PlayerPrefs.SetInt(CarName+"_Color", myColor);
		PlayerPrefs.SetInt (CarName + "_StockColor", 0);
	}
	
	public void SetStockColor()
	{
		Body.SetColor ("_DiffuseColor",StockColor);	

		// The saved _Color index is kept, so a later ChangeColor or flag reset can use it again.
		PlayerPrefs.SetInt (CarName + "_StockColor", 1);
	}

	void OnEnable()
	{
		SelectedIndex = PlayerPrefs.GetInt ("SelectedIndex");
		// Locked cars only re-show Buy. The label and colour restore apply to owned cars.
		if (locked == true) 
		{
			BuyButton.SetActive(true);
		} 
		else 
		{
			if (SelectedIndex == myCarIndex) 
			{
				SelectLabel.text = "Selected";
				SelectButton.GetComponent<UIButton>().isEnabled = false;
			} 
			else 
			{
				SelectLabel.text = "Select";
				SelectButton.GetComponent<UIButton>().isEnabled = true;
			}
			//COLOR
			if( PlayerPrefs.HasKey(CarName + "_Color") == true )
			{
				int WhichColor = PlayerPrefs.GetInt (CarName + "_StockColor");				
				if (WhichColor == 0) 
				{
					ColorIndex = PlayerPrefs.GetInt (CarName + "_Color");
					Body.SetColor ("_DiffuseColor", Colors [ColorIndex]);	
				}
				else 
				{
					Body.SetColor ("_DiffuseColor",StockColor);	
				}
			}

		}

	}
	/*******************UPGRADES CHECKS************************/
	public void EvaluateMods()
	{
		Debug.Log ("ModsCheck");
	}

	public void SelectCar()
	{
		// Locked cars cannot be selected.
		if (locked == false) 
		{
			PlayerPrefs.SetInt("SelectedIndex", myCarIndex);
			SelectLabel.text = "Selected";
			SelectButton.GetComponent<UIButton>().isEnabled = false;
		}
	}
}
