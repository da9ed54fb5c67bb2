// Stand-in for NGUI's NGUITools: AddChild clones a prefab under a parent; soundVolume is the UI sound volume the game sets.
using UnityEngine;

public static class NGUITools
{
    static NGUITools() => Engine.Resetting += () => soundVolume = 1f;

    public static float soundVolume = 1f;

    /// <summary>Instantiates the prefab under the parent: local position zero, local scale one, the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}
