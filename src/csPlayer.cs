/*
 * Holds the player's score figures and lottery progress as public fields on one instance, which
 * Awake registers for GetInstance.
 */
using UnityEngine;

public class csPlayer : MonoBehaviour
{
  public int _score;
  public int _highScore;
  public int _sessionsNumber;
  public float _averageScore;
  public int _perfectNumber;
  public int _perfectChain;
  /// <summary>
  /// From 0 to 1; the lottery unlocks at 1.
  /// </summary>
  public float _progressLottery;
  public Transform _character;

  private csPlayer()
  {

  }

  private static csPlayer _instance = null;
  public static csPlayer GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csPlayer _instance)
  {
    csPlayer._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }
}
