/*
 * Drives a run by keys, mouse drags and touches and checks the player's lane and animator state,
 * then checks which entity gets the pointer callbacks. Each test starts the game, mostly clicks
 * PlayGame on the main menu, feeds input through Scene or the Input fields, and then reads the
 * PlayerController or the probe entities. Probes stacked at one point show that the sorting layer,
 * then the sorting order, picks the receiver, and that InputManager._3dHits switches the hit test
 * from 2D to 3D box colliders.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>
    /// The player starts in lane 1, so a left key gives lane 0 and a right key gives lane 2, while
    /// up and down keep the lane and change only the state.
    /// </summary>
    [Theory]
    [InlineData(KeyCode.LeftArrow, 0, "Run")]
    [InlineData(KeyCode.D, 2, "Run")]
    [InlineData(KeyCode.W, 1, "Jump")]
    [InlineData(KeyCode.DownArrow, 1, "Slide")]
    public void KeysMoveThePlayerInARun(KeyCode key, int lane, string state)
    {
        Start();
        Scene.Click("MAIN_MENU", "PlayGame");
        Scene.Key(key);
        Assert.Equal(lane, Player.mI_Lane);
        Assert.Equal(state, Player.myAnimator.currentState);
    }

    [Theory]
    [InlineData(240, 400, 140, 400, 0, "Run")]
    [InlineData(240, 400, 340, 400, 2, "Run")]
    [InlineData(240, 400, 240, 500, 1, "Jump")]
    [InlineData(240, 400, 240, 300, 1, "Slide")]
    [InlineData(240, 400, 280, 440, 1, "Run")]
    public void DragsLongerThanOffsetMoveThePlayer(float x1, float y1, float x2, float y2, int lane, string state)
    {
        Start();
        Scene.Click("MAIN_MENU", "PlayGame");
        Scene.Drag(x1, y1, x2, y2);
        Assert.Equal(lane, Player.mI_Lane);
        Assert.Equal(state, Player.myAnimator.currentState);
    }

    [Fact]
    public void TouchSwipeMovesThePlayerOnAPhone()
    {
        Start();
        Scene.Click("MAIN_MENU", "PlayGame");
        // Set after the menu click, so the click itself still uses the mouse and only the swipe is
        // read from the touches.
        Application.platform = RuntimePlatform.Android;
        foreach (Touch touch in new[] { new Touch { position = new Vector2(240, 400), phase = TouchPhase.Began },
                                        new Touch { position = new Vector2(100, 400), phase = TouchPhase.Moved } })
        {
            // Input.EndFrame empties the touches after each frame, so each touch is set again just
            // before the frame that has to see it.
            Input.touches = new[] { touch };
            Engine.Step(Scene.FrameTime);
        }
        // The touch moves 140 pixels to the left, so the player goes from lane 1 to lane 0.
        Assert.Equal(0, Player.mI_Lane);
    }

    [Fact]
    public void NoMoveOutsideARunNorPastTheEdge()
    {
        Start();
        // Before PlayGame no run is going, so the key leaves the player in lane 1.
        Scene.Key(KeyCode.A);
        Assert.Equal(1, Player.mI_Lane);

        Scene.Click("MAIN_MENU", "PlayGame");
        Scene.Key(KeyCode.A);
        // The first key has already reached lane 0, so this second left key tests the edge and the
        // lane must not go below 0.
        Scene.Key(KeyCode.LeftArrow);
        Assert.Equal(0, Player.mI_Lane);
        Assert.Equal(-2, Player.transform.position.x);
        Assert.Equal(-3, Player.transform.position.y);
    }

    /// <summary>
    /// Records, in order, which pointer callbacks the input code calls on this entity.
    /// </summary>
    class Probe : BaseEntity
    {
        public List<string> calls = new List<string>();
        public override void OnTouched(Vector3 position) { calls.Add("Touched"); }
        public override void OnDragged(Vector3 position) { calls.Add("Dragged"); }
        public override void OnDropped(Vector3 position) { calls.Add("Dropped"); }
        public override void OnClick() { calls.Add("Click"); }
    }

    // An entity at world (0, 2): the screen's point (240, 560); no sprite when the layer is null
    static Probe Entity(string layer, int order, bool box3d = false)
    {
        GameObject entity = new GameObject(layer + order);
        entity.transform.position = new Vector3(0, 2);
        if (layer != null)
        {
            SpriteRenderer sprite = entity.AddComponent<SpriteRenderer>();
            sprite.sortingLayerName = layer;
            sprite.sortingOrder = order;
        }
        if (box3d)
            entity.AddComponent<BoxCollider>();
        else
            entity.AddComponent<BoxCollider2D>();
        return entity.AddComponent<Probe>();
    }

    [Fact]
    public void TopmostSpriteByLayerThenOrderGetsTheTouch()
    {
        Start();
        // All four sit at one point: top, in the UI layer with order 0, must win over low in UI
        // with -2 and over below in Default even though below has the higher order 9, and unsorted
        // has no sprite.
        Probe unsorted = Entity(null, 0), below = Entity("Default", 9), low = Entity("UI", -2), top = Entity("UI", 0);

        // A drag that starts and ends at the same point is a press and release in place, so the
        // probe hit there is expected to get all four callbacks.
        Scene.Drag(240, 560, 240, 560);

        Assert.Equal(new[] { "Touched", "Dragged", "Click", "Dropped" }, top.calls);
        Assert.Empty(low.calls);
        Assert.Empty(below.calls);
        Assert.Empty(unsorted.calls);
    }

    [Fact]
    public void NoClickWhenThePressMissedTheEntity()
    {
        Start();
        Probe entity = Entity("UI", 1);

        // The press at y 100 is off the entity and only the release lands on it, so Touched and
        // Click must not be called.
        Scene.Drag(240, 100, 240, 560);

        Assert.Equal(new[] { "Dragged", "Dropped" }, entity.calls);
    }

    [Fact]
    public void ThreeDimensionalCollidersWhenAskedFor()
    {
        Start();
        // With this flag the 3D box is the one hit, even though the flat probe has the higher
        // sorting order, 9.
        Get<InputManager>()._3dHits = true;
        Probe flat = Entity("UI", 9), solid = Entity("UI", 1, true);

        Scene.Drag(240, 560, 240, 560);

        Assert.Equal(new[] { "Touched", "Dragged", "Click", "Dropped" }, solid.calls);
        Assert.Empty(flat.calls);
    }
}
