/*
 * A lottery card that takes its keep-chance, sprite and colour from the prize at an index in
 * csPrizes. The index is always stored, but the other values change only when csPrizes exists and
 * the index is in range.
 */
using UnityEngine;

public class csLotteryPrize : MonoBehaviour
{
  public static float _lotteryPrizeWidth = 200.0f;

  public RectTransform _rectTransform;
  public UnityEngine.UI.Image _image;
  public int _prizeIndex;
  public float _probability;

  public void SetPrizeIndex(int _index)
  {
    this._prizeIndex = _index;

    csPrizes _prizes = csPrizes.GetInstance();
    if (!_prizes || _index < 0 || _index >= _prizes._prizesNumber) { return; }

    this._probability = _prizes._prizes[_index]._probability;
    if (this._image)
    {
      this._image.sprite = _prizes._prizes[_index]._sprite;
      this._image.color = _prizes._prizes[_index]._color;
    }
  }
}
