/*
 * Keeps the list of screens and the name of the last one opened. A screen is found by comparing
 * each one's GetName with the name asked for. OpenActivity shows a screen and records its name,
 * while CloseAllActivities hides every screen without touching the name, so callers close first
 * and then open. The one instance registers itself in Awake.
 */
using UnityEngine;

public class csGUI : MonoBehaviour
{
  public csActivity[] _activities;
  public Animator _animatorFlash;

  /// <summary>
  /// Stays empty until the first successful OpenActivity; a name with no matching screen leaves it
  /// unchanged.
  /// </summary>
  private string _currentActivityName = string.Empty;

  private csGUI()
  {

  }

  private static csGUI _instance = null;
  public static csGUI GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csGUI _instance)
  {
    csGUI._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public void OpenActivity(string _name)
  {
    // Other screens stay as they are; callers close them first when this one must be alone.
    csActivity _activity = GetActivityByName(_name);
    if (_activity)
    {
      _activity.SetActive(true);
      this._currentActivityName = _name;
    }
  }

  public void CloseAllActivities()
  {
    for (int i = 0; i < this._activities.Length; i++)
    {
      if (this._activities[i])
      {
        this._activities[i].SetActive(false);
      }
    }
  }

  public string GetCurrentActivityName()
  {
    return this._currentActivityName;
  }

  public csActivity GetActivityByName(string _name)
  {
    for (int i = 0; i < this._activities.Length; i++)
    {
      // The first match wins, and destroyed or missing entries are skipped through the implicit
      // bool.
      if (this._activities[i] && this._activities[i].GetName() == _name)
      {
        return this._activities[i];
      }
    }
    return null;
  }

  public void Flash()
  {
    if (this._animatorFlash)
    {
      this._animatorFlash.SetTrigger("flash");
    }
  }
}
