/*
 * Builds a string-keyed lookup of scene objects and their components when it wakes, then serves
 * typed lookups from it. Awake scans every BindSystemComponent, including inactive ones. For each
 * bound one it adds entries keyed by its id or name plus a component type name, and optionally the
 * bare name for its GameObject. The finished buffer is handed to the ScriptableBindConfig asset.
 * Every GetCache reads through that asset, so lookups only find entries after BindComponents has
 * run.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BindContainer : SingletonBehaviour<BindContainer>
{
    public ScriptableBindConfig BindConfig;
    
    private Dictionary<string, object> _localBuffer = new Dictionary<string, object>();
    private HashSet<string> _localNames = new HashSet<string>();
    private void BindComponents()
    {
        Debug.Log("Update Binds");
        var components = Resources.FindObjectsOfTypeAll<BindSystemComponent>();
        foreach (var bindComponent in components)
        {
            string objName;
            // An Id that is null, empty or a single space falls back to the object's name.
            if (!string.IsNullOrEmpty(bindComponent.Id) && bindComponent.Id != " ")
                objName = bindComponent.Id;
            else
                objName = bindComponent.name;
            
            if (bindComponent.Bind)
            {
                foreach (var component in bindComponent._components)
                {
                    if (component)
                    {
                        _localNames.Add(objName);
                        string typeName = component.ToString().Replace(name, "").Trim(new char[] { ' ', '(', ')' });
                        // Keeps only the text after the last dot, then after the last '(' if one
                        // remains. For example, 'Panel (UnityEngine.UI.Image)' trims to 'Panel
                        // (UnityEngine.UI.Image' and ends as 'Image', while 'Panel (Foo)' ends as
                        // 'Foo'.
                        typeName = typeName.Substring(typeName.LastIndexOf('.') + 1);
                        typeName = typeName.Contains("(") ? typeName.Substring(typeName.LastIndexOf('(') + 1) : typeName;
                        // The key is objName followed by the short type name, the same form
                        // GetCache<T> rebuilds from T.
                        AddCache(objName, typeName, bindComponent.gameObject);
                    }
                }

                if (bindComponent._gameObject)
                {
                    AddCache(objName, bindComponent.gameObject);
                }
            }
        }
        
        // The dictionary is passed by reference, so the asset's Binds becomes this container's own
        // buffer.
        BindConfig.configuration.SetCache(_localBuffer);
    }
    
    public override void Awake()
    {
        base.Awake();
        BindComponents();
    }
    
    public T GetCache<T>(string objName)
    {
        // The key is the name followed by T's name after its last dot, so 'NotificationText' with
        // TextMeshProUGUI gives 'NotificationTextTextMeshProUGUI'. A missing key leaves cache
        // null, so a reference-type T comes back null.
        BindConfig.configuration.Binds.TryGetValue($"{objName}{typeof(T).ToString().Substring(typeof(T).ToString().LastIndexOf('.') + 1)}", out var cache);
        return (T)cache;
    }
    
    public T GetCache<T>(ComponentBinds type)
    {
        // Same key scheme, with the enum member's name as the prefix.
        BindConfig.configuration.Binds.TryGetValue($"{type.ToString()}{typeof(T).ToString().Substring(typeof(T).ToString().LastIndexOf('.') + 1)}", out var cache);
        return (T)cache;
    }

    /// <summary>
    /// Attention! This method return GameObject! configure string log
    /// </summary>
    /// <param name="objName">Select App Component</param>
    /// <returns>GameObject with component</returns>
    public GameObject GetCache(string objName)
    {
        // Reads the bare-name entries stored by AddCache(string, GameObject), and a missing key
        // returns null. An entry holding a component instead makes the cast throw.
        BindConfig.configuration.Binds.TryGetValue(objName, out var cache);
        return (GameObject) cache;
    }
    /// <summary>
    /// Attention! This method return GameObject! configure enum log
    /// </summary>
    /// <param name="type">Select App Component</param>
    /// <returns>GameObject with component</returns>
    public GameObject GetCache(ComponentBinds type)
    {
        BindConfig.configuration.Binds.TryGetValue(type.ToString(), out var cache);
        return (GameObject) cache;
    }

    public void AddCache(string objName, string component, GameObject obj)
    {
        try
        {
            // Dictionary.Add throws on a duplicate key, so a second entry under the same name and
            // type is logged and the first one is kept.
            _localBuffer.Add($"{objName}{component}", obj.GetComponent(component));
        }
        catch
        {
            Debug.LogError($"Wrong Path {objName} {obj} {component}");
        }
    }
    
    public void AddCache(string objName, GameObject obj)
    {
        try
        {
            // A duplicate name, such as two objects sharing an Id, is caught and logged, and the
            // first entry stays.
            _localBuffer.Add($"{objName}", obj);
        }
        catch
        {
            Debug.LogError($"Wrong Path {objName} {obj} ");
        }
    }

    public void AddCache(string componentName, object obj)
    {
        try
        {
            // Stores any object under the plain name, with the same duplicate handling.
            _localBuffer.Add($"{componentName}", obj);
        }
        catch
        {
            Debug.LogError($"Wrong Path {componentName} {obj} ");
        }
    }
}
