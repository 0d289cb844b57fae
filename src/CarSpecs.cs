/*
 * Holds one car's stats, upgrade stages, fill-bar values, purchase flags and vinyl choices, and
 * keeps them in PlayerPrefs under keys that all contain CarName, so CarName must be set before
 * OnEnable. On enable, ReadData loads each saved value or, when a key is missing, seeds it from
 * the inspector value or a fixed default, and then applies the saved vinyl to mymaterial. The
 * Upgrade methods change stats in memory only. RefreshData writes them back, and UpGrade_Car and
 * ApplyVinyl both call it. UpGrade_Car then asks CarsManager to reload its cached copy of the
 * current car.
 */
using UnityEngine;

public class CarSpecs : MonoBehaviour {

	void OnEnable () {
		ReadData ();
		// carclass is set in the inspector and never read from PlayerPrefs; engineclass becomes
		// its letter, so CarClass.E gives "E".
		switch(carclass)
		{
		case CarClass.D :
			engineclass ="D";
			break;
		case CarClass.E :
			engineclass = "E";
			break;
		case CarClass.F:
			engineclass = "F";
			break;
		}
	}
	
	/// <summary>
	/// Reloaded at the end of UpGrade_Car so the manager's cached score reflects this car's new
	/// score.
	/// </summary>
	public CarsManager carmanager;
	public string CarName;
	public CarClass carclass;
	public string engineclass;
	public int CarLevel;
	public Material mymaterial;
	
	[Space(10)]
	public bool isPro;
	public bool isPurchased;
	[Space(10)]
	public int Price;
	public int C_Car_Score;
	public int StockPower_Value;
	public int StockeWeight_Value;
	public int StockGrip_Value;
	public int StockGear_Value;
	public Color StockColor;
	public int StockColorID;
	public Color VinylColor;
	public Color[] VinylsColor;
	public int VinylColorID;
	
	/// <summary>
	/// One colour ID per vinyl index; ReadData fills an entry only when its saved key already
	/// exists.
	/// </summary>
	public int[] VinylsColorID;
	public int VinylID;
	/// <summary>
	/// 0 means no decal; 1 to 11 select myTextures at the same index in ReadData's switch.
	/// </summary>
	public int CurrentVinylIndex;
	public Texture CurrentTexture;
	public Texture TempTexture;
	
	public bool[] isProVinyl;
	/// <summary>
	/// Needs an entry at every index ApplyVinyl may save, up to 11, or ReadData throws when it
	/// loads that index.
	/// </summary>
	public Texture[] myTextures;
	public bool[] isVinylPurchased;
	public int[] VinylCost;
	public int[] RewardMoney;
	public string LastRunTime;
	/// <summary>
	/// Stores 1 so a later ReadData keeps isPurchased true; CarsManager only counts the car after
	/// its own ReadData runs again.
	/// </summary>
	public void PurchaseCar()
	{
		PlayerPrefs.SetInt("Car_"+CarName+"_isPurchased",1);
		isPurchased = true;
	}
	[Space(10)]
	[Header("Stage Value")]
	public int Tire_Stage;
	public	int Nitrous_Stage;
	public	int Exhaust_Stage;
	public	int Engine_Stage;
	public	int Gearbox_Stage;
	public	int Body_Stage;
	public	int Turbo_Stage;
	
	[Space(10)]
	[Space(10)]
	[Header("Upgrades 1-5 Stage")]
	public int[] TireUpgrade_Cost;
	public int[] TireUpgrade_Value;
	
	public int[] NitrousUpgrade_Cost;
	public int[] NitrousUpgrade_Value;
	
	public int[] ExhaustUpgrade_Cost;
	public int[] ExhaustUpgrade_Value;
	
	public int[] EngineUpgrade_Cost;
	public int[] EngineUpgrade_Value;

	public int[] GearUpgrade_Cost;
	public int[] GearUpgrade_Value;
	
	public int[] BodyUpgrade_Cost;
	public int[] BodyUpgrade_Value;
	
	public int[] TurboUpgrade_Cost;
	public int[] TurboUpgrade_Value;
	
