// Stands in for the maker's cross-promo visibility settings, which can't be had here: they come with
// the links that AdsLoader loads.
using System;

public static class SocialVisibility
{
    static Action<bool> onResetYoutube;

    public static bool Youtube { get; private set; }

    /// <summary>Raised when the load sets Youtube; the first subscriber starts the load.</summary>
    public static event Action<bool> OnResetYoutube
    {
        add
        {
            onResetYoutube += value;
            AdsLoader.Request();
        }
        remove { onResetYoutube -= value; }
    }

    internal static void Set(bool youtube)
    {
        Youtube = youtube;
        if (onResetYoutube != null)
            onResetYoutube(youtube);
    }
}
