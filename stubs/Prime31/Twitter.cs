// Stand-in for Prime31's Twitter plug-in (sign-in and posting): nobody is logged in until the login dialog is answered; the
// dialog prints and is answered on a later frame (loginSucceededEvent), then posts print what would be tweeted.
// Engine.Resetting logs out and drops the handlers.
using System;
using UnityEngine;

namespace Prime31
{
    public static class TwitterManager
    {
        public static event Action<string> loginSucceededEvent;
        static TwitterManager() => Engine.Resetting += () => loginSucceededEvent = null;
        internal static void LoginSucceeded(string user) => loginSucceededEvent?.Invoke(user);
    }

    public static class TwitterAndroid
    {
        static bool loggedIn;
        static TwitterAndroid() => Engine.Resetting += () => loggedIn = false;

        public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) { }

        public static void showLoginDialog(bool useExternalBrowser)
        {
            Engine.Print("TWITTER LOGIN DIALOG");
            DG.Tweening.DOTweenComponent.Later(() =>
            {
                loggedIn = true;
                TwitterManager.LoginSucceeded("player");
            });
        }

        public static void logout()
        {
            loggedIn = false;
            Engine.Print("TWITTER LOGOUT");
        }

        public static bool isLoggedIn() => loggedIn;

        public static void postStatusUpdate(string status) => Post(status, "");
        public static void postStatusUpdate(string status, byte[] image) => Post(status, " [image " + image.Length + " bytes]");

        static void Post(string status, string image)
            => Engine.Print(loggedIn ? "TWITTER POST: " + status + image : "TWITTER POST FAILED (not logged in): " + status);
    }
}