	[Space(10)]
	[Header("Upgrades FillBarDetails")]
	[Space(10)]
	public float Power_FillBar_Value;
	public float Weight_FillBar_Value;
	public float Grip_FillBar_Value;
	public float Gear_FillBar_Value;
	
	public enum CarClass
	{
		D,
		E,
		F
	}

	/// <summary>
	/// None of the Upgrade methods save anything; the new totals persist only when RefreshData
	/// runs, for example through UpGrade_Car. Example: with power 100 and weight 50,
	/// UpgradePower(20, -5) gives 120 and 45.
	/// </summary>
	public void UpgradePower(int value) {
		StockPower_Value = StockPower_Value + value;
	}
	public void UpgradePower(int Powervalue,int WeightValue) {
		StockPower_Value = StockPower_Value + Powervalue;
		StockeWeight_Value = StockeWeight_Value + WeightValue;
	}
	public void UpgradeWeight(int value) {
		StockeWeight_Value = StockeWeight_Value + value;
	}
	public void UpgradeWeight(int WeightValue,int GripValue) {
		StockeWeight_Value = StockeWeight_Value + WeightValue;
		StockGrip_Value = StockGrip_Value + GripValue;
	}
	public void UpgradeGrip(int value) {
		StockGrip_Value = StockGrip_Value + value;
	}
	public void UpgradeGear(int value) {
		StockGear_Value = StockGear_Value + value;
	}
	public void UpgradeGear(int Gearvalue,int PowerValue) {
		StockGear_Value = StockGear_Value + Gearvalue;
		StockPower_Value = StockPower_Value + PowerValue;
	}
	/// <summary>
	/// Each block follows one pattern: a saved value overwrites the field, and a missing key is
	/// written from the field's current value. After the first run, edits to inspector values no
	/// longer take effect.
	/// </summary>
	public void ReadData() {

		if(PlayerPrefs.HasKey("Car_"+CarName+"_isPurchased")) {
			if (PlayerPrefs.GetInt("Car_"+CarName+"_isPurchased") == 1) {
				isPurchased = true;
			} else {
				isPurchased = false;
			}
		} else {
			if(isPurchased) {
				PlayerPrefs.SetInt("Car_"+CarName+"_isPurchased",1);
			} else {
				PlayerPrefs.SetInt("Car_"+CarName+"_isPurchased",0);
			}
		}
		// StockColor is reapplied on every load and is not kept in PlayerPrefs.
		mymaterial.color = StockColor;
		if(PlayerPrefs.HasKey("Car_"+CarName+"_CurrentVinylID")) {
			CurrentVinylIndex = PlayerPrefs.GetInt("Car_"+CarName+"_CurrentVinylID");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_CurrentVinylID",0);
			CurrentVinylIndex = PlayerPrefs.GetInt("Car_"+CarName+"_CurrentVinylID");
		}
		// Case 0 clears both decal textures and sets _decalPower to 0. Cases 1 to 11 put one
		// texture in both slots with power 1, so a saved 3 shows myTextures[3]. An index outside 0
		// to 11 matches no case and leaves the material unchanged.
		switch(CurrentVinylIndex) {
		case 0:
			CurrentTexture = myTextures[0];
			mymaterial.SetTexture("_DecalMask",null);
			mymaterial.SetTexture("_DecalTex",null);
			mymaterial.SetFloat("_decalPower",0.0f);
			break;
		case 1:
			CurrentTexture = myTextures[1];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 2:
			CurrentTexture = myTextures[2];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 3:
			CurrentTexture = myTextures[3];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 4:
			CurrentTexture = myTextures[4];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 5:
			CurrentTexture = myTextures[5];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 6:
			CurrentTexture = myTextures[6];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 7:
			CurrentTexture = myTextures[7];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 8:
			CurrentTexture = myTextures[8];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 9:
			CurrentTexture = myTextures[9];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 10:
			CurrentTexture = myTextures[10];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
		case 11:
			CurrentTexture = myTextures[11];
			mymaterial.SetTexture("_DecalMask",CurrentTexture);
			mymaterial.SetTexture("_DecalTex",CurrentTexture);
			mymaterial.SetFloat("_decalPower",1.0f);
			break;
			
		}
		// Vinyl 0 is written as purchased on every load before the loop, so index 0 always reads
		// back as true.
		PlayerPrefs.SetInt("Car_"+CarName+"_Vinyl_"+0+"_Pruchased",1);
		for(int i = 0; i < isVinylPurchased.Length;i++) {
			if(PlayerPrefs.HasKey("Car_"+CarName+"_Vinyl_"+i+"_Pruchased")) {
				if (PlayerPrefs.GetInt("Car_"+CarName+"_Vinyl_"+i+"_Pruchased") == 1) {
					isVinylPurchased[i] = true;
				} else {
					isVinylPurchased[i] = false;
				}
			} else {
				// A missing key sets CurrentTexture, but not the material, back to myTextures[0].
				PlayerPrefs.SetInt("Car_"+CarName+"_Vinyl_"+i+"_Pruchased",0);
				CurrentTexture =myTextures[0];
				isVinylPurchased[i]= false;
			}
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_isPro")) {
			if (PlayerPrefs.GetInt("Car_"+CarName+"_isPro") == 1) {
				isPro = true;
			} else {
				isPro = false;
			}
		} else {
			if(isPro) {
				PlayerPrefs.SetInt("Car_"+CarName+"_isPro",1);
			} else {
				PlayerPrefs.SetInt("Car_"+CarName+"_isPro",0);
			}
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Price")) {
			Price = PlayerPrefs.GetInt("Car_"+CarName+"_Price");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Price",Price);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_StockPower")) {
			StockPower_Value = PlayerPrefs.GetInt("Car_"+CarName+"_StockPower");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_StockPower",StockPower_Value);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_StockWeight")) {
			StockeWeight_Value = PlayerPrefs.GetInt("Car_"+CarName+"_StockWeight");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_StockWeight",StockeWeight_Value);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_StockGrip")) {
			StockGrip_Value = PlayerPrefs.GetInt("Car_"+CarName+"_StockGrip");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_StockGrip",StockGrip_Value);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_StockGear")) {
			StockGear_Value = PlayerPrefs.GetInt("Car_"+CarName+"_StockGear");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_StockGear",StockGear_Value);
		}
		
		// The stage keys seed 0 rather than the field's value.
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Tire_StageLevel")) {
			Tire_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Tire_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Tire_StageLevel",0);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Nitrous_StageLevel")) {
			Nitrous_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Nitrous_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Nitrous_StageLevel",0);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Exhaust_StageLevel")) {
			Exhaust_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Exhaust_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Exhaust_StageLevel",0);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Engine_StageLevel")) {
			Engine_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Engine_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Engine_StageLevel",0);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Gearbox_StageLevel")) {
			Gearbox_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Gearbox_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Gearbox_StageLevel",0);
		}
		if(PlayerPrefs.HasKey("Car_"+CarName+"_Body_StageLevel")) {
			Body_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_Body_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_Body_StageLevel",0);
		}
		// This key has a space after the underscore; RefreshData writes the same spelling, so the
		// two must stay identical.
		if(PlayerPrefs.HasKey("Car_"+CarName+"_ Turbo_StageLevel")) {
			Turbo_Stage = PlayerPrefs.GetInt("Car_"+CarName+"_ Turbo_StageLevel");
		} else {
			PlayerPrefs.SetInt("Car_"+CarName+"_ Turbo_StageLevel",0);
		}
		
		// Only the power key has an underscore after CarName; the other fill-bar keys must match
		// RefreshData character for character.
		if (PlayerPrefs.HasKey ("Car_" + CarName + "_Power_FillBarLevel")) 
		{
			Power_FillBar_Value = PlayerPrefs.GetFloat("Car_"+CarName+"_Power_FillBarLevel");
		} 
		else 
		{
			PlayerPrefs.SetFloat("Car_"+CarName+"_Power_FillBarLevel",Power_FillBar_Value);
		}
		if (PlayerPrefs.HasKey ("Car_" + CarName + "Weight_FillBarValue")) 
		{
			Weight_FillBar_Value = PlayerPrefs.GetFloat("Car_"+CarName+"Weight_FillBarValue");
		} 
		else 
		{
			PlayerPrefs.SetFloat("Car_"+CarName+"Weight_FillBarValue",Weight_FillBar_Value);
		}
		if (PlayerPrefs.HasKey ("Car_" + CarName + "Grip_FillBarValue")) 
		{
			Grip_FillBar_Value = PlayerPrefs.GetFloat("Car_"+CarName+"Grip_FillBarValue");
		} 
		else 
		{
			PlayerPrefs.SetFloat("Car_"+CarName+"Grip_FillBarValue",Grip_FillBar_Value);
		}
		if (PlayerPrefs.HasKey ("Car_" + CarName + "Gear_FillBarValue")) 
		{
			Gear_FillBar_Value = PlayerPrefs.GetFloat("Car_"+CarName+"Gear_FillBarValue");
		} 
		else 
		{
			PlayerPrefs.SetFloat("Car_"+CarName+"Gear_FillBarValue",Gear_FillBar_Value);
		}
		// Shared with UpGrade_Car, which writes the increased score under this key.
		if (PlayerPrefs.HasKey ("Car_" + CarName + "Score")) 
		{
			C_Car_Score = PlayerPrefs.GetInt("Car_"+CarName+"Score");
		} 
		else 
		{
			PlayerPrefs.SetInt("Car_"+CarName+"Score",C_Car_Score);
		}
		// These keys use the "Car+" prefix, which matches VInylColorChange, RefreshData and
		// ApplyVinyl; the colour ID defaults to 9.
		if(PlayerPrefs.HasKey("Car+"+CarName+"_VinylColorID")) {
			VinylColorID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylColorID");
		} else {
			PlayerPrefs.SetInt("Car+"+CarName+"_VinylColorID",9);
			VinylColorID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylColorID");
		}
		// Missing keys are seeded with 9, or with 11 for index 2, but the array entry keeps its
		// current value until a later ReadData reads the key.
		for(int i = 0;i<VinylsColorID.Length;i++) {
			if(PlayerPrefs.HasKey("Car"+CarName+"_Vinyl_"+i+"_ColourID")) {
				VinylsColorID[i] = PlayerPrefs.GetInt("Car"+CarName+"_Vinyl_"+i+"_ColourID");
			} else {
				if(i!=2) {
					PlayerPrefs.SetInt("Car"+CarName+"_Vinyl_"+i+"_ColourID",9);
				} else {
					PlayerPrefs.SetInt("Car"+CarName+"_Vinyl_"+i+"_ColourID",11);
				}
				
			}
		}
		if(PlayerPrefs.HasKey("Car+"+CarName+"_VinylID")) {
			VinylID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylID");
		} else {
			PlayerPrefs.SetInt("Car+"+CarName+"_VinylID",0);
			VinylID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylID");
		}
		
		if(PlayerPrefs.HasKey("Car+"+CarName+"_LastRunTime")) {
			LastRunTime = PlayerPrefs.GetString("Car+"+CarName+"_LastRunTime");
		} else {
			// With no saved value, LastRunTime starts as the string "00:00:00".
			PlayerPrefs.SetString("Car+"+CarName+"_LastRunTime","00:00:00");
			LastRunTime = PlayerPrefs.GetString("Car+"+CarName+"_LastRunTime");
		}
		// Reads the "isCar" keys written by PurchaseVinyl. It runs after the first vinyl loop, so
		// for index 1 and above these values are the ones left in isVinylPurchased, while index 0
		// keeps true.
		for(int i = 1; i <isVinylPurchased.Length ; i ++) {
			if( PlayerPrefs.HasKey("isCar"+CarName+"_"+i+"_VinylPurchased")) {
				if(PlayerPrefs.GetInt("isCar"+CarName+"_"+i+"_VinylPurchased") == 0) {
					isVinylPurchased[i] = false;
				} else {
					isVinylPurchased[i] = true;
				}
					
			} else {
				PlayerPrefs.SetInt("isCar"+CarName+"_"+i+"_VinylPurchased",0);
				isVinylPurchased[i] = false;
			}
		}
		
		
		
	}
	/// <summary>
	/// Writes stats, stages and fill bars only; Price, score and purchase flags are saved
	/// elsewhere. It then reloads VinylColorID, which GetInt returns as 0 if the key was never
	/// written.
	/// </summary>
	public void RefreshData() {
		PlayerPrefs.SetInt("Car_"+CarName+"_StockPower",StockPower_Value);
		PlayerPrefs.SetInt("Car_"+CarName+"_StockWeight",StockeWeight_Value);
		PlayerPrefs.SetInt("Car_"+CarName+"_StockGrip",StockGrip_Value);
		PlayerPrefs.SetInt("Car_"+CarName+"_StockGear",StockGear_Value);
		
		PlayerPrefs.SetInt("Car_"+CarName+"_Tire_StageLevel",Tire_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_Nitrous_StageLevel",Nitrous_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_Exhaust_StageLevel",Exhaust_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_Gearbox_StageLevel",Gearbox_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_Body_StageLevel",Body_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_Engine_StageLevel",Engine_Stage);
		PlayerPrefs.SetInt("Car_"+CarName+"_ Turbo_StageLevel",Turbo_Stage);

		PlayerPrefs.SetFloat("Car_"+CarName+"_Power_FillBarLevel",Power_FillBar_Value);
		PlayerPrefs.SetFloat("Car_"+CarName+"Weight_FillBarValue",Weight_FillBar_Value);
		PlayerPrefs.SetFloat("Car_"+CarName+"Grip_FillBarValue",Grip_FillBar_Value);
		PlayerPrefs.SetFloat("Car_"+CarName+"Gear_FillBarValue",Gear_FillBar_Value);

		VinylColorID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylColorID");
	}

	/// <summary>
	/// Persists the colour first and then reads it back, so the field always equals the stored
	/// value.
	/// </summary>
	public void VInylColorChange(int ColorID) {
		PlayerPrefs.SetInt("Car+"+CarName+"_VinylColorID",ColorID);
		VinylColorID = PlayerPrefs.GetInt("Car+"+CarName+"_VinylColorID");
	}
	/// <summary>
	/// Preview only: it neither changes _decalPower nor saves anything, so the next ReadData
	/// restores the saved vinyl.
	/// </summary>
	public void ShowTempTexture(Texture SelectedTexture) {
		
		TempTexture = SelectedTexture;
		mymaterial.SetTexture("_DecalMask",SelectedTexture);
		mymaterial.SetTexture("_DecalTex",SelectedTexture);
	}
	/// <summary>
	/// Example: a score of 250 and Value 30 stores 280. RefreshData then persists any pending
	/// Upgrade changes, and carmanager.ReadData refreshes the manager's cached score.
	/// </summary>
	public void UpGrade_Car(int Value) {
		C_Car_Score = C_Car_Score + Value;
		PlayerPrefs.SetInt("Car_"+CarName+"Score",C_Car_Score);
		RefreshData();
		carmanager.ReadData();
	}
	/// <summary>
	/// Sets the "isCar" key read by ReadData's second vinyl loop; an ID outside the array throws
	/// before anything is saved.
	/// </summary>
	public void PurchaseVinyl(int ID) {
		isVinylPurchased[ID] =  true;
		PlayerPrefs.SetInt("isCar"+CarName+"_"+ID+"_VinylPurchased",1);
		Debug.Log("VinylPur"+isVinylPurchased[ID]+"id"+ID);
	}
	public void ApplyVinylColour(int VinylId,int ColourId) {
		PlayerPrefs.SetInt("Car"+CarName+"_Vinyl_"+VinylId+"_ColourID",ColourId);
		VinylsColorID[VinylId] = ColourId;
	}
	/// <summary>
	/// Saves both the index that drives ReadData's texture switch and VinylID. RefreshData must run
	/// before ReadData, or unsaved upgrade stats would be overwritten by their stored values on
	/// reload.
	/// </summary>
	public void ApplyVinyl(int ID) {
		PlayerPrefs.SetInt("Car_"+CarName+"_CurrentVinylID",ID);
		Debug.Log(ID);
		 VinylID = ID;
		PlayerPrefs.SetInt("Car+"+CarName+"_VinylID",ID);
		RefreshData();
		ReadData();
	}
}
