/*
 * Lets any GameObject fetch a service; the scene's ServiceCenter is found on first use and cached
 * for later calls.
 */
using UnityEngine;

public static class ServiceExtension
{
    static ServiceCenter serviceCenter;
    public static T GetService<T>(this GameObject gameObject) where T : IGameService
    {
        if(serviceCenter == null)
        {
            serviceCenter = GameObject.FindObjectOfType<ServiceCenter>();
        }
        return serviceCenter.GetService<T>();
    }
}
