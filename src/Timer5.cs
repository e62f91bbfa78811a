/*
 * Counts elapsed time up every frame and writes it as two-digit minutes and seconds on a TextMesh.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Timer5 : MonoBehaviour
{
    public float CurrTime;
    public TextMesh Timer;
    public bool PauseMenuActive;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        CurrTime += Time.deltaTime;
        // With CurrTime at 125.7, minutes is 2 and seconds is 5, shown as 02 : 05.
        float minutes = Mathf.Floor(CurrTime / 60);
        float seconds = Mathf.Floor(CurrTime % 60);
        Timer.text = minutes.ToString("00") + " : " + seconds.ToString("00");
    }

    public virtual void Main()
    {
    }
}
