/*
 * Starts in-app purchases through AndroidInAppPurchases and passes itself as the event receiver.
 * On a successful purchase it writes 0 under the "ShowAds" PlayerPrefs key.
 */
using UnityEngine;
using TorlaRa;

public class PurchaseCoins : MonoBehaviour, IinAppPurchaseEvents
{
    public GameObject removeadds_Button;

    void Start()
    {

        
    }


    /// <summary>
    /// Only the two product ids requested below are acted on; any other id does nothing.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {            
           
            if (id == "com.ng.halloween.theme.zombie.run.removeads")
            {
                               

                PlayerPrefs.SetInt("ShowAds", 0);
                
                // Only the first product hides the button.
                removeadds_Button.SetActive(false);
            }
            else if (id == "android.test.purchased")
            {
                
                PlayerPrefs.SetInt("ShowAds", 0);
            }





    }


	public void  RemoveAdds (){


		AndroidInAppPurchases.PurchaseItem ("com.ng.halloween.theme.zombie.run.removeads", this);
		}

		public void  RemoveAdds2 (){


			AndroidInAppPurchases.PurchaseItem ("android.test.purchased", this);
	}
}
