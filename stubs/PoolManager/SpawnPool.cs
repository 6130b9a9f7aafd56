// Stand-in for PoolManager's SpawnPool: spawns copies of the prefabs the scene gives it, by prefab name, and takes them back for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Spawn reuses a despawned (inactive) copy of the named prefab, or makes a new one with
    /// Object.Instantiate (named like the prefab); it places the copy, then activates it, so the
    /// copy's OnEnable runs on every spawn with its new position. Despawn deactivates the copy for
    /// later reuse. Copies that were destroyed are forgotten.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>Set by the scene: the prefab objects, matched by their GameObject's name.</summary>
        public List<Transform> prefabs = new List<Transform>();

        private readonly Dictionary<string, List<Transform>> copies = new Dictionary<string, List<Transform>>();

        /// <summary>Spawns at the prefab's own position and rotation.</summary>
        public Transform Spawn(string prefabName)
        {
            Transform prefab = FindPrefab(prefabName);
            if (prefab == null)
                return null;
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform prefab = FindPrefab(prefabName);
            if (prefab == null)
                return null;
            return Spawn(prefab, pos, rot);
        }

        /// <summary>Deactivates a copy so a later Spawn can reuse it.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null)
                return;
            if (!IsCopy(instance))
                Debug.LogWarning("SpawnPool " + gameObject.name + ": " + instance.gameObject.name + " was not spawned by this pool");
            instance.gameObject.SetActive(false);
        }

        private Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            string prefabName = prefab.gameObject.name;
            List<Transform> list;
            if (!copies.TryGetValue(prefabName, out list))
            {
                list = new List<Transform>();
                copies.Add(prefabName, list);
            }
            list.RemoveAll(IsDestroyed);

            Transform copy = null;
            foreach (Transform candidate in list)
            {
                if (!candidate.gameObject.activeSelf)
                {
                    copy = candidate;
                    break;
                }
            }
            if (copy == null)
            {
                GameObject made = Object.Instantiate(prefab.gameObject, pos, rot);
                made.name = prefabName;
                copy = made.transform;
                list.Add(copy);
            }
            copy.position = pos;
            copy.rotation = rot;
            copy.gameObject.SetActive(true);
            return copy;
        }

        private Transform FindPrefab(string prefabName)
        {
            foreach (Transform prefab in prefabs)
            {
                if (prefab != null && prefab.gameObject.name == prefabName)
                    return prefab;
            }
            Debug.LogError("SpawnPool " + gameObject.name + ": no prefab named " + prefabName);
            return null;
        }

        private bool IsCopy(Transform instance)
        {
            foreach (List<Transform> list in copies.Values)
            {
                if (list.Contains(instance))
                    return true;
            }
            return false;
        }

        private static bool IsDestroyed(Transform copy)
        {
            return copy == null;
        }
    }
}
