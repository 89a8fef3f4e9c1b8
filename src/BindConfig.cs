/*
 * Holds the name-to-object lookup that BindContainer fills. SetCache replaces the whole dictionary
 * reference rather than copying entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class BindConfig
{
    private Dictionary<string, object> _cacheBuffer = new Dictionary<string, object>();
    public Dictionary<string, object> Binds {get {return _cacheBuffer; } }

    public void SetCache(Dictionary<string, object> cache)
    {
        _cacheBuffer = cache;
    }
}
