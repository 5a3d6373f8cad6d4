/*
 * In-game screen that shows the character, enables camera following, switches to the main music
 * and schedules the tutorial panel to hide. Update keeps the score text and lottery progress bar
 * in step with csPlayer, making the lottery button usable once progress is full. Enabling and
 * disabling toggle the music wave object, and disabling also reapplies the current theme's
 * renderer colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class csActivityMain : csActivity
{
	public const string NAME = "activityMain";
	public UnityEngine.UI.Text _textScore;
	public UnityEngine.UI.Text _textHighScore;
	public UnityEngine.UI.Text _textPerfectChoiceScore;

	public UnityEngine.Animator _animatorPanelPerfect;
	public UnityEngine.Animator _animatorPanelNewRecord;
	public UnityEngine.Animator _animatorPanelAverage;

	public float _timeToFinishAnimationAverage		= 1.5f;
	public float _timeToFinishAnimationNewRecord	= 1.5f;

    public GameObject _musicWave;

    public GameObject[] _buttonsOrbits;
    public bool _useButtonsOrbits;

    public GameObject _panelTutorial;
    private float _timeToDeactivatePanelTutorial = 3.5f;

    public UnityEngine.UI.Button _buttonLottery;
    public UnityEngine.UI.Image _buttonLotteryHighlight;
    public UnityEngine.UI.Slider _progressBarLottery;
    public UnityEngine.UI.Text _textSafeUnpause;

    public override string GetName() { return NAME; }

	private void Start()
	{
		if (csPlayer.GetInstance() && csPlayer.GetInstance()._character)
		{
			csPlayer.GetInstance()._character.gameObject.SetActive(true);
		}
        
        // Score is refreshed every frame in Update, while the high score is set only here.
        this.UpdateUI("score");
        this.UpdateUI("highScore");

        // Enable camera following
        if (Camera.main)
        {
            csAttachToTransform _attachToTransform = Camera.main.GetComponent<csAttachToTransform>();
            if (_attachToTransform)
            {
                _attachToTransform.enabled = true;
            }
        }

        // Play music depending on the scene
        csSounds _sounds = csSounds.GetInstance();
        if (_sounds)
        {
            _sounds.Stop("soundMusicMenu");
            _sounds.Play("soundMusicMain");
        }
        
        // Deactivate panelTutorial in the future
        if (csApplication.GetInstance())
        {
            // The tutorial panel and the csTutorials object both go inactive after the same 3.5 s
            // delay.
            csApplication.GetInstance().SetActiveAfter(this._panelTutorial, false, this._timeToDeactivatePanelTutorial);
        }

        if (csTutorials.GetInstance())
        {
            csTutorials.GetInstance().SetActiveAfter(false, this._timeToDeactivatePanelTutorial);
        }

        // Control visibility of buttons orbits
        if (this._buttonsOrbits != null && !this._useButtonsOrbits)
        {
            for (int i = 0; i < this._buttonsOrbits.Length; i++)
            {
                if (this._buttonsOrbits[i])
                {
                    this._buttonsOrbits[i].SetActive(false);
                }
            }
        }
	}

	private void Update()
	{
		this.UpdateUI("score");
        this.UpdateUI("lotteryProgress");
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
            case "lotteryProgress":
            {
                // Nothing is updated unless the player and all three lottery controls exist.
                if (csPlayer.GetInstance() && this._progressBarLottery && this._buttonLottery && this._buttonLotteryHighlight)
                {
                    this._progressBarLottery.value = csPlayer.GetInstance()._progressLottery;

                    // Play awaiting SFX once
                    if (csSounds.GetInstance() && !this._buttonLottery.interactable && Mathf.Approximately(this._progressBarLottery.value, 1.0f))
                    {
                        csSounds.GetInstance().Play("soundPositive");
                    }

                    // Mathf.Approximately accepts a value within float rounding of 1 as full.
                    this._buttonLottery.interactable = Mathf.Approximately(this._progressBarLottery.value, 1.0f);

                    // The highlight is visible exactly when the lottery button is interactive.
                    this._buttonLotteryHighlight.gameObject.SetActive(this._buttonLottery.interactable);
                }

                break;
            }
		}
	}

    /// <summary>
    /// The music wave object is visible only while this screen is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (this._musicWave)
        {
            this._musicWave.SetActive(true);
        }
    }

    private void OnDisable()
    {
        if (this._musicWave)
        {
            this._musicWave.SetActive(false);
        }

        // Remove any color modifier
        if (csThemes.GetInstance() && csThemes.GetInstance().GetCurrentTheme())
        {
            csThemes.GetInstance().GetCurrentTheme().ChangeAllRenderersColorsInstantly();
        }
    }
}
