/*
 * Runs the game-over screen. On entry it puts every tween back to its start pose, shows the run's
 * score and the best score (recording a new best), saves, and sets up a coin bar that runs from
 * the coins held before the run to those held now, measured against GameManager.UNLOCK_MONEY. It
 * also shows an interstitial ad on the second entry and on every third one after that.
 * FirstBlockTween starts a staged chain, and EndCoinsScale continues it: it restarts the bar,
 * counts the coin label up through UpdateCoinsFillLabel and brings in the gift panels and buttons
 * after delays. The fields prevMoney, currMoney, from, to, counter and executeNextTween carry
 * state between OnEnter, EndCoinsScale, EndCoinsFill and UpdateMoney. Each reward path goes
 * through UpdateMoney, which re-runs the bar. Once coins reach UNLOCK_MONEY the unlock button
 * turns on, and UnlockNewChar spends them on the next character in CHAR_UNLOCK_KEYS order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GameOverWindow : WindowBase
{
    /// <summary>
    /// Coins paid per gift promo. FIRST_VIDEO_REWARD replaces it once, while
    /// GameManager.FIRST_VIDEO is still 0.
    /// </summary>
    public const int VIDEO_REWARD = 10;
    public const int FIRST_VIDEO_REWARD = 50;

    /// <summary>
    /// Chooses which gift panel PlayVideo closes: Coins closes GiftLeTween2 and Life closes
    /// GiftLeTween.
    /// </summary>
    public enum VideoRewardType
    {
        Coins,
        Life,
    }

    //We acces it here cause it is accessed lots of times
    public Animator mC_CharAnimator;
    public TweenColor BLACK_TWEEN;

    public LeTweensBase ScoreLeTween;
    public TweenScale mT_CharArea;
    public TweenScale mT_HighScoreScale;
    public TweenRotation mT_HighScoreRotation;
    public UILabel mL_Score;
    public UILabel mL_HighScore;
    public UILabel mLabel_CoinsLabel;

    public LeTweensBase NewHighscoreAnimationLeTween;

    public BoxCollider NewCharCollider;

    public LeTweensBase CoinsScaleTween;
    public TweenScale mT_CoinsTween;
    public TweenPosition mT_CoinProgressPosition;
    public TweenFill mT_CoinsFill;
    public UISprite mUI_UnlockButton;

    public BoxCollider mC_GiftCollider;
    public LeTweensBase GiftLeTween;
    public LeTweensBase GiftLeTween2;
    public TweenScale mT_GiftScale;
    public TweenScale mT_GiftScale2;
    public UILabel mL_GiftLabel;
    public UISprite mS_GiftSprite;
    public TweenScale mT_GiftButtonScale;
    public TweenScale NewCharEffectScale;
    public TweenRotation NewCharEffectRotation;
    public LeTweensBase[] mT_ButtonsTween;

    public PROMOTION_TYPE giftType;
    public Transform MaxPosition;
    public float progressBaseOrigin;
    public float progressBaseMax;
    public UILabel UnlockLabel;
    public VideoRewardType coinReward;
    /// <summary>
    /// Set in OnEnter when the score beats the stored best. EndScoreTweens reads it to play the
    /// record animation.
    /// </summary>
    private bool newHighscore;

    /// <summary>
    /// Coin totals before and after the latest gain. OnEnter takes them from IngameManager, and
    /// UpdateMoney overwrites them on each reward.
    /// </summary>
    private int prevMoney;
    private int currMoney;
    /// <summary>
    /// Fill fractions of UNLOCK_MONEY that are handed to mT_CoinsFill as its start and end.
    /// </summary>
    private float from;
    private float to;
    /// <summary>
    /// Set to true by EndCoinsScale and cleared by UpdateMoney, so EndCoinsFill only acts on fills
    /// that EndCoinsScale started.
    /// </summary>
    private bool executeNextTween;
    public VideoRewardType lifeReward = VideoRewardType.Life;
    private bool showGiftUI = true;
    /// <summary>
    /// Step added to counter on each UpdateCoinsFillLabel call. EndCoinsScale sets it to 1.
    /// </summary>
    private int increment = 1;

    #region Initializers

    /// <summary>
    /// Instance of the class
    /// </summary>
    public static GameOverWindow Instance = null;

    /// <summary>
    /// Instantiate the window and serialize all the Animators,Tweeners and PositionPoints
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        Instance = this;
        // The window stays hidden until it is shown.
        gameObject.SetActive(false);

        // Records the bar's x range in local space, from the fill's start x to the MaxPosition
        // marker's x. OnEnter and UpdateMoney place the progress marker between these two values.
        this.progressBaseOrigin = mT_CoinsFill.gameObject.transform.localPosition.x;
        this.progressBaseMax = MaxPosition.transform.localPosition.x;

        // Default marker endpoints in world space. OnEnter and UpdateMoney overwrite only their x,
        // using local values derived from the coin counts.
        mT_CoinProgressPosition.from = mT_CoinsFill.transform.position;
        mT_CoinProgressPosition.to = MaxPosition.position;
    }



    /// <summary>
    /// Resets the animated parts before each showing. The character area and the new-character
    /// effect go to their tween start scale, the coin, gift and record badges go to zero scale so
    /// their tweens grow them in, and each button goes back to the first point in its
    /// PositionsPoins.
    /// </summary>
    private void SetAllTweensToOriginalPosition()
    {
        mT_CharArea.transform.localScale = mT_CharArea.from;
        mT_CoinsTween.transform.localScale = mT_CoinsTween.from;
        mT_GiftScale.transform.localScale = Vector3.zero;
        mT_GiftScale2.transform.localScale = Vector3.zero;
        mT_CoinsTween.transform.localScale = Vector3.zero;
        NewCharEffectScale.transform.localScale = NewCharEffectScale.from;
        NewHighscoreAnimationLeTween.transform.localScale = Vector3.zero;

        foreach (LeTweensBase tween in mT_ButtonsTween)
        {
            tween.transform.position = tween.PositionsPoins[0];
        }
    }
    #endregion
    #region Callbacks
    public override void OnEnter()
    {

        base.OnEnter();

        // Switches to the menu track before the NoTweens check, so the music changes even when the
        // rest of the entry is skipped.
        Singleton<SwapAudio>.GetInstance().Resume("Menu");
        Singleton<SwapAudio>.GetInstance().Stop("Gameplay");

        // NoTweens is a one-shot flag. When it is set it is cleared and the entry stops here,
        // skipping the score update, the save, the animation chain and the ads.
        if (WindowManager.NoTweens)
        {
            WindowManager.NoTweens = false;
            return;
        }


        // Restarts the fade from its start unless its last play was in reverse, which already left
        // it there. The same pattern is used for each tween restarted below.
        if (!BLACK_TWEEN.playedReverse)
        {
            BLACK_TWEEN.ResetToBeginning();
        }
        BLACK_TWEEN.PlayForward();


        // The unlock button takes no taps until the coin checks below or EndCoinsFill enable it.
        NewCharCollider.enabled = false;

        SetAllTweensToOriginalPosition();

        // Falls back to the default sprite when no character sprite is set.
        if (Singleton<IngameManager>.GetInstance().mC_CurrentSprite == null)
        {
            mC_CharAnimator.gameObject.GetComponent<SpriteRenderer>().sprite = Singleton<IngameManager>.GetInstance().mC_DefaultSprite;
        }
        else
        {
            mC_CharAnimator.gameObject.GetComponent<SpriteRenderer>().sprite = Singleton<IngameManager>.GetInstance().mC_CurrentSprite;
        }

        mC_CharAnimator.Play("Idle");

        #region Score and Distance
        int currentScore = Singleton<IngameManager>.GetInstance().mI_Score;
        mL_Score.text = currentScore.ToString();

        int highScore = Singleton<IngameManager>.GetInstance().mI_HighScore;
        newHighscore = false;
        // Only a strictly higher score counts as a record. It is written to both IngameManager and
        // GameManager and shown as the best.
        if (currentScore > highScore)
        {
            newHighscore = true;
            Singleton<IngameManager>.GetInstance().mI_HighScore = currentScore;
            highScore = currentScore;
            Singleton<GameManager>.GetInstance().UpdateHighScore(highScore);
        }


        mL_HighScore.text = "BEST: " + highScore;

        #endregion

        #region Coins

        UnlockLabel.text = GameManager.UNLOCK_MONEY.ToString();

        prevMoney = Singleton<IngameManager>.GetInstance().mI_PrevMoney;
        currMoney = Singleton<IngameManager>.GetInstance().mI_Coins;
        // Example: with UNLOCK_MONEY 100, prevMoney 40 and currMoney 70, the fill starts at 0.4
        // and heads to 0.7, and the label shows 40 until it counts up.
        from = (float)prevMoney / GameManager.UNLOCK_MONEY;
        to = (float)currMoney / GameManager.UNLOCK_MONEY;

        mLabel_CoinsLabel.text = prevMoney.ToString();

        mT_CoinsFill.gameObject.GetComponent<UISprite>().fillAmount = from;
        mT_CoinsFill.from = from;
        mT_CoinsFill.to = to;

        //if player buys the char and wins the game in the same match
        if (prevMoney >= GameManager.UNLOCK_MONEY)
        {
            // There were already enough coins before this run's gain, so the gift button, its
            // effect and its collider turn on at once and the progress marker is hidden.
            mUI_UnlockButton.spriteName = "progress_bar_button_gift";
            mT_GiftButtonScale.PlayForward();
            NewCharCollider.enabled = true;
            NewCharEffectScale.PlayForward();
            mT_CoinProgressPosition.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the marker is shown, and the gift button is stopped and returned to its
            // start scale. EndCoinsFill may switch it on later.
            mUI_UnlockButton.spriteName = "progress_bar_button_empty";
            mT_CoinProgressPosition.gameObject.SetActive(true);
            NewCharCollider.enabled = false;
            mT_GiftButtonScale.enabled = false;
            mT_GiftButtonScale.transform.localScale = mT_GiftButtonScale.from;
        }

        // Only when UNLOCK_MONEY is nonzero are the marker's x endpoints computed, from the coin
        // counts over 0..UNLOCK_MONEY and the bar's x range. The marker is then placed at its
        // start.
        if (GameManager.UNLOCK_MONEY != 0)
        {
            float pfrom = Math2D.Map(prevMoney, 0, GameManager.UNLOCK_MONEY, progressBaseOrigin, progressBaseMax);
            float pto = Math2D.Map(currMoney, 0, GameManager.UNLOCK_MONEY, progressBaseOrigin, progressBaseMax);

            mT_CoinProgressPosition.from.x = pfrom;
            mT_CoinProgressPosition.to.x = pto;

            Debug.Log("proFrom: " + pfrom + " proTo: " + pto + " prevMoney: " + prevMoney + " curMoney: " + currMoney + " unlockMoney: " +
                GameManager.UNLOCK_MONEY + " pbo: " + progressBaseOrigin + " pbm: " + progressBaseMax);

            mT_CoinProgressPosition.gameObject.transform.localPosition = mT_CoinProgressPosition.from;
        }
        #endregion

        // AfterFill reads this to choose between showing the gift panels and going straight to the
        // buttons.
        showGiftUI = true;

        // Saves progress, including any new best score, before the animations begin.
        Singleton<GameManager>.GetInstance().SavePlayerInfo();
        StartCoroutine("FirstBlockTween");

        //@ show ad when gameover

        Debug.Log("SHOW ADS: " + GameManager.SHOW_ADS);
        if (GameManager.SHOW_ADS)
        {
            // adShowCount becomes 1 on the first entry (no ad) and 2 on the second (ad shown, then
            // reset to -1). It then runs 0, 1, 2, so an ad follows on every third entry.
            GameOverWindow.adShowCount++;
            if (GameOverWindow.adShowCount > 1)
            {
                adShowCount = -1;
                Debug.Log("ShowedAnAd");

                // Uses the first ready provider in this order. The AdBuddiz fallback is shown
                // without a readiness check, and its cache is refilled 0.4 s later.
                if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else if (GoogleMobileAd.IsInterstitialReady)
                {
                    GoogleMobileAd.ShowInterstitialAd();
                }
                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    AdBuddizBinding.ShowAd();
                    Invoke("loadNextAdBuddiz", 0.4f);
                }

                // Queues a new Google interstitial load after whichever ad was shown.
                Invoke("loadNextAd", 0.4f);
            }
        }
    }
    /// <summary>
    /// Static, so the count is kept across entries of the window.
    /// </summary>
    public static int adShowCount = 0;

    private void loadNextAdBuddiz()
    {
        AdBuddizBinding.CacheAds();
    }



    private void HighScoreCheck(bool success)
    {
    }


    #endregion
    #region Tweens
    /// <summary>
    /// Score and coins animations for each time the screen is shown
    /// </summary>
    /// <returns></returns>
    private IEnumerator FirstBlockTween()
    {
        // First stage of the chain: plays the sound and the score tween, then starts the coin
        // badge tween after 0.6 s.
        Singleton<SwapAudio>.GetInstance().Play("Snowball");

        ScoreLeTween.OnEnter();
        yield return new WaitForSeconds(0.6f);

        CoinsScaleTween.OnEnter();

    }

    public void EndScoreTweens()
    {
        Debug.LogWarning("End Score Tween");
        // ScoreBounce registers this method for when mT_CharArea finishes. On a new record it
        // plays the record sound and badge.
        if (newHighscore)
        {
            Singleton<SwapAudio>.GetInstance().Play("Record");
            NewHighscoreAnimationLeTween.OnEnter();
        }
    }

    void DelayedCoinProgressAudio()
    {
        Singleton<SwapAudio>.GetInstance().Play("CoinProgress");
    }
    public void EndCoinsScale()
    {
        Debug.LogWarning("End Coins Scale Tween");
        if (!mT_CoinsFill.playedReverse)
        {
            mT_CoinsFill.ResetToBeginning();
        }



        // The progress sound plays only when the bar actually moves.
        if (mT_CoinsFill.to != mT_CoinsFill.from)
        {
            Invoke("DelayedCoinProgressAudio", 0.3f);

        }
        mT_CoinsFill.PlayForward();


        if (!mT_CoinProgressPosition.playedReverse)
        {
            mT_CoinProgressPosition.ResetToBeginning();
        }
        mT_CoinProgressPosition.PlayForward();

        // Lets EndCoinsFill handle the unlock state once this fill ends.
        executeNextTween = true;

        // The label interval works out to 1.35 squared over the coins gained. For 10 coins, 10 /
        // 1.35 ≈ 7.41 and 1.35 / 7.41 ≈ 0.18 s, so ten one-coin steps take about 1.8 s after the
        // 0.3 s delay.
        float rate = (currMoney - prevMoney) / 1.35f;

        rate = 1.35f / rate;

        increment = 1;
        // Counting starts from the pre-run total, and UpdateCoinsFillLabel stops it at currMoney.
        counter = prevMoney;
        InvokeRepeating("UpdateCoinsFillLabel", 0.3f, rate);
        StartCoroutine("AfterFill");
    }

    private IEnumerator AfterFill()
    {
        // Both branches wait 0.8 s. With the gift UI, the two gift panels enter 0.8 s apart;
        // otherwise the buttons come in through EndGiftTweens.
        if (!showGiftUI)
        {
            yield return new WaitForSeconds(0.8f);
            EndGiftTweens();
        }
        else
        {
            yield return new WaitForSeconds(0.8f);
            GiftLeTween.OnEnter();

            yield return new WaitForSeconds(0.8f);
            GiftLeTween2.OnEnter();
        }
    }

    /// <summary>
    /// When the coins fill ends, turns the new character button on if there is enough money
    /// </summary>
    public void EndCoinsFill()
    {


        Debug.LogWarning("End Coins Fill Tween");

        // Returns when the fill came from UpdateMoney, which sets the unlock state itself.
        if (!executeNextTween)
            return;

        // Checks the live coin count rather than currMoney before enabling the unlock button.
        if (Singleton<IngameManager>.GetInstance().mI_Coins >= GameManager.UNLOCK_MONEY)
        {
            NewCharCollider.enabled = true;

            mUI_UnlockButton.spriteName = "progress_bar_button_gift";
            mT_CoinProgressPosition.gameObject.SetActive(false);
            mT_GiftButtonScale.PlayForward();
            NewCharEffectScale.PlayForward();
        }


    }

    public void EndGiftTweens()
    {
        // Stops when the gift scale was last played in reverse, as the rate promo in TakePromo
        // does. Otherwise it enables the gift button and brings the buttons in.
        if (mT_GiftScale.playedReverse)
            return;

        Debug.LogWarning("End Gift Tween");
        mC_GiftCollider.enabled = true;

        StartCoroutine("ShowButtonsDelayed");

        //We show the buttons with a slight delay
    }

    private IEnumerator ShowButtonsDelayed()
    {
        // Brings three buttons in 0.3 s apart, so mT_ButtonsTween needs at least three entries.
        // After another 0.3 s it offers the rate panel when its timer allows.
        mT_ButtonsTween[0].OnEnter();

        yield return new WaitForSeconds(0.3f);
        mT_ButtonsTween[1].OnEnter();

        yield return new WaitForSeconds(0.3f);
        mT_ButtonsTween[2].OnEnter();

        yield return new WaitForSeconds(0.3f);

        if (Singleton<RateAppManager>.GetInstance().CheckTimer())
        {
            Singleton<RateAppManager>.GetInstance().ShowPanel();
        }


    }


    public void EndAllTweens()
    {
    }
    #endregion

    private void loadNextAd()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }



    public void showLeaderboard()
    {
        // Opens the platform leaderboard through Unity's Social API.
        Social.ShowLeaderboardUI();
    }

    public void TakePromo()
    {
        // Gift promo pays 10 coins, or 50 the first time (GameManager.FIRST_VIDEO is 0, then set
        // to 1). It then closes the first gift panel and disables its button.
        if (giftType == PROMOTION_TYPE.GIFT)
        {
            int value = VIDEO_REWARD;
            if (GameManager.FIRST_VIDEO == 0)
            {
                value = FIRST_VIDEO_REWARD;
                GameManager.FIRST_VIDEO = 1;
            }
            UpdateMoney(value);
            GiftLeTween.OnExit();
            mC_GiftCollider.enabled = false;
        }
        else if (giftType == PROMOTION_TYPE.RATE)
        {
            // Rate promo opens the rating page, grants 150 coins and reverses the gift scale,
            // which also makes EndGiftTweens return early afterwards.
            Singleton<GameManager>.GetInstance().SendToRate();
            UpdateMoney(150);
            mT_GiftScale.PlayReverse();
        }
        else if (giftType == PROMOTION_TYPE.WATCH)
        {
            Debug.Log("Watched video");
            mC_GiftCollider.enabled = false;
            // Watch promo pays nothing here. GameManager gets a delegate to RewardVideo, which
            // pays out later.
            Singleton<GameManager>.GetInstance().SetDelegate(new EventDelegate(this, "RewardVideo"));
            GiftLeTween.OnExit();

        }
        else
        {
            Debug.LogError("This buttons shouldnt be enable if no promo can be picked");
        }
    }

    private void ShowTombolaPrize()
    {
        // The integer Range excludes 51, so the prize is 20 to 50 times 5, giving 100 to 250 in
        // steps of 5.
        int newCoins = UnityEngine.Random.Range(20, 51) * 5;
        Debug.Log("Money prize = " + newCoins);
        UpdateMoney(newCoins);
        Singleton<GameManager>.GetInstance().SetNotification("You can win more money now!");
    }

    public void PlayVideo(VideoRewardType rewardType)
    {
        if (rewardType == VideoRewardType.Coins)
        {
            GiftLeTween2.OnExit();
        }

        if (rewardType == VideoRewardType.Life)
        {
            GiftLeTween.OnExit();
        }
    }

    /// <summary>
    /// Gives a video add prize base on the parameters
    /// </summary>
    /// <param name="ordinary"></param>
    /// <param name="first"></param>
    public void RewardVideo(int ordinary, int first)
    {
        Debug.Log("Video reward has been gived");
        // Applies the same first-time rule as the gift promo, but with the caller's amounts. For
        // example, (10, 50) pays 50 once and 10 afterwards.
        int value = ordinary;
        if (GameManager.FIRST_VIDEO == 0)
        {
            value = first;
            GameManager.FIRST_VIDEO = 1;
        }
        UpdateMoney(value);
    }

    #region Transform between
    /// <summary>
    /// Spend all the money again
    /// </summary>
    public void UnlockNewChar()
    {
        // Disabling the collider first means the button takes no further taps while the unlock
        // runs.
        NewCharCollider.enabled = false;

        // Money is spent only while locked characters remain. NewCharMachine repeats the check and
        // only logs once all are unlocked.
        if (Singleton<GameManager>.GetInstance().unlockedChars < CONSTANTS.CHAR_UNLOCK_KEYS.Length)
        {
            Singleton<IngameManager>.GetInstance().SpendMoney(GameManager.UNLOCK_MONEY);
        }
        NewCharMachine();
    }
    /// <summary>
    /// Just gets a non unlocked character and unlocks it, saving the progress for the future
    /// Spends moness
    /// </summary>
    private void NewCharMachine()
    {
        Dictionary<string, Sprite> sprites = Singleton<GameManager>.GetInstance().getAvaibleCharacters();

        if (Singleton<GameManager>.GetInstance().unlockedChars >= CONSTANTS.CHAR_UNLOCK_KEYS.Length)
        {
            Singleton<GameManager>.GetInstance().GoogleAnalyticsLog("Unlock", "All_Unlocked");
            return;
        }

        // unlockedChars doubles as the index of the next key, so characters unlock in
        // CHAR_UNLOCK_KEYS order. The key must be present in the sprites dictionary, or the lookup
        // throws.
        string key = CONSTANTS.CHAR_UNLOCK_KEYS[Singleton<GameManager>.GetInstance().unlockedChars];

        Sprite newUnlockedCharSprite = sprites[key];
        // The sprite is kept in GameManager.lastUnlockedCharacter, and its name is passed to
        // UnlockCharacter together with the key.
        GameManager.lastUnlockedCharacter = newUnlockedCharSprite;
        string charName = newUnlockedCharSprite.name;
        Singleton<GameManager>.GetInstance().UnlockCharacter(charName, key);
        Singleton<GameManager>.GetInstance().GoogleAnalyticsLog("Unlock", charName);


        Singleton<SwapAudio>.GetInstance().Play("Prize");

        // Opens the unlocked window, then closes this one.
        Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.UNLOCKED);
        Close();
    }
    #endregion

    private void UpdateMoney(int addition)
    {
        // Reads the total before adding, so the marker animates from the old coin count to the new
        // one.
        prevMoney = Singleton<IngameManager>.GetInstance().mI_Coins;
        Singleton<IngameManager>.GetInstance().AddMoney(addition);
        currMoney = Singleton<IngameManager>.GetInstance().mI_Coins;
        // Switches to the unlock state as soon as the total reaches UNLOCK_MONEY.
        if (currMoney >= GameManager.UNLOCK_MONEY)
        {

            mUI_UnlockButton.spriteName = "progress_bar_button_gift";
            mT_GiftButtonScale.PlayForward();
            NewCharCollider.enabled = true;
            NewCharEffectScale.PlayForward();
            mT_CoinProgressPosition.gameObject.SetActive(false);
        }
        // The fill continues from the last target instead of restarting, and the new target is
        // clamped to 0..1. With UNLOCK_MONEY 100, 80 coins plus 50 gives to = 1 rather than 1.3.
        from = mT_CoinsFill.to;
        to = Mathf.Clamp01((float)currMoney / GameManager.UNLOCK_MONEY);
        mT_CoinsFill.gameObject.GetComponent<UISprite>().fillAmount = from;
        mT_CoinsFill.from = from;
        mT_CoinsFill.to = to;

        float pfrom = Math2D.Map(prevMoney, 0, GameManager.UNLOCK_MONEY, progressBaseOrigin, progressBaseMax);
        float pto = Math2D.Map(currMoney, 0, GameManager.UNLOCK_MONEY, progressBaseOrigin, progressBaseMax);

        mT_CoinProgressPosition.from.x = pfrom;
        mT_CoinProgressPosition.to.x = pto;

        // Tells EndCoinsFill to skip its unlock check for this fill.
        executeNextTween = false;
        if (!mT_CoinsFill.playedReverse)
        {
            mT_CoinsFill.ResetToBeginning();
        }
        if (!mT_CoinProgressPosition.playedReverse)
        {
            mT_CoinProgressPosition.ResetToBeginning();
        }

        // Here the label jumps straight to the new total instead of counting up.
        mLabel_CoinsLabel.text = currMoney.ToString();
        if (prevMoney != currMoney)
        {
            Invoke("DelayedCoinProgressAudio", 0.3f);

        }
        mT_CoinsFill.PlayForward();
        mT_CoinProgressPosition.PlayForward();
    }
    public override void OnExit()
    {
        base.OnExit();
    }

    public override void Close()
    {
        base.Close();
    }

    #region Show another windows

    /// <summary>
    /// Load the game character Selection screen. 
    /// </summary>
    public void OpenStore()
    {
        Close();
        Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.SHOP);
    }

    /// <summary>
    /// Resets the world and starts a new run
    /// Buttons Method
    /// </summary>
    public void Replay()
    {
        // Despawns pooled entities before closing and resetting the world, then starts a fresh run
        // with Initialize(false).
        Singleton<EntityManager>.GetInstance().DespawnAllPools();
        Close();
        Singleton<IngameManager>.GetInstance().ResetWorld();
        Singleton<IngameManager>.GetInstance().Initialize(false);
    }

    public void Continue()
    {
        // Resumes the same run and revives the player instead of resetting the world.
        Singleton<IngameManager>.GetInstance().ContinueGame();
        Singleton<IngameManager>.GetInstance().playerController.RevivePlayer();
        Close();
    }
    /// <summary>
    /// Load the game character selection menu
    /// Buttons Method
    /// </summary>
    public void OpenCharacterPick()
    {
        Close();
        Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.PICK_CHARACTER);
    }

    #endregion

    public void ScoreBounce()
    {
        // Clears earlier finish callbacks so repeated bounces don't stack EndScoreTweens, then
        // plays from the start to full scale.
        mT_CharArea.onFinished.Clear();
        mT_CharArea.to = Vector3.one;
        mT_CharArea.ResetToBeginning();
        mT_CharArea.AddOnFinished(new EventDelegate(this, "EndScoreTweens"));
        mT_CharArea.PlayForward();
    }

    /// <summary>
    /// Coin value shown by the label while it counts up.
    /// </summary>
    int counter = 0;
    private void UpdateCoinsFillLabel()
    {
        // Example: with prevMoney 40 and currMoney 43 the label shows 41, 42, 43 and then cancels
        // the repeat. With no gain, the first call passes currMoney, is clamped and cancels.
        counter += increment;

        if (counter >= currMoney)
        {
            counter = currMoney;
            CancelInvoke("UpdateCoinsFillLabel");
        }

        mLabel_CoinsLabel.text = counter.ToString();
    }
}
