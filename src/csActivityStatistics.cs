/*
 * Shows the player's stored statistics, each as a rich-text line whose label is tinted with one
 * shared colour; UpdateUI builds every line and Start runs it once.
 */
using UnityEngine;
using UnityEngine.UI;

public class csActivityStatistics : csActivity
{
	public const string NAME = "activityStatistics";
	public Text _textGames;
	public Text _textHigh;
	public Text _textAverage;
	public Text _textPerfect;
	public Text _textPerfectPerGame;
	public Text _textPerfectChain;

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
		// RGBA hex value inserted into each <color=#...> tag.
		string _branding = "00DCB3FF";

		if(_player)
		{
			if(_textGames)
				_textGames.text = "<color=#" + _branding + ">Games</color> " + _player._sessionsNumber;

			if(_textHigh)
				_textHigh.text =  "<color=#" + _branding + ">Best</color> " + _player._highScore;

			if(_textAverage)
				_textAverage.text =  "<color=#" + _branding + ">Average</color> " + _player._averageScore.ToString("0.00");

			if(_textPerfect)
				_textPerfect.text =  "<color=#" + _branding + ">Perfect</color> " + _player._perfectNumber;

			if(_textPerfectPerGame)
				_textPerfectPerGame.text =  "<color=#" + _branding + ">Perfect/Game</color> " + ((float)_player._perfectNumber / Mathf.Max(1, _player._sessionsNumber)).ToString("0.00");

			if(_textPerfectChain)
				_textPerfectChain.text =  "<color=#" + _branding + ">Perfect Chain</color> " + _player._perfectChain;
		}
	}
}
