/*
 * Lottery screen that rebuilds a strip of prize copies whenever it is enabled, picks a winning
 * slot, grants that prize at once and then slides the strip to it. Initialize pauses the
 * application, replaces the old copies, lays out new ones side by side and picks a slot by
 * weighted retries. LotteryAnimation eases the container toward that slot, plays a sound per slot
 * passed and finally invokes the skip button.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class csActivityLottery : csActivity
{
    public const string NAME = "activityLottery";

    public int _lotteryPrizesCopies; // number of prizes to be instantiated for animation
    public csLotteryPrize _prefabLotteryPrize;
    [HideInInspector]
    public List<csLotteryPrize> _lotteryPrizes = new List<csLotteryPrize>();
    private int _lotteryPrizeIndex    = 0; // current prize
    private int _minLotteryPrizeIndex = 0;
    private int _maxLotteryPrizeIndex = 0;
    public RectTransform _lotteryPrizesContainer;
    public Button _buttonSkip;

    public override string GetName() { return NAME; }
    /// <summary>
    /// Number of distinct prizes from csPrizes, or 0 when that instance is missing; copies cycle
    /// through this many kinds.
    /// </summary>
    private int _lotteryPrizesNumber { get { return (csPrizes.GetInstance()) ? csPrizes.GetInstance()._prizesNumber : 0; } }
    private float _lotteryPrizeWidth { get { return csLotteryPrize._lotteryPrizeWidth; } }

    private void Start()
    {
    }

    private void OnEnable()
    {
        Initialize();
    }

    private void OnDisable()
    {
    }

    public void Initialize()
    {
        // Any missing reference aborts the setup before pausing, leaving earlier copies in place.
        if (this._lotteryPrizes == null || this._lotteryPrizesContainer == null || this._prefabLotteryPrize == null || csPrizes.GetInstance() == null)
        {
            return;
        }

        if (csApplication.GetInstance())
        {
            csApplication.GetInstance().Pause();
            Debug.Log("Pausing");
        }

        // Remove existing prizes in _lotteryPrizes
        for (int i = 0; i < this._lotteryPrizes.Count; i++)
        {
            if (this._lotteryPrizes[i])
            {
                // DestroyImmediate removes the old copies within this frame, before new ones are
                // parented to the same container.
                DestroyImmediate(this._lotteryPrizes[i].gameObject);
            }
        }
        this._lotteryPrizes.Clear();

        // Instantiate some prizes
        for (int i = 0; i < this._lotteryPrizesCopies; i++)
        {
            csLotteryPrize _lotteryPrize = Instantiate(this._prefabLotteryPrize, Vector3.zero, Quaternion.identity);

            if (_lotteryPrize._rectTransform)
            {
                _lotteryPrize._rectTransform.SetParent(this._lotteryPrizesContainer);
                _lotteryPrize._rectTransform.localScale        = Vector3.one;
                // Copy i sits at x = width * i, so the strip extends rightward from the
                // container's origin.
                _lotteryPrize._rectTransform.anchoredPosition  = new Vector2(this._lotteryPrizeWidth * i, 0.0f);
            }
            
            // Prize kinds repeat along the strip: with 5 kinds, copy 7 shows kind 2.
            _lotteryPrize.SetPrizeIndex(i % this._lotteryPrizesNumber);
            _lotteryPrize.gameObject.SetActive(true);

            this._lotteryPrizes.Add(_lotteryPrize);
        }

        // Set minimum and maximum indexes
        this._minLotteryPrizeIndex = 25;
        this._maxLotteryPrizeIndex = this._lotteryPrizesCopies - 2;

        // Duplicate prizes
		for (int i = 0; i < this._lotteryPrizesNumber; i++)
		{
            if (this._lotteryPrizes[i])
            {
                this._lotteryPrizes[i].SetPrizeIndex(i % this._lotteryPrizesNumber);
            }
		}

        // Pick prize depending on probabilities
        bool _done = false;
        while (!_done)
        {
            // Int Random.Range excludes its maximum, so with 40 copies the slot lies in 25 to 37.
            // A candidate is kept when a roll in 0 to 1 is at or below its _probability, so
            // likelier prizes win more often.
            this._lotteryPrizeIndex = Random.Range(this._minLotteryPrizeIndex, this._maxLotteryPrizeIndex);
            _done = Random.Range(0.0f, 1.0f) <= this._lotteryPrizes[this._lotteryPrizeIndex]._probability;
        }
        if (this._lotteryPrizes[this._lotteryPrizeIndex] && csPrizes.GetInstance())
        {
            // The prize is granted here, before the animation starts.
            csPrizes.GetInstance().OpenPrize(this._lotteryPrizes[this._lotteryPrizeIndex]._prizeIndex);
        }

        // Start animation to pick prize
        StartCoroutine(this.LotteryAnimation());
    }
    private void Update()
    {
    }

    public IEnumerator LotteryAnimation()
    {
        int _animation_steps = 500;
        float _animation_delay = 0.01f;
        float _positionDelta = 10.0f;

        Vector2 _positionInitial = new Vector2(0.0f, _lotteryPrizesContainer.anchoredPosition.y);
        // Target x is minus the slot offset plus a random shift within the slot, minus 10: slot 30
        // with width 100 lands between -3010 and -2911.
        Vector2 _positionFinal = new Vector2(-this._lotteryPrizeIndex * this._lotteryPrizeWidth, _positionInitial.y) + Vector2.right * (Random.Range(0.0f, this._lotteryPrizeWidth - 1) - _positionDelta);

        int _lastPrizeIndex = -1;
        for (int _animation_progress = 0; _animation_progress < _animation_steps; _animation_progress++)
        {
            // Percentage 0.0f to 1.0f
            float _percentage = this.GetLotteryAnimationPercentageQuint(_animation_progress, _animation_steps);

            // Sliding animation
            _lotteryPrizesContainer.anchoredPosition = Vector2.Lerp(_positionInitial, _positionFinal, _percentage);

            // Player feedback
            int _currentPrizeIndex = (int)Mathf.Abs(_lotteryPrizesContainer.anchoredPosition.x / this._lotteryPrizeWidth);
            // The strip moves left, so the absolute slot number only grows and the sound plays
            // once per boundary crossed.
            if (_currentPrizeIndex > _lastPrizeIndex)
            {
                _lastPrizeIndex = _currentPrizeIndex;

                if (csSounds.GetInstance())
                {
                    csSounds.GetInstance().Play("soundLottery");
                }
            }

            // Each of the 500 steps waits 0.01 s of real time, so the slide lasts at least five
            // seconds.
            yield return StartCoroutine(csApplication.WaitForRealSeconds(_animation_delay));
        }

        // Snaps to the exact target, since the last eased step stops just short of 1.
        _lotteryPrizesContainer.anchoredPosition = _positionFinal;

        // Click fake button to continue
        if (_buttonSkip)
        {
            _buttonSkip.onClick.Invoke();
        }
    }

    private float GetLotteryAnimationPercentageSin(int _animation_progress, int _animation_steps)
    {
        // Sine easing from 0 to 1: progress 0 gives sin(-π/2), so 0, and progress equal to steps
        // gives sin(π/2), so 1.
        return Mathf.Sin(((float)(_animation_progress - _animation_steps / 2) / _animation_steps) * Mathf.PI) / 2.0f + 0.5f;
    }
    private float GetLotteryAnimationPercentageQuint(int _animation_progress, int _animation_steps)
    {
        float _t = _animation_progress;
        float _d = _animation_steps;

        // Quintic ease-out, (p/d - 1)^5 + 1: with 500 steps, step 0 gives 0, step 250 gives
        // 0.96875 and step 499 nearly 1, so most travel happens early.
        _t /= _d;
        _t--;
        return _t * _t * _t * _t * _t + 1;
    }
}
