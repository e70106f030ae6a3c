/*
 * Plays runs to their game over and checks the game over window: the score, record and coin
 * labels, the timed appearance of its sounds, buttons and rate panel, the interstitial schedule,
 * the promo rewards, character unlocking and where each button leads. Most tests start the game,
 * call RunToGameOver for a run of one or two seconds that ends in a hit, then click window buttons
 * with Scene.Click and move time on with Scene.Wait. They read the results from GameManager,
 * IngameManager, the window's fields, PlayerPrefs and the AudioSources that SwapAudio owns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    static GameOverWindow Over { get { return Window<GameOverWindow>(WINDOWSTYPES.GAME_OVER); } }

    [Fact]
    public void GameOverShowsScoreRecordCoinsThenButtonsAndRatePanel()
    {
        Start();
        // With a zero timer the rate panel is due within the waits below.
        Get<RateAppManager>().firstPopupTimer = 0;
        RunToGameOver(2);
        int score = Get<IngameManager>().mI_Score;

        Assert.True(score > 0);
        Assert.True(Open(WINDOWSTYPES.GAME_OVER));
        Assert.False(Get<IngameManager>().mB_Running);
        Assert.False(Get<UI_Manager>().HUD.activeSelf);
        Assert.Equal("Dead", Player.myAnimator.currentState);
        Assert.Equal(score.ToString(), Over.mL_Score.text);
        Assert.Equal("BEST: " + score, Over.mL_HighScore.text);
        Assert.Contains("\"HighScore\":" + score, PlayerPrefs.GetString("Playerinfo"));
        // No coins were collected in the run, so the bar still needs the whole price of 250 and
        // shows the empty sprite.
        Assert.Equal("0", Over.mLabel_CoinsLabel.text);
        Assert.Equal("250", Over.UnlockLabel.text);
        Assert.Equal("progress_bar_button_empty", Over.mUI_UnlockButton.spriteName);
        Assert.True(Source("Menu").isPlaying);
        Assert.False(Source("Gameplay").isPlaying);

        // The window is timed: the Record sound is playing by 1.5 s, the first button has reached
        // its end position by 3.2 s while the third still waits, and by 4.7 s all buttons are in
        // place, the gift can be taken and the rate panel shows.
        Scene.Wait(1.5f);
        Assert.True(Source("Record").isPlaying);
        Assert.False(Over.mC_GiftCollider.enabled);
        Scene.Wait(1.7f);
        Assert.Equal(Over.mT_ButtonsTween[0].PositionsPoins[1], Over.mT_ButtonsTween[0].transform.position);
        Assert.Equal(Over.mT_ButtonsTween[2].PositionsPoins[0], Over.mT_ButtonsTween[2].transform.position);
        Assert.False(Get<RateAppManager>().rateAppPanel.activeSelf);
        Scene.Wait(1.5f);
        Assert.True(Over.mC_GiftCollider.enabled);
        Assert.All(Over.mT_ButtonsTween, button => Assert.Equal(button.PositionsPoins[1], button.transform.position));
        Assert.True(Get<RateAppManager>().rateAppPanel.activeSelf);
    }

    [Fact]
    public void LowerScoreKeepsTheRecord()
    {
        Start();
        RunToGameOver(2);
        int best = Get<IngameManager>().mI_Score;
        // Waits for the window to finish appearing before its Replay button is clicked.
        Scene.Wait(4);
        Scene.Click("GAME_OVER", "Replay");
        // Silences the first game over's Record sound, so a playing Record at the end can only
        // come from the second game over.
        Source("Record").Stop();
        Scene.Wait(1);
        Scene.Hit();
        // The character area is scaled to 1.2 shortly after the game over and returns to one
        // within 3 s.
        Assert.Equal(new Vector3(1.2f, 1.2f, 1), Over.mT_CharArea.transform.localScale);
        Scene.Wait(3);

        Assert.Equal(Vector3.one, Over.mT_CharArea.transform.localScale);
        Assert.Equal("BEST: " + best, Over.mL_HighScore.text);
        Assert.Equal(best, Game.mI_HighScore);
        Assert.False(Source("Record").isPlaying);
        Assert.False(Get<RateAppManager>().rateAppPanel.activeSelf);
    }

    [Fact]
    public void InterstitialOnTheSecondGameOverAndEveryThirdAfterWhileAdsAreOn()
    {
        Start();
        // Five game overs, each caught in its own Printed call; the interstitial is expected on
        // the 2nd and the 5th, that is, indexes 1 and 4.
        bool[] shown = Enumerable.Range(0, 5).Select(run => Printed(() =>
        {
            if (run == 0)
                Scene.Click("MAIN_MENU", "PlayGame");
            else
                Scene.Click("GAME_OVER", "Replay");
            Scene.Hit();
            Scene.Wait(1);
        }).Contains(" shown")).ToArray();
        Assert.Equal(new[] { false, true, false, false, true }, shown);

        Game.DisableAds();
        Assert.DoesNotContain(" shown", Printed(() =>
        {
            for (int run = 0; run < 3; run++)
            {
                Scene.Click("GAME_OVER", "Replay");
                Scene.Hit();
            }
        }));
    }

    [Fact]
    public void PromosGiveCoinsTheFirstRewardFiftyThenTen()
    {
        Start();
        RunToGameOver(1);
        Scene.Click("GAME_OVER", "TakePromo");
        // The first promo gives 50 coins and the second gives 10, so 60 in all, which fills the
        // bar to 60 / 250 = 0.24.
        Scene.Click("GAME_OVER", "TakePromo");
        Assert.Equal(60, Get<IngameManager>().mI_Coins);
        Assert.Equal("60", Over.mLabel_CoinsLabel.text);
        Scene.Wait(0.5f);
        Assert.Equal(60f / 250, Over.mT_CoinsFill.GetComponent<UISprite>().fillAmount, 3);
        Assert.False(Over.mC_GiftCollider.enabled);

        Over.giftType = PROMOTION_TYPE.RATE;
        Assert.Contains("Opened http://www.rate.example/rate/cs", Printed(() => Scene.Click("GAME_OVER", "TakePromo")));
        Assert.Equal(210, Game.mI_Money);
        Assert.True(Game.mB_Rated);
    }

    [Fact]
    public void WatchPromoStoresTheVideoRewardWhichTakesTheFirstReward()
    {
        Start();
        RunToGameOver(1);
        Over.giftType = PROMOTION_TYPE.WATCH;
        // A WATCH promo waits for the video, so FIRST_VIDEO changes only when ExecuteDelegate runs
        // the stored reward.
        Scene.Click("GAME_OVER", "TakePromo");
        Assert.Equal(0, GameManager.FIRST_VIDEO);

        Game.ExecuteDelegate();
        Assert.Equal(1, GameManager.FIRST_VIDEO);

        // The video has already taken the first reward of 50, so this gift gives only 10.
        Over.giftType = PROMOTION_TYPE.GIFT;
        Scene.Click("GAME_OVER", "TakePromo");
        Assert.Equal(10, Game.mI_Money);
    }

    [Fact]
    public void UnlockNewCharSpendsTheCoinsForTheNextCharacter()
    {
        Start();
        // 300 coins cover the 250 price, so the button shows the gift sprite and the unlock leaves
        // 50.
        Get<IngameManager>().AddMoney(300);
        RunToGameOver(1);
        Assert.Equal("progress_bar_button_gift", Over.mUI_UnlockButton.spriteName);
        Assert.True(Over.NewCharCollider.enabled);

        Scene.Click("GAME_OVER", "UnlockNewChar");

        Assert.Equal(50, Game.mI_Money);
        Assert.True(Game.GetUnlockedChar("Robot"));
        Assert.Equal(3, Game.unlockedChars);
        Assert.Equal("Robot", Player.myRenderer.sprite.name);
        Assert.Equal("Robot", Get<IngameManager>().mC_CurrentSprite.name);
        Assert.True(Source("Prize").isPlaying);
        Assert.True(Open(WINDOWSTYPES.UNLOCKED));
        Assert.False(Open(WINDOWSTYPES.GAME_OVER));
    }

    [Fact]
    public void UnlockPriceStepsUpAndNothingIsSpentOnceAllAreUnlocked()
    {
        Start();
        RunToGameOver(1);
        // Adds exactly the current price before each unlock, so the money returns to 0; the price
        // read after each unlock is the next one, from characterPrices index 3 on, ending at 1500.
        int[] prices = Enumerable.Range(0, 15).Select(unlock =>
        {
            Get<IngameManager>().AddMoney(GameManager.UNLOCK_MONEY);
            Over.UnlockNewChar();
            return GameManager.UNLOCK_MONEY;
        }).ToArray();
        Assert.Equal(Game.characterPrices.Skip(3).Append(1500), prices);
        Assert.Equal(0, Game.mI_Money);

        // All 17 characters are unlocked by now, so this unlock must spend none of the 2000.
        Get<IngameManager>().AddMoney(2000);
        Over.UnlockNewChar();
        Assert.Equal(2000, Game.mI_Money);
        Assert.Equal(17, Game.unlockedChars);
    }

    [Fact]
    public void GameOverButtonsLeadOn()
    {
        Start();
        RunToGameOver(1);
        int score = Get<IngameManager>().mI_Score;
        // Continue resumes the same run, so the score keeps growing from where it stopped.
        Scene.Click("GAME_OVER", "Continue");
        Assert.False(Open(WINDOWSTYPES.GAME_OVER));
        Assert.Equal("Run", Player.myAnimator.currentState);
        Scene.Wait(1);
        Assert.True(Get<IngameManager>().mI_Score > score + 5);

        Scene.Hit();
        Scene.Click("GAME_OVER", "Replay");
        Assert.True(Get<IngameManager>().mB_Running);
        Assert.Equal(0, Get<IngameManager>().mI_Score);

        Scene.Hit();
        Assert.Contains("Leaderboard opened", Printed(() => Scene.Click("GAME_OVER", "showLeaderboard")));
        Scene.Click("GAME_OVER", "OpenStore");
        Assert.True(Open(WINDOWSTYPES.SHOP));
        Assert.False(Open(WINDOWSTYPES.GAME_OVER));

        // Closing the shop returns to the main menu, where RunToGameOver clicks PlayGame again.
        Scene.Click("SHOP", "Close");
        RunToGameOver(1);
        Scene.Click("GAME_OVER", "OpenCharacterPick");
        Assert.True(Open(WINDOWSTYPES.PICK_CHARACTER));
        Assert.False(Open(WINDOWSTYPES.GAME_OVER));
    }
}
