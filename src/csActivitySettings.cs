/*
 * Fills the settings screen with the player's stored statistics and shows the sound button that
 * matches the current mute state. UpdateUI does all of it and Start runs it once, so it must be
 * called again to show later changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class csActivitySettings : csActivity
{
	public const string NAME = "activitySettings";
	public Text _textGames;
	public Text _textHigh;
	public Text _textAverage;
	public Text _textPerfect;
	public Text _textPerfectPerGame;
	public Text _textPerfectChain;
	public GameObject _buttonSound;
	public GameObject _buttonNoSound;

	public override string GetName()
	{
		return NAME;
	}

	private void Start()
	{
		UpdateUI();
	}

	public void UpdateUI()
	{
		csPlayer _player = csPlayer.GetInstance();

		if(_player)
		{
			if(_textGames)
				_textGames.text = "GAMES: " + _player._sessionsNumber;

			if(_textHigh)
				_textHigh.text = "BEST: " + _player._highScore;

			if(_textAverage)
				_textAverage.text = "AVERAGE: " + _player._averageScore.ToString("0.00");

			if(_textPerfect)
				_textPerfect.text = "PERFECT: " + _player._perfectNumber;

			if(_textPerfectPerGame)
				_textPerfectPerGame.text = "PERFECT/GAME: " + ((float)_player._perfectNumber / Mathf.Max(1, _player._sessionsNumber)).ToString("0.00");

			if(_textPerfectChain)
				_textPerfectChain.text = "PERFECT CHAIN: " + _player._perfectChain;
		}

		// Without a sound manager instance, the screen treats sound as on.
		if(csSounds.GetInstance() && csSounds.GetInstance().IsMute())
		{
			_buttonSound.SetActive(false);
			_buttonNoSound.SetActive(true);
		}
		else
		{
			_buttonSound.SetActive(true);
			_buttonNoSound.SetActive(false);
		}
	}
}
