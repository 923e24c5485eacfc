// Stand-in for the studio's utility library: feedback mail and the store page, opened through
// Application.OpenURL.
using UnityEngine;

public static class AGameUtils
{
    public static string feedbackAddress = "support@example.com";
    public static string storePage = "https://play.google.com/store/apps/details?id=com.example.game";

    public static void SendFeedbackMail() { Application.OpenURL("mailto:" + feedbackAddress + "?subject=Feedback"); }
    public static void rateUsLink() { Application.OpenURL(storePage); }
}
