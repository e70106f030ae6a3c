using UnityEngine;

/// <summary>
/// An entity that receives the touch inputs of InputManager
/// </summary>
public class BaseEntity : MonoBehaviour
{
    public virtual void OnTouched(Vector3 position)
    {
    }

    public virtual void OnDragged(Vector3 position)
    {
    }

    public virtual void OnDropped(Vector3 position)
    {
    }

    public virtual void OnClick()
    {
    }
}
