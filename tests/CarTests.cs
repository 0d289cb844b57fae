using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
    [Fact]
    public void SelectedCarIsReadUpdatedAndCounted()
    {
        ReturningPlayer();
        Garage();
        CarsManager cars = Only<CarsManager>();
        Assert.Equal((0, "Car1", 20), (cars.C_CarID, cars.C_CarName, cars.C_CarScore));
        Assert.Equal(0, PlayerPrefs.GetInt("Player_C_CarID"));

        // Selecting index 2 is expected to show Car3 with score 40, save both under their keys,
        // and update the garage label.
        cars.UpdateCar(2);
        Assert.Equal((2, "Car3", 40), (cars.C_CarID, cars.C_CarName, cars.C_CarScore));
        Assert.Equal(("Car3", 40), (PlayerPrefs.GetString("Player_C_CarName"), PlayerPrefs.GetInt("CarScore")));
        Assert.Equal("Car3", Text("PlayerCarName"));

        cars.cars_specs[1].PurchaseCar();
        cars.cars_specs[4].PurchaseCar();
        // Two purchases, of specs 1 and 4, are expected to count as 2; Dis_Cars must then hide
        // every car, including the one switched on just before.
        Assert.Equal(2, cars.CollectedCar());
        cars.Cars[3].SetActive(true);
        cars.Dis_Cars();
        Assert.DoesNotContain(cars.Cars, car => car.activeSelf);
    }

    [Fact]
    public void CarSpecsSeedsItsStateThenReadsWhatWasSaved()
    {
        ReturningPlayer();
        Garage();
        CarSpecs car = Only<CarsManager>().cars_specs[1];
        // Before any purchase the test expects these values to be seeded: not purchased, stock
        // power 110, score 30, and vinyl colours 9 and 11.
        Assert.Equal((0, 110, 30), (PlayerPrefs.GetInt("Car_Car2_isPurchased"), PlayerPrefs.GetInt("Car_Car2_StockPower"), PlayerPrefs.GetInt("Car_Car2Score")));
        Assert.Equal((9, 11), (PlayerPrefs.GetInt("CarCar2_Vinyl_1_ColourID"), PlayerPrefs.GetInt("CarCar2_Vinyl_2_ColourID")));
        Assert.Equal("D", car.engineclass);

        car.PurchaseCar();
        car.UpgradePower(5, -2);
        car.Turbo_Stage = 2;
        car.UpGrade_Car(15);
        // The seeded score of 30 plus the 15 passed to UpGrade_Car gives the 45 expected here.
        Assert.Equal(45, PlayerPrefs.GetInt("Car_Car2Score"));

        // The rebuilt scene must read back what was saved: power 110 + 5 = 115, the weight change,
        // and even the turbo stage that was assigned directly.
        Garage();
        car = Only<CarsManager>().cars_specs[1];
        Assert.True(car.isPurchased);
        Assert.Equal((115, 48, 2, 45), (car.StockPower_Value, car.StockeWeight_Value, car.Turbo_Stage, car.C_Car_Score));
    }

    [Fact]
    public void VinylsAreBoughtAppliedAndColoured()
    {
        ReturningPlayer();
        Garage();
        CarSpecs car = Only<CarsManager>().cars_specs[0];
        car.PurchaseVinyl(3);
        car.ApplyVinyl(3);
        car.VInylColorChange(4);
        car.ApplyVinylColour(3, 6);
        Assert.Equal(3, car.CurrentVinylIndex);
        Assert.Same(car.myTextures[3], car.mymaterial.GetTexture("_DecalTex"));
        Assert.Equal(1f, car.mymaterial.GetFloat("_decalPower"));

        Garage();
        car = Only<CarsManager>().cars_specs[0];
        // After the reload vinyl 0 counts as owned along with the bought vinyl 3, while vinyl 4
        // stays unowned.
        Assert.True(car.isVinylPurchased[3] && car.isVinylPurchased[0]);
        Assert.False(car.isVinylPurchased[4]);
        Assert.Equal((3, 4, 6), (car.CurrentVinylIndex, car.VinylColorID, car.VinylsColorID[3]));

        // Applying vinyl 0 is expected to remove the decal texture and set its power to 0.
        car.ApplyVinyl(0);
        Assert.Null(car.mymaterial.GetTexture("_DecalTex"));
        Assert.Equal(0f, car.mymaterial.GetFloat("_decalPower"));
    }

    [Fact]
    public void DealerSlotBuysWithJustEnoughAndSelects()
    {
        ReturningPlayer();
        Garage();
        for (int i = 0; i < 9; i++) Only<AddManager>().ShowUnityRewrdedVideo(false);
        Obj("PurchaseCarMenu").SetActive(true);
        CarLocked slot = Get<CarLocked>("Mustang");
        Assert.True(slot.locked && slot.BuyButton.activeSelf);
        Assert.Equal("5000", slot.PriceLabel.text);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("HondaCivic"));

        // The test expects 4500 coins after nine videos, which is short of the 5000 price, so this
        // buy is refused; one more video gives just enough, and that purchase leaves exactly 0.
        slot.Buy();
        Assert.True(slot.locked);
        Assert.Equal(4500, PlayerPrefs.GetInt("Coins"));

        Only<AddManager>().ShowUnityRewrdedVideo(false);
        slot.Buy();
        Assert.False(slot.locked || slot.BuyButton.activeSelf);
        Assert.True(slot.SelectButton.activeSelf && slot.CustomizeButton.activeSelf && slot.UpgradesButton.activeSelf);
        Assert.Equal((0, "Unlocked"), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetString("Mustang")));

        slot.SelectCar();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedIndex"));
        Assert.Equal("Selected", slot.SelectLabel.text);
        Assert.False(slot.SelectButton.GetComponent<UIButton>().isEnabled);

        // Once another car is selected and the menu is reopened, this slot must show the Select
        // label again and its button must be enabled.
        Get<CarLocked>("HondaCivic").SelectCar();
        Obj("PurchaseCarMenu").SetActive(false);
        Obj("PurchaseCarMenu").SetActive(true);
        Assert.Equal("Select", slot.SelectLabel.text);
        Assert.True(slot.SelectButton.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void ProCarsCostGoldAndPaintIsRestoredWhenShown()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("Gold", 5000);
        PlayerPrefs.SetInt("Coins", 9000);
        Garage();
        Obj("PurchaseCarMenu").SetActive(true);
        CarLocked slot = Get<CarLocked>("Mustang");
        // A slot marked pro is expected to take all 5000 gold and leave the 9000 coins untouched.
        slot.isPro = true;
        slot.Buy();
        Assert.Equal((0, 9000), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Coins")));

        // ChangeColor(1) is expected to save blue, so reopening the menu repaints over the white
        // that was set directly on the body.
        slot.ChangeColor(1);
        slot.Body.SetColor("_DiffuseColor", Color.white);
        Obj("PurchaseCarMenu").SetActive(false);
        Obj("PurchaseCarMenu").SetActive(true);
        Assert.Equal(Color.blue, slot.Body.GetColor("_DiffuseColor"));
        Assert.Equal("Select", slot.SelectLabel.text);

        // After SetStockColor, reopening the menu is expected to restore StockColor instead.
        slot.SetStockColor();
        slot.Body.SetColor("_DiffuseColor", Color.red);
        Obj("PurchaseCarMenu").SetActive(false);
        Obj("PurchaseCarMenu").SetActive(true);
        Assert.Equal(slot.StockColor, slot.Body.GetColor("_DiffuseColor"));
    }

    /// <summary>
    /// Sets 600 coins and 50 gold, calls Garage, clicks Cutomize, then runs 0.1 s (five frames of
    /// 0.02 s) so the menu's work over later frames completes.
    /// </summary>
    static CarCustomizeMenu Customize()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("Coins", 600);
        PlayerPrefs.SetInt("Gold", 50);
        Garage();
        Click("Cutomize");
        EngineHost.Run(0.1f);
        return Only<CarCustomizeMenu>();
    }

    [Fact]
    public void CustomiseBuysAppliesAndOwnsVinyls()
    {
        CarCustomizeMenu menu = Customize();
        Assert.True(menu.OwnButton.activeSelf && Shown("VinylIcon0"));
        Assert.False(menu.PurchaseButton.activeSelf || menu.VinylColourChanger.activeSelf);

        menu.NextVinyl();
        Assert.True(menu.PurchaseButton.activeSelf && menu.SilverCoins.activeSelf && Shown("VinylIcon1"));
        Assert.False(Shown("VinylIcon0") || menu.GoldCoins.activeSelf);
        // Vinyl 1 costs 500 silver coins; with 600 saved, buying it leaves the 100 asserted below.
        Assert.Equal(("500", "125"), (menu.VinylCost.text, menu.RewardMoney.text));
        Assert.Equal(Color.white, menu.carsmanager.cars_specs[0].mymaterial.GetColor("_DecalColor"));

        menu.PurchaseVinyl();
        Assert.True(menu.ApplyButton.activeSelf);
        Assert.False(menu.PurchaseButton.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));

        menu.ApplyVinyl();
        Assert.True(menu.OwnButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Car_Car1_CurrentVinylID"));

        // Vinyl 2 can't be bought with 100 coins, so the out-of-coins popup is shown and the
        // balance stays unchanged.
        menu.NextVinyl();
        menu.PurchaseVinyl();
        Assert.True(Shown("OutOfCOinsPopUp"));
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));

        menu.PrevVinyl();
        menu.PrevVinyl();
        Assert.True(menu.ApplyButton.activeSelf);
        // Three steps back from vinyl 0 are expected to land on vinyl 9, which is priced in gold;
        // buying it takes 50 - 5 = 45 gold and no coins.
        for (int i = 0; i < 3; i++) menu.PrevVinyl();
        Assert.Equal(9, menu.OnscreenVinylID);
        Assert.True(menu.GoldCoins.activeSelf);
        menu.PurchaseVinyl();
        Assert.Equal((5, 100), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Coins")));
        Assert.Equal("5", Text("GoldCoins"));
    }

    [Fact]
    public void ColourStepsSkipTheColourAlreadyOnTheCar()
    {
        CarCustomizeMenu menu = Customize();
        Material paint = menu.carsmanager.cars_specs[0].mymaterial;
        paint.color = Color.blue;
        // The test uses colour ids 0 red, 1 blue, 2 white and 3 black. Because blue (id 1) is
        // already on the car, Next lands on 2; Prev then reaches 1, since white is on the car by
        // then.
        menu.Next_CarColor();
        Assert.Equal((2, Color.white), (menu.OnScreenCarColorID, paint.color));
        menu.Prev_CarColor();
        Assert.Equal((1, Color.blue), (menu.OnScreenCarColorID, paint.color));
        paint.color = Color.red;
        // With red on the car, Prev from 1 skips id 0 and wraps to 3; from 2, Next skips 3 (black,
        // now on the car) and wraps to 0.
        menu.Prev_CarColor();
        Assert.Equal((3, Color.black), (menu.OnScreenCarColorID, paint.color));
        menu.OnScreenCarColorID = 2;
        menu.Next_CarColor();
        Assert.Equal((0, Color.red), (menu.OnScreenCarColorID, paint.color));

        menu.NextVinyl();
        menu.PurchaseVinyl();
        menu.OnScreenVinylColorID = 5;
        paint.SetColor("_DecalColor", menu.VinylColor[4]);
        // From 5, Prev skips 4 because that colour is already on the decal, and lands on 3, which
        // is saved under the vinyl's colour key.
        menu.Prev_VinylColor();
        Assert.Equal((3, 0, 3), (menu.OnScreenVinylColorID, menu.OnScreenCarColorID, PlayerPrefs.GetInt("CarCar1_Vinyl_1_ColourID")));
        Assert.Equal(menu.VinylColor[3], paint.GetColor("_DecalColor"));
        menu.Next_VinylColor();
        Assert.Equal(4, PlayerPrefs.GetInt("Car+Car1_VinylColorID"));
        menu.OnScreenVinylColorID = 10;
        paint.SetColor("_DecalColor", menu.VinylColor[11]);
        // From 10, Next skips 11, the decal's current colour, and wraps to 0.
        menu.Next_VinylColor();
        Assert.Equal(0, menu.OnScreenVinylColorID);
    }

    [Fact]
    public void CustomiseLeavesForTheGarageOrTheDealer()
    {
        CarCustomizeMenu menu = Customize();
        menu.NextVinyl();
        // Leaving for the garage is expected to hide the car and its decal and record the menu
        // index used by BackButton.
        menu._ToGarage();
        EngineHost.Run(0.1f);
        Assert.True(Shown("GarageMenu"));
        Assert.False(Shown("CarCustomizeMenu") || menu.carsmanager.Cars[0].activeSelf);
        Assert.Equal(0f, menu.carsmanager.cars_specs[0].mymaterial.GetFloat("_decalPower"));
        Assert.Equal(MenuIndex.atGrg_frm_Cust, menu.menumanager.currentmenuindex);

        menu.menumanager.BackButton();
        menu._ToCarDealer();
        EngineHost.Run(0.1f);
        Assert.True(Shown("PurchaseCarMenu"));
        Assert.Equal(MenuIndex.atPur_frm_Cust, menu.menumanager.currentmenuindex);
    }

    [Fact]
    public void UpgradeTabShowsItsPanelAlone()
    {
        ReturningPlayer();
        Garage();
        Obj("CarUpgradeMenu").SetActive(true);
        Click("UpgradeTab4");
        MyCarUpgradeMenu menu = Only<MyCarUpgradeMenu>();
        Assert.Equal(4, menu.OnScreenUpgrade);
        // After its tab is clicked, only panel 4 may be active.
        for (int i = 0; i < menu.Upgrades.Length; i++) Assert.Equal(i == 4, menu.Upgrades[i].activeSelf);
    }

    [Fact]
    public void NextCarShowsTheNextCarAloneAndWraps()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("SelectedIndex", 12);
        Garage();
        CarManager garage = Only<CarManager>();
        // Starting from the saved index 12, Next shows car 13 alone; 13 is the last index, so the
        // next step wraps to 0.
        garage.NextCar();
        Assert.Equal(13, garage.CarToSelect);
        Assert.Single(garage.CarInUse, car => car.activeSelf);
        Assert.True(garage.CarInUse[13].activeSelf);
        garage.NextCar();
        Assert.Equal(0, garage.CarToSelect);
        Assert.True(garage.CarInUse[0].activeSelf && !garage.CarInUse[13].activeSelf);
    }
}
