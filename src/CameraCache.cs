/*
 * Serves a cached main camera and fetches Camera.main when the cache is empty or its camera was
 * destroyed; Refresh replaces the cache and returns the new camera.
 */
using UnityEngine;

public static class CameraCache
{
    private static Camera cachedCamera;

    public static Camera Main
    {
        get
        {
            if (cachedCamera == null)
            {
                return Refresh(Camera.main);
            }

            return cachedCamera;
        }
    }

    public static Camera Refresh(Camera newMain)
    {
        return cachedCamera = newMain;
    }
}
