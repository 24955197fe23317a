// Stand-in for the object-pool helper (Spawn/Recycle): Spawn makes a fresh copy of the prefab at a
// position and Recycle takes the copy out of play. The game creates no pool, so nothing is kept for
// reuse and each copy starts with fresh fields.
using UnityEngine;

public static class ObjectPool
{
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return Engine.Clone(prefab.gameObject, position).GetComponent<T>();
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        Object.Destroy(obj.gameObject);
    }
}
