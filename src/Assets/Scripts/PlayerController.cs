using UnityEngine;

/// <summary>
/// The runner: three lanes, a jump and a slide
/// </summary>
public class PlayerController : MonoBehaviour
{
    public SpriteRenderer myRenderer;
    public Animator myAnimator;

    /// <summary>
    /// Width of a lane in world units
    /// </summary>
    public float mF_LaneWidth;

    /// <summary>
    /// Seconds that a jump or a slide lasts
    /// </summary>
    public float mF_ActionTime = 0.6f;

    public int mI_Lane = 1;
    float mF_ActionLeft;

    /// <summary>
    /// Moves to a lane, none past the edge
    /// </summary>
    public void SetLane(int lane)
    {
        if (lane < 0 || lane > 2)
            return;

        mI_Lane = lane;
        transform.position = new Vector3((lane - 1) * mF_LaneWidth, transform.position.y, 0);
    }

    /// <summary>
    /// Jumps or slides, and runs again when it ends
    /// </summary>
    public void PlayAction(string state)
    {
        mF_ActionLeft = mF_ActionTime;
        myAnimator.Play(state);
    }

    void Update()
    {
        if (mF_ActionLeft > 0 && (mF_ActionLeft -= Time.deltaTime) <= 0)
            myAnimator.Play("Run");
    }

    /// <summary>
    /// Sent by the physics when the player hits an obstacle
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Singleton<IngameManager>.GetInstance().mB_Running)
            return;

        mF_ActionLeft = 0;
        myAnimator.Play("Dead");
        Singleton<IngameManager>.GetInstance().GameOver();
    }

    public void RevivePlayer()
    {
        mF_ActionLeft = 0;
        myAnimator.Play("Run");
    }
}
