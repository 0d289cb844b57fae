/*
 * Shows one gold-silver exchange offer and passes clicks to the offer manager; isGoldExchange
 * picks which amount is labelled as cost or return, and which exchange method runs.
 */
using UnityEngine;

public class MyOffer : MonoBehaviour {

	public bool isGoldExchange;
	public int Gold;
	public int silver;
	public UILabel _toconvert;
	public UILabel _inreturn;
	public OfferManager offermanager;

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
		void OnEnable () 
	{
		if (isGoldExchange == true) 
		{
			_toconvert.text = string.Empty + Gold;
			_inreturn.text = string.Empty + silver;
		}
		else
		{
			_toconvert.text = string.Empty + silver;
			_inreturn.text = string.Empty + Gold;
		}
	}


	void OnClick () 
    {
		if (isGoldExchange) 
        {
			offermanager.GoldToSilverExchange(Gold,silver);
		}
        
        else
        {
			// Both directions receive the amounts in the same gold, silver order.
			offermanager.SilverToGoldExchange(Gold,silver);
		}

	}

	
}
