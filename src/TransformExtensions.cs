/*
 * Extension methods that overwrite chosen components of a transform's world position, or x and y
 * of its local scale, keeping the rest.
 */
using UnityEngine;

public static class TransformExtensions {
    public static void SetX(this Transform transform, float x) {
        Vector3 position = transform.position;
        transform.position = new Vector3(x, position.y, position.z);
    }

    public static void SetZ(this Transform transform, float z) {
        Vector3 position = transform.position;
        transform.position = new Vector3(position.x, position.y, z);
    }

    /// <summary>
    /// Setting x and y together takes one position write instead of two.
    /// </summary>
    public static void SetXY(this Transform transform, float x, float y) {
        transform.position = new Vector3(x, y, transform.position.z);
    }

    public static void ScaleByXY(this Transform transform, float x, float y) {
        transform.localScale = new Vector3(x, y, transform.localScale.z);
    }
}
