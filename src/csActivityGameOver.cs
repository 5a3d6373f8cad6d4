/*
 * Game-over screen that copies player, mission and diamond state into UI text and may show an ad
 * soon after it opens. Start fills every field once and decides on the ad. Update then refreshes
 * score and mission every frame, and diamonds from PlayerPrefs at most every half second of real
 * time. All refreshes go through UpdateUI, which ignores section names it does not handle.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public class csActivityGameOver : csActivity
{
	public const string NAME = "activityGameOver";
	public UnityEngine.UI.Text _textScore;
	public UnityEngine.UI.Text _textHighScore;

	public UnityEngine.UI.Text _textMissionTitle;
	public UnityEngine.UI.Text _textMissionDescription;

	public UnityEngine.UI.Text _diamondsNumber;

	/// <summary>
	/// Real-time stamp of the last diamond refresh, compared with Time.realtimeSinceStartup so the
	/// throttle ignores time scale.
	/// </summary>
	private float _timeLastUpdate = 0.0f;
	private float _timeUpdatePeriod = 0.5f;

	public override string GetName() { return NAME; }

	private void Start()
	{
		this.UpdateUI("score");
		this.UpdateUI("highScore");
		this.UpdateUI("mission");
		this.UpdateUI("diamonds");

		// Show ad depending on session
		if (csPlayer.GetInstance() && csAds.GetInstance())
		{
			// An ad is due when the next session count is a multiple of _adSkipAmount: with
			// _adSkipAmount 3 and _sessionsNumber 2, (2 + 1) % 3 == 0 shows one.
			if ((csPlayer.GetInstance()._sessionsNumber + 1) % csAds.GetInstance()._adSkipAmount == 0)
			{
				// Any stored noads value other than 0 suppresses the ad, except when running in
				// the macOS editor.
				if (PlayerPrefs.GetInt("noads", 0) == 0 || Application.platform == RuntimePlatform.OSXEditor)
				{
					StartCoroutine(this.ShowAdCoroutine());
				}
			}
		}
	}

	public IEnumerator ShowAdCoroutine()
	{
		yield return csApplication.WaitForRealSeconds(1.0f);

		// The player may leave this screen during the one-second wait, so the ad is shown only if
		// it is still the current activity.
		if (csGUI.GetInstance() && csGUI.GetInstance().GetCurrentActivityName().Equals(csActivityGameOver.NAME))
		{
			if (csAds.GetInstance())
			{
				csAds.GetInstance().ShowAd();
			}
		}
	}

	private void Update()
	{
		this.UpdateUI("score");

		this.UpdateUI("mission");

		if (Time.realtimeSinceStartup - this._timeLastUpdate >= this._timeUpdatePeriod)
		{
			this._timeLastUpdate = Time.realtimeSinceStartup;
			this.UpdateUI("diamonds");
		}
	}

	public void UpdateUI(string _name)
	{
		switch (_name)
		{
			case "score":
			{
				if (csPlayer.GetInstance() && this._textScore)
				{
					this._textScore.text = "" + csPlayer.GetInstance()._score;
				}

				break;
			}
			case "highScore":
			{
				if (csPlayer.GetInstance() && this._textHighScore)
				{
					this._textHighScore.text = "HIGH: " + csPlayer.GetInstance()._highScore;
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
						this._textMissionTitle.text = "Mission " + (_missions._currentMissionIndex + 1) + "/" + _missions._missions.Length;
					}

					if (this._textMissionDescription && _missions.GetCurrentMission() != null)
					{
						this._textMissionDescription.text = "" + _missions.GetCurrentMission()._name;
					}

					// Past the last mission, for example index 5 of 5 missions, the title and
					// description are hidden, but only when both are assigned.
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
		}
	}
}
