/*
 * Prize screen whose image and text are filled through SetImagePrize and SetTextPrize, while two
 * confetti systems are stepped by hand each frame.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class csActivityPrize : csActivity
{
	public const string NAME = "activityPrize";

    public ParticleSystem _confetti_0;
    public ParticleSystem _confetti_1;

    public UnityEngine.UI.Image _imagePrize;
    public UnityEngine.UI.Text _textPrize;

    public override string GetName() { return NAME; }

	private void Start()
	{
		StartCoroutine(this.ActivityHelper());
	}

	public IEnumerator ActivityHelper()
	{
        // Yields a single frame and does nothing more.
        yield return null;
    }

    public void SetImagePrize(Sprite _image, Color _color)
    {
        // The sprite and tint are set together, and only when the image is assigned; a null sprite
        // is applied as given.
        if (this._imagePrize)
        {
            this._imagePrize.sprite = _image;
            this._imagePrize.color = _color;
        }
    }

    public void SetTextPrize(string _text)
    {
        if (this._textPrize)
        {
            this._textPrize.text = _text;
        }
    }

    private void Update()
    {
        // Manual simulation with unscaled time
        if (this._confetti_0)
        {
            // The unscaled delta with restart off accumulates the simulation frame by frame at any
            // time scale.
            this._confetti_0.Simulate(Time.unscaledDeltaTime, true, false);
        }

        if (this._confetti_1)
        {
            this._confetti_1.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
    }
}
