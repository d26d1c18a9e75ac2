using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static class FindInterface
{
    /// <summary>
    /// Calls action on each T handler of the transform's parents, nearest parent first.
    /// </summary>
    public static void DoParentEventSystemHandler<T>(Transform self, Action<T> action) where T : IEventSystemHandler
    {
        for (Transform parent = self.parent; parent != null; parent = parent.parent)
        {
            foreach (T handler in parent.GetComponents<T>())
            {
                action(handler);
            }
        }
    }
}
