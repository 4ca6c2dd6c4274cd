/*
 * Seeds default saved settings and progress on first launch, and drives the main-menu buttons and
 * two UI sounds. Start writes each PlayerPrefs key only when it is absent, so stored values
 * survive later launches, except V1L, which is written as 1 on every start. Other scripts request
 * the purchase sound by setting the static PlayBuySound flag. Update consumes that flag and plays
 * the second clip through the shared AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUtill : MonoBehaviour
{
    /// <summary>
    /// Static so any script can request the purchase sound without a reference to this component;
    /// Update reads it and clears it.
    /// </summary>
    public static bool PlayBuySound = false;
    public AudioSource AS;
    /// <summary>
    /// Index 0 is the button click clip and index 1 the purchase clip. At least two clips must be
    /// assigned in the Inspector, or indexing in the sound methods throws.
    /// </summary>
    public AudioClip[] ACC = new AudioClip[0];
    public GameObject BlackScreen;
    public GameObject Setting;
    public GameObject Exit;
    void Start()
    {
        if (PlayerPrefs.HasKey("Control"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("Control", 0);
        }

        if (PlayerPrefs.HasKey("Sound"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }


        if (PlayerPrefs.HasKey("VS"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("VS", 0);
        }

        if (PlayerPrefs.HasKey("MS"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("MS", 0);
        }

        if (PlayerPrefs.HasKey("ML"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("ML", 0);
        }

        // Vehicles

        if (PlayerPrefs.HasKey("V1L"))
        {
            // Both branches store 1, so the first vehicle is marked unlocked on every launch
            // whatever was saved.
            PlayerPrefs.SetInt("V1L", 1);
        }
        else
        {
            PlayerPrefs.SetInt("V1L", 1);
        }

        if (PlayerPrefs.HasKey("V2L"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("V2L", 0);
        }

        if (PlayerPrefs.HasKey("V3L"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("V3L", 0);
        }

        if (PlayerPrefs.HasKey("V4L"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("V4L", 0);
        }

        if (PlayerPrefs.HasKey("V5L"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("V5L", 0);
        }

        if (PlayerPrefs.HasKey("V6L"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("V6L", 0);
        }

        // Missions

        if (PlayerPrefs.HasKey("Mission"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("Mission", 0);
        }

        // Coins

        if (PlayerPrefs.HasKey("PlayerCoins"))
        {
        }
        else
        {
            // New players start with 100 coins; an existing balance, including 0, is left
            // untouched.
            PlayerPrefs.SetInt("PlayerCoins", 100);
        }

        // Mode Selection

        if (PlayerPrefs.HasKey("ModeSelection"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("ModeSelection", 0);
        }
    }

    void Update()
    {
        if (PlayBuySound == true)
        {
            // The flag is cleared before playing, so one request plays the sound once. A request
            // made after this Update runs waits for the next frame.
            PlayBuySound = false;
            OnBuySound();
        }
    }

    public void DisableGameObject(GameObject Target)
    {
        Target.SetActive(false);
    }

    public void EnableGameObject(GameObject Target)
    {
        Target.SetActive(true);
    }

    public void OnClickExit()
    {
        Exit.SetActive(true);
    }

    public void OnClickSetting()
    {
        Setting.SetActive(true);
    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.cardrift");
    }

    public void OnClickYes()
    {
        // Application.Quit has no effect when running in the Editor.
        Application.Quit();
    }

    public void OnBtnClickSound()
    {
        // Assigning the clip and calling Play restarts the single shared source, so a click cuts
        // off a purchase sound that is still playing.
        AS.clip = ACC[0];
        AS.Play();
    }

    public void OnBuySound()
    {
        AS.clip = ACC[1];
        AS.Play();
    }
}
