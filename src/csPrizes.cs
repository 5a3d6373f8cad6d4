using UnityEngine;

[System.Serializable]
public class csPrize
{
  public string _text;
  public Sprite _sprite;
  public Color _color = Color.white;
  /// <summary>
  /// From 0 to 1: the chance that a lottery card of this prize, once picked, is kept.
  /// </summary>
  public float _probability;
  public int _diamonds;
}

public class csPrizes : MonoBehaviour
{
  public csPrize[] _prizes;

  public int _prizesNumber { get { return (this._prizes != null) ? this._prizes.Length : 0; } }

  private csPrizes()
  {

  }

  private static csPrizes _instance = null;
  public static csPrizes GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csPrizes _instance)
  {
    csPrizes._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public void OpenPrize(int _index)
  {
    if (_index < 0 || _index >= this._prizesNumber) { return; }
    csPrize _prize = this._prizes[_index];

    // Diamonds live in PlayerPrefs, where the menu, pause and game over screens read them.
    PlayerPrefs.SetInt("dmnds", PlayerPrefs.GetInt("dmnds", 0) + _prize._diamonds);

    csActivityPrize _activityPrize = csGUI.GetInstance() ? (csActivityPrize)csGUI.GetInstance().GetActivityByName(csActivityPrize.NAME) : null;
    if (_activityPrize)
    {
      _activityPrize.SetImagePrize(_prize._sprite, _prize._color);
      _activityPrize.SetTextPrize(_prize._text);
    }
  }
}
