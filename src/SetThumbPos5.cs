/*
 * Moves the first child back to its parent's origin whenever this object is enabled.
 */
using UnityEngine;

[System.Serializable]
public class SetThumbPos5 : MonoBehaviour
{
    public virtual void OnEnable()
    {
        transform.GetChild ( 0 ).localPosition = Vector3.zero;
    }
    public virtual void Main() {}
}
