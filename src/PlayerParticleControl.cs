/*
 * Hands out effect prefabs from Resources/Effects by name and keeps each loaded one in a static
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effect prefabs from Resources/Effects, each loaded once.
/// </summary>
public static class PlayerParticleControl
{
    private static Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();

    public static GameObject GetEffect(string name)
    {
        GameObject effect;
        // An entry that is null or destroyed fails Unity's bool test and is loaded again, so a
        // missing prefab is retried on each call.
        if (!effects.TryGetValue(name, out effect) || !effect)
        {
            effect = Resources.Load<GameObject>("Effects/" + name);
            effects[name] = effect;
        }
        return effect;
    }
}
