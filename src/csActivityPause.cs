/*
 * Pause screen showing score, high score, current mission and diamonds. Start fills every field
 * once; Update refreshes score and mission each frame, and diamonds from PlayerPrefs whenever half
 * a second of real time has passed. UpdateUI ignores unknown section names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class csActivityPause : csActivity
{
	public const string NAME = "activityPause";

	public UnityEngine.UI.Text _textScore;
	public UnityEngine.UI.Text _textHighScore;

    public UnityEngine.UI.Text _textMissionTitle;
    public UnityEngine.UI.Text _textMissionDescription;

    public UnityEngine.UI.Text _diamondsNumber;

    private float _timeLastUpdate = 0.0f;
    private float _timeUpdatePeriod = 0.5f;

    public override string GetName() { return NAME; }

	private void Start()
    {
        this.UpdateUI("score");
        this.UpdateUI("highScore");
        this.UpdateUI("mission");
        this.UpdateUI("diamonds");
    }

    private void Update()
    {
        this.UpdateUI("score");

        this.UpdateUI("mission");

        // Time.realtimeSinceStartup ignores time scale, so the diamond count still refreshes at a
        // time scale of zero.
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
					// The high score is set only in Start, so changes while this screen is open do
					// not show.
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
                        // The mission index is zero-based, so index 2 of 5 missions reads Mission
                        // 3/5.
                        this._textMissionTitle.text = "Mission " + (_missions._currentMissionIndex + 1) + "/" + _missions._missions.Length;
                    }

                    if (this._textMissionDescription && _missions.GetCurrentMission() != null)
                    {
                        this._textMissionDescription.text = "" + _missions.GetCurrentMission()._name;
                    }

                    // Once the index reaches the mission count, both mission texts are hidden,
                    // provided both are assigned.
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
                    // Reads the stored dmnds count, which defaults to 0 when none is saved.
                    this._diamondsNumber.text = "" + PlayerPrefs.GetInt("dmnds", 0);
                }
                break;
            }
        }
    }
}
