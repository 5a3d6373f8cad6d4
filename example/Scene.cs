// The host's part: builds the game's scene in code, as Unity would load it from the scene file.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
  /// <summary>
  /// Holds every component the commands can reach: those made by Add and the UI components made for
  /// screen fields. Find returns the first match by type name, so of the three csTheme components
  /// only the first can be reached.
  /// </summary>
  public static List<Component> _components = new List<Component>();

  /// <summary>
  /// The object starts active, so its constructor gives it a Transform. It is hidden before the
  /// component is added, when asked. On a hidden object AddComponent runs neither Awake nor
  /// OnEnable; both wait until the object is shown.
  /// </summary>
  public static T Add<T>(string _name, bool _active = true) where T : Component
  {
    GameObject _object = new GameObject(_name);
    _object.SetActive(_active);
    T _component = _object.AddComponent<T>();
    _components.Add(_component);
    return _component;
  }

  public static T Get<T>() where T : Component
  {
    return (T)Find(typeof(T).Name);
  }

  public static Component Find(string _typeName)
  {
    return _components.Find(_component => _component.GetType().Name == _typeName);
  }

  /// <summary>
  /// Host.Reset must come first, since it clears the object list, time and PlayerPrefs. Each
  /// singleton sits on an active object, so its Awake sets GetInstance as soon as it is added.
  /// </summary>
  public static void Build()
  {
    Host.Reset();
    _components.Clear();

    Add<csApplication>("application");
    GameObject _character = new GameObject("character");
    _character.SetActive(false);
    Add<csPlayer>("player")._character = _character.transform;
    Add<csMissions>("missions")._missions = new csMission[] { new csMission { _name = "Score 10 points" }, new csMission { _name = "Make 3 perfect moves" }, new csMission { _name = "Play 5 games" } };
    Add<csSounds>("sounds")._sounds = Array.ConvertAll(new string[] { "soundMusicMenu", "soundMusicMain", "soundPositive", "soundLottery", "soundFlash" }, _name => new GameObject(_name).AddComponent<AudioSource>());
    Add<csPrizes>("prizes")._prizes = new csPrize[]
    {
      new csPrize { _text = "10 DIAMONDS", _sprite = new Sprite { name = "diamondsSmall" }, _color = new Color(0.0f, 0.86f, 0.7f), _probability = 0.6f, _diamonds = 10 },
      new csPrize { _text = "50 DIAMONDS", _sprite = new Sprite { name = "diamondsLarge" }, _color = new Color(1.0f, 0.8f, 0.0f), _probability = 0.3f, _diamonds = 50 },
      new csPrize { _text = "200 DIAMONDS", _sprite = new Sprite { name = "diamondsHuge" }, _color = new Color(1.0f, 0.2f, 0.4f), _probability = 0.1f, _diamonds = 200 },
    };
    // All themes share these two renderers: the background at index 0 and the character at index
    // 1. Each colour pair matches them by index, so theme 0 paints the background (0.1, 0.1, 0.2)
    // and the character white.
    SpriteRenderer[] _renderers = { new GameObject("background").AddComponent<SpriteRenderer>(), _character.AddComponent<SpriteRenderer>() };
    Color[][] _themeColors = { new[] { new Color(0.1f, 0.1f, 0.2f), Color.white }, new[] { new Color(0.9f, 0.9f, 0.8f), new Color(0.2f, 0.2f, 0.2f) }, new[] { new Color(0.3f, 0.0f, 0.3f), new Color(1.0f, 0.8f, 0.0f) } };
    Add<csThemes>("themes")._themes = Array.ConvertAll(_themeColors, _colors =>
    {
      csTheme _theme = Add<csTheme>("theme");
      _theme._renderers = _renderers;
      _theme._colors = _colors;
      return _theme;
    });
    Add<csTutorials>("tutorials")._tutorials = new GameObject[] { new GameObject("tutorialTap"), new GameObject("tutorialHold") };
    Add<csAds>("ads");
    csShop _shop = Add<csShop>("shop");
    _shop._items = new string[] { "shield", "magnet" };
    _shop._itemsPurchaseCount = new int[] { 5, 3 };
    csSharing _sharing = Add<csSharing>("sharing");
    _sharing._nativeShare = _sharing.gameObject.AddComponent<NativeShare>();
    _sharing._subject = "My score";
    _sharing._textAndroid = "Can you beat my score?";
    _sharing._url = "https://example.org/game";
    csAttachToTransform _attachToTransform = Add<csAttachToTransform>("mainCamera");
    _attachToTransform.gameObject.AddComponent<Camera>();
    _attachToTransform._target = _character.transform;
    // The follower starts disabled, so its Update does not run. Its Camera stays enabled, which
    // lets Camera.main find it.
    _attachToTransform.enabled = false;

    csGUI _gui = Add<csGUI>("gui");
    _gui._animatorFlash = new GameObject("flash").AddComponent<Animator>();
    // Only the launch screen is made active, so its Awake and OnEnable run here, before
    // _gui._activities is set. The other screens run Awake when first shown.
    csActivityLaunch _launch = Add<csActivityLaunch>(csActivityLaunch.NAME);
    _gui._activities = new csActivity[]
    {
      _launch, Add<csActivityIntro>(csActivityIntro.NAME, false), Add<csActivityMenu>(csActivityMenu.NAME, false),
      Add<csActivityMain>(csActivityMain.NAME, false), Add<csActivityPause>(csActivityPause.NAME, false),
      Add<csActivityGameOver>(csActivityGameOver.NAME, false), Add<csActivityMissionCompleted>(csActivityMissionCompleted.NAME, false),
      Add<csActivityLottery>(csActivityLottery.NAME, false), Add<csActivityPrize>(csActivityPrize.NAME, false),
      Add<csActivitySettings>(csActivitySettings.NAME, false), Add<csActivityStatistics>(csActivityStatistics.NAME, false),
      Add<csActivityThemes>(csActivityThemes.NAME, false), Add<csActivityAbout>(csActivityAbout.NAME, false),
    };
    // Each public field of each screen gets an object by its type. A GameObject field gets one
    // named after the field, and a GameObject[] field gets two, named with 0 and 1 appended. A
    // component field gets a new object holding that component, also listed for the commands.
    // csLotteryPrize fields are left to the setup below.
    foreach (csActivity _activity in _gui._activities)
    {
      foreach (FieldInfo _field in _activity.GetType().GetFields())
      {
        if (_field.FieldType == typeof(GameObject))
        {
          _field.SetValue(_activity, new GameObject(_field.Name));
        }
        else if (_field.FieldType == typeof(GameObject[]))
        {
          _field.SetValue(_activity, new GameObject[] { new GameObject(_field.Name + "0"), new GameObject(_field.Name + "1") });
        }
        else if (typeof(Component).IsAssignableFrom(_field.FieldType) && _field.FieldType != typeof(csLotteryPrize))
        {
          // Passing a Transform type to the constructor replaces the default Transform, so
          // GetComponent returns the component just made.
          _components.Add(new GameObject(_field.Name, _field.FieldType).GetComponent(_field.FieldType));
          _field.SetValue(_activity, _components[_components.Count - 1]);
        }
      }
    }
    ((csActivityMenu)_gui.GetActivityByName(csActivityMenu.NAME))._animatorPanelSettings.gameObject.SetActive(false);

    csActivityLottery _lottery = (csActivityLottery)_gui.GetActivityByName(csActivityLottery.NAME);
    _lottery._lotteryPrizesCopies = 40;
    // The template card gets a RectTransform in place of a Transform and stays hidden. Its
    // _rectTransform and _image point at its own components, so Object.Instantiate points each
    // copy's fields at that copy's components.
    GameObject _card = new GameObject("lotteryPrize", typeof(RectTransform));
    _card.SetActive(false);
    _lottery._prefabLotteryPrize = _card.AddComponent<csLotteryPrize>();
    _lottery._prefabLotteryPrize._rectTransform = (RectTransform)_card.transform;
    _lottery._prefabLotteryPrize._image = _card.AddComponent<Image>();
    // The Button already exists from the loop. This listener hides every screen and then opens the
    // prize screen, which becomes the current one.
    _lottery._buttonSkip.onClick.AddListener(() =>
    {
      _gui.CloseAllActivities();
      _gui.OpenActivity(csActivityPrize.NAME);
    });
  }
}
