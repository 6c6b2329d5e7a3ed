/*
 * Pooling switches the object off, has each IPoolable component on it Reset, and records it in one
 * list shared through the lazily built instance, so every caller pools into the same place.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps finished objects inactive for reuse instead of destroying them. Made on first use.
/// </summary>
public class ObjectPool
{
    private static ObjectPool _pool = null;
    private List<GameObject> _objects = new List<GameObject>();

    public static ObjectPool instance
    {
        get
        {
            if( _pool == null )
            {
                _pool = new ObjectPool();
            }
            return _pool;
        }
    }
    //---------------------------------------------------------------------------------------
    public void PoolObject(GameObject obj)
    {
        obj.SetActive(false);
        foreach( IPoolable poolable in obj.GetComponents<IPoolable>() )
        {
            poolable.Reset();
        }
        // Pooling an object again resets it again but keeps a single entry.
        if( !_objects.Contains(obj) )
        {
            _objects.Add(obj);
        }
    }
}
