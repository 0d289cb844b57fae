/*
 * Runs a car customisation screen. On enable it shows the car chosen in CarsManager with its
 * current vinyl, then lets the player cycle vinyls, body colours and vinyl colours on that car's
 * material as a live preview. ShowDetails sets the buttons, cost and coin type for the vinyl on
 * screen, and ShowVinyl sets its decal texture and colour; the two run together whenever the vinyl
 * changes. PurchaseVinyl spends gold or silver coins and then offers ApplyVinyl, which commits the
 * vinyl on the car's specs. OnCustomizeBack restores the material from the car's stored texture
 * and colour and hides the car, and both navigation methods call it before switching menus.
 */
using System;
using UnityEngine;

public class CarCustomizeMenu : MonoBehaviour
{
    public int myID;

    public CarsManager carsmanager;

    public AudioManager audiomanager;

    /// <summary>
    /// One icon per vinyl, indexed by vinyl ID. Its length sets how many vinyls NextVinyl and
    /// PrevVinyl cycle through, so every per-vinyl array in the car's specs needs at least this
    /// many entries.
    /// </summary>
    public GameObject[] vinylIcons;

    public GameObject Description;
    public GameObject SilverCoins;
    public GameObject GoldCoins;
    public GameObject PurchaseButton;
    public GameObject OwnButton;
    public GameObject ApplyButton;

    //-------------------------------------------------
    public int OnScreenCarID;

    public int SelectedVinylID;

    public int CurrentVinylID;

    /// <summary>
    /// Index of the vinyl being previewed. It can differ from the car's CurrentVinylIndex until
    /// ApplyVinyl is called.
    /// </summary>
    public int OnscreenVinylID;

    //-------------------------------------------------
    public UILabel VinylCost;             //----------------------------NGUI
    public UILabel RewardMoney;           //----------------------------NGUI


    public GameData datamanager;

    public MenuManager menumanager;

    //-------------------------------------------------
    public int OnScreenCarColorID;
    public GameObject VinylDisclaimer;


    [Space(10)]
    [Header("Car Color")]
    public GameObject CarColourChanger;
    /// <summary>
    /// Body colour palette cycled by Next_CarColor and Prev_CarColor. OnScreenCarColorID indexes it
    /// and is not reset in OnEnable, so it keeps its value between openings of the menu.
    /// </summary>
    public Color[] CarsColor;

    [Space(10)]
    [Header("Vinyl Color")]
    public int OnScreenVinylColorID;
    public GameObject VinylColourChanger;
    /// <summary>
    /// Vinyl colour palette. The car's VinylsColorID entries are indexes into this array, as
    /// ShowVinyl reads them.
    /// </summary>
    public Color[] VinylColor;

