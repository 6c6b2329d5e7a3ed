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
        if( !_objects.Contains(obj) )
        {
            _objects.Add(obj);
        }
    }
    //---------------------------------------------------------------------------------------
    /// <summary>
    /// Takes a pooled object of that name out of the pool, active again and started; null when none.
    /// </summary>
    public GameObject GetObject(string name)
    {
        // Objects destroyed since (a level load) read as null and are dropped.
        _objects.RemoveAll(o => o == null);
        GameObject obj = _objects.Find(o => o.name == name);
        if( obj == null )
        {
            return null;
        }
        _objects.Remove(obj);
        obj.SetActive(true);
        foreach( IPoolable poolable in obj.GetComponents<IPoolable>() )
        {
            poolable.OnStart();
        }
        return obj;
    }
}
