/*
 * Drives RateAppManager with simulated time and clicks, checking that its prompt fires after the
 * first and later delays and stops counting once the player rates, on both platforms and after a
 * restart.
 */
using UnityEngine;
using Xunit;

public class RateAppTests : GameTest
{
    [Fact]
    public void RatePromptCountsSecondsUntilRated()
    {
        Start();
        RateAppManager rate = Get<RateAppManager>();
        rate.firstPopupTimer = 5;
        rate.laterPopupTimer = 10;
        // 3.5 seconds falls short of the 5-second first delay; two more make 5.5, which is past
        // it.
        Scene.Wait(3.5f);
        Assert.False(rate.CheckTimer());
        Scene.Wait(2);
        Assert.True(rate.CheckTimer());

        rate.ShowPanel();
        Scene.Click("RateAppManager", "Later");
        Assert.False(rate.rateAppPanel.activeSelf);
        Scene.Wait(6.5f);
        Assert.False(rate.CheckTimer());
        Scene.Wait(4);
        Assert.True(rate.CheckTimer());

        Assert.Contains("Opened market://details?id=com.freerunner", Printed(() => Scene.Click("RateAppManager", "RateApp")));
        // Once the player has rated, the saved counter stays at zero, and it stays there after a
        // restart too.
        Scene.Wait(3);
        Assert.Equal(0, PlayerPrefs.GetInt("MinuteCounterKey"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("Opened itms-apps://itunes.apple.com/app/freerunner", Printed(() => Scene.Click("RateAppManager", "RateApp")));

        Start();
        Scene.Wait(3);
        Assert.Equal(0, PlayerPrefs.GetInt("MinuteCounterKey"));
    }
}
