// Stand-in for the Unity engine, the host that loads and runs these scripts. It is not rebuilt:
// only the members that src/ calls, plus Host, the frame loop that does Unity's part (Awake,
// OnEnable, OnDisable, Start, Update and coroutines). Nothing is rendered or played: what a person
// would see or hear prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    public string name;
    internal bool _destroyed;

    public static implicit operator bool(Object _object)
    {
      return !ReferenceEquals(_object, null) && !_object._destroyed;
    }

    /// <summary>
    /// Copies the original's GameObject with a copy of each of its components. Fields that point
    /// at the original's own object or components point at the copies.
    /// </summary>
    public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Component
    {
      GameObject _source = _original.gameObject;
      GameObject _copy = (GameObject)_source.MemberwiseClone();
      _copy.name = _source.name + "(Clone)";
      _copy._components = new List<Component>();
      Dictionary<object, object> _copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { { _source, _copy } };
      foreach (Component _component in _source._components)
      {
        // Each component is copied field by field, so arrays and other objects it points at are
        // shared with the original unless they are remapped below. Unity instead copies serialized
        // arrays and lists.
        Component _clone = (Component)_component.MemberwiseClone();
        _clone.gameObject = _copy;
        _clone._awoken = _clone._started = false;
        _copies[_component] = _clone;
        _copy._components.Add(_clone);
      }
      foreach (Component _clone in _copy._components)
      {
        for (Type _type = _clone.GetType(); _type != typeof(Object); _type = _type.BaseType)
        {
          foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            object _value = _field.GetValue(_clone);
            if (_value != null && _copies.TryGetValue(_value, out object _mapped))
            {
              _field.SetValue(_clone, _mapped);
            }
          }
        }
      }
      // The rotation argument is ignored, and this Transform has no rotation; Unity sets the
      // copy's rotation.
      _copy.transform.position = _position;
      Host._objects.Add(_copy);
      if (_copy._active)
      {
        _copy._active = false;
        _copy.SetActive(true);
      }
      return (T)_copies[_original];
    }

    /// <summary>
    /// Unlike Unity, no OnDestroy is called. A component passed alone is only marked destroyed and
    /// stays on its object, where GetComponent can still return it, while Unity removes it.
    /// </summary>
    public static void DestroyImmediate(Object _object)
    {
      GameObject _gameObject = _object as GameObject;
      if (_gameObject)
      {
        _gameObject.SetActive(false);
        _gameObject._components.ForEach(_component => _component._destroyed = true);
        Host._objects.Remove(_gameObject);
      }
      _object._destroyed = true;
    }
  }

  public sealed class GameObject : Object
  {
    internal List<Component> _components = new List<Component>();
    internal bool _active = true;

    public GameObject(string _name, params Type[] _components)
    {
      this.name = _name;
      Host._objects.Add(this);
      if (!Array.Exists(_components, _type => typeof(Transform).IsAssignableFrom(_type)))
      {
        this.AddComponent(typeof(Transform));
      }
      foreach (Type _type in _components)
      {
        this.AddComponent(_type);
      }
    }

    public bool activeSelf { get { return this._active; } }

    public Transform transform { get { return this.GetComponent<Transform>(); } }

    public Component AddComponent(Type _type)
    {
      Component _component = (Component)Activator.CreateInstance(_type, true);
      _component.gameObject = this;
      this._components.Add(_component);
      if (this._active)
      {
        Host.Activate(_component);
      }
      return _component;
    }

    public T AddComponent<T>() where T : Component
    {
      return (T)this.AddComponent(typeof(T));
    }

    public Component GetComponent(Type _type)
    {
      return this._components.Find(_component => _type.IsInstanceOfType(_component));
    }

    public T GetComponent<T>() where T : Component
    {
      return (T)this.GetComponent(typeof(T));
    }

    public void SetActive(bool _value)
    {
      if (this._active == _value)
      {
        return;
      }
      this._active = _value;
      foreach (Component _component in this._components.ToArray())
      {
        if (_value)
        {
          Host.Activate(_component);
        }
        else
        {
          if (_component._awoken && _component is Behaviour && ((Behaviour)_component).enabled)
          {
            Host.Call(_component, "OnDisable");
          }
          Host._coroutines.ForEach(_coroutine => _coroutine._done |= _coroutine._owner == _component);
        }
      }
    }
  }

  public class Component : Object
  {
    internal bool _awoken;
    internal bool _started;

    public GameObject gameObject { get; internal set; }

    public Transform transform { get { return this.gameObject.transform; } }

    public T GetComponent<T>() where T : Component
    {
      return this.gameObject.GetComponent<T>();
    }
  }

  public class Transform : Component
  {
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    private Transform _parent;

    public void SetParent(Transform _parent)
    {
      // The parent is only stored: it changes neither the position nor whether the object is
      // active, unlike in Unity.
      this._parent = _parent;
    }
  }

  public class RectTransform : Transform
  {
    public Vector2 anchoredPosition;
  }

  public class Behaviour : Component
  {
    private bool _enabled = true;

    public bool enabled
    {
      get { return this._enabled; }
      set
      {
        if (this._enabled != value)
        {
          this._enabled = value;
          if (this._awoken && this.gameObject._active)
          {
            Host.Call(this, value ? "OnEnable" : "OnDisable");
          }
        }
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    /// <summary>
    /// Runs the routine to its first yield now; Host.RunFrame resumes it.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator _routine)
    {
      // The coroutine starts even on an inactive object, while Unity refuses to start one there
      // and logs an error.
      Coroutine _coroutine = new Coroutine(_routine, this);
      Host._coroutines.Add(_coroutine);
      _coroutine.Step();
      return _coroutine;
    }
  }

  public sealed class Coroutine
  {
    private IEnumerator _routine;
    internal MonoBehaviour _owner;
    internal bool _done;
    private object _wait;
    private int _frame;
    private float _until;

    internal Coroutine(IEnumerator _routine, MonoBehaviour _owner)
    {
      this._routine = _routine;
      this._owner = _owner;
    }

    internal bool Ready(bool _endOfFrame)
    {
      if (this._wait is WaitForEndOfFrame) { return _endOfFrame; }
      if (_endOfFrame) { return false; }
      if (this._wait is WaitForSeconds) { return Time.time >= this._until; }
      if (this._wait is Coroutine) { return ((Coroutine)this._wait)._done; }
      return Host._frame > this._frame;
    }

    internal void Step()
    {
      this._frame = Host._frame;
      if (!this._routine.MoveNext())
      {
        this._done = true;
      }
      if (this._done)
      {
        return;
      }
      this._wait = this._routine.Current;
      if (this._wait is IEnumerator)
      {
        // A routine yielded directly is waited for as a nested coroutine.
        this._wait = this._owner.StartCoroutine((IEnumerator)this._wait);
      }
      if (this._wait is WaitForSeconds)
      {
        this._until = Time.time + ((WaitForSeconds)this._wait)._seconds;
      }
    }
  }

  public sealed class WaitForSeconds
  {
    internal float _seconds;

    public WaitForSeconds(float _seconds)
    {
      this._seconds = _seconds;
    }
  }

  public sealed class WaitForEndOfFrame
  {
  }

  /// <summary>
  /// The host's side of the stand-in: scene reset, key presses and the frame loop.
  /// </summary>
  public static class Host
  {
    internal static List<GameObject> _objects = new List<GameObject>();
    internal static List<Coroutine> _coroutines = new List<Coroutine>();
    internal static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
    internal static int _frame;
    private static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>
    /// Drops the loaded scene and starts time and PlayerPrefs anew, as a new run of the game.
    /// </summary>
    public static void Reset()
    {
      _objects.Clear();
      _coroutines.Clear();
      _keys.Clear();
      _frame = 0;
      PlayerPrefs._values.Clear();
      Application._captures.Clear();
      Time.time = Time.realtimeSinceStartup = Time.unscaledDeltaTime = 0.0f;
      Time.timeScale = 1.0f;
    }

    /// <summary>
    /// The key is seen by Input.GetKeyDown in the next frame.
    /// </summary>
    public static void Press(KeyCode _key)
    {
      _keys.Add(_key);
    }

    /// <summary>
    /// Runs one frame of the given length at once: Start, then Update, then coroutines, then the
    /// screenshots asked for since the last frame are saved.
    /// </summary>
    public static void RunFrame(float _seconds)
    {
      // Unlike Unity, no FixedUpdate or LateUpdate is ever called.
      _frame++;
      Time.unscaledDeltaTime = _seconds;
      Time.realtimeSinceStartup += _seconds;
      Time.time += _seconds * Time.timeScale;

      List<Behaviour> _running = new List<Behaviour>();
      foreach (GameObject _object in _objects.ToArray())
      {
        if (_object._active)
        {
          _running.AddRange(_object._components.FindAll(_component => _component is Behaviour).ConvertAll(_component => (Behaviour)_component));
        }
      }
      foreach (Behaviour _behaviour in _running)
      {
        if (!_behaviour._started && Running(_behaviour))
        {
          _behaviour._started = true;
          Call(_behaviour, "Start");
        }
      }
      foreach (Behaviour _behaviour in _running)
      {
        if (_behaviour._started && Running(_behaviour))
        {
          Call(_behaviour, "Update");
        }
      }
      Resume(false);
      Resume(true);
      Application.SaveCaptures();
      _keys.Clear();
    }

    private static bool Running(Behaviour _behaviour)
    {
      return _behaviour && _behaviour.enabled && _behaviour.gameObject._active;
    }

    private static void Resume(bool _endOfFrame)
    {
      foreach (Coroutine _coroutine in _coroutines.ToArray())
      {
        if (!_coroutine._done && _coroutine.Ready(_endOfFrame))
        {
          _coroutine.Step();
        }
      }
      _coroutines.RemoveAll(_coroutine => _coroutine._done);
    }

    internal static void Activate(Component _component)
    {
      if (!_component._awoken)
      {
        _component._awoken = true;
        Call(_component, "Awake");
      }
      if (_component is Behaviour && ((Behaviour)_component).enabled && _component.gameObject._active)
      {
        Call(_component, "OnEnable");
      }
    }

    /// <summary>
    /// Calls a message method such as Update, public or private, declared on the type or a base.
    /// </summary>
    internal static void Call(Component _component, string _name)
    {
      Type _type = _component.GetType();
      if (!_methods.TryGetValue((_type, _name), out MethodInfo _method))
      {
        for (Type _declaring = _type; _method == null && _declaring != null; _declaring = _declaring.BaseType)
        {
          _method = _declaring.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        }
        _methods[(_type, _name)] = _method;
      }
      if (_method != null)
      {
        _method.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, null, null);
      }
    }
  }

  public static class Time
  {
    public static float time { get; internal set; }
    public static float timeScale { get; set; } = 1.0f;
    public static float realtimeSinceStartup { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
  }

  public static class Mathf
  {
    public const float PI = (float)Math.PI;

    public static float Abs(float _value) { return Math.Abs(_value); }
    public static float Sin(float _value) { return (float)Math.Sin(_value); }
    public static int Max(int _a, int _b) { return Math.Max(_a, _b); }

    /// <summary>
    /// Equal within float rounding: a relative error of a millionth, at least 1e-6 near zero.
    /// </summary>
    public static bool Approximately(float _a, float _b)
    {
      // Unity's tolerance near zero is only eight times float.Epsilon, so 0 and 5e-7 count as
      // equal here (0.0000005 < 0.000001) but not in Unity.
      return Math.Abs(_a - _b) < 1e-6f * Math.Max(1.0f, Math.Max(Math.Abs(_a), Math.Abs(_b)));
    }
  }

  public static class Random
  {
    private static System.Random _random = new System.Random();

    /// <summary>
    /// From min up to, not including, max; min when the range is empty.
    /// </summary>
    public static int Range(int _min, int _max) { return _max <= _min ? _min : _random.Next(_min, _max); }

    public static float Range(float _min, float _max) { return _min + (float)_random.NextDouble() * (_max - _min); }
  }

  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 right { get { return new Vector2(1.0f, 0.0f); } }

    public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
    public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }

    public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t)
    {
      _t = Math.Clamp(_t, 0.0f, 1.0f);
      return new Vector2(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t);
    }
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
    public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }
  }

  public struct Quaternion
  {
    public static Quaternion identity { get { return new Quaternion(); } }
  }

  public struct Color
  {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1.0f) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color white { get { return new Color(1.0f, 1.0f, 1.0f); } }

    public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
  }

  public class Sprite : Object
  {
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class HideInInspector : Attribute
  {
  }

  public static class Debug
  {
    public static void Log(object _message)
    {
      Console.WriteLine(_message);
    }
  }

  /// <summary>
  /// Kept in memory for the run.
  /// </summary>
  public static class PlayerPrefs
  {
    internal static Dictionary<string, int> _values = new Dictionary<string, int>();

    public static int GetInt(string _key, int _defaultValue) { return _values.TryGetValue(_key, out int _value) ? _value : _defaultValue; }
    public static void SetInt(string _key, int _value) { _values[_key] = _value; }
  }

  public enum RuntimePlatform { OSXEditor, LinuxPlayer }

  public static class Application
  {
    /// <summary>
    /// Always LinuxPlayer, whatever the machine; Unity reports the platform it runs on.
    /// </summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

    internal static List<(string, int)> _captures = new List<(string, int)>();

    /// <summary>
    /// The folder is there from the start, as on a device.
    /// </summary>
    public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "arcade-game-data")).FullName; } }

    public static void CaptureScreenshot(string _fileName)
    {
      CaptureScreenshot(_fileName, 1);
    }

    /// <summary>
    /// As on a device, the file is written at the end of the frame (Host.RunFrame).
    /// </summary>
    public static void CaptureScreenshot(string _fileName, int _superSize)
    {
      _captures.Add((_fileName, _superSize));
    }

    /// <summary>
    /// Nothing is rendered: each file saved under persistentDataPath is a blank placeholder.
    /// </summary>
    internal static void SaveCaptures()
    {
      foreach ((string _fileName, int _superSize) in _captures)
      {
        string _path = Path.Combine(persistentDataPath, _fileName);
        File.WriteAllBytes(_path, new byte[0]);
        Console.WriteLine("Screenshot x" + _superSize + " saved: " + _path);
      }
      _captures.Clear();
    }
  }

  public enum KeyCode { S }

  public static class Input
  {
    public static bool GetKeyDown(KeyCode _key) { return Host._keys.Contains(_key); }
  }

  public class Camera : Behaviour
  {
    /// <summary>
    /// The first enabled camera on an active object.
    /// </summary>
    public static Camera main
    {
      get
      {
        // Unity's Camera.main is the enabled camera tagged MainCamera. There are no tags here, so
        // the first enabled camera on an active object in creation order is returned.
        foreach (GameObject _object in Host._objects)
        {
          Camera _camera = _object.GetComponent<Camera>();
          if (_object._active && _camera && _camera.enabled) { return _camera; }
        }
        return null;
      }
    }
  }

  public class Animator : Behaviour
  {
    /// <summary>
    /// Nothing is stored or animated: the parameter is only printed, while Unity sets it and runs
    /// the transitions it drives.
    /// </summary>
    public void SetBool(string _name, bool _value) { Console.WriteLine(this.gameObject.name + " animates " + _name + " = " + _value); }
    public void SetTrigger(string _name) { Console.WriteLine(this.gameObject.name + " animates " + _name); }
  }

  /// <summary>
  /// Particles are drawn by the renderer, which is not rebuilt: simulating them does nothing.
  /// </summary>
  public class ParticleSystem : Component
  {
    public void Simulate(float _t, bool _withChildren, bool _restart) { }
  }

  public class AudioSource : Behaviour
  {
    public void Play() { Console.WriteLine("Sound plays: " + this.gameObject.name); }
    public void Stop() { Console.WriteLine("Sound stops: " + this.gameObject.name); }
  }

  public class SpriteRenderer : Component
  {
    public Color color = Color.white;
  }
}

// Namespaces that src/ imports and uses nothing of.
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Networking { }
namespace Stores { }
