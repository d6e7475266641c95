/*
 * Declares a field-only marker attribute and an extension method that clones a prefab, then hands
 * the clone to the scene's GetComponents object for injection.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class GetComponent : Attribute {
}

public static class GOFactory {
    static GetComponents getComponents;
    public static GameObject CloneGO(this GameObject prefab) {
        // The GetComponents lookup runs only on the first call and is cached after that.
        if (getComponents== null) {
            getComponents = GameObject.FindObjectOfType<GetComponents>();
        }

        GameObject result = GameObject.Instantiate(prefab);
        getComponents.InJectComponent(result);

        return result;
    }
}
