using UnityEngine;

[System.Serializable]
public class csMission
{
  public string _name;
}

public class csMissions : MonoBehaviour
{
  public csMission[] _missions;
  public int _currentMissionIndex;

  private csMissions()
  {

  }

  private static csMissions _instance = null;
  public static csMissions GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csMissions _instance)
  {
    csMissions._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public csMission GetCurrentMission()
  {
    // Once every mission is done the index reaches the array length, and there is none.
    if (this._missions == null || this._currentMissionIndex < 0 || this._currentMissionIndex >= this._missions.Length) { return null; }
    return this._missions[this._currentMissionIndex];
  }
}
