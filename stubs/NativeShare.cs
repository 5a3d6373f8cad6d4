// Stand-in for the native share plug-in: the device's share sheet is not rebuilt, so Share prints
// what it would share.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
  public void Share(string _text, string _imagePath, string _url, string _subject)
  {
    Debug.Log("Share \"" + _subject + "\": " + _text + " " + _url + " with image " + _imagePath);
  }
}
