using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene file does for the engine: creates objects under their parents and wires the
/// scripts' fields. Objects are named after the field that holds them.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static T Obj<T>(string name, GameObject parent = null, bool active = true, string tag = null) where T : Component
    {
        return Obj(name, parent, active, tag).AddComponent<T>();
    }

    public static GameObject[] Many(string prefix, int count, GameObject parent, bool active = false, int first = 0)
    {
        return Enumerable.Range(first, count).Select(i => Obj(prefix + i, parent, active)).ToArray();
    }

    public static T[] Each<T>(GameObject[] objects) where T : Component
    {
        return objects.Select(go => go.AddComponent<T>()).ToArray();
    }

    public static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Obj<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// As when the app is opened again: the race state that MissionManager hands between scenes goes
    /// back to its start values.
    /// </summary>
    public static void AppStart()
    {
        foreach (FieldInfo field in typeof(MissionManager).GetFields(BindingFlags.Static | BindingFlags.Public))
            field.SetValue(null, field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType));
        MissionManager.isWin = true;
    }

    /// <summary>
    /// The placeholder helper: every public field still empty gets its own object. A field of a
    /// script type that the scene holds once is pointed at that one; an object field gets a new
    /// object under its owner, hidden; a widget or engine component field gets a new shown object
    /// carrying it; an array is left empty.
    /// </summary>
    public static void FillEmptyFields()
    {
        foreach (GameObject owner in EngineHost.Objects.ToList())
        {
            foreach (MonoBehaviour script in owner.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (field.GetValue(script) == null) field.SetValue(script, Placeholder(owner, field));
                }
            }
        }
    }

    static object Placeholder(GameObject owner, FieldInfo field)
    {
        Type type = field.FieldType;
        string name = EngineHost.FindAny(field.Name) == null ? field.Name : owner.name + "." + field.Name;
        if (type == typeof(string)) return "";
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type == typeof(GameObject)) return Obj(name, owner, false);
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component[] found = EngineHost.Objects.SelectMany(go => go.GetComponents<Component>()).Where(type.IsInstanceOfType).ToArray();
            if (found.Length == 1) return found[0];
            if (type.Assembly != typeof(GameObject).Assembly && type.Assembly != typeof(UILabel).Assembly) return null;
            GameObject go = Obj(name, owner);
            return type == typeof(Transform) ? go.transform : AddComponent(go, type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return null;
    }

    static Component AddComponent(GameObject go, Type type)
    {
        MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
        return (Component)add.Invoke(go, null);
    }
}
