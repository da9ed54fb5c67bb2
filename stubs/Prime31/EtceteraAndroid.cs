// Stand-in for Prime31's Etcetera plug-in (the phone's native alert and gallery): showAlert prints the alert and keeps it on
// screen until the host answers it with PressAlertButton(label) or CancelAlert(); a newer alert shows over an older one.
// saveImageToGallery prints. Engine.Resetting drops the alerts and the handlers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;
    public static event Action alertCancelledEvent;

    static EtceteraAndroidManager() => Engine.Resetting += () => { alertButtonClickedEvent = null; alertCancelledEvent = null; };

    public static void clearAllAlertButtonClickedEvent() => alertButtonClickedEvent = null;

    internal static void ButtonClicked(string label) => Engine.Safe(() => alertButtonClickedEvent?.Invoke(label));
    internal static void Cancelled() => Engine.Safe(() => alertCancelledEvent?.Invoke());
}

public static class EtceteraAndroid
{
    static readonly List<(string text, string[] buttons)> alerts = new List<(string, string[])>();
    static EtceteraAndroid() => Engine.Resetting += () => alerts.Clear();

    /// <summary>Host hook: the alert on screen, as printed (null when none).</summary>
    public static string CurrentAlert => alerts.Count == 0 ? null : alerts[alerts.Count - 1].text;

    public static void showAlert(string title, string message, string positiveButton) => Show(title, message, positiveButton);
    public static void showAlert(string title, string message, string positiveButton, string negativeButton) => Show(title, message, positiveButton, negativeButton);

    static void Show(string title, string message, params string[] buttons)
    {
        string text = title + " | " + message + " |";
        foreach (string b in buttons) text += " [" + b + "]";
        alerts.Add((text, buttons));
        Engine.Print("ALERT: " + text);
    }

    /// <summary>Host hook: presses the button with this label on the alert on screen.</summary>
    public static bool PressAlertButton(string label)
    {
        if (alerts.Count == 0 || Array.IndexOf(alerts[alerts.Count - 1].buttons, label) < 0) return false;
        alerts.RemoveAt(alerts.Count - 1);
        EtceteraAndroidManager.ButtonClicked(label);
        return true;
    }

    /// <summary>Host hook: backs out of the alert on screen.</summary>
    public static bool CancelAlert()
    {
        if (alerts.Count == 0) return false;
        alerts.RemoveAt(alerts.Count - 1);
        EtceteraAndroidManager.Cancelled();
        return true;
    }

    public static void saveImageToGallery(string imagePath, string title) => Engine.Print("SAVE TO GALLERY: " + imagePath + " as " + title);
}
