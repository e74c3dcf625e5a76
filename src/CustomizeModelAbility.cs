using System.Collections.Generic;
using UnityEngine;

public class CustomizeModelAbility : CustomizeAbillity
{
    [System.Serializable]
    public class Skin
    {
        /// <summary>
        /// Animators refs for current skin.
        /// </summary>
        public List<Animator> animators;
    }

    /// <summary>
    /// Skin options.
    /// </summary>
    public Skin[] skins;
    public GameObject[] gameObjects;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        // Skins win over gameObjects. If both are empty, totalObjects keeps its base value.
        if (skins.Length > 0)
        {
            totalObjects = skins.Length;
        }
        else if (gameObjects.Length > 0)
        {
            totalObjects = gameObjects.Length;
        }
    }

    /// <summary>
    /// Change skin turns on skin that used now and hides others.
    /// </summary>
    protected override void Set()
    {
        if (skins.Length > 0)
        {
            for (int i = 0; i < skins.Length; i++)
            {
                // A skin's first animator marks its model object, so every skin needs at least one
                // animator.
                skins[i].animators[0].gameObject.SetActive(i == selected);
            }

            // From here the animal drives only the visible skin's animators.
            animal.animators = skins[selected].animators;
        }
        else
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].SetActive(i == selected);
            }
        }
    }
}
