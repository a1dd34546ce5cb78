// Stand-in for the EZObjectPools asset (an outside package that can't be had here), written from
// what the game's scripts call: a component that keeps copies of a template and hands out an
// inactive one, placed and activated.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        static readonly Dictionary<GameObject, EZObjectPool> shared_pools = new Dictionary<GameObject, EZObjectPool>();

        public GameObject Template;
        public int PoolSize;
        public bool AutoResize;
        public bool InstantiateImmediate;
        readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>A shared pool is reused for the same template.</summary>
        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
        {
            if (shared && shared_pools.TryGetValue(template, out var existing) && existing != null)
            {
                return existing;
            }
            var pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.Template = template;
            pool.PoolSize = size;
            pool.AutoResize = autoResize;
            if (instantiateImmediate)
            {
                pool.fill();
            }
            if (shared)
            {
                shared_pools[template] = pool;
            }
            return pool;
        }

        /// <summary>A pool set up in the scene fills itself when it wakes.</summary>
        void Awake()
        {
            if (InstantiateImmediate && Template != null)
            {
                fill();
            }
        }

        void fill()
        {
            while (objects.Count < PoolSize)
            {
                add();
            }
        }

        GameObject add()
        {
            var obj = Instantiate(Template);
            obj.SetActive(false);
            objects.Add(obj);
            return obj;
        }

        /// <summary>None free: a new one when the pool may grow, else false.</summary>
        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            obj = objects.Find(o => o != null && !o.activeSelf);
            if (obj == null && AutoResize)
            {
                obj = add();
            }
            if (obj == null)
            {
                return false;
            }
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }
    }
}
