// Stand-in for the SocialConnector plug-in (the phone's share sheet): PostMessage prints what would be shared.
using UnityEngine;

public static class SocialConnector
{
    public enum ServiceType { Twitter, Facebook }

    public static void PostMessage(ServiceType service, string text, string url, string imagePath)
        => Engine.Print("SHARE " + service + ": " + text + (string.IsNullOrEmpty(url) ? "" : " " + url) + " [" + imagePath + "]");
}
