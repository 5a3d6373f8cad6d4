/*
 * Tracks which colour theme is current and applies it. SetCurrentTheme checks the index and the
 * entry, stores the index and recolours that theme's renderers; a bad index returns false and
 * changes nothing. GetCurrentTheme returns null for an out-of-range index.
 */
using UnityEngine;

public class csThemes : MonoBehaviour
{
  public csTheme[] _themes;
  public int _currentThemeIndex;

  private csThemes()
  {

  }

  private static csThemes _instance = null;
  public static csThemes GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csThemes _instance)
  {
    csThemes._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public csTheme GetCurrentTheme()
  {
    if (this._themes == null || this._currentThemeIndex < 0 || this._currentThemeIndex >= this._themes.Length) { return null; }
    return this._themes[this._currentThemeIndex];
  }

  public int GetThemeIndex(csTheme _theme)
  {
    // -1 when the theme is not one of these.
    return (this._themes != null) ? System.Array.IndexOf(this._themes, _theme) : -1;
  }

  public bool SetCurrentTheme(int _index)
  {
    // With three themes, SetCurrentTheme(3) or SetCurrentTheme(-1) returns false and keeps the old
    // index.
    if (this._themes == null || _index < 0 || _index >= this._themes.Length || !this._themes[_index]) { return false; }
    this._currentThemeIndex = _index;
    this._themes[_index].ChangeAllRenderersColorsInstantly();
    return true;
  }
}
