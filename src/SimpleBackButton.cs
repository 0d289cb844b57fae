/*
 * Back button: on click it either lets the menu manager re-index a pop-up, or disables its root
 * menu and shows the main menus again, also reopening the quick boost pop-up when the manager's
 * index is atNoCoins_frm_Quickboost.
 */
using UnityEngine;

public class SimpleBackButton : MonoBehaviour
{
    #region Public_Variables
    public GameObject MyRootParent;
    public bool isPopUp;
    #endregion

    #region Local_Variables
    GameObject menuManagerObject;
    MenuManager menumanager;
    #endregion

    #region BeforeStart
    void OnEnable()
    {
        // The manager is found by tag on every enable; without an object tagged MenuManager the
        // next line throws.
        menuManagerObject = GameObject.FindGameObjectWithTag("MenuManager");
        menumanager = menuManagerObject.GetComponent<MenuManager>();
    }
    #endregion

    #region Functions
    public void OnClick()
    {

        if (isPopUp)
        {
            menumanager.PopUpBackReindexing();
        }
        else
        if (menumanager.currentmenuindex == MenuIndex.atNoCoins_frm_Quickboost)
        {
            MyRootParent.GetComponent<MyBehaviour>().DisableMenu();
            menumanager.Menues.SetActive(true);
            menumanager.QuickBoostPopUp.SetActive(true);

        }
        else
        {
            MyRootParent.GetComponent<MyBehaviour>().DisableMenu();
            menumanager.Menues.SetActive(true);
        }
    }
    #endregion
}
