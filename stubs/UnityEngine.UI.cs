// Stand-in for Unity's UI module (UnityEngine.UI and its events): only the members that src/ and
// the start call. Nothing is drawn; the start prints what these hold.
using System.Collections.Generic;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    private List<UnityAction> _listeners = new List<UnityAction>();

    public void AddListener(UnityAction _call) { this._listeners.Add(_call); }

    public void Invoke()
    {
      foreach (UnityAction _listener in this._listeners.ToArray())
      {
        _listener();
      }
    }
  }
}

namespace UnityEngine.UI
{
  public class Text : Behaviour
  {
    public string text = string.Empty;
  }

  public class Image : Behaviour
  {
    public Sprite sprite;
    public Color color = Color.white;
  }

  public class Slider : Behaviour
  {
    public float value;
  }

  public class Button : Behaviour
  {
    public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }

    public bool interactable = true;
    public ButtonClickedEvent onClick = new ButtonClickedEvent();
  }
}
