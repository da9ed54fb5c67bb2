// Stand-in for Prime31's Facebook plug-in (sign-in and posting): nobody is logged in until the login dialog is answered; the
// dialog prints and is answered on a later frame (preLoginSucceededEvent), then the share dialog and image posts print what
// would be posted and report success on a later frame. Engine.Resetting logs out and drops the handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public enum FacebookSessionLoginBehavior { WebOnly }

    public static class FacebookManager
    {
        public static event Action preLoginSucceededEvent;
        public static event Action<bool> facebookComposerCompletedEvent;
        static FacebookManager() => Engine.Resetting += () => { preLoginSucceededEvent = null; facebookComposerCompletedEvent = null; };
        internal static void LoginSucceeded() => preLoginSucceededEvent?.Invoke();
        internal static void ComposerCompleted(bool posted) => facebookComposerCompletedEvent?.Invoke(posted);
    }

    public static class FacebookAndroid
    {
        internal static bool sessionValid;
        static FacebookAndroid() => Engine.Resetting += () => sessionValid = false;

        public static void init(bool printDebug) { }
        public static void setSessionLoginBehavior(FacebookSessionLoginBehavior behavior) { }

        public static void loginWithPublishPermissions(string[] permissions)
        {
            Engine.Print("FACEBOOK LOGIN DIALOG");
            DG.Tweening.DOTweenComponent.Later(() =>
            {
                sessionValid = true;
                FacebookManager.LoginSucceeded();
            });
        }

        public static void logout()
        {
            sessionValid = false;
            Engine.Print("FACEBOOK LOGOUT");
        }

        public static bool isSessionValid() => sessionValid;

        public static void showFacebookShareDialog(Dictionary<string, object> parameters)
        {
            bool posted = sessionValid;
            string what = string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Engine.Print(posted ? "FACEBOOK POST: " + what : "FACEBOOK POST FAILED (not logged in): " + what);
            DG.Tweening.DOTweenComponent.Later(() => FacebookManager.ComposerCompleted(posted));
        }
    }

    public class Facebook
    {
        public static Facebook instance { get; } = new Facebook();

        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            bool posted = FacebookAndroid.sessionValid;
            Engine.Print((posted ? "FACEBOOK POST: " : "FACEBOOK POST FAILED (not logged in): ") + message + " [image " + image.Length + " bytes]");
            DG.Tweening.DOTweenComponent.Later(() =>
                completionHandler?.Invoke(posted ? null : "not logged in", posted ? new Dictionary<string, object>() : null));
        }
    }
}
