/*
 * Generic base for Unity components that keep a set of listeners and pass each value given to
 * NotifyListeners to every registered listener's UpdateListener.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class csSensor<T> : MonoBehaviour
{
  /// <summary>
  /// As a HashSet, adding the same listener twice has no effect, and notification order is not
  /// defined.
  /// </summary>
  protected HashSet<csListener<T>> _listeners = new HashSet<csListener<T>>();

  protected csSensor()
  {

  }

  public void AddListener(csListener<T> _listener)
  {
    if (_listeners != null)
      _listeners.Add(_listener);
  }

  public void RemoveListener(csListener<T> _listener)
  {
    if (_listeners != null)
      _listeners.Remove(_listener);
  }

  public void NotifyListeners(T _argument)
  {
    if (_listeners != null)
    {
      foreach (csListener<T> _listener in _listeners)
      {
        _listener.UpdateListener(_argument);
      }
    }
  }
}
