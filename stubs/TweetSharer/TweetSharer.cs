// Stand-in for the UnityTweetSharer plug-in (a tweet composer): Tweet prints the message and image path, and the composer
// reports TweetResult.Done on a later frame.
using System;
using UnityEngine;

namespace UnityTweetSharer
{
    public enum TweetResult { Done }

    public class TweetSharer
    {
        public static TweetSharer Instance { get; } = new TweetSharer();

        public void Tweet(string message, Action<TweetResult> callback, string url, string imagePath)
        {
            Engine.Print("TWEET: " + message + (string.IsNullOrEmpty(url) ? "" : " " + url) + " [" + imagePath + "]");
            DG.Tweening.DOTweenComponent.Later(() => callback?.Invoke(TweetResult.Done));
        }
    }
}
