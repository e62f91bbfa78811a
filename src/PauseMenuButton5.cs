using UnityEngine;

/// <summary>
/// Counts the time the level takes, as whole Minutes and the rest in Seconds, until another menu
/// (the level-complete menu) sets OtherMenuActive.
/// </summary>
[System.Serializable]
public class PauseMenuButton5 : MonoBehaviour
{
    public int Minutes;
    public float Seconds;
    public bool OtherMenuActive;
    public virtual void Update()
    {
        if (OtherMenuActive) return;
        Seconds += Time.deltaTime;
        if (Seconds >= 60)
        {
            Seconds -= 60;
            Minutes = Minutes + 1;
        }
    }
    public virtual void Main() {}
}
