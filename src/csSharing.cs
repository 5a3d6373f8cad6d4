/*
 * Takes screenshots in Unity. Share deletes the previous share image, requests a new capture and
 * waits in a coroutine until the file exists, then hands the path to NativeShare. Update saves
 * numbered screenshots when the S key is pressed.
 */
using System.Collections;
using System.IO;

using UnityEngine;

public class csSharing : MonoBehaviour
{
  public const string SCREENSHOT_NAME = "positron_screen.png";

  public NativeShare _nativeShare = null;

  public string _subject = string.Empty;
  public string _textAndroid = string.Empty;
  public string _textIOS = string.Empty;
  public string _url = string.Empty;

  private csSharing()
  {
    
  }

  /// <summary>
  /// Set in Awake, so GetInstance returns null until a component has woken, and holds whichever
  /// component woke last.
  /// </summary>
  private static csSharing _instance = null;
  public static csSharing GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csSharing _instance)
  {
    csSharing._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public void Share()
  {
    StartCoroutine(this.ShareCoroutine());
  }

  private IEnumerator ShareCoroutine()
  {
    string _imagePath = Application.persistentDataPath + ( "/" + SCREENSHOT_NAME );
    // The capture is written at the end of the frame: the last one is removed and the share waits
    // for the new file.
    File.Delete(_imagePath);
    Application.CaptureScreenshot(SCREENSHOT_NAME);
    while (!File.Exists(_imagePath))
      yield return null;

    // Without a NativeShare assigned, the screenshot is still taken but nothing is shared.
    if (_nativeShare)
      _nativeShare.Share(_textAndroid, _imagePath, _url, _subject);
  }

  // Update is called once per frame
  void Update ()
  {
    if(Input.GetKeyDown(KeyCode.S))
    {
      // The index persists in PlayerPrefs across sessions; for example, 0 gives Screenshot_0.png
      // and stores 1 for the next press.
      int _nextFileNameIndex = PlayerPrefs.GetInt("screenind", 0);

      string _fileName = "Screenshot_" + _nextFileNameIndex + ".png";
      // The second argument is the supersize factor, so the capture is four times the screen
      // resolution.
      Application.CaptureScreenshot(_fileName,4);
      PlayerPrefs.SetInt("screenind", (_nextFileNameIndex + 1));
      Debug.Log(string.Empty + Time.time + ": Captured a screenshot");
    }
  }
}
