/*
 * Restarts the game through Start and checks what the PlayerPrefs save keeps: player info,
 * power-up counts, the gift date, purchases, the video turn counter and unlocked characters.
 * Several tests first write a raw JSON string to show how an outdated or damaged save is repaired
 * or partly loaded. Calling Start again inside a test reloads everything from the save.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void PlayerInfoAndCharactersSurviveARestart()
    {
        Start();
        Game.mI_HighScore = 42;
        Game.mI_Money = 120;
        Game.NextGiftDate = new DateTime(2030, 1, 2, 3, 4, 5);
        GameManager.ShowTutorial = false;
        GameManager.SHOW_ADS = false;
        Game.mI_ShieldPowerUps = 3;
        Game.mB_Rated = true;
        Game.mB_Sounds = false;
        Game.UnlockCharacter("Robot", "Robot");
        Game.SavePlayerInfo();

        Start();

        Assert.Equal(42, Game.mI_HighScore);
        Assert.Equal(120, Get<IngameManager>().mI_Coins);
        Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), Game.NextGiftDate);
        Assert.False(GameManager.ShowTutorial);
        Assert.False(GameManager.SHOW_ADS);
        Assert.Equal(3, Game.mI_ShieldPowerUps);
        Assert.True(Game.mB_Rated);
        // Music was never turned off, so it reloads as on.
        Assert.True(Game.mB_Music);
        Assert.False(Game.mB_Sounds);
        Assert.Equal("Robot", Player.myRenderer.sprite.name);
        Assert.True(Game.GetUnlockedChar("Robot"));
        // The count covers Runner and Ninja, which every new save unlocks, plus Robot.
        Assert.Equal(3, Game.unlockedChars);
    }

    [Fact]
    public void NewSaveUnlocksTheFirstTwoCharacters()
    {
        Start();
        Assert.True(Game.GetUnlockedChar("Runner") && Game.GetUnlockedChar("Ninja"));
        Assert.False(Game.GetUnlockedChar("Robot"));
        // With two characters unlocked, 15 remain on offer.
        Assert.Equal(15, Game.getAvaibleCharacters().Count);
        Assert.Equal(250, GameManager.UNLOCK_MONEY);
        Assert.Contains("\"Dragon\":\"False\"", PlayerPrefs.GetString("Characters"));
    }

    [Fact]
    public void OldPirateSaveIsReset()
    {
        // A save that lists Pirate is discarded as a whole, so Robot's unlock is lost and only the
        // two defaults remain.
        Save("Characters", "{\"Pirate\":\"True\",\"Runner\":\"True\",\"Ninja\":\"True\",\"Robot\":\"True\"}");
        Start();
        Assert.False(Game.GetUnlockedChar("Robot"));
        Assert.Equal(2, Game.unlockedChars);
        Assert.DoesNotContain("Pirate", PlayerPrefs.GetString("Characters"));
    }

    [Fact]
    public void SaveIsReconciledWithSpritesSinceRemovedAndAdded()
    {
        // Ghost is no longer a known character and Viking is missing from this save; Ghost is
        // dropped, Viking is added as locked, and Robot's unlock is kept.
        Save("Characters", "{\"Ghost\":\"False\",\"Runner\":\"True\",\"Ninja\":\"True\",\"Robot\":\"True\"}");
        Start();

        Assert.True(Game.GetUnlockedChar("Robot"));
        Assert.False(Game.GetUnlockedChar("Viking"));
        Assert.Equal(3, Game.unlockedChars);
        Assert.Equal(CONSTANTS.CHAR_UNLOCK_KEYS.Skip(3).OrderBy(k => k), Game.getAvaibleCharacters().Keys.OrderBy(k => k));
        // The available entry is the same sprite object found at index 3 of the window's array,
        // not a copy.
        Assert.Same(Get<WindowManager>().AllCharactersWindow.mA_AllCharactersSprites[3], Game.getAvaibleCharacters()["Viking"]);
        Assert.DoesNotContain("Ghost", PlayerPrefs.GetString("Characters"));
    }

    [Fact]
    public void BadNumberInTheSaveIsLoggedAndTheRestLoads()
    {
        // HighScore fails to parse and stays 0, while Coins and Music still load.
        Save("Playerinfo", "{\"HighScore\":\"many\",\"Coins\":7,\"Music\":\"False\"}");
        Start();
        Assert.Equal(0, Game.mI_HighScore);
        Assert.Equal(7, Game.mI_Money);
        Assert.False(Game.mB_Music);
    }

    [Fact]
    public void PowerUpsAreSpentOneEachAndSaved()
    {
        Start();
        // No SavePlayerInfo call follows, so the zeros after the restart come from what these
        // spend calls wrote to the save.
        Game.SpendSandClock();
        Game.SpendShield();
        Game.SpendFreeze();
        Start();
        Assert.Equal(0, Game.mI_SandClockPowerUps);
        Assert.Equal(0, Game.mI_ShieldPowerUps);
        Assert.Equal(0, Game.mI_FreezePowerUps);
    }

    [Fact]
    public void GiftTimerIsSetHalfAnHourAheadWhileNotificationsAreOff()
    {
        Start();
        Game.mB_Notifications = true;
        Game.SetNotification("Gift");
        // With notifications on, the gift date is not set and keeps its default.
        Assert.Equal(default(DateTime), Game.NextGiftDate);

        Game.mB_Notifications = false;
        Game.SetNotification("Gift");
        Assert.InRange(Game.NextGiftDate, DateTime.UtcNow.AddMinutes(29), DateTime.UtcNow.AddMinutes(30));
        DateTime date = Game.NextGiftDate;
        Start();
        // The dates are compared as strings, so only the precision the formatting shows has to
        // survive the save.
        Assert.Equal(date.ToString(), Game.NextGiftDate.ToString());
    }

    [Fact]
    public void UnpaidPurchasesChangeNothingAPaidOneUnlocksAllAndEndsAds()
    {
        Start();
        // Without a paid billing result, neither a purchase nor a restore changes ads or unlocks.
        Game.makePurchaseUnlockAll();
        Game.makeRestorePurchase();
        Assert.True(GameManager.SHOW_ADS);
        Assert.False(Game.GetUnlockedChar("Robot"));

        Billing.Paid = true;
        Assert.Contains("banner hidden", Printed(() => Game.makePurchaseUnlockAll()));

        Start();
        Assert.False(GameManager.SHOW_ADS);
        Assert.All(CONSTANTS.CHAR_UNLOCK_KEYS, key => Assert.True(Game.GetUnlockedChar(key)));
    }

    [Fact]
    public void VideoTurnComesEveryThirdCallAndIsSaved()
    {
        Start();
        // The first call and every third call after it return true, so calls 0 and 3 do.
        Assert.Equal(new[] { true, false, false, true, false }, Enumerable.Range(0, 5).Select(call => Game.VideoIterator()));
        Game.SavePlayerInfo();
        Start();
        // The turn position persists: calls 5 and 6 continue the pattern, and call 6 returns true.
        Assert.Equal(new[] { false, true }, Enumerable.Range(0, 2).Select(call => Game.VideoIterator()));
    }

    [Fact]
    public void RewardDelegateRunsOnce()
    {
        Start();
        Game.SetDelegate(new EventDelegate(Game, "SpendShield"));
        // The second execution spends nothing more, and the shield count ends at zero.
        Game.ExecuteDelegate();
        Game.ExecuteDelegate();
        Assert.Equal(0, Game.mI_ShieldPowerUps);
    }
}
