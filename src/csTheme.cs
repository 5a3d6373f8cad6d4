using UnityEngine;

public class csTheme : MonoBehaviour
{
  /// <summary>
  /// Each renderer takes the colour at its own index.
  /// </summary>
  public SpriteRenderer[] _renderers;
  public Color[] _colors;

  public void ChangeAllRenderersColorsInstantly()
  {
    for (int i = 0; i < this._renderers.Length && i < this._colors.Length; i++)
    {
      if (this._renderers[i])
      {
        this._renderers[i].color = this._colors[i];
      }
    }
  }
}
