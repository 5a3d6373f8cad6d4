/*
 * Lets the player pick a theme by swiping a snapping horizontal scroller, starting it on the
 * current theme and applying a theme each time the visible screen changes. Opening it also clears
 * a stored new-theme flag and hides the menu's two notification objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class csActivityThemes : csActivity
{
	public const string NAME = "activityThemes";
	public HorizontalScrollSnap _horizontalScrollSnap;
	private int _currentThemeIndex;
	private bool _initialized;

	public override string GetName()
	{
		return NAME;
	}

	private void Start()
	{
		if(csThemes.GetInstance())
			_currentThemeIndex = Mathf.Max(csThemes.GetInstance().GetThemeIndex(csThemes.GetInstance().GetCurrentTheme()), 0);

		if(PlayerPrefs.GetInt("_ntntfy", 0) == 1)
		{
			PlayerPrefs.SetInt("_ntntfy", 0);

			csActivityMenu _activityMenu = csGUI.GetInstance()?(csActivityMenu)csGUI.GetInstance().GetActivityByName(csActivityMenu.NAME):null;

			if(_activityMenu && _activityMenu._newThemeNotificationInMenu && _activityMenu._newThemeNotificationInSettings)
			{
				_activityMenu._newThemeNotificationInMenu.SetActive(false);
				_activityMenu._newThemeNotificationInSettings.SetActive(false);
			}
		}
	}

	private void Update()
	{
		// Positioning waits for the first Update after each enable, since OnDisable clears the
		// flag.
		if(!_initialized)
		{
			if(_horizontalScrollSnap)
				_horizontalScrollSnap.SetCurrentScreen(_currentThemeIndex + 1);

			_initialized = true;
		}
		else if(_horizontalScrollSnap && _horizontalScrollSnap.CurrentScreen() != _currentThemeIndex)
		{
			_currentThemeIndex = _horizontalScrollSnap.CurrentScreen();

			// The flash and sound play only when SetCurrentTheme reports success.
			if(csThemes.GetInstance() && csThemes.GetInstance().SetCurrentTheme(_currentThemeIndex))
			{
				if(csGUI.GetInstance())
					csGUI.GetInstance().Flash();

				if(csSounds.GetInstance())
					csSounds.GetInstance().Play("soundFlash");
			}
		}
	}

	private void OnDisable()
	{
		_initialized = false;
	}
}
