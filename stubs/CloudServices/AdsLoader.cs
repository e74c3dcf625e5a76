// Stands in for the maker's cross-promo loader, which can't be had here: it loads
// <StreamingAssets>/links.json into LinkConfig and SocialVisibility.
using System;
using System.Collections.Generic;

public static class AdsLoader
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();

    /// <summary>The listener is told once whether the links loaded; the first one starts the load.</summary>
    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        if (CloudRequests.Instance.linksLoaded.HasValue)
            CloudRequests.Instance.Answer(Tell);
        else
            Request();
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }

    internal static void Request()
    {
        var cloud = CloudRequests.Instance;
        if (cloud.linksRequested)
            return;
        cloud.linksRequested = true;
        cloud.Answer(() =>
        {
            cloud.linksLoaded = LinkConfig.Load();
            Tell();
        });
    }

    static void Tell()
    {
        var told = listeners.ToArray();
        listeners.Clear();
        foreach (var listener in told)
            listener(CloudRequests.Instance.linksLoaded.Value);
    }
}
