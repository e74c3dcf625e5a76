// Stands in for the maker's cross-promo link configuration, which can't be had here: it is loaded
// from <StreamingAssets>/links.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class LinkConfig
{
    public class Links
    {
        public string youtube = "";
        public bool showYoutube;
        public Dictionary<string, string> keys = new Dictionary<string, string>();
    }

    public static LinkConfig Instance { get; private set; }

    public Links Struct;

    internal static bool Load()
    {
        var path = Path.Combine(Application.streamingAssetsPath, "links.json");
        if (!File.Exists(path))
            return false;
        var links = JsonSerializer.Deserialize<Links>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
        Instance = new LinkConfig { Struct = links };
        SocialVisibility.Set(Instance.Struct.showYoutube);
        return true;
    }

    public static class SdkInfo
    {
        /// <summary>The SDK key stored under that name in the loaded links; empty when there is none.</summary>
        public static string GetKey(string name)
        {
            string key;
            return Instance != null && Instance.Struct.keys.TryGetValue(name, out key) ? key : string.Empty;
        }
    }
}
