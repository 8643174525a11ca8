// Stand-in for the Unity engine: what the scripts call, printing what a screen would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Object
{
    public string name;
    public static T FindObjectOfType<T>() where T : Object => (T)(Object)Engine.Find(typeof(T));
    /// <summary>
    /// Removes the object at once and accepts only GameObjects; Unity destroys at the end of the
    /// frame and also accepts components.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        GameObject copy = new GameObject(original.name);
        copy.transform.SetParent(parent);
        // Copies component types but not field values, unlike Unity; Engine.Fill then fills the
        // copy's fields.
        foreach (Component component in (original as Component).gameObject.components)
        {
            if (!(component is Transform))
            {
                copy.AddComponent(component.GetType());
            }
        }
        Engine.Fill(copy.components.ToArray());
        return copy.GetComponent<T>();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal void Call(string method) => GetType().GetMethod(method, Engine.Members)?.Invoke(this, null);
}

public class Transform : Component, IEnumerable
{
    private List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }
}

public class RectTransform : Transform { }

public class MonoBehaviour : Component
{
    internal bool started;
    public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    /// <summary>
    /// The delay is ignored, so the method runs on the next frame, not after the given seconds as
    /// in Unity.
    /// </summary>
    public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName));

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.routines.Add(new Routine { owner = this, steps = routine });
        Engine.Step(Engine.routines[^1]);
    }

    IEnumerator Later(string methodName)
    {
        yield return null;
        Call(methodName);
    }
}

public class GameObject : Object
{
    public List<Component> components = new List<Component>();
    public Transform transform;
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);
    public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<RectTransform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value)
    {
        if (activeSelf != value)
        {
            activeSelf = value;
            Engine.Print(this, value ? "shown" : "hidden");
            if (activeInHierarchy)
            {
                components.ForEach(c => c.Call("OnEnable"));
            }
        }
    }

    public Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        component.name = name;
        components.Add(component);
        // Awake runs even on an inactive object; Unity defers it until the object is active.
        component.Call("Awake");
        if (activeInHierarchy)
        {
            component.Call("OnEnable");
        }
        return component;
    }
}

public class WaitForSeconds
{
    public WaitForSeconds(float seconds) { }
}

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }

public class Sprite : Object { }

public class WWWForm { }

public enum KeyCode { None, Escape = 27 }

public static class Input
{
    public static KeyCode pressed;
    public static bool GetKeyDown(KeyCode key) => key == pressed;
}

public static class Application
{
    public static string persistentDataPath = Directory.CreateDirectory(Path.GetTempPath() + "IPTV").FullName;
    public static bool quit;
    public static void Quit() => quit = true;
}

public static class PlayerPrefs
{
    static string PrefFile(string key) => Application.persistentDataPath + "/" + key + ".pref";
    public static bool HasKey(string key) => File.Exists(PrefFile(key));
    public static int GetInt(string key) => HasKey(key) ? int.Parse(File.ReadAllText(PrefFile(key))) : 0;
    public static void SetInt(string key, int value) => File.WriteAllText(PrefFile(key), value.ToString());
}

public class WWW : IDisposable
{
    static HttpClient client = new HttpClient();
    public string text, error;
    public void Dispose() { }

    public WWW(string url)
    {
        try
        {
            // Fetches synchronously in the constructor, while Unity's WWW downloads in the
            // background.
            text = client.GetStringAsync(url).Result;
        }
        catch (Exception e)
        {
            error = e.GetBaseException().Message;
        }
    }
}

public static class JsonUtility
{
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, options);
}

public class Routine
{
    public MonoBehaviour owner;
    public IEnumerator steps;
}

public static class Engine
{
    public const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static List<GameObject> objects = new List<GameObject>();
    public static List<Routine> routines = new List<Routine>();
    public static void Print(Object obj, string shown) => Console.WriteLine("[" + obj.name + "] " + shown);
    public static GameObject Find(string name) => objects.Find(o => o.name == name);
    public static Component Find(Type type) => objects.Find(o => o.activeInHierarchy && o.components.Exists(type.IsInstanceOfType))?.components.Find(type.IsInstanceOfType);

    public static void Fill(params Component[] components)
    {
        foreach (Component component in components)
        {
            foreach (FieldInfo field in component.GetType().GetFields(Members))
            {
                Type type = field.FieldType;
                // Unity sets these fields from the scene. Here an unset public or SerializeField
                // Object field takes an active component when its type has no namespace, or else a
                // new child named after the field.
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && type.IsSubclassOf(typeof(Object)) && field.GetValue(component) == null)
                {
                    object value = type.Namespace == null ? Find(type) : null;
                    if (value == null)
                    {
                        GameObject child = new GameObject(field.Name);
                        child.transform.SetParent(component.transform);
                        child.SetActive(type != typeof(GameObject));
                        value = type == typeof(GameObject) ? child : child.AddComponent(type);
                        if (type.Namespace == null)
                        {
                            Fill((Component)value);
                        }
                    }
                    field.SetValue(component, value);
                }
            }
        }
    }

    internal static void Remove(GameObject gameObject)
    {
        objects.Remove(gameObject);
        gameObject.transform.SetParent(null);
        foreach (Transform child in gameObject.transform)
        {
            Remove(child.gameObject);
        }
    }

    internal static void Step(Routine routine)
    {
        if (!routine.steps.MoveNext())
        {
            routines.Remove(routine);
        }
    }

    public static void Frame()
    {
        Routine[] due = routines.ToArray();
        foreach (GameObject gameObject in objects.ToArray())
        {
            foreach (MonoBehaviour behaviour in gameObject.components.FindAll(c => c is MonoBehaviour && gameObject.activeInHierarchy))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
        }
        foreach (Routine routine in due)
        {
            if (routines.Contains(routine))
            {
                Step(routine);
            }
        }
        Input.pressed = KeyCode.None;
    }

    public static void Run()
    {
        // Stops once no coroutine is pending, unlike Unity's endless frames. Any yielded value,
        // WaitForSeconds included, waits one frame.
        do
        {
            Frame();
        }
        while (routines.Count > 0);
    }

    public static void Clear()
    {
        objects.Clear();
        routines.Clear();
    }
}
