/*
 * Builds pools of inactive copies of each configured prefab at start, and hands out an inactive
 * copy when asked. An object counts as free while it is inactive, so a caller marks it taken by
 * activating it. Asking twice without activating returns the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolingManager : GenericSingleton<PoolingManager>
{
    /// <summary>
    /// One pool entry: its prefab, how many copies to prebuild, an optional parent, whether it may
    /// grow past that count, and the list of copies.
    /// </summary>
    [System.Serializable]
    public class ObjectsToPool
    {
        public string ObjectName;
        public GameObject ObjectToPool;
        public int PoolAmount;
        public Transform ParentingObject;
        public bool CanGrow;
        public List<GameObject> PooledObjects;
    }

    public ObjectsToPool[] ObjectsPool;

    List<GameObject> enemyBullets;

    void Start()
    {
        // Entry 0 is treated as the enemy-bullet pool, and its list is created here. The other
        // entries' lists must already exist, for example from serialized inspector data, before
        // PoolObjects adds to them.
        ObjectsPool[0].PooledObjects = new List<GameObject>();
        enemyBullets = ObjectsPool[0].PooledObjects;

        PoolObjects();
    }

    void PoolObjects()
    {
        if (ObjectsPool.Length > 0)
        {
            for (int i = 0; i < ObjectsPool.Length; i++)
            {
                for (int j = 0; j < ObjectsPool[i].PoolAmount; j++)
                {
                    GameObject go = Instantiate(ObjectsPool[i].ObjectToPool) as GameObject;

                    if (ObjectsPool[i].ParentingObject)
                    {
                        go.transform.parent = ObjectsPool[i].ParentingObject;
                    }

                    // Pooled copies start inactive, which is what both getters test to find a free
                    // one.
                    go.SetActive(false);

                    ObjectsPool[i].PooledObjects.Add(go);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive enemy bullet. If all are in use, it adds an unparented new copy
    /// when the pool may grow, or else returns null.
    /// </summary>
    public GameObject GetEnemyBullet()
    {
        for (int i = 0; i < enemyBullets.Count; i++)
        {
            if (!enemyBullets[i].activeInHierarchy) 
            {
                return enemyBullets[i];
            }
        }

        if (ObjectsPool[0].CanGrow)
        {
            GameObject go = Instantiate(ObjectsPool[0].ObjectToPool) as GameObject;
            enemyBullets.Add(go);
            return go;
        }

        return null;
    }

    /// <summary>
    /// Scans the objId pool for a free copy. An entry whose object was destroyed is replaced in
    /// place by a new, parented instance that is returned right away. When every copy is in use,
    /// the pool grows by one if allowed; otherwise null is returned.
    /// </summary>
    public GameObject FncGetPooledObject(int objId)
    {
        for (int i = 0; i < ObjectsPool[objId].PooledObjects.Count; i++)
        {
            if (ObjectsPool[objId].PooledObjects[i])
            {
                if (!ObjectsPool[objId].PooledObjects[i].activeInHierarchy)
                {
                    return ObjectsPool[objId].PooledObjects[i];
                }
            }
            else
            {
                GameObject go = Instantiate(ObjectsPool[objId].ObjectToPool) as GameObject;
                ObjectsPool[objId].PooledObjects[i] = go;

                if (ObjectsPool[objId].ParentingObject)
                {
                    go.transform.parent = ObjectsPool[objId].ParentingObject;
                }

                return go;
            }
        }

        if (ObjectsPool[objId].CanGrow)
        {
            GameObject go = Instantiate(ObjectsPool[objId].ObjectToPool) as GameObject;
            ObjectsPool[objId].PooledObjects.Add(go);

            if (ObjectsPool[objId].ParentingObject)
            {
                go.transform.parent = ObjectsPool[objId].ParentingObject;
            }

            return go;
        }

        return null;
    }
}
