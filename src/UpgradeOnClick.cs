/*
 * On click, stores this button's index on the upgrade menu, then moves to that upgrade.
 */
using UnityEngine;

public class UpgradeOnClick : MonoBehaviour
{
    public MyCarUpgradeMenu mycarupgrademenu;
    public int MyIndex;
    void OnClick()
    {
        mycarupgrademenu.OnScreenUpgrade = MyIndex;
        mycarupgrademenu.MoveToUpgrade(MyIndex);
    }



}
