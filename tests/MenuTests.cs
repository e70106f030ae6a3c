/*
 * Checks the main menu and options windows: what the first frame of a start shows and plays, the
 * play button's press and release, the reset of the world on a later play, which windows open over
 * the menu and which replace it, and the music and sound switches, including how they are kept
 * across a restart. Each test uses its own PlayerPrefs file, so a second Start in a test loads
 * what the first one saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartLoadsTheGameBehindTheMainMenu()
    {
        Start();

        Assert.True(GameManager.HasFinishedLoading);
        Assert.True(Open(WINDOWSTYPES.MAIN_MENU));
        Assert.False(Open(WINDOWSTYPES.GAME_OVER));
        Assert.Equal(new Vector3(2, 2, 1), Game.SplashScreen.transform.localScale);
        Assert.True(Source("Menu").isPlaying && Source("Menu").loop);
        Assert.Equal(0.88f, Source("Menu").volume, 3);
        Assert.Equal(0.8f, Source("Prize").volume, 3);
        Assert.Equal("Idle", Player.myAnimator.currentState);
        Assert.False(Get<IngameManager>().mB_Running);
    }

    [Fact]
    public void PlayButtonTweensWhenPressedAndStartsARun()
    {
        Start();
        MainMenuWindow menu = Window<MainMenuWindow>(WINDOWSTYPES.MAIN_MENU);
        // Lets the menu's opening tweens finish, since the play button can only tween after that.
        Scene.Wait(1.5f);
        Assert.True(menu.PlayButton.CanTween);
        Assert.Equal(Vector3.one, menu.LogoTween.transform.localScale);
        Assert.Equal(menu.ButtonsLeTween[2].PositionsPoins[1], menu.ButtonsLeTween[2].transform.position);

        // The press at screen point (240, 320) lands on the play button; the press only starts its
        // tweener, and the release on the next frame starts the run.
        Input.SetMouse(new Vector3(240, 320), true);
        Engine.Step(Scene.FrameTime);
        Assert.True(menu.PlayButton.myTweener.enabled);
        Input.SetMouse(new Vector3(240, 320), false);
        Engine.Step(Scene.FrameTime);

        Assert.False(Open(WINDOWSTYPES.MAIN_MENU));
        Assert.True(Get<IngameManager>().mB_Running);
        Assert.True(Get<UI_Manager>().HUD.activeSelf);
        Assert.True(Source("Gameplay").isPlaying);
        Assert.False(Source("Menu").isPlaying);
    }

    [Fact]
    public void LaterPlayDespawnsAndResetsTheWorld()
    {
        Start();
        RunToGameOver(1);
        Scene.Click("GAME_OVER", "OpenStore");
        Scene.Click("SHOP", "Close");
        Assert.True(Open(WINDOWSTYPES.MAIN_MENU));
        // Makes dirty state on purpose, a live obstacle from the pool and the player in lane 0, so
        // the next PlayGame has to clear both.
        GameObject obstacle = Get<EntityManager>().mA_Pool[0];
        obstacle.SetActive(true);
        Player.SetLane(0);

        Scene.Click("MAIN_MENU", "PlayGame");

        Assert.False(obstacle.activeSelf);
        Assert.Equal(0, Get<IngameManager>().mI_Score);
        Assert.Equal(1, Player.mI_Lane);
        Assert.Equal("Run", Player.myAnimator.currentState);
    }

    [Fact]
    public void MenuOpensOptionsOverItAndCharactersInsteadOnlyOnceLoaded()
    {
        // Without the first frame, loading has not finished, so PlayGame is expected not to start
        // a run.
        Load();
        Scene.Click("MAIN_MENU", "PlayGame");
        Assert.False(Get<IngameManager>().mB_Running);

        Start();
        Scene.Click("MAIN_MENU", "OpenOptions");
        Assert.True(Open(WINDOWSTYPES.OPTIONS));
        Assert.True(Open(WINDOWSTYPES.MAIN_MENU));

        // Unlike the options window, which opens over the menu, the character choice opens the
        // shop and closes the menu.
        Scene.Click("MAIN_MENU", "OpenCharSelection");
        Assert.True(Open(WINDOWSTYPES.SHOP));
        Assert.False(Open(WINDOWSTYPES.MAIN_MENU));
    }

    [Fact]
    public void OptionsFlipMusicAndSoundsSaveThemAndHide()
    {
        Start();
        Scene.Click("MAIN_MENU", "OpenOptions");
        Scene.Wait(0.5f);
        OptionsWindow options = Window<OptionsWindow>(WINDOWSTYPES.OPTIONS);
        Assert.Equal("music_on", options.MusicButton.spriteName);
        Assert.Equal("sound_on", options.Sound.normalSprite);

        // With music and sounds off, every music source, including Record, is set to volume 0, and
        // the choice is written into the Playerinfo save.
        Scene.Click("OPTIONS", "TurnMusic");
        Scene.Click("OPTIONS", "TurnSounds");
        Assert.Equal("music_off", options.Music.pressedSprite);
        Assert.Equal("sound_off", options.SoundsButton.spriteName);
        Assert.Equal(0, Source("Menu").volume);
        Assert.Equal(0, Source("Record").volume);
        Assert.Contains("\"Music\":\"False\"", PlayerPrefs.GetString("Playerinfo"));

        // Turning the music back on restores 0.88, the same volume the menu music has at start.
        Scene.Click("OPTIONS", "TurnMusic");
        Assert.Equal("music_on", options.MusicButton.spriteName);
        Assert.Equal(0.88f, Source("Gameplay").volume, 3);

        // The options window takes between 0.2 s and 0.4 s to hide before the menu is left alone.
        Scene.Click("OPTIONS", "StartHiding");
        Scene.Wait(0.2f);
        Assert.True(Open(WINDOWSTYPES.OPTIONS));
        Scene.Wait(0.2f);
        Assert.False(Open(WINDOWSTYPES.OPTIONS));
        Assert.True(Open(WINDOWSTYPES.MAIN_MENU));
    }

    [Fact]
    public void OptionsTurnedOffStayOffAfterARestart()
    {
        Start();
        Scene.Click("MAIN_MENU", "OpenOptions");
        Scene.Click("OPTIONS", "TurnMusic");
        Scene.Click("OPTIONS", "TurnSounds");

        // The second Start loads the file the first one saved, so both switches stay off; the
        // Snowball source at volume 0 shows that the sounds stayed off too.
        Start();
        Scene.Click("MAIN_MENU", "OpenOptions");

        Assert.Equal("music_off", Window<OptionsWindow>(WINDOWSTYPES.OPTIONS).MusicButton.spriteName);
        Assert.Equal("sound_off", Window<OptionsWindow>(WINDOWSTYPES.OPTIONS).SoundsButton.spriteName);
        Assert.Equal(0, Source("Menu").volume);
        Assert.Equal(0, Source("Snowball").volume);
    }
}
