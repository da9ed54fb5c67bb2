// Stand-in for the UniWebView plug-in (an in-app browser view): it keeps its url, insets, url schemes and visibility and
// prints what it shows. Load() answers OnLoadComplete on a later frame; a shown view gets the back key. There is no page:
// the host's TapLink(url) is a tap on a link inside it, sent to OnReceivedMessage when the link's scheme is one the view
// listens for, else opened in the view.
using System;
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top; this.left = left; this.bottom = bottom; this.right = right;
    }
}

/// <summary>A link the page sent: scheme://path?query</summary>
public class UniWebViewMessage
{
    public string rawMessage, scheme, path;

    public UniWebViewMessage(string raw)
    {
        rawMessage = raw;
        int sep = raw.IndexOf("://", StringComparison.Ordinal);
        scheme = sep < 0 ? "" : raw.Substring(0, sep);
        string rest = sep < 0 ? raw : raw.Substring(sep + 3);
        int query = rest.IndexOf('?');
        path = Uri.UnescapeDataString(query < 0 ? rest : rest.Substring(0, query));
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

    public string url;
    public UniWebViewEdgeInsets insets;
    public bool backButtonEnable = true;
    public bool autoShowWhenLoadComplete;
    readonly HashSet<string> schemes = new HashSet<string> { "uniwebview" };
    bool shown;
    string shownUrl;

    public void SetShowSpinnerWhenLoading(bool show) { }
    public void SetTransparentBackground(bool transparent) { }
    public void AddUrlScheme(string scheme) => schemes.Add(scheme);
    public void RemoveUrlScheme(string scheme) => schemes.Remove(scheme);

    public void Load()
    {
        string loading = url;
        Engine.Print("WEBVIEW " + name + " load " + loading);
        DG.Tweening.DOTweenComponent.Later(() =>
        {
            if (this == null) return;
            bool ok = !string.IsNullOrEmpty(loading);
            OnLoadComplete?.Invoke(this, ok, ok ? null : "no url");
            if (autoShowWhenLoadComplete) Show();
        });
    }

    public void Show()
    {
        if (shown && shownUrl == url) return;
        shown = true;
        shownUrl = url;
        Engine.Print("WEBVIEW " + name + " show " + url);
    }

    public void Hide()
    {
        if (!shown) return;
        shown = false;
        Engine.Print("WEBVIEW " + name + " hide");
    }

    /// <summary>A shown view has the focus: the phone's back key reaches it as Android key code 4.</summary>
    void Update()
    {
        if (shown && Input.GetKey(KeyCode.Escape)) OnReceivedKeyCode?.Invoke(this, 4);
    }

    /// <summary>Host hook: a tap on a link inside the view.</summary>
    public void TapLink(string link)
    {
        if (!shown)
        {
            Engine.Print("WEBVIEW " + name + " is not shown: no link to tap");
            return;
        }
        var message = new UniWebViewMessage(link);
        if (schemes.Contains(message.scheme)) Engine.Safe(() => OnReceivedMessage?.Invoke(this, message));
        else
        {
            url = link;
            Load();
        }
    }
}

public static class UniWebViewHelper
{
    public static int screenWidth => Screen.width;
    public static int screenHeight => Screen.height;
}
