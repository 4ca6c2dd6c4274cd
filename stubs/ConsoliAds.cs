// Plain stand-in for the ConsoliAds ad service: it shows no ad and says that one was asked for.
public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int index) => System.Console.WriteLine($"ConsoliAds: interstitial {index} asked for, no ad shown");
}
