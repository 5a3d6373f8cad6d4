// Stand-in for the game's ad service: no ad network is reached, ShowAd prints that an ad is shown.
using UnityEngine;

public class csAds : MonoBehaviour
{
  /// <summary>
  /// An ad is asked for on every _adSkipAmount-th session.
  /// </summary>
  public int _adSkipAmount = 3;

  private csAds()
  {

  }

  private static csAds _instance = null;
  public static csAds GetInstance()
  {
    return _instance;
  }

  void Awake()
  {
    _instance = this;
  }

  public void ShowAd()
  {
    Debug.Log("An ad is shown");
  }
}
