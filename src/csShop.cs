/*
 * Keeps item counts in PlayerPrefs keyed by item name, with a static instance set in Awake. A
 * purchase adds either the item's configured amount or an explicit count to the stored value.
 */
using UnityEngine;

public class csShop : MonoBehaviour
{
  public string[] _items;
  /// <summary>
  /// Parallel to _items: entry i is what PurchaseItem(i) adds, so 10 on a stored count of 3 gives
  /// 13.
  /// </summary>
  public int[] _itemsPurchaseCount;

  private csShop()
  {

  }

  private static csShop _instance = null;
  public static csShop GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csShop _instance)
  {
    csShop._instance = _instance;
  }
  
  void Awake()
  {
    SetInstance(this);
  }

  public void PurchaseItem(int _index)
  {
    // Out-of-range indices are ignored, including ones valid for _items but missing from
    // _itemsPurchaseCount.
    if(_index < 0 || _index >= _items.Length || _index >= _itemsPurchaseCount.Length) { return; }
    SetItemCount(_index, GetItemCount(_index) + _itemsPurchaseCount[_index]);
  }

  public void PurchaseItem(int _index, int _count)
  {
    if (_index < 0 || _index >= _items.Length || _index >= _itemsPurchaseCount.Length) { return; }
    SetItemCount(_index, GetItemCount(_index) + _count);
  }

  public int GetItemCount(int _index)
  {
    if (_index < 0 || _index >= _items.Length) { return 0; }
    // Missing keys read as 0, so items never bought report zero.
    return PlayerPrefs.GetInt(_items[_index], 0);
  }
  public void SetItemCount(int _index, int _count)
  {
    if (_index < 0 || _index >= _items.Length) { return; }
    PlayerPrefs.SetInt(_items[_index], _count);
  }
}
