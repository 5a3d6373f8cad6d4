/*
 * Mission-completed screen that plays confetti and, after _timeToFinishAnimation seconds of real
 * time, replaces itself with the game-over screen and flashes the GUI.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.EventSystems;

public class csActivityMissionCompleted : csActivity
{
	public const string NAME = "activityMissionCompleted";

    public GameObject _panelThemeUnlocked;
    public UnityEngine.UI.Image _imageThemeUnlocked;

    public float _timeToFinishAnimation = 1.5f;

    public ParticleSystem _confetti_0;
    public ParticleSystem _confetti_1;

    public override string GetName() { return NAME; }

	private void Start()
	{
		StartCoroutine(this.ActivityHelper());
	}

	public IEnumerator ActivityHelper()
	{
		// The real-time wait lets the hand-off happen even at a time scale of zero.
		yield return StartCoroutine(csApplication.WaitForRealSeconds(this._timeToFinishAnimation));
        
		csGUI _gui = csGUI.GetInstance();
		if (_gui)
		{
			_gui.CloseAllActivities();
            _gui.OpenActivity(csActivityGameOver.NAME);

            _gui.Flash();
        }
    }

    private void Update()
    {
        // Manual simulation with unscaled time
        if (this._confetti_0)
        {
            // Simulate advances by the unscaled frame time, including children and without
            // restarting, so the confetti keeps moving at any time scale.
            this._confetti_0.Simulate(Time.unscaledDeltaTime, true, false);
        }

        if (this._confetti_1)
        {
            this._confetti_1.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
