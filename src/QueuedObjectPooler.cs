/*
 * Spreads cleanup over several frames. Callers queue objects to return to the ObjectPool and
 * enemies to kill through CollisionResolver, and each Update handles up to two of each. The pooler
 * destroys its own object once both queues are empty, and a RemoveQueuePooler message flushes both
 * queues at once and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class QueuedObjectPooler : MonoBehaviour 
{
    private List<GameObject> _objects = null;
    private List<EnemyDotAI> _enemies = null;
    /// <summary>
    /// The limit applies per frame and per queue; five queued objects take three frames, at 2, 2
    /// and 1.
    /// </summary>
    private int _chunkSize = 2;
    //---------------------------------------------------------------------------------------
    private void OnEnable()
    {
        Messenger.AddListener("RemoveQueuePooler", CleanUpPrematurely);
    }
    //---------------------------------------------------------------------------------------
    private void OnDisable()
    {
        Messenger.RemoveListener("RemoveQueuePooler", CleanUpPrematurely);
    }
	//---------------------------------------------------------------------------------------
	private void Start () 
    {
        // AddObj or AddEnemy may have created the lists before Start runs, so existing lists are
        // kept and not replaced.
        if (_enemies == null)
        {
            _enemies = new List<EnemyDotAI>();
        }
        if (_objects == null)
        {
            _objects = new List<GameObject>();
        }    
	}
	//---------------------------------------------------------------------------------------
	private void Update () 
    {
        int chunk = _chunkSize;
        while(_objects.Count > 0 && chunk > 0)
        {
            RemoveObject();
            chunk--;
        }
        chunk = _chunkSize;
        while (_enemies.Count > 0 && chunk > 0)
        {
            RemoveEnemy();
            chunk--;
        }
        // An empty pooler destroys itself in its first Update, so items need to be queued before
        // that frame.
        if (_objects.Count == 0 && _enemies.Count == 0)
        {
            GameObject.Destroy(gameObject);
        }
	}
    //---------------------------------------------------------------------------------------
    private void RemoveEnemy()
    {
        // Items leave in the order they were added, oldest first.
        EnemyDotAI ai = _enemies[0];
        _enemies.Remove(ai);
        CollisionResolver.Instance.KillEnemy(ai, false);
    }
    //---------------------------------------------------------------------------------------
    private void RemoveObject()
    {
        GameObject obj = _objects[0];
        _objects.Remove(obj);
        ObjectPool.instance.PoolObject(obj);
    }
    //---------------------------------------------------------------------------------------
    private void CleanUpPrematurely()
    {
        // Empties both queues in full without the per-frame limit, then destroys the pooler.
        while(_objects.Count > 0)
        {
            RemoveObject();
        }
        while (_enemies.Count > 0)
        {
            RemoveEnemy();
        }
        GameObject.Destroy(gameObject);
    }
    //---------------------------------------------------------------------------------------
    public void AddEnemy(EnemyDotAI ai)
    {
        // Creating the list here lets enemies be queued before Start runs.
        if (_enemies == null)
        {
            _enemies = new List<EnemyDotAI>();
        }
        _enemies.Add(ai);
    }
    //---------------------------------------------------------------------------------------
    public void AddObj(GameObject o)
    {
        if(_objects == null)
        {
            _objects = new List<GameObject>();
        }
        _objects.Add(o);
    }
}
