/*
 * MonoBehaviour component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class ModeMenu5 : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
