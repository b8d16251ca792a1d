/*
 * Keeps a name-keyed lookup of Unity objects, built from the inspector-assigned resources array
 * and extendable at run time. Awake fills the dictionary, and Get and AddResourceIfNeeded refill
 * it first if it is still empty, so lookups also work when called before Awake. Each added object
 * is appended to a list copy of the array, and the array is rebuilt from that list, so the array
 * and the dictionary stay in step.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class ResourceRepository : AbstractGlobalInstance<ResourceRepository>
{
    #region Internal Instance Variables
    public UnityEngine.Object[] resources;
    List<UnityEngine.Object> _additionalResources;
    /// <summary>
    /// Keyed by each object's name; when two array entries share a name, only the later one is
    /// kept.
    /// </summary>
    Dictionary<string, UnityEngine.Object> _resourceMap = new Dictionary<string, UnityEngine.Object>();
    #endregion



    #region MonoBehaviour implementations
    void Awake()
    {
        UpdateAndCacheResourceIfNeeded();
    }
    #endregion

    void UpdateAndCacheResourceIfNeeded()
    {
        // An empty map means nothing has been loaded yet; with a null or empty array it stays
        // empty and the load is simply repeated on each call.
        if (_resourceMap.Count == 0)
        {
            _loadResources();
        }
    }
    void _loadResources() //private
    {
        //load resources from array
        if (resources != null)
        {
            foreach (var resource in resources)
            {
                if (resource != null)
                {
                    _resourceMap [resource.name] = resource;
                }
            }
        }
    }

    public void AddResourceIfNeeded(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("ResourceRepository.AddResourceIfNeeded : object is null");
            return;
        }

        UpdateAndCacheResourceIfNeeded();

        // Names already present are ignored, so a different object that has the same name as a
        // cached one is not added.
        if (!_resourceMap.ContainsKey(obj.name))
        {
            // The list is seeded from the current array only once, on the first addition; later
            // additions append to it.
            if (_additionalResources == null)
            {
                _additionalResources = new List<UnityEngine.Object>();
                if (resources != null)
                {
                    foreach (var resource in resources)
                    {
                        _additionalResources.Add(resource);
                    }
                }
            }

            _additionalResources.Add(obj);
            resources = _additionalResources.ToArray();
            _resourceMap[obj.name] = obj;
        }
    }

    public int GetCacheSize()
    {
        return _resourceMap.Count;
    }

    public UnityEngine.Object Get(string assetName)
    {

        UpdateAndCacheResourceIfNeeded();
        UnityEngine.Object result;
        // An unknown name gives null rather than an exception.
        if (_resourceMap.TryGetValue(assetName, out result))
        {
            return result;
        }
        else
        {
            return null;
        }

    }
}
