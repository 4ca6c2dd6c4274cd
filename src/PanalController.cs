/*
 * Switches between menu panels with a short fade through a black overlay. Enabling the panel fades
 * the overlay out and then hides it. OnClickNext fades the overlay in, shows the next panel and
 * then hides this one.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanalController : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;

    private void OnEnable()
    {
        Time.timeScale = 1f;
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
        // The 0.25 s delay matches the tween length, so the overlay is deactivated only once it is
        // fully transparent.
        Invoke("DisableBlackScreen", 0.25f);
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnClickNext()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);
        Next.SetActive(true);
        // Current is hidden 0.1 s after Next is shown, so there is never a frame with neither
        // panel active.
        Invoke("DisableCurrent", 0.1f);
    }

    public void DisableCurrent()
    {
        Current.SetActive(false);
    }

    public void OnClickBack()
    {
    }

    public void OnClickExit()
    {
    }

    public void OnSetting()
    {
    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.coachbus");
    }
}
