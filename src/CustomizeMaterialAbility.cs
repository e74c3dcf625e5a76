using System.Linq;
using UnityEngine;

public class CustomizeMaterialAbility : CustomizeAbillity
{
    [System.Serializable]
    public class Skin
    {
        /// <summary>
        /// Skins for each frog body.
        /// </summary>
        public Material[] materials;
    }

    /// <summary>
    /// Skin options.
    /// </summary>
    public Skin[] skins;
    /// <summary>
    /// Game object renderer list in root to find.
    /// </summary>
    [HideInInspector]
    public Renderer[] renderers;
    /// <summary>
    /// Root to find renderer list from it child.
    /// </summary>
    public Transform RootForFind;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        // Only skinned and plain mesh renderers take skins. Inactive children are included so
        // hidden parts change too. Without RootForFind, the whole animal is searched.
        if (RootForFind)
            renderers = RootForFind.GetComponentsInChildren<Renderer>(true)
                .Where(o =>
                {
                    return o is SkinnedMeshRenderer || o is MeshRenderer;
                }).ToArray();
        else
            renderers = animal.GetComponentsInChildren<Renderer>(true)
                .Where(o =>
                {
                    return o is SkinnedMeshRenderer || o is MeshRenderer;
                }).ToArray();

        // The option count comes from skins, so selected must be a valid index into skins.
        totalObjects = skins.Length;
    }

    /// <summary>
    /// Change skin turns on skin that used now and hides others.
    /// </summary>
    protected override void Set()
    {
        // Set may run before AbilityAwake; this fills renderers first.
        if(renderers == null)
        {
            AbilityAwake();
        }

        foreach (var item in renderers)
        {
            if (item)
            {
                // Every renderer gets the same material array, and destroyed renderers are
                // skipped.
                item.sharedMaterials = skins[selected].materials;
            }
        }
    }
}
