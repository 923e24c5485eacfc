// Stand-in for the analytics service: prints the screen views it would send.
using UnityEngine;

public enum GameAnalytics_Views { MENU_SCREEN }

public class GoogleAnalytics
{
    public static GoogleAnalytics instance = new GoogleAnalytics();

    public void SendlogForView(GameAnalytics_Views view) { Debug.Log("[analytics] view " + view); }
}
