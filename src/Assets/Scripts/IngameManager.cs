using UnityEngine;

/// <summary>
/// The run: score, coins and the player's moves
/// </summary>
public class IngameManager : Singleton<IngameManager>
{
    public Sprite mC_CurrentSprite;
    public Sprite mC_DefaultSprite;
    public PlayerController playerController;

    public int mI_Score;
    public int mI_HighScore;
    public int mI_Coins;
    public int mI_PrevMoney;

    /// <summary>
    /// World units run each second; the score is the distance run
    /// </summary>
    public float mF_Speed = 10;
    public bool mB_Running;

    float mF_Distance;

    protected IngameManager() { }

    /// <summary>
    /// The world's size on screen: the player's lanes split its width in three
    /// </summary>
    public void CalculateResolution()
    {
        float height = Camera.main.orthographicSize * 2f;
        float width = height * Screen.width / Screen.height;
        playerController.mF_LaneWidth = width / 3f;
    }

    /// <summary>
    /// At load the player waits behind the main menu, else a run starts
    /// </summary>
    public void Initialize(bool atLoad)
    {
        mI_HighScore = Singleton<GameManager>.GetInstance().mI_HighScore;
        mI_Coins = Singleton<GameManager>.GetInstance().mI_Money;

        if (atLoad)
        {
            playerController.myAnimator.Play("Idle");
            return;
        }

        mI_PrevMoney = mI_Coins;
        playerController.myAnimator.Play("Run");
        Run();
    }

    void Run()
    {
        mB_Running = true;
        Singleton<UI_Manager>.GetInstance().SetState(true);
        Singleton<SwapAudio>.GetInstance().Stop("Menu");
        Singleton<SwapAudio>.GetInstance().Play("Gameplay", true);
    }

    void Update()
    {
        if (!mB_Running)
            return;

        mF_Distance += mF_Speed * Time.deltaTime;
        mI_Score = (int)mF_Distance;
    }

    public void UserAction(MOVEMENT movement)
    {
        if (!mB_Running)
            return;

        switch (movement)
        {
            case MOVEMENT.LEFT:
                playerController.SetLane(playerController.mI_Lane - 1);
                break;
            case MOVEMENT.RIGHT:
                playerController.SetLane(playerController.mI_Lane + 1);
                break;
            case MOVEMENT.UP:
                playerController.PlayAction("Jump");
                break;
            case MOVEMENT.DOWN:
                playerController.PlayAction("Slide");
                break;
        }
    }

    public void AddMoney(int amount)
    {
        mI_Coins += amount;
        Singleton<GameManager>.GetInstance().UpdateMoney(mI_Coins);
    }

    public void SpendMoney(int amount)
    {
        mI_Coins -= amount;
        Singleton<GameManager>.GetInstance().UpdateMoney(mI_Coins);
    }

    /// <summary>
    /// Score 0, the player back in the middle lane and alive
    /// </summary>
    public void ResetWorld()
    {
        mI_Score = 0;
        mF_Distance = 0;
        playerController.SetLane(1);
        playerController.RevivePlayer();
    }

    /// <summary>
    /// After a death the run goes on, its score kept
    /// </summary>
    public void ContinueGame()
    {
        Run();
    }

    /// <summary>
    /// The player died: the run stops and the game over window shows
    /// </summary>
    public void GameOver()
    {
        mB_Running = false;
        Singleton<UI_Manager>.GetInstance().SetState(false);
        Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.GAME_OVER);
    }
}
