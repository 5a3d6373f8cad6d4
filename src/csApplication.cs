using System.Collections;
using UnityEngine;

public class csApplication : MonoBehaviour
{
  private csApplication()
  {

  }

  private static csApplication _instance = null;
  public static csApplication GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csApplication _instance)
  {
    csApplication._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public void Pause()
  {
    Time.timeScale = 0.0f;
  }

  public void Unpause()
  {
    Time.timeScale = 1.0f;
  }

  public void SetActiveAfter(GameObject _object, bool _value, float _seconds)
  {
    // The wait runs here, so it goes on when the caller's screen is closed meanwhile.
    StartCoroutine(this.SetActiveAfterCoroutine(_object, _value, _seconds));
  }

  private IEnumerator SetActiveAfterCoroutine(GameObject _object, bool _value, float _seconds)
  {
    yield return WaitForRealSeconds(_seconds);

    if (_object)
    {
      _object.SetActive(_value);
    }
  }

  public static IEnumerator WaitForRealSeconds(float _seconds)
  {
    // Real time goes on while Time.timeScale is 0, so this ends while the game is paused.
    float _end = Time.realtimeSinceStartup + _seconds;
    while (Time.realtimeSinceStartup < _end)
    {
      yield return null;
    }
  }
}