    //---------------------------------------------------------------------------
    private void OnEnable()
    {
        // The audio manager is looked up by tag on every enable, so an object tagged AudioManager
        // must exist whenever this menu opens.
        audiomanager = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();

        // Hide Buttons.
        PurchaseButton.SetActive(false);
        ApplyButton.SetActive(false);
        OwnButton.SetActive(false);
        Description.SetActive(false);
        VinylDisclaimer.SetActive(false);

        GoldCoins.SetActive(false);
        SilverCoins.SetActive(false);

        //--------------------------------
        for (int i = 0; i < carsmanager.Cars.Length; i++)
            carsmanager.Cars[i].SetActive(false);

        // Every car was deactivated just above, so only the selected car is visible once it is
        // switched on below.
        OnScreenCarID = carsmanager.C_CarID;

        // Start from the vinyl already applied to the car, and take that vinyl's saved colour
        // index as the starting point for vinyl colour cycling.
        OnscreenVinylID = carsmanager.cars_specs[OnScreenCarID].CurrentVinylIndex;

        OnScreenVinylColorID = carsmanager.cars_specs[OnScreenCarID].VinylsColorID[OnscreenVinylID];

        carsmanager.Cars[OnScreenCarID].SetActive(true);

        // Puts the body back to StockColor, undoing any material colour change that was not also
        // written to StockColor.
        carsmanager.cars_specs[OnScreenCarID].mymaterial.color = carsmanager.cars_specs[OnScreenCarID].StockColor;

        // ShowDetails must run after OnscreenVinylID is set, because it indexes every per-vinyl
        // array by it.
        ShowDetails();

        ShowVinyl();
    }
    //---------------------------------------------------------------------------
    public void ShowDetails()
    {
        // First Hide all vinyls and show only 1 of them.
        for (int i = 0; i < vinylIcons.Length; i++)
            vinylIcons[i].SetActive(false);

        // Show 
        Description.SetActive(true);

        // If we already have the vinyl, then we check if it has been applied to the car or not.
        // Either Apply or Owned button needs to be shown at a time.
        if (carsmanager.cars_specs[OnScreenCarID].isVinylPurchased[OnscreenVinylID])
        {
            // An owned vinyl needs no price, so both coin icons are hidden.
            GoldCoins.SetActive(false);
            SilverCoins.SetActive(false);
            // If it not yet applied then we appy it by activating the Apply button.
            if (carsmanager.cars_specs[OnScreenCarID].CurrentVinylIndex != OnscreenVinylID)
            {
                PurchaseButton.SetActive(false);
                OwnButton.SetActive(false);
                ApplyButton.SetActive(false);

                // Show Apply button
                ApplyButton.SetActive(true);
            }
            // If we already bought it and also applied to the car.
            else if (carsmanager.cars_specs[OnScreenCarID].CurrentVinylIndex == OnscreenVinylID)
            {
                PurchaseButton.SetActive(false);
                OwnButton.SetActive(false);
                ApplyButton.SetActive(false);

                // Show Owned button
                OwnButton.SetActive(true);
            }
        }
        else
        {
            PurchaseButton.SetActive(false);
            OwnButton.SetActive(false);
            ApplyButton.SetActive(false);

            // If we do NOT have the current vinyl. Then we need to buy it.
            PurchaseButton.SetActive(true);


            // Price of the unowned vinyl. The coin icon chosen below tells which currency it
            // costs.
            VinylCost.text = "" + carsmanager.cars_specs[OnScreenCarID].VinylCost[OnscreenVinylID];

            // Pro vinyls cost gold coins and the others cost silver. PurchaseVinyl uses the same
            // flag to decide which balance to check.
            if (carsmanager.cars_specs[OnScreenCarID].isProVinyl[OnscreenVinylID])
            {
                GoldCoins.SetActive(true);
                SilverCoins.SetActive(false);
            }
            else
            {
                GoldCoins.SetActive(false);
                SilverCoins.SetActive(true);
            }
        }

        // The reward label is updated whether or not the vinyl is owned.
        RewardMoney.text = "" + carsmanager.cars_specs[OnScreenCarID].RewardMoney[OnscreenVinylID];
           
        // Now we appear the Current item on the screen.
        vinylIcons[OnscreenVinylID].SetActive(true);
    }

    /// <summary>
    /// Steps forward through CarsColor, skipping the next entry if it equals the colour already on
    /// the material. Both the material colour and StockColor are written, so the choice survives
    /// OnCustomizeBack, which restores the body from StockColor.
    /// </summary>
    public void Next_CarColor()
    {
        if (OnScreenCarColorID == CarsColor.Length - 1)
        {
            // Wraps from the last entry to 0. With 4 colours, ID 3 becomes 0, and if the material
            // already shows CarsColor[0] it moves on to 1.
            OnScreenCarColorID = 0;

            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.color == CarsColor[OnScreenCarColorID])
                OnScreenCarColorID++;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.color = CarsColor[OnScreenCarColorID];

            carsmanager.cars_specs[OnScreenCarID].StockColor = CarsColor[OnScreenCarColorID];

        }
        else
        {
            OnScreenCarColorID++;

            // With 4 colours, ID 1 becomes 2. If CarsColor[2] is already on the material, (2 + 1)
            // % 4 gives 3. From ID 2, a match at 3 wraps to 0.
            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.color == CarsColor[OnScreenCarColorID])
                OnScreenCarColorID = (OnScreenCarColorID + 1) % CarsColor.Length;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.color = CarsColor[OnScreenCarColorID];

