/*
 * Turns mouse input (editor and Windows player) or touch input (other platforms) into one touched,
 * dragged or dropped action per frame. It raycasts from the main camera at that screen position
 * and passes the action to the BaseEntity on the hit object. With sorting-layer filtering on,
 * Update gathers all hits and picks the one whose SpriteRenderer has the highest layer rank, then
 * the highest sorting order. A touch sets the shared Touching flag, and a later drop on an entity
 * calls OnClick before OnDropped while that flag is set. Initialize fills mD_IDS; until it runs,
 * ranking uses Unity's own layer IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// This script puts user touch inputs on their appropriate functions.
/// Touch, Dragged, Dropped.
/// So the entity receives those actions accordingly.
/// </summary>

/// <example> How to Use
/// -First, attach a collider to an entity you want to receive touch inputs.
/// -Create and attach a script which extends BaseEntity to the gameObject along with the collider you have created.
/// -Now you can override all those OnTouched, OnDragged, OnDropped functions to what you preferred to do with it.
/// </example>
public class InputManager : Singleton<InputManager> {
    /// <summary>
    /// Filters and checks the element with a higher sorting layer number and a higher sorting order.
    /// </summary>
    public bool EnableSortingLayerCollision;

    /// <summary>
    /// When true and sorting filtering is on, ranking uses 3D Physics hits instead of 2D ones, and
    /// the result goes to the 3D handlers.
    /// </summary>
    public bool _3dHits = false;
    /// <summary>
    /// Working values of the ranking pass in Update; all three are reset before each pass.
    /// </summary>
    int topSortingLayer;
    int topSortingOrder;
    int indexOfTopSortingOrder;

    /// <summary>
    /// Parallel lists: entry i of the layer and order lists belongs to raw hit m_lHitIndexes[i].
    /// Hits without a SpriteRenderer are skipped, so the lists can be shorter than the hit array.
    /// </summary>
    List<int> m_lSortingLayerID = new List<int>();
    List<int> m_lSortingOrderArray = new List<int>();
    List<int> m_lHitIndexes = new List<int>();

    /// <summary>
    /// This array is for storing all the Sorting Layers used in the current scene.
    /// This is to tell the system that they are ordered appropriately.
    /// </summary>
    public List<string> SortingLayersID = new List<string>();

    /// <summary>
    /// This dictionary is for keeping track of ids of sortinglayers.
    /// This variable should be used instead of SortingLayersID
    /// </summary>
    public Dictionary<string, int> mD_IDS = new Dictionary<string, int>();

    /// <summary>
    /// Screen position of the latest press or move; a drop does not update it, so a drop reuses the
    /// last touched or dragged position.
    /// </summary>
    Vector2 InputPosition;

    protected InputManager () {

    }

    /// <summary>
    /// Method is called at the start.
    /// </summary>
    public void Initialize () {
        // A layer's rank is its position in SortingLayersID, e.g. ["Background","Units","UI"]
        // gives 0, 1, 2. A repeated name, or a second call to Initialize, makes Dictionary.Add
        // throw.
        int index = 0;
        //prefab변형 불가 임시처리
        foreach (var sSortingLayer in SortingLayersID) {
            mD_IDS.Add(sSortingLayer, index);
            index++;
        }

        // On the editor and Windows player, Initialize returns here and does not enable
        // multi-touch.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer) {
            return;
        }

        Input.multiTouchEnabled = true;
	}
    
	// Update is called once per frame
	void Update () {
        //기구현된 부분. 에디터에선 스크린좌표로 인식하므로, 마우스 좌표 입력부는 그대로 유지
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer) {
            // The Fire1 press is checked first, so on the press frame it wins over the held-button
            // check below.
            if (Input.GetButtonDown("Fire1")) {
                InputPosition = Input.mousePosition;
                UserBehavior = UserAction.UA_TOUCHED;
            }
            else if (Input.GetMouseButton(0)) {
                InputPosition = Input.mousePosition;
                UserBehavior = UserAction.UA_DRAGGED;
            }
            else if (Input.GetMouseButtonUp(0)) {
                UserBehavior = UserAction.UA_DROPED;
            }
        }
        else {
            // Each touch overwrites UserBehavior and InputPosition, so with several fingers the
            // last touch in the array decides the frame's action.
            foreach (var touch in Input.touches) {
                if (touch.phase == TouchPhase.Began) {
                    InputPosition = touch.position;
                    UserBehavior = UserAction.UA_TOUCHED;
                }
                else if (touch.phase == TouchPhase.Moved ||
                         touch.phase == TouchPhase.Stationary) {
                    InputPosition = touch.position;
                    UserBehavior = UserAction.UA_DRAGGED;
                }
                else if (touch.phase == TouchPhase.Ended ||
                         touch.phase == TouchPhase.Canceled) {
                    UserBehavior = UserAction.UA_DROPED;
                }
            }
        }


        if (UserBehavior != UserAction.UA_INACTIVE) {
            // Returning here skips the reset at the end, so the action stays pending until a main
            // camera exists.
            if (Camera.main == null) {
                Debug.Log("Theres no main camera");
                return;
            }

            // InputPosition becomes a Vector3 with z = 0. This world point, not the ray hit point,
            // is what the 2D and 3D handlers below pass to the entity.
            Vector3 MousePosition = Camera.main.ScreenToWorldPoint(InputPosition);

			rayTraced = Camera.main.ScreenPointToRay (InputPosition);
			if (EnableSortingLayerCollision)
				{
				hits2d = Physics2D.RaycastAll(rayTraced.origin, rayTraced.direction);
				if (_3dHits)
					hits = Physics.RaycastAll(rayTraced.origin, rayTraced.direction);
				}
			else
				hit2d = Physics2D.Raycast(rayTraced.origin, rayTraced.direction);
			

			int CaseHits = 2;

			switch (CaseHits){case 2:
				if (EnableSortingLayerCollision)
					{
					// In 3D mode the 2D hit count is not required. If there are no 3D hits, the
					// early return also skips the end-of-frame reset.
					if ((hits2d.Length > 0 || _3dHits))
						{
						if ( _3dHits && EnableSortingLayerCollision){
								if (hits.Length <= 0) return;
							}

							m_lSortingLayerID.Clear();
							m_lSortingOrderArray.Clear();
							m_lHitIndexes.Clear();

							// topSortingLayer starts at 0, so if no collected layer value is 0 or
							// above, no entry matches below and the fallback index 0 is used.
							// int.MinValue lets any sorting order, even a negative one, win.
							topSortingLayer = 0;
							topSortingOrder = int.MinValue;
							indexOfTopSortingOrder = 0;

							// If no hit has a SpriteRenderer, indexOfTopSortingOrder stays 0 and
							// the first raw hit is dispatched.
							component2D = null;

							if (_3dHits){
								for (int i = 0; i < hits.Length; i++) 
									{
										component2D = hits [i].transform.GetComponent<SpriteRenderer>();
										if (component2D == null)
											continue;
										m_lHitIndexes.Add(i);

										string key = component2D.sortingLayerName;
										// Names listed in SortingLayersID use their rank. Other
										// names fall back to Unity's sortingLayerID, which is a
										// different number space, so mixing both decides order by
										// raw value.
										if (mD_IDS.ContainsKey(key)) {
											m_lSortingLayerID.Add(mD_IDS[key]);
										} else {
											m_lSortingLayerID.Add(component2D.sortingLayerID);
										}

										m_lSortingOrderArray.Add(component2D.sortingOrder);
									}
							} else {
								for (int i = 0; i < hits2d.Length; i++) {
									component2D = hits2d [i].transform.GetComponent<SpriteRenderer>();
									if (component2D == null)
										continue;
									m_lHitIndexes.Add(i);

                                    string key = component2D.sortingLayerName;
                                    if (mD_IDS.ContainsKey(key)) {
                                        m_lSortingLayerID.Add(mD_IDS[key]);
                                    } else {
                                        m_lSortingLayerID.Add(component2D.sortingLayerID);
                                    }

									m_lSortingOrderArray.Add(component2D.sortingOrder);
								}
							}

							for (int i = 0; i < m_lSortingLayerID.Count; i++) {
								// Finds the largest layer value among the collected hits.
								if (m_lSortingLayerID[i] >= topSortingLayer ) {
									topSortingLayer = m_lSortingLayerID[i];
								}
							}

							// Example: layers [1,2,2], orders [5,3,7], hit indexes [0,2,3]. The
							// top layer is 2, the best order on it is 7, so raw hit 3 is chosen.
							for (int i = 0; i < m_lSortingOrderArray.Count; i++) {
								if (m_lSortingOrderArray [i] > topSortingOrder && 
									m_lSortingLayerID[i] == topSortingLayer) {
									topSortingOrder = m_lSortingOrderArray [i];
									indexOfTopSortingOrder = m_lHitIndexes[i];
								}
							}

							if (_3dHits)
								hit = hits[indexOfTopSortingOrder];
							else
								hit2d = hits2d[indexOfTopSortingOrder];

							// The chosen hit must still carry a collider before any handler runs.
							// If it has none, Touching is cleared instead.
							bool hitFound = false;
							if (_3dHits){
							if (hit.collider != null) hitFound = true;
							}
							else if (hit2d.collider != null) hitFound = true; 

							if (hitFound)
								{
									// In 3D mode the Touch3D/Dragged3D/Dropped3D handlers get the
									// 3D hit; otherwise the 2D Process overloads get the 2D hit.
									switch (UserBehavior)
									{
									case UserAction.UA_TOUCHED:
											if (_3dHits)
											Touch3D (hit, default(Ray), MousePosition);
											else
											ProcessTouch(hit2d, default(Ray), MousePosition);
									break;
									case UserAction.UA_DRAGGED:
											if (_3dHits)
												Dragged3D (hit, default(Ray), MousePosition);
											else
												ProcessDragged(hit2d, default(Ray), MousePosition);
									break;
									case UserAction.UA_DROPED:
											if (_3dHits)
												Dropped3D (hit, default(Ray), MousePosition);
											else
												ProcessDropped(hit2d, default(Ray), MousePosition);
									break;
									default:
											ProcessInput (hit2d, default(Ray), MousePosition);
										break;
									}
								} else 
									Touching=false;
						}
				} else if (hit2d.collider != null) {
					// Without sorting filtering, the single 2D Raycast hit goes straight to the
					// handlers. A frame with no collider clears Touching.
					switch (UserBehavior)
					{
					case UserAction.UA_TOUCHED:
						ProcessTouch(hit2d, default(Ray), MousePosition);
						break;
					case UserAction.UA_DRAGGED:
						ProcessDragged(hit2d, default(Ray), MousePosition);
						break;
					case UserAction.UA_DROPED:
						ProcessDropped(hit2d, default(Ray), MousePosition);
						break;
					default:
						ProcessInput (hit2d, default(Ray), MousePosition);
						break;
					}
				} else Touching=false;
				break;
				
			case 3:
				rayTraced = Camera.main.ScreenPointToRay (InputPosition);

				hit = UICamera.lastHit;

				if (hit.collider!=null) {
				switch (UserBehavior){
					case UserAction.UA_TOUCHED:
						ProcessTouch (hit, rayTraced);
						break;
				case UserAction.UA_DRAGGED:
					ProcessDragged(hit, rayTraced);
					break;
				case UserAction.UA_DROPED:
					ProcessDropped(hit, rayTraced);
					break;
				default:
					ProcessInput (hit, rayTraced);
					break;
					}
				}

				break;
				}
			// Clears the action so a frame with no new input dispatches nothing. A held mouse
			// button sets dragged again every frame.
			UserBehavior = UserAction.UA_INACTIVE;
		}
	}

    void ProcessInput (UnityEngine.RaycastHit hit, UnityEngine.Ray ray)
	{

	}

	/// <summary>
	/// This overload passes the collider's transform position rather than the hit point, and it
	/// does not touch the Touching flag.
	/// </summary>
	void ProcessTouch(UnityEngine.RaycastHit hit, UnityEngine.Ray ray)
	{
        GameObject collidedGameObject = hit.collider.transform.gameObject;
        
        BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();

		if (entity != null) {
			entity.OnTouched (hit.collider.transform.position);
		}

    }

	/// <summary>
	/// Passes the ray hit point to OnDragged.
	/// </summary>
	void ProcessDragged(UnityEngine.RaycastHit hit, UnityEngine.Ray ray)
	{
        GameObject collidedGameObject = hit.collider.transform.gameObject;

        BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();

		if (entity != null)	{
			entity.OnDragged(hit.point);
		}

	}

	void ProcessDropped(UnityEngine.RaycastHit hit, UnityEngine.Ray ray)
	{
        GameObject collidedGameObject = hit.collider.transform.gameObject;

        BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();

		if (entity != null) {
			entity.OnDropped(hit.point);
		}
	}

	void ProcessInput (UnityEngine.RaycastHit2D hit, UnityEngine.Ray ray = default(Ray)
                      , UnityEngine.Vector2 vec = default(Vector2) )
	{

	}
	/// <summary>
	/// Touching is set only when a BaseEntity is found, so touching an object without one never
	/// leads to OnClick.
	/// </summary>
	void Touch3D (UnityEngine.RaycastHit hit, UnityEngine.Ray ray = default(Ray)
                     , UnityEngine.Vector3 vec = default(Vector3) )
	{
		Transform collidedTransform = hit.collider.transform;

		if (collidedTransform == null) {
            return;
        }

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();
		if (entity != null) {
			Touching = true;
			entity.OnTouched (vec);
		}

	}

	/// <summary>
	/// Same flow as Touch3D for a 2D hit: reaches the object through hit.collider and passes the
	/// converted input point.
	/// </summary>
	void ProcessTouch(UnityEngine.RaycastHit2D hit, UnityEngine.Ray ray = default(Ray)
					 , UnityEngine.Vector2 vec = default(Vector2) )
	{

		Transform collidedTransform = hit.collider.transform;

		if (collidedTransform == null) {
			return;
		}

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();
		if (entity != null) {
			Touching = true;
			entity.OnTouched (vec);
		}

	}

	void Dragged3D (UnityEngine.RaycastHit hit, UnityEngine.Ray ray = default(Ray)
                   , UnityEngine.Vector3 vec = default(Vector3) )
	{
		// Reads hit.transform rather than hit.collider.transform.
		Transform collidedTransform = hit.transform;

		if (collidedTransform == null) {
            return;
        }

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();
		if (entity != null)	{
			entity.OnDragged (vec);
		}
	}

	void ProcessDragged(UnityEngine.RaycastHit2D hit, UnityEngine.Ray ray = default(Ray)
		                , UnityEngine.Vector2 vec = default(Vector2) )
	{
		Transform collidedTransform = hit.transform;

		if (collidedTransform == null) {
			return;
		}

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();
		if (entity != null)	{
			entity.OnDragged (vec);
		}
	}

	/// <summary>
	/// OnClick runs before OnDropped only while Touching is set. Touching is shared by all
	/// handlers, so a touch on one entity followed by a drop on another still calls OnClick on the
	/// second.
	/// </summary>
	void Dropped3D (UnityEngine.RaycastHit hit, UnityEngine.Ray ray = default(Ray)
                   , UnityEngine.Vector3 vec = default(Vector3))
	{
		Transform collidedTransform = hit.collider.transform;

		if (collidedTransform == null) {
            return;
        }

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();

		if (entity != null) {
			if (Touching)
				entity.OnClick ();

			Touching = false;
			entity.OnDropped (vec);
		}
	}

	/// <summary>
	/// 2D twin of Dropped3D with the same Touching and OnClick order.
	/// </summary>
	void ProcessDropped(UnityEngine.RaycastHit2D hit, UnityEngine.Ray ray = default(Ray)
                       , UnityEngine.Vector2 vec = default(Vector2))
	{
		Transform collidedTransform = hit.collider.transform;

		if (collidedTransform == null) {
			return;
		}

		GameObject collidedGameObject = collidedTransform.gameObject;

		BaseEntity entity = collidedGameObject.GetComponent<BaseEntity> ();

		if (entity != null) {
			if (Touching)
				entity.OnClick ();

			Touching = false;
			entity.OnDropped (vec);
		}
	}

	/// <summary>
	/// Raycast results kept as fields so Update's ranking and dispatch steps share them within a
	/// frame.
	/// </summary>
	SpriteRenderer component2D;
	RaycastHit hit;
	RaycastHit2D hit2d;
	RaycastHit2D[] hits2d;
	RaycastHit[] hits;


	Ray rayTraced;

	UserAction UserBehavior;

	System.TimeSpan ts;
	System.DateTime TouchBeganTime;
	System.DateTime TouchEndTime;

	/// <summary>
	/// Set by a touch that reached an entity. Cleared by a drop on an entity or by a frame whose
	/// raycast finds no collider.
	/// </summary>
	bool Touching = false;

	/// <summary>
	/// UA_INACTIVE is 0, so a fresh UserBehavior field starts inactive.
	/// </summary>
	enum UserAction {
		UA_INACTIVE = 0,
		UA_TOUCHED = 1,
		UA_DRAGGED = 2,
		UA_DROPED = 3,
	}
}
