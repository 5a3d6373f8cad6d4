/*
 * Plays and stops sounds found by their object's name. Play does nothing while muted, but Stop
 * still works, so a muted sound can be stopped. An unknown name does nothing.
 */
using UnityEngine;

public class csSounds : MonoBehaviour
{
  /// <summary>
  /// Each sound is found by the name of its object, e.g. "soundMusicMenu".
  /// </summary>
  public AudioSource[] _sounds;
  public bool _mute;

  private csSounds()
  {

  }

  private static csSounds _instance = null;
  public static csSounds GetInstance()
  {
    return _instance;
  }

  public static void SetInstance(csSounds _instance)
  {
    csSounds._instance = _instance;
  }

  void Awake()
  {
    SetInstance(this);
  }

  public bool IsMute()
  {
    return this._mute;
  }

  public void Play(string _name)
  {
    AudioSource _sound = GetSound(_name);
    if (_sound && !this.IsMute())
    {
      _sound.Play();
    }
  }

  public void Stop(string _name)
  {
    AudioSource _sound = GetSound(_name);
    if (_sound)
    {
      _sound.Stop();
    }
  }

  private AudioSource GetSound(string _name)
  {
    // A null array or a destroyed entry is skipped, and the first source with the name wins.
    for (int i = 0; this._sounds != null && i < this._sounds.Length; i++)
    {
      if (this._sounds[i] && this._sounds[i].gameObject.name == _name)
      {
        return this._sounds[i];
      }
    }
    return null;
  }
}