            carsmanager.cars_specs[OnScreenCarID].StockColor = CarsColor[OnScreenCarColorID];
        }
    }

    /// <summary>
    /// Steps backward the same way Next_CarColor steps forward, with the same skip of a colour
    /// equal to the one on the material and the same write to StockColor.
    /// </summary>
    public void Prev_CarColor()
    {
        if (OnScreenCarColorID == 0)
        {
            // With 4 colours, ID 0 becomes 3, and it steps to 2 if CarsColor[3] is already shown.
            OnScreenCarColorID = CarsColor.Length - 1;

            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.color == CarsColor[OnScreenCarColorID])
                OnScreenCarColorID--;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.color = CarsColor[OnScreenCarColorID];

            carsmanager.cars_specs[OnScreenCarID].StockColor = CarsColor[OnScreenCarColorID];

        }
        else
        {
            OnScreenCarColorID--;

            // Adding Length - 1 before the modulo steps back one without going negative. With 4
            // colours, ID 1 becomes 0, and a match there gives (0 + 3) % 4 = 3.
            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.color == CarsColor[OnScreenCarColorID])
                OnScreenCarColorID = (OnScreenCarColorID + CarsColor.Length - 1) % CarsColor.Length;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.color = CarsColor[OnScreenCarColorID];

            carsmanager.cars_specs[OnScreenCarID].StockColor = CarsColor[OnScreenCarColorID];
        }
    }
    /// <summary>
    /// Cycles the vinyl colour forward like Next_CarColor, but compares against the material's
    /// _DecalColor instead of the body colour. Each step writes the colour to the material, records
    /// both the colour and its index on the car's specs, and passes the index to VInylColorChange.
    /// </summary>
    public void Next_VinylColor()
    {
        if (OnScreenVinylColorID == VinylColor.Length - 1)
        {
            OnScreenVinylColorID = 0;

            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.GetColor("_DecalColor") == VinylColor[OnScreenVinylColorID])
                OnScreenVinylColorID++;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", VinylColor[OnScreenVinylColorID]);

            carsmanager.cars_specs[OnScreenCarID].VinylColor = VinylColor[OnScreenVinylColorID];
            carsmanager.cars_specs[OnScreenCarID].VinylColorID = OnScreenVinylColorID;

            carsmanager.cars_specs[OnScreenCarID].VInylColorChange(OnScreenVinylColorID);
        }
        else
        {
            OnScreenVinylColorID++;

            // If the set color is new color then changed it..
            // Else skip one.
            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.GetColor("_DecalColor") == VinylColor[OnScreenVinylColorID])
                OnScreenVinylColorID = (OnScreenVinylColorID + 1) % VinylColor.Length;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", VinylColor[OnScreenVinylColorID]);

            carsmanager.cars_specs[OnScreenCarID].VinylColor = VinylColor[OnScreenVinylColorID];
            carsmanager.cars_specs[OnScreenCarID].VinylColorID = OnScreenVinylColorID;

            carsmanager.cars_specs[OnScreenCarID].VInylColorChange(OnScreenVinylColorID);
        }

        // ApplyVinylColour is called only for an owned vinyl. For an unowned one the colour stays
        // a preview on the material and in the fields set above.
        if (carsmanager.cars_specs[OnScreenCarID].isVinylPurchased[OnscreenVinylID])
            carsmanager.cars_specs[OnScreenCarID].ApplyVinylColour(OnscreenVinylID, OnScreenVinylColorID);
    }

    /// <summary>
    /// Backward counterpart of Next_VinylColor. With 5 colours, ID 0 becomes 4, or 3 if
    /// VinylColor[4] is already the decal colour.
    /// </summary>
    public void Prev_VinylColor()
    {
        if (OnScreenVinylColorID == 0)
        {
            OnScreenVinylColorID = VinylColor.Length - 1;

            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.GetColor("_DecalColor") == VinylColor[OnScreenVinylColorID])
                OnScreenVinylColorID--;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", VinylColor[OnScreenVinylColorID]);

            carsmanager.cars_specs[OnScreenCarID].VinylColor = VinylColor[OnScreenVinylColorID];
            carsmanager.cars_specs[OnScreenCarID].VinylColorID = OnScreenVinylColorID;

            carsmanager.cars_specs[OnScreenCarID].VInylColorChange(OnScreenVinylColorID);
        }
        else
        {
            OnScreenVinylColorID--;

            if (carsmanager.cars_specs[OnScreenCarID].mymaterial.GetColor("_DecalColor") == VinylColor[OnScreenVinylColorID])
                OnScreenVinylColorID = (OnScreenVinylColorID + VinylColor.Length - 1) % VinylColor.Length;

            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", VinylColor[OnScreenVinylColorID]);

            carsmanager.cars_specs[OnScreenCarID].VinylColor = VinylColor[OnScreenVinylColorID];
            carsmanager.cars_specs[OnScreenCarID].VinylColorID = OnScreenVinylColorID;

            carsmanager.cars_specs[OnScreenCarID].VInylColorChange(OnScreenVinylColorID);
        }

        if (carsmanager.cars_specs[OnScreenCarID].isVinylPurchased[OnscreenVinylID])
            carsmanager.cars_specs[OnScreenCarID].ApplyVinylColour(OnscreenVinylID, OnScreenVinylColorID);
    }

    //---------------------------------------------------------------------------
    public void NextVinyl()
    {
        // Wraps at the end of vinylIcons. In both branches ShowDetails runs before ShowVinyl, so
        // the buttons and icon refresh before the decal preview.
        if (OnscreenVinylID == vinylIcons.Length - 1)
        {
            OnscreenVinylID = 0;
            
            // Whenever we change vinyl we also 
            ShowDetails();
            ShowVinyl();
        }
        else
        {
            OnscreenVinylID++;
            
            // Whenever we change vinyl we also 
            ShowDetails();
            ShowVinyl();
        }
    }

    //---------------------------------------------------------------------------
    public void PrevVinyl()
    {
        // With 4 vinyls, for example, ID 0 wraps to 3.
        if (OnscreenVinylID == 0)
        {
            OnscreenVinylID = vinylIcons.Length - 1;

            // Whenever we change vinyl we also 
            ShowDetails();
            ShowVinyl();
        }
        else
        {
            OnscreenVinylID--;

            // Whenever we change vinyl we also 
            ShowDetails();
            ShowVinyl();
        }
    }

    //---------------------------------------------------------------------------
    public void OnCustomizeBack()
    {
        // If we back without applying, then we have to reset the vinyl back to what it was.
        Texture cur = carsmanager.cars_specs[OnScreenCarID].CurrentTexture;
        // The decal mask and decal texture are both set from the stored CurrentTexture, replacing
        // whatever ShowVinyl put on for preview.
        carsmanager.cars_specs[OnScreenCarID].mymaterial.SetTexture("_DecalMask", cur);
        carsmanager.cars_specs[OnScreenCarID].mymaterial.SetTexture("_DecalTex", cur);
        // Vinyl index 0 means the bare car here, as in ShowVinyl, so the decal is switched off for
        // it and on for any other index.
        if (carsmanager.cars_specs[OnScreenCarID].CurrentVinylIndex == 0)
            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetFloat("_decalPower", 0);
        else
            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetFloat("_decalPower", 1);

        // Reset the body Color.
        carsmanager.cars_specs[OnScreenCarID].mymaterial.color = carsmanager.cars_specs[OnScreenCarID].StockColor;

        // Turn off the onscreen car.
        carsmanager.Cars[OnScreenCarID].SetActive(false);
    }

    //---------------------------------------------------------------------------
    public void PurchaseVinyl()
    {
        // Both balance checks use >=, so an exact balance is enough. With 50 gold and a cost of 50
        // the purchase goes through and leaves 0.
        if (carsmanager.cars_specs[OnScreenCarID].isProVinyl[OnscreenVinylID])
        {
            // Check if we have enough gold coins...
            if (datamanager.CurrentGoldCoins >= carsmanager.cars_specs[OnScreenCarID].VinylCost[OnscreenVinylID])
            {
                // Change the Index of Current Vinyl.
                carsmanager.cars_specs[OnScreenCarID].PurchaseVinyl(OnscreenVinylID);

                // Deduce the gold coins and save the changes..
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - carsmanager.cars_specs[OnScreenCarID].VinylCost[OnscreenVinylID]);
                // Gold is taken straight from PlayerPrefs, so the data manager rereads prefs and
                // then the top bar rereads its data to show the new balance. Rereading before the
                // write would show the old amount.
                datamanager.UserPrefRead();
                menumanager.TopBar.GetComponent<TopBarBeahviour>().ReadUserData();

                PurchaseButton.SetActive(false);
                GoldCoins.SetActive(false);

                audiomanager.PlayFXDelay(0, 0.15f);

                // Apply Button
                ApplyButton.SetActive(true);
            }
            else
            {
                // Prompt player with "Out of Coins, need more ?!"
                menumanager.OutOfCOinsPopUp.SetActive(true);
            }
        }
        else if (datamanager.CurrentCoins >= carsmanager.cars_specs[OnScreenCarID].VinylCost[OnscreenVinylID])
        {
            // Change the Index of Current Vinyl.
            carsmanager.cars_specs[OnScreenCarID].PurchaseVinyl(OnscreenVinylID);

            // Deduce the coins and save the changes..
            datamanager.decCoin(carsmanager.cars_specs[OnScreenCarID].VinylCost[OnscreenVinylID]);

            // As in the gold branch, buying does not apply the vinyl. It only hides the price and
            // purchase button and offers Apply.
            SilverCoins.SetActive(false);
            PurchaseButton.SetActive(false);

            audiomanager.PlayFXDelay(0, 0.15f);

            // Apply Button
            ApplyButton.SetActive(true);
        }
        else
        {
            // Prompt player with "Out of Coins, need more ?!"
            menumanager.OutOfCOinsPopUp.SetActive(true);
        }

    }

    //---------------------------------------------------------------------------
    public void ApplyVinyl()
    {
        // Apply by increasing the index to OnScreen ID.
        carsmanager.cars_specs[OnScreenCarID].ApplyVinyl(OnscreenVinylID);

        // Changed the Button onscreen.
        ApplyButton.SetActive(false);
        // Swaps Apply for Owned, matching what ShowDetails shows when the on-screen vinyl is the
        // one applied to the car.
        OwnButton.SetActive(true);
    }

    //---------------------------------------------------------------------------
    public void ShowVinyl()
    {
        // Index 0 is the bare car, so the decal power is 0 and there is no vinyl colour control.
        if (OnscreenVinylID == 0)
        {
            VinylColourChanger.SetActive(false);
            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetFloat("_decalPower", 0);
        }
        else
        {
            // First Check if we have purchased the vinyl or not.
            carsmanager.cars_specs[OnScreenCarID].mymaterial.SetFloat("_decalPower", 1);
            VinylColourChanger.SetActive(true);

            // Unowned vinyls preview in a fixed colour, black for vinyl 2 and white for the
            // others. Owned ones use their saved colour index looked up in VinylColor.
            if (carsmanager.cars_specs[OnScreenCarID].isVinylPurchased[OnscreenVinylID] == false)
            {
                if(OnscreenVinylID == 2)
                    carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", Color.black);
                else
                    carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", Color.white);

            }   
            else
                carsmanager.cars_specs[OnScreenCarID].mymaterial.SetColor("_DecalColor", VinylColor[carsmanager.cars_specs[OnScreenCarID].VinylsColorID[OnscreenVinylID]]);
        }
        // The texture for the on-screen vinyl is passed to ShowTempTexture for every index,
        // including 0.
        carsmanager.cars_specs[OnScreenCarID].ShowTempTexture(carsmanager.cars_specs[OnScreenCarID].myTextures[OnscreenVinylID]);
    }

    //---------------------------------------------------------------------------
    public void _ToGarage()
    {
        // OnCustomizeBack runs first, so the car's material is restored and the car hidden before
        // the garage contents are displayed.
        OnCustomizeBack();
        // Now switch the menu to GarageMenu.
        gameObject.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GarageMenu;
        // The menu index is set before DisplayContents, so it already records that the garage was
        // reached from customisation when display runs.
        menumanager.currentmenuindex = MenuIndex.atGrg_frm_Cust;
        gameObject.GetComponent<MyBehaviour>().DisplayContents();
    }

    //---------------------------------------------------------------------------
    public void _ToCarDealer()
    {
        // Same order as _ToGarage, but targeting the car purchase menu with its own menu index.
        OnCustomizeBack();
        // Now switch the menu to CarDealer. PurchaseCarMenu.
        gameObject.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.PurchaseCarMenu;
        menumanager.currentmenuindex = MenuIndex.atPur_frm_Cust;
        gameObject.GetComponent<MyBehaviour>().DisplayContents();
    }
}
