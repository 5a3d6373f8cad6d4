/*
 * Intro screen: after the first frame ends it hides the foreground, waits _timeToFinishAnimation
 * seconds of scaled time, then closes every activity and opens the menu.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Stores;

public class csActivityIntro : csActivity
{
	public const string NAME = "activityIntro";
	public UnityEngine.GameObject _foreground;
	public float _timeToFinishAnimation = 3.0f;

	public override string GetName() { return NAME; }

	private void Start()
	{
		StartCoroutine(this.ActivityHelper());
	}

	public IEnumerator ActivityHelper()
	{
		// Hiding waits for end of frame so the foreground is drawn at least once.
		yield return new WaitForEndOfFrame();

		if (this._foreground)
		{
			this._foreground.SetActive(false);
		}

		yield return new WaitForSeconds(this._timeToFinishAnimation);

		csGUI _gui = csGUI.GetInstance();
		if (_gui)
		{
			_gui.CloseAllActivities();
			_gui.OpenActivity(csActivityMenu.NAME);
		}
	}
}
