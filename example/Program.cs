// The start: builds the game's scene, then runs frames of 1/60 s and reads typed commands, one a
// line (see README.md). After each command it prints the current screen and its public fields.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
  private const float FRAME = 1.0f / 60.0f;

  public static void Main()
  {
    // Scene.Build resets the host and makes every object, and components on active objects run
    // Awake as they are added, so csGUI.GetInstance is set before the first PrintScreen reads it.
    Scene.Build();
    PrintScreen();
    string _line;
    // ReadLine returns null at the end of input, which ends the program.
    while ((_line = Console.ReadLine()) != null)
    {
      // Empty entries are dropped, so repeated spaces change nothing and a blank line gives no
      // words and is skipped.
      string[] _words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      if (_words.Length == 0) { continue; }
      // Any failure in a command, such as a missing word, a bad number or an exception thrown by
      // an invoked method, prints one error line instead of the screen, and the loop reads the
      // next line.
      try
      {
        Run(_words);
        PrintScreen();
      }
      catch (Exception _exception)
      {
        Console.WriteLine("error: " + _exception.Message);
      }
    }
  }

  private static void Run(string[] _words)
  {
    switch (_words[0])
    {
      case "wait":
        // The seconds are parsed with a dot as the decimal sign and rounded to whole frames: "wait
        // 0.5" gives 0.5 / (1/60), about 30, so 30 frames; "wait 0" or a negative time runs none.
        for (int i = (int)Math.Round(float.Parse(_words[1], CultureInfo.InvariantCulture) / FRAME); i > 0; i--)
        {
          Host.RunFrame(FRAME);
        }
        break;
      case "key":
        // The name must match a KeyCode member exactly. One frame runs after the press so that
        // Update sees the key through Input.GetKeyDown, and the key is cleared when that frame
        // ends.
        Host.Press(Enum.Parse<KeyCode>(_words[1]));
        Host.RunFrame(FRAME);
        break;
      case "call":
      {
        Component _target = Target(_words[1], out string _member);
        // Only public methods are searched, and the first one GetMethods lists with that name and
        // argument count is taken. For example, "call csThemes.SetCurrentTheme 2" finds
        // SetCurrentTheme(int), converts "2" to 2 and prints "csThemes.SetCurrentTheme = True".
        MethodInfo _method = Array.Find(_target.GetType().GetMethods(), _candidate => _candidate.Name == _member && _candidate.GetParameters().Length == _words.Length - 2);
        if (_method == null) { throw new Exception("no method " + _words[1] + " taking " + (_words.Length - 2) + " arguments"); }
        ParameterInfo[] _parameters = _method.GetParameters();
        object[] _arguments = new object[_parameters.Length];
        for (int i = 0; i < _parameters.Length; i++)
        {
          _arguments[i] = Convert.ChangeType(_words[i + 2], _parameters[i].ParameterType, CultureInfo.InvariantCulture);
        }
        // DoNotWrapExceptions lets the method's own exception reach the catch in Main, so its
        // message is printed rather than a TargetInvocationException's.
        object _result = _method.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, _arguments, null);
        if (_method.ReturnType != typeof(void))
        {
          Console.WriteLine(_words[1] + " = " + _result);
        }
        break;
      }
      case "set":
      {
        // Only public fields are found, and the value is written straight into the field with no
        // method called. So setting csThemes._currentThemeIndex does not recolour the renderers
        // the way SetCurrentTheme does.
        Component _target = Target(_words[1], out string _member);
        FieldInfo _field = _target.GetType().GetField(_member);
        if (_field == null || _words.Length < 3) { throw new Exception("no field " + _words[1] + " or no value"); }
        _field.SetValue(_target, Convert.ChangeType(_words[2], _field.FieldType, CultureInfo.InvariantCulture));
        break;
      }
      default:
        throw new Exception("unknown command " + _words[0] + "; the commands are wait, key, call and set");
    }
  }

  /// <summary>
  /// Splits at the last dot: "csThemes.SetCurrentTheme" gives type "csThemes" and member
  /// "SetCurrentTheme". With no dot, or a dot in first place, nothing is looked up and the
  /// exception follows.
  /// </summary>
  private static Component Target(string _typeAndMember, out string _member)
  {
    int _dot = _typeAndMember.LastIndexOf('.');
    Component _target = _dot > 0 ? Scene.Find(_typeAndMember.Substring(0, _dot)) : null;
    if (_target == null) { throw new Exception("no such type in the scene: " + _typeAndMember); }
    _member = _typeAndMember.Substring(_dot + 1);
    return _target;
  }

  private static void PrintScreen()
  {
    string _name = csGUI.GetInstance().GetCurrentActivityName();
    // realtimeSinceStartup advances only by frames run, not by the clock, so it reads 0.00 after
    // Build and 1.00 after "wait 1".
    Console.WriteLine("[" + Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture) + " s] screen " + _name);
    csActivity _activity = csGUI.GetInstance().GetActivityByName(_name);
    // No screen has the current name before any screen has been opened, so then only the header
    // line prints.
    if (!_activity) { return; }
    foreach (FieldInfo _field in _activity.GetType().GetFields())
    {
      object _value = _field.GetValue(_activity);
      // A null field matches no type pattern and falls to the last case, so it is skipped just
      // like fields of other types.
      string _state = _value switch
      {
        Text _text => "\"" + _text.text + "\"",
        GameObject _object => _object.activeSelf ? "shown" : "hidden",
        GameObject[] _objects => string.Join(", ", Array.ConvertAll(_objects, _object => _object.activeSelf ? "shown" : "hidden")),
        Button _button => _button.interactable ? "interactable" : "not interactable",
        Slider _slider => _slider.value.ToString(CultureInfo.InvariantCulture),
        Image _image => (_image.gameObject.activeSelf ? "shown " : "hidden ") + (_image.sprite ? _image.sprite.name : "no sprite") + " " + _image.color,
        _ => null,
      };
      if (_state != null)
      {
        Console.WriteLine("  " + _field.Name + ": " + _state);
      }
    }
  }
}
