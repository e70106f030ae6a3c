/*
 * Turns mouse, keyboard or touch input into one swipe direction per gesture and hands it to the
 * IngameManager singleton. Each frame, Update records the pointer phase in UserBehavior and
 * InputPosition, then processes it and resets it to inactive. The drag step calls Swipe, which
 * compares the start and current positions against Offset. The shared fields Touch_BeganPosition
 * and moved make sure only one direction is sent per press. Keys send a direction straight away.
 */
using UnityEngine;

public class INPUT : MonoBehaviour {

	#region enumeradores
	public enum UserAction { 
		UA_INACTIVE,
		UA_TOUCHED, 
		UA_DRAGGED,
		UA_DROPED 
	};
	#endregion
	
	#region variables
	/// <summary>
	/// Latest pointer position in screen coordinates, carried from the polling step to the
	/// processing step of the same frame.
	/// </summary>
	private Vector2 InputPosition;
	public UserAction UserBehavior;
	
	/// <summary>
	/// Per-axis distance the drag must reach, on either axis, before a swipe is sent.
	/// </summary>
	public Vector2 Offset;
	
	public Vector3 Touch_BeganPosition;
	public Vector3 Touch_DragPosition;
	public Vector3 Touch_DropPosition;
	
	/// <summary>
	/// Set once a swipe fires and cleared on release, so one press yields at most one direction.
	/// </summary>
	private bool moved = false;
	#endregion
	void Update()
	{
       
       
      if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer){
           if(Input.GetButtonDown("Fire1"))
	       {
	           InputPosition = Input.mousePosition;
	           UserBehavior = UserAction.UA_TOUCHED;
	       }
	       else if(Input.GetMouseButton(0))
	       {
	           InputPosition = Input.mousePosition;
	           UserBehavior = UserAction.UA_DRAGGED;
	       }
	       else if(Input.GetMouseButtonUp(0))
	       {
	           UserBehavior = UserAction.UA_DROPED;
	       }

            // Key presses skip the distance check and send a direction at once, on top of any
            // mouse gesture.
            if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
                Swipe(MOVEMENT.LEFT);
            }else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
                Swipe(MOVEMENT.RIGHT);
            }else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
                Swipe(MOVEMENT.UP);
            }else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
                Swipe(MOVEMENT.DOWN);
            }
        }

        else {
            // With several touches, the last one in the array sets UserBehavior for this frame.
            foreach(Touch touch in Input.touches) {
                if(touch.phase == TouchPhase.Began) {
                    InputPosition = touch.position;
                    UserBehavior = UserAction.UA_TOUCHED;
                }else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
                    InputPosition = touch.position;
                    UserBehavior = UserAction.UA_DRAGGED;
                }else if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
                    UserBehavior = UserAction.UA_DROPED;
                }
            }
        }
        
        // Si existe accion, entonces se procesa
        if(UserBehavior != UserAction.UA_INACTIVE)
        {
            // No existe camara
            if(Camera.main == null){
                Debug.Log("Theres no main camera");
                // This returns before the reset at the end, so UserBehavior keeps its value.
                return;
            }
            switch(UserBehavior)
            {
                case UserAction.UA_TOUCHED:
                    // primer toque en pantalla
                    Touch_BeganPosition = InputPosition;
                    break;
                case UserAction.UA_DRAGGED:
                    // posición intermedia, mientras el dedo siga en la pantalla
                    Touch_DragPosition = InputPosition;
                    Swipe();
                    break;
                case UserAction.UA_DROPED:
                    // desde que el dedo suelta la pantalla hasta que se resetea
                    Touch_DropPosition = Touch_DragPosition;
                    moved = false;
                    // Zeroing Touch_BeganPosition marks that no gesture is in progress until the
                    // next press.
                    Touch_BeganPosition = Touch_DragPosition = Touch_DropPosition = Vector3.zero;
                    break;
            }
            // Reset de las acciones
            UserBehavior = UserAction.UA_INACTIVE;
        }
    }

    private void Swipe() {
        // A zero start means no gesture is in progress, or a swipe already fired. A press exactly
        // at the screen origin also counts as no start.
        if(Touch_BeganPosition == Vector3.zero)
            return;
        float rangeTouchesInX = Math2D.GetRange(Touch_BeganPosition.x, Touch_DragPosition.x);
        float rangeTouchesInY = Math2D.GetRange(Touch_BeganPosition.y, Touch_DragPosition.y);
        if(rangeTouchesInX >= Offset.x || rangeTouchesInY >= Offset.y) {
            if(!moved) {
                // Ties go to the horizontal branch. For example, with Offset (50,50), a start of
                // (100,100) and a drag to (100,180), if GetRange gives 80 on Y and 0 on X, the Y
                // branch runs. The start y is lower, so UP is sent, since screen y grows upward.
                if(rangeTouchesInY > rangeTouchesInX) {
                    if(Touch_BeganPosition.y > Touch_DragPosition.y) {
                        Singleton<IngameManager>.GetInstance().UserAction(MOVEMENT.DOWN);
                        moved = true;
                    }else {
                        Singleton<IngameManager>.GetInstance().UserAction(MOVEMENT.UP);
                        moved = true;
                    }
                }else {
                    if(Touch_BeganPosition.x > Touch_DragPosition.x) {
                        Singleton<IngameManager>.GetInstance().UserAction(MOVEMENT.LEFT);
                        moved = true;
                    }else {
                        Singleton<IngameManager>.GetInstance().UserAction(MOVEMENT.RIGHT);
                        moved = true;
                    }
                }
                // Clearing the start makes later drag frames of the same press return early.
                Touch_BeganPosition = Touch_DragPosition = Touch_DropPosition = Vector3.zero;
            }
        }
    }

    private void Swipe(MOVEMENT dir) {
        Singleton<IngameManager>.GetInstance().UserAction(dir);
    }
}
