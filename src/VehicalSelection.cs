/*
 * Runs a vehicle selection screen in Unity. The player steps through bus objects with left and
 * right, and sees each bus's stats, price and lock state, and can buy a bus with coins. BusNumber
 * is the shared index into Busues, VehicalPrices and the four stat arrays. The click handlers
 * change it, and Update eases the four fill bars toward the stats of the current bus every frame.
 * Ownership and coins live in PlayerPrefs: key "V{BusNumber+1}L" holds 1 once bought, and
 * "PlayerCoins" holds the balance. Next and Back fade a black overlay in, while OnEnable fades it
 * out again.
 */
using UnityEngine;
using UnityEngine.UI;


public class VehicalSelection : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;
    public GameObject insufficent;

    /// <summary>
    /// Per-bus stat targets for the fill bars, indexed by BusNumber, so each array needs an entry
    /// for every bus the index can reach.
    /// </summary>
    public float[] SpeedArr = {};
    public float[] ACCArr = {};
    public float[] HandArr = {};
    public float[] PowerArr = {};

    /// <summary>
    /// Starts at 0 on every load, so the screen opens on the first bus regardless of the "VS" value
    /// saved earlier.
    /// </summary>
    private int BusNumber=0;
    public int[] VehicalPrices = {};

    public Text userCoin;
    public Image Speed;
    public Image Acceleration;
    public Image Hand;
    public Image Power;
    public Text priceTxt;

    public GameObject Lock;
    public GameObject UnlockBtn;



    private int playercoins=0;

    private bool Greater=false;
    private bool lesser=false;
    private bool Inc=false;
    private bool Dec=false;


    public GameObject[] Busues = {};

    /// <summary>
    /// Built as "V" + (BusNumber + 1) + "L", so bus 2 uses key "V3L"; PlayerPrefs.GetInt returns 0
    /// for a missing key, which the code reads as locked.
    /// </summary>
    private string lockKey = string.Empty;

    
    private void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        // The delay equals the 0.25 s tween, so the overlay is deactivated only after it has fully
        // faded to transparent.
        Invoke("DisableBlackScreen",0.25f);
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Cached here for display only; OnclickBuy reads the stored value again before spending.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();
 
    }

    void Update()
    {
        #region Speed Slider Animation
        // Decreases only while the bar is more than 0.015 above target, which leaves a dead band
        // so it settles instead of jittering. For example, a fill of 0.5 with target 0.3 steps
        // down 0.01 per frame and stops near 0.31. The steps are per frame, so the speed depends
        // on frame rate.
        if (Speed.fillAmount>SpeedArr[BusNumber]&&Speed.fillAmount>(SpeedArr[BusNumber]+0.015f))
        {
            Speed.fillAmount -= 0.01f;

        }
        else if (Speed.fillAmount<SpeedArr[BusNumber] && (Speed.fillAmount < (SpeedArr[BusNumber] + 0.015f)))
        {
            Speed.fillAmount += 0.01f;
        }
        
        if(Acceleration.fillAmount>ACCArr[BusNumber]&&Acceleration.fillAmount>(ACCArr[BusNumber]+0.015f))
        {
            Acceleration.fillAmount -= 0.01f; 
        } else if(Acceleration.fillAmount<ACCArr[BusNumber]&&(Acceleration.fillAmount<(ACCArr[BusNumber]+0.015f)))
        {
            Acceleration.fillAmount += 0.01f;
        }

        if (Hand.fillAmount > HandArr[BusNumber] && Hand.fillAmount > (HandArr[BusNumber] + 0.015f))
        {
            Hand.fillAmount -= 0.01f;
        }
        else if (Hand.fillAmount < HandArr[BusNumber] && (Hand.fillAmount < (HandArr[BusNumber] + 0.015f)))
        {
            Hand.fillAmount += 0.01f;
        }

        if (Power.fillAmount > PowerArr[BusNumber] && Power.fillAmount > (PowerArr[BusNumber] + 0.015f))
        {
            Power.fillAmount -= 0.01f;
        }
        else if (Power.fillAmount < PowerArr[BusNumber] && (Power.fillAmount < (PowerArr[BusNumber] + 0.015f)))
        {
            Power.fillAmount += 0.01f;
        }
        #endregion

    }

    public void OnClickNext()
    {
        // Saves the shown bus index under "VS" before leaving, so other screens can read which bus
        // was picked.
        PlayerPrefs.SetInt("VS", BusNumber);

        Current.SetActive(false);
        // Activates the overlay and fades it to opaque over 0.25 s; the panel that opens is
        // switched on at once rather than after the fade.
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
    }

    public void OnClickBack()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
    }

    public void OnClickLeft()
    {
        // At the first bus there is nothing to the left, so it only clears the lock and refreshes
        // the price.
        if(BusNumber==0)
        {
            Lock.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
       else if(BusNumber==1)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            // Hides the old bus before showing the new one, so only one bus object is active at a
            // time.
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if(BusNumber==2)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            // A stored 0, or no key at all, shows the lock and unlock button; any other value
            // hides both.
            if (PlayerPrefs.GetInt(lockKey)==0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if(BusNumber==3)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if(BusNumber==4)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 5)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
    }

    public void OnClickRight()
    {
       
        
        // Right only moves from buses 0 to 4, so BusNumber never goes above 5 this way. Busues and
        // VehicalPrices need at least six entries.
        if (BusNumber==0)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
       else if(BusNumber==1)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if(BusNumber==2)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 3 || BusNumber == 4)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            lockKey = "V" + (BusNumber + 1) + "L";
            if (PlayerPrefs.GetInt(lockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        
    }

    public void OnclickBuy()
    {
        // Reads the balance fresh from PlayerPrefs instead of the cached field, so coins changed
        // elsewhere are respected.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        print(BusNumber);

        // Equal coins are enough: with 750 coins and a price of 750, the purchase goes through and
        // leaves 0.
        if (playercoins >= VehicalPrices[BusNumber])
        {
            playercoins -= (VehicalPrices[BusNumber]);
            PlayerPrefs.SetInt("PlayerCoins", playercoins);
            // A static flag set on MainUtill; this class never resets it.
            MainUtill.PlayBuySound = true;

            // Writes 1 under the same key OnClickLeft and OnClickRight read, so this bus shows
            // unlocked on later visits.
            PlayerPrefs.SetInt("V"+(BusNumber+1)+"L", 1);
            userCoin.text = playercoins.ToString();
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);

        }
        else
        {
            // On failure no coins or keys change; only the insufficient-coins object is shown, and
            // this class never hides it again.
            insufficent.SetActive(true);
        }
    }


}
