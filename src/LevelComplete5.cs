/*
 * MonoBehaviour component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class LevelComplete5 : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
