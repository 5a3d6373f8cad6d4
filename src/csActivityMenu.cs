/*
 * Main menu screen: on start it hides the foreground, shows the character, swaps to menu music and
 * fills high score, mission, diamonds and the no-ads button, then sets the sound toggle, new-theme
 * badges and settings button. csApplication reveals the settings panel after 0.5 s, and
 * PanelSettings animates it. Update rechecks diamonds and the no-ads flag from PlayerPrefs on a
 * real-time throttle, and OnDisable returns the panel and settings button to their closed state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class csActivityMenu : csActivity
{
	public const string NAME = "activityMenu";
	public UnityEngine.UI.Text _textHighScore;

	public UnityEngine.Animator _animatorPanelSettings;

	public GameObject _buttonSettings;
	public GameObject _buttonSettingsHide;

	public GameObject _buttonSound;
	public GameObject _buttonNoSound;

    public UnityEngine.UI.Text _textMissionTitle;
    public UnityEngine.UI.Text _textMissionDescription;

    public GameObject _newThemeNotificationInMenu;
    public GameObject _newThemeNotificationInSettings;

    public UnityEngine.UI.Text _diamondsNumber;

    public UnityEngine.GameObject _buttonNoAds;
    private float _timeLastUpdate = 0.0f;
    private float _timeUpdatePeriod = 0.5f;

    public UnityEngine.GameObject _foreground;

    private float _timeToRevealPanelSettings = 0.5f;

    public override string GetName() { return NAME; }

    public void Start()
	{
        if (this._foreground)
        {
            this._foreground.SetActive(false);
        }

        if (csPlayer.GetInstance() && csPlayer.GetInstance()._character)
        {
            csPlayer.GetInstance()._character.gameObject.SetActive(true);
        }

        // Play/stop music depending on the scene
        csSounds _sounds = csSounds.GetInstance();
        if (_sounds)
        {
            _sounds.Play("soundMusicMenu");
            _sounds.Stop("soundMusicMain");
        }

        // High score and mission are set once here; only diamonds and no-ads are refreshed later
        // in Update.
        this.UpdateUI("highScore");

        this.UpdateUI("mission");

        this.UpdateUI("diamonds");

        this.UpdateUI("noads");

        // Check if sound is muted
        if (csSounds.GetInstance() && csSounds.GetInstance().IsMute())
        {
            // Exactly one of the two sound buttons is shown, matching the current mute state.
            this._buttonSound.SetActive(false);
            this._buttonNoSound.SetActive(true);
        }
        else
        {
            this._buttonSound.SetActive(true);
            this._buttonNoSound.SetActive(false);
        }

        // Show new theme notification indicator
        bool _newTheme = PlayerPrefs.GetInt("_ntntfy", 0) == 1;
        // The badges change only when both are assigned.
        if (this._newThemeNotificationInMenu && this._newThemeNotificationInSettings)
        {
            this._newThemeNotificationInMenu.SetActive(_newTheme);
            this._newThemeNotificationInSettings.SetActive(_newTheme);
        }

        // Reveal settings panel after time
        if (this._animatorPanelSettings && csApplication.GetInstance())
        {
            csApplication.GetInstance().SetActiveAfter(this._animatorPanelSettings.gameObject, true, this._timeToRevealPanelSettings);
        }

        // Change settings button sprite
        if (this._buttonSettings && this._buttonSettingsHide)
        {
            // The hide variant of the settings button shows while the menu is open; OnDisable
            // swaps them back.
            this._buttonSettings.SetActive(false);
            this._buttonSettingsHide.SetActive(true);
        }
	}

    private void Update()
    {
        // Update diamonds and no-ads button twice per second
        if (Time.realtimeSinceStartup - this._timeLastUpdate >= this._timeUpdatePeriod)
        {
            this._timeLastUpdate = Time.realtimeSinceStartup;
            this.UpdateUI("diamonds");
            this.UpdateUI("noads");
        }
    }

	private void OnDisable()
	{
		// Closing the menu returns the settings panel and button to their closed state.
		if (this._animatorPanelSettings)
		{
			this._animatorPanelSettings.gameObject.SetActive(false);
		}

		if (this._buttonSettings)
		{
			this._buttonSettings.SetActive(true);
		}

		if (this._buttonSettingsHide)
		{
			this._buttonSettingsHide.SetActive(false);
		}
	}

	public void UpdateUI(string _name)
	{
		switch (_name)
		{
			case "highScore":
			{
				if (csPlayer.GetInstance() && this._textHighScore)
				{
					// Unlike the other screens, the menu shows the bare number without a HIGH:
					// prefix.
					this._textHighScore.text = "" + csPlayer.GetInstance()._highScore;
				}
				break;
			}
            case "mission":
            {
                csMissions _missions = csMissions.GetInstance();

                if (_missions && _missions._missions != null)
                {
                    if (this._textMissionTitle)
                    {
                        // The title counts missions from 1: index 0 of 5 missions reads Mission
                        // 1/5.
                        this._textMissionTitle.text = "Mission " + (_missions._currentMissionIndex + 1) + "/" + _missions._missions.Length;
                    }

                    if (this._textMissionDescription && _missions.GetCurrentMission() != null)
                    {
                        this._textMissionDescription.text = "" + _missions.GetCurrentMission()._name;
                    }

                    // Past the last mission, for example index 5 of 5, both texts are hidden, but
                    // only when both are assigned.
                    if (_missions._currentMissionIndex >= _missions._missions.Length)
                    {
                        if (this._textMissionTitle && this._textMissionDescription)
                        {
                            this._textMissionTitle.gameObject.SetActive(false);
                            this._textMissionDescription.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            }
            case "diamonds":
            {
                if (this._diamondsNumber)
                {
                    this._diamondsNumber.text = "" + PlayerPrefs.GetInt("dmnds", 0);
                }
                break;
            }
            case "noads":
            {
                if (this._buttonNoAds)
                {
                    // The no-ads button shows only while the stored noads value is 0; any other
                    // value hides it.
                    this._buttonNoAds.SetActive(PlayerPrefs.GetInt("noads", 0) == 0);
                }
                break;
            }
		}
	}

	/// <summary>
	/// Activates the panel object before setting the visible parameter, so hiding also runs through
	/// the animator rather than by deactivation.
	/// </summary>
	public void PanelSettings(bool _visible)
	{
		if (this._animatorPanelSettings)
		{
			this._animatorPanelSettings.gameObject.SetActive(true);
			this._animatorPanelSettings.SetBool("visible", _visible);
		}
	}
}
