/*
 * Shows or hides every tutorial object after a delay in real seconds. Each object is handed to
 * csApplication's SetActiveAfter, so the wait runs there; with no csApplication instance or no
 * tutorials, nothing happens.
 */
using UnityEngine;

public class csTutorials : MonoBehaviour
{
  public GameObject[] _tutorials;

  private csTutorials()
  {

  }

  private static csTutorials _instance = null;
  public static csTutorials GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csTutorials _instance)
  {
    csTutorials._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public void SetActiveAfter(bool _value, float _seconds)
  {
    if (!csApplication.GetInstance() || this._tutorials == null) { return; }
    for (int i = 0; i < this._tutorials.Length; i++)
    {
      csApplication.GetInstance().SetActiveAfter(this._tutorials[i], _value, _seconds);
    }
  }
}
