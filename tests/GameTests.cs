/*
 * Plays the game's screens one frame at a time, then checks what they show, the preferences they
 * store and the lines they print to the console. Before every test the constructor sends Console
 * output to a fresh StringWriter, sets the launch screen to the intro and rebuilds the scene.
 * Tests then move time forward with Wait or Host.RunFrame and switch screens with Open. They read
 * results through Screen, OpenScreens and Printed. The console and the GetInstance singletons are
 * shared by the whole process, so the assembly attribute runs the tests one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene (example/Scene.cs) on the Unity stand-in's frame loop.
public class GameTests
{
  /// <summary>
  /// One frame at 60 frames per second; Wait turns seconds into whole frames of this length.
  /// </summary>
  private const float FRAME = 1.0f / 60.0f;
  /// <summary>
  /// Holds everything written to Console once the constructor redirects it, and Printed searches
  /// it. Tests that loop clear its builder, so each count covers one pass.
  /// </summary>
  private StringWriter _output = new StringWriter();

  /// <summary>
  /// xUnit makes a new instance for each test, so this runs before every test. The launch screen is
  /// a static field set before Scene.Build, so a test that leaves it alone starts on the intro.
  /// </summary>
  public GameTests()
  {
    Console.SetOut(this._output);
    csActivityLaunch._launchActivity = csActivityIntro.NAME;
    Scene.Build();
  }

  /// <summary>
  /// Rounds to the nearest whole number of frames: 2.9 s gives 174 frames, 0.2 s gives 12 and 0.55
  /// s gives 33. Anything under half a frame runs no frames.
  /// </summary>
  private static void Wait(float _seconds)
  {
    for (int i = (int)Math.Round(_seconds / FRAME); i > 0; i--)
    {
      Host.RunFrame(FRAME);
    }
  }

  /// <summary>
  /// Casts the screen found by name to T. A wrong T throws InvalidCastException, and an unknown
  /// name gives null.
  /// </summary>
  private static T Screen<T>(string _name) where T : csActivity
  {
    return (T)csGUI.GetInstance().GetActivityByName(_name);
  }

  /// <summary>
  /// Closes every screen first, so OpenScreens afterwards lists only the named screen unless that
  /// screen opens another one itself.
  /// </summary>
  private static void Open(string _name)
  {
    csGUI.GetInstance().CloseAllActivities();
    csGUI.GetInstance().OpenActivity(_name);
  }

  /// <summary>
  /// Names the screens whose own GameObject is active, in the order of csGUI's _activities.
  /// activeSelf ignores whether the parents are active.
  /// </summary>
  private static string[] OpenScreens()
  {
    return Array.ConvertAll(Array.FindAll(csGUI.GetInstance()._activities, _activity => _activity.gameObject.activeSelf), _activity => _activity.GetName());
  }

  /// <summary>
  /// Counts whole lines equal to _line. The text is escaped, and the Multiline anchors with an
  /// optional carriage return accept both \n and \r\n endings, so a longer line that merely
  /// contains _line is not counted.
  /// </summary>
  private int Printed(string _line)
  {
    return Regex.Matches(this._output.ToString(), "^" + Regex.Escape(_line) + "\r?$", RegexOptions.Multiline).Count;
  }

  [Fact]
  public void LaunchUnpausesAndOpensIntroWhichLeavesMenuAlone()
  {
    // Pausing before the first frame checks that launching sets timeScale back to 1.
    csApplication.GetInstance().Pause();
    Host.RunFrame(FRAME);
    Assert.Equal(1.0f, Time.timeScale);
    Assert.Equal(new[] { csActivityIntro.NAME }, OpenScreens());
    csActivityIntro _intro = Screen<csActivityIntro>(csActivityIntro.NAME);
    Assert.True(_intro._foreground.activeSelf);
    Host.RunFrame(FRAME);
    Assert.False(_intro._foreground.activeSelf);
    // The intro must give way to the menu between roughly 2.93 s (176 frames in all) and 3.13 s
    // (188 frames) after launch.
    Wait(2.9f);
    Assert.Equal(new[] { csActivityIntro.NAME }, OpenScreens());
    Wait(0.2f);
    Assert.Equal(new[] { csActivityMenu.NAME }, OpenScreens());
    Assert.Equal(csActivityMenu.NAME, csGUI.GetInstance().GetCurrentActivityName());

    // Rebuilds the scene and changes the launch screen on the new csActivityLaunch before its
    // first frame, so that frame opens the main screen.
    Scene.Build();
    Scene.Get<csActivityLaunch>().SetLaunchActivity(csActivityMain.NAME);
    Host.RunFrame(FRAME);
    Assert.Equal(new[] { csActivityMain.NAME }, OpenScreens());
  }

  [Fact]
  public void MenuShowsPlayerStateAndRevealsSettings()
  {
    csPlayer.GetInstance()._highScore = 42;
    csMissions.GetInstance()._currentMissionIndex = 1;
    // dmnds, noads and _ntntfy are the preference keys behind the diamond count, the no-ads button
    // and the two new-theme markers checked below.
    PlayerPrefs.SetInt("dmnds", 7);
    PlayerPrefs.SetInt("noads", 1);
    PlayerPrefs.SetInt("_ntntfy", 1);
    csSounds.GetInstance()._mute = true;
    Open(csActivityMenu.NAME);
    Host.RunFrame(FRAME);

    csActivityMenu _menu = Screen<csActivityMenu>(csActivityMenu.NAME);
    // Mission index 1 is shown counting from one, as 2 of 3.
    Assert.Equal(new[] { "42", "Mission 2/3", "Make 3 perfect moves", "7" }, new[] { _menu._textHighScore.text, _menu._textMissionTitle.text, _menu._textMissionDescription.text, _menu._diamondsNumber.text });
    Assert.False(_menu._buttonNoAds.activeSelf);
    Assert.False(_menu._buttonSound.activeSelf);
    Assert.True(_menu._buttonNoSound.activeSelf);
    Assert.True(_menu._newThemeNotificationInMenu.activeSelf && _menu._newThemeNotificationInSettings.activeSelf);
    // With sound muted, opening the menu plays no menu music.
    Assert.Equal(0, this.Printed("Sound plays: soundMusicMenu"));
    Assert.False(_menu._animatorPanelSettings.gameObject.activeSelf);
    // The settings panel is still inactive after one frame and active after 33 more.
    Wait(0.55f);
    Assert.True(_menu._animatorPanelSettings.gameObject.activeSelf);

    // Preferences changed while the menu is open must show up within 30 frames, so the menu reads
    // them again while it stays open.
    PlayerPrefs.SetInt("dmnds", 9);
    PlayerPrefs.SetInt("noads", 0);
    Wait(0.5f);
    Assert.Equal("9", _menu._diamondsNumber.text);
    Assert.True(_menu._buttonNoAds.activeSelf);
    _menu.PanelSettings(false);
    Assert.Equal(1, this.Printed("_animatorPanelSettings animates visible = False"));
    // Opening another screen must hide the settings panel and show the settings button again.
    Open(csActivityMain.NAME);
    Assert.False(_menu._animatorPanelSettings.gameObject.activeSelf);
    Assert.True(_menu._buttonSettings.activeSelf);
  }

  [Fact]
  public void MainFollowsPlayerUnlocksLotteryAndHidesTutorial()
  {
    csPlayer _player = csPlayer.GetInstance();
    _player._score = 5;
    _player._highScore = 9;
    Open(csActivityMain.NAME);
    Host.RunFrame(FRAME);

    csActivityMain _main = Screen<csActivityMain>(csActivityMain.NAME);
    Assert.Equal(new[] { "5", "HIGH: 9" }, new[] { _main._textScore.text, _main._textHighScore.text });
    // The menu music must stop before the main music starts, checked as two lines in a row.
    Assert.Matches("Sound stops: soundMusicMenu\r?\nSound plays: soundMusicMain", this._output.ToString());
    Assert.False(_main._buttonsOrbits[0].activeSelf || _main._buttonsOrbits[1].activeSelf);
    Assert.True(_player._character.gameObject.activeSelf);
    // After one frame the camera's y must match the character's y of 2.0.
    _player._character.position = new Vector3(1.0f, 2.0f, 0.0f);
    _player._score = 6;
    Host.RunFrame(FRAME);
    Assert.Equal("6", _main._textScore.text);
    Assert.Equal(2.0f, Camera.main.transform.position.y);

    Assert.False(_main._buttonLottery.interactable);
    // Full lottery progress must enable the button and its highlight within 6 frames and play the
    // positive sound exactly once.
    _player._progressLottery = 1.0f;
    Wait(0.1f);
    Assert.True(_main._buttonLottery.interactable && _main._buttonLotteryHighlight.gameObject.activeSelf);
    Assert.Equal(1, this.Printed("Sound plays: soundPositive"));

    Assert.True(_main._panelTutorial.activeSelf && csTutorials.GetInstance()._tutorials[0].activeSelf);
    // The first tutorial must close on its own within 3.5 s of opening the main screen.
    Wait(3.5f);
    Assert.False(_main._panelTutorial.activeSelf || csTutorials.GetInstance()._tutorials[0].activeSelf);
  }

  [Fact]
  public void PauseAndGameOverShowScoresAndHideMissionsOnceAllAreDone()
  {
    csPlayer.GetInstance()._score = 3;
    csPlayer.GetInstance()._highScore = 8;
    PlayerPrefs.SetInt("dmnds", 4);
    // Index 3 is past the three missions, so there is no current mission and both screens must
    // hide their mission texts.
    csMissions.GetInstance()._currentMissionIndex = 3;
    Assert.Null(csMissions.GetInstance().GetCurrentMission());

    foreach (string _name in new[] { csActivityPause.NAME, csActivityGameOver.NAME })
    {
      Open(_name);
      Host.RunFrame(FRAME);
      csActivity _screen = Screen<csActivity>(_name);
      // Both screen types declare these public fields under the same names, so they are read by
      // reflection. A missing name would make GetField return null and the lambda throw.
      Text[] _texts = Array.ConvertAll(new[] { "_textScore", "_textHighScore", "_diamondsNumber", "_textMissionTitle", "_textMissionDescription" }, _field => (Text)_screen.GetType().GetField(_field).GetValue(_screen));
      Assert.Equal(new[] { "3", "HIGH: 8", "4" }, new[] { _texts[0].text, _texts[1].text, _texts[2].text });
      Assert.False(_texts[3].gameObject.activeSelf || _texts[4].gameObject.activeSelf);
    }
  }

  [Fact]
  public void GameOverShowsAnAdOnEveryNthSessionOnly()
  {
    // sessions, noads, another screen opened meanwhile, ads shown
    foreach ((int _sessions, int _noAds, bool _leave, int _ads) in new[] { (2, 0, false, 1), (1, 0, false, 0), (2, 1, false, 0), (2, 0, true, 0) })
    {
      // Each case rebuilds the scene and clears the log, so the ad count covers that case alone.
      Scene.Build();
      this._output.GetStringBuilder().Clear();
      csPlayer.GetInstance()._sessionsNumber = _sessions;
      PlayerPrefs.SetInt("noads", _noAds);
      Open(csActivityGameOver.NAME);
      // With the game paused, nothing may show at 54 frames and any ad must show by 66. Only the
      // first case expects an ad. A session count of 1, noads set to 1, or opening the menu during
      // the delay each mean no ad.
      csApplication.GetInstance().Pause();
      Wait(0.9f);
      Assert.Equal(0, this.Printed("An ad is shown"));
      if (_leave)
      {
        csGUI.GetInstance().OpenActivity(csActivityMenu.NAME);
      }
      Wait(0.2f);
      Assert.Equal(_ads, this.Printed("An ad is shown"));
    }
  }

  [Fact]
  public void MissionCompletedLeavesGameOverAloneAfterRealTime()
  {
    Open(csActivityMissionCompleted.NAME);
    // Even while paused, the completed screen must turn into game over between 1.4 s and 1.6 s and
    // play the flash animation once.
    csApplication.GetInstance().Pause();
    Wait(1.4f);
    Assert.Equal(new[] { csActivityMissionCompleted.NAME }, OpenScreens());
    Wait(0.2f);
    Assert.Equal(new[] { csActivityGameOver.NAME }, OpenScreens());
    Assert.Equal(1, this.Printed("flash animates flash"));
  }

  [Fact]
  public void SettingsAndStatisticsShowThePlayersNumbers()
  {
    csPlayer _player = csPlayer.GetInstance();
    _player._sessionsNumber = 4;
    _player._highScore = 20;
    // Decimals are shown with two places: 6 perfects over 4 games gives 1.50.
    _player._averageScore = 7.5f;
    _player._perfectNumber = 6;
    _player._perfectChain = 3;
    csSounds.GetInstance()._mute = true;
    Open(csActivitySettings.NAME);
    Host.RunFrame(FRAME);
    csActivitySettings _settings = Screen<csActivitySettings>(csActivitySettings.NAME);
    Assert.Equal(new[] { "GAMES: 4", "BEST: 20", "AVERAGE: 7.50", "PERFECT: 6", "PERFECT/GAME: 1.50", "PERFECT CHAIN: 3" },
      new[] { _settings._textGames.text, _settings._textHigh.text, _settings._textAverage.text, _settings._textPerfect.text, _settings._textPerfectPerGame.text, _settings._textPerfectChain.text });
    Assert.True(_settings._buttonNoSound.activeSelf && !_settings._buttonSound.activeSelf);

    Open(csActivityStatistics.NAME);
    Host.RunFrame(FRAME);
    csActivityStatistics _statistics = Screen<csActivityStatistics>(csActivityStatistics.NAME);
    // The statistics screen wraps each label in a colour tag and puts the value after it.
    Assert.Equal("<color=#00DCB3FF>Perfect/Game</color> 1.50", _statistics._textPerfectPerGame.text);
    Assert.Equal("<color=#00DCB3FF>Games</color> 4", _statistics._textGames.text);
  }

  [Fact]
  public void SharingCapturesAndHandsOnTheScreenshotAndTheKeyCountsFilesUp()
  {
    string _image = Path.Combine(Application.persistentDataPath, csSharing.SCREENSHOT_NAME);
    string _share = "Share \"My score\": Can you beat my score? https://example.org/game with image " + _image;
    // An earlier file is written first, so the zero length after the first frame shows the capture
    // replaced it.
    File.WriteAllText(_image, "an earlier screenshot");
    Scene.Get<csSharing>().Share();
    Host.RunFrame(FRAME);
    // The capture is written at the end of the frame, so the share waits for the next one.
    Assert.True(File.Exists(_image) && new FileInfo(_image).Length == 0);
    Assert.Equal(0, this.Printed(_share));
    Host.RunFrame(FRAME);
    Assert.Equal(1, this.Printed(_share));

    // Each press of S saves a numbered screenshot. screenind goes 0, 1, 2, and the files are named
    // Screenshot_0 and Screenshot_1 in turn.
    for (int i = 0; i < 2; i++)
    {
      Host.Press(KeyCode.S);
      Host.RunFrame(FRAME);
    }
    Host.RunFrame(FRAME);
    Assert.Equal(1, this.Printed("Screenshot x4 saved: " + Path.Combine(Application.persistentDataPath, "Screenshot_0.png")));
    Assert.Equal(1, this.Printed("Screenshot x4 saved: " + Path.Combine(Application.persistentDataPath, "Screenshot_1.png")));
    Assert.Equal(2, PlayerPrefs.GetInt("screenind", 0));
  }

  [Fact]
  public void ShopAddsPackSizeOrCountUnderTheItemsName()
  {
    csShop _shop = Scene.Get<csShop>();
    // Two purchases of item 0 with no count must give shield 10, and item 1 with count 7 must give
    // magnet 7. Item 2 must still count 0, and index -1 must change neither key.
    _shop.PurchaseItem(0);
    _shop.PurchaseItem(0);
    _shop.PurchaseItem(1, 7);
    _shop.PurchaseItem(2);
    _shop.PurchaseItem(-1, 3);
    Assert.Equal(new[] { 10, 7 }, new[] { PlayerPrefs.GetInt("shield", 0), PlayerPrefs.GetInt("magnet", 0) });
    Assert.Equal(0, _shop.GetItemCount(2));
  }

  /// <summary>
  /// Bare subclasses, so csSensor's listener bookkeeping can be tested with an int argument.
  /// </summary>
  private class TestSensor : csSensor<int> { }

  private class TestListener : csListener<int>
  {
    public List<int> _received = new List<int>();
    public void UpdateListener(int _argument) { this._received.Add(_argument); }
  }

  [Fact]
  public void SensorNotifiesEachListenerOnceUntilRemoved()
  {
    TestSensor _sensor = new GameObject("sensor").AddComponent<TestSensor>();
    TestListener _listener = new TestListener();
    // A listener added twice must receive 5 only once, and after it is removed 6 must not arrive.
    _sensor.AddListener(_listener);
    _sensor.AddListener(_listener);
    _sensor.NotifyListeners(5);
    _sensor.RemoveListener(_listener);
    _sensor.NotifyListeners(6);
    Assert.Equal(new[] { 5 }, _listener._received);
  }

  [Fact]
  public void LotteryDrawsByProbabilityGrantsThenSlidesToTheCard()
  {
    csPrizes _prizes = csPrizes.GetInstance();
    // With probability 0, no draw may land on a card for prize 2.
    _prizes._prizes[2]._probability = 0.0f;
    csActivityLottery _lottery = Screen<csActivityLottery>(csActivityLottery.NAME);
    // The drawn index is private, so it is read by reflection.
    FieldInfo _drawn = typeof(csActivityLottery).GetField("_lotteryPrizeIndex", BindingFlags.Instance | BindingFlags.NonPublic);
    csLotteryPrize _staleCard = null;
    // Thirty openings check that every draw lands on cards 25 to 37 and adds that prize's
    // diamonds. They also check that reopening destroys the old cards: Unity's bool conversion
    // makes a destroyed _staleCard false.
    for (int _draw = 0; _draw < 30; _draw++)
    {
      this._output.GetStringBuilder().Clear();
      int _diamonds = PlayerPrefs.GetInt("dmnds", 0);
      Open(csActivityLottery.NAME);
      int _index = (int)_drawn.GetValue(_lottery);
      Assert.InRange(_index, 25, 37);
      Assert.NotEqual(2, _lottery._lotteryPrizes[_index]._prizeIndex);
      Assert.Equal(_diamonds + _prizes._prizes[_lottery._lotteryPrizes[_index]._prizeIndex]._diamonds, PlayerPrefs.GetInt("dmnds", 0));
      Assert.False(_staleCard);
      _staleCard = _lottery._lotteryPrizes[0];
    }
    Assert.Equal(0.0f, Time.timeScale);
    Assert.Equal(40, _lottery._lotteryPrizes.Count);
    // Cards sit 200 units apart and cycle through the sprites of prizes 0, 1 and 2: card 5 is at x
    // 1000 with prize 2's sprite.
    for (int i = 0; i < 40; i++)
    {
      csLotteryPrize _card = _lottery._lotteryPrizes[i];
      Assert.Equal(200.0f * i, _card._rectTransform.anchoredPosition.x);
      Assert.Same(_card.gameObject, _card._image.gameObject);
      Assert.Same(_prizes._prizes[i % 3]._sprite, _card._image.sprite);
    }

    // After 20 s the container must have slid left to the drawn card: for index 30, x must lie
    // between -6010 and -5811. The lottery sound plays once for each 200 units passed plus once
    // more, so an x of -5900 expects 30 sounds.
    Wait(20.0f);
    float _x = _lottery._lotteryPrizesContainer.anchoredPosition.x;
    int _drawnIndex = (int)_drawn.GetValue(_lottery);
    Assert.InRange(_x, -200.0f * _drawnIndex - 10.0f, -200.0f * _drawnIndex + 189.0f);
    Assert.Equal((int)Math.Abs(_x / 200.0f) + 1, this.Printed("Sound plays: soundLottery"));
    Assert.Equal(new[] { csActivityPrize.NAME }, OpenScreens());
  }

  [Fact]
  public void PrizeShowsOnThePrizeScreenAndAddsDiamonds()
  {
    PlayerPrefs.SetInt("dmnds", 5);
    // OpenPrize(3) must add no diamonds and leave the screen on prize 1. The expected 55 leaves 50
    // for prize 1 on top of the 5 already stored.
    csPrizes.GetInstance().OpenPrize(1);
    csPrizes.GetInstance().OpenPrize(3);
    csActivityPrize _prize = Screen<csActivityPrize>(csActivityPrize.NAME);
    csPrize _expected = csPrizes.GetInstance()._prizes[1];
    Assert.Equal(55, PlayerPrefs.GetInt("dmnds", 0));
    Assert.Same(_expected._sprite, _prize._imagePrize.sprite);
    Assert.Equal(_expected._color, _prize._imagePrize.color);
    Assert.Equal(_expected._text, _prize._textPrize.text);
  }

  [Fact]
  public void ThemesScreenKeepsThenChangesTheThemeAndMainPutsItsColoursBack()
  {
    csThemes _themes = csThemes.GetInstance();
    _themes._currentThemeIndex = 1;
    PlayerPrefs.SetInt("_ntntfy", 1);
    Open(csActivityMenu.NAME);
    Host.RunFrame(FRAME);
    csActivityMenu _menu = Screen<csActivityMenu>(csActivityMenu.NAME);
    Open(csActivityThemes.NAME);
    // Opening the themes screen must clear both markers and the _ntntfy key, but keep theme 1 with
    // no flash.
    Wait(0.1f);
    Assert.Same(_themes._themes[1], _themes.GetCurrentTheme());
    Assert.False(_menu._newThemeNotificationInMenu.activeSelf || _menu._newThemeNotificationInSettings.activeSelf);
    Assert.Equal(0, PlayerPrefs.GetInt("_ntntfy", 0));
    Assert.Equal(0, this.Printed("Sound plays: soundFlash"));

    // Scroll screen 3 must select theme index 2, set its colours on its renderers and flash once
    // with one flash sound.
    Screen<csActivityThemes>(csActivityThemes.NAME)._horizontalScrollSnap.SetCurrentScreen(3);
    Host.RunFrame(FRAME);
    Assert.Equal(2, _themes.GetThemeIndex(_themes.GetCurrentTheme()));
    Assert.Equal(_themes._themes[2]._colors, Array.ConvertAll(_themes._themes[2]._renderers, _renderer => _renderer.color));
    Assert.Equal(1, this.Printed("flash animates flash"));
    Assert.Equal(1, this.Printed("Sound plays: soundFlash"));

    // A renderer recoloured while on the main screen must have its theme colour back once the menu
    // is open.
    Open(csActivityMain.NAME);
    _themes._themes[2]._renderers[0].color = Color.white;
    Open(csActivityMenu.NAME);
    Assert.Equal(_themes._themes[2]._colors[0], _themes._themes[2]._renderers[0].color);
  }

  [Fact]
  public void UnknownScreensAndThemesChangeNothing()
  {
    csThemes _themes = csThemes.GetInstance();
    // Indexes 3 and -1 must be rejected, and the current index must stay 0.
    Assert.False(_themes.SetCurrentTheme(3));
    Assert.False(_themes.SetCurrentTheme(-1));
    Assert.Equal(0, _themes._currentThemeIndex);
    // A theme that is not in the list gives -1.
    Assert.Equal(-1, _themes.GetThemeIndex(new GameObject("other").AddComponent<csTheme>()));
    Assert.Null(csGUI.GetInstance().GetActivityByName("activityNone"));
    // Opening an unknown name must leave the current screen name empty.
    csGUI.GetInstance().OpenActivity("activityNone");
    Assert.Equal(string.Empty, csGUI.GetInstance().GetCurrentActivityName());
  }
}
