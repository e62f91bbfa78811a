using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that example/ builds, through the stand-in's host side, as a player would.</summary>
public class GameTests
{
    static GameTests() => Scenes.Register();

    static GameObject Find(string name) => Host.Find(name);
    static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
    static object Field(object owner, string name) =>
        owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    static void Touch(string name, TouchPhase phase, int finger = 0) => Host.Touch(finger, phase, Scenes.ScreenPoint(Find(name)).Value);

    static void Tap(string name)
    {
        Touch(name, TouchPhase.Began);
        Host.Frame();
        Touch(name, TouchPhase.Ended);
        Host.Frame();
    }

    /// <summary>Loads a scene with fresh preferences (the steering choice saved first) and runs it for some seconds.</summary>
    static void Play(int scene, float seconds = 2.1f, int steer = 0)
    {
        Host.Reset();
        PlayerPrefs.SetInt("SteerID", steer);
        Host.Load(scene);
        Host.Run(seconds);
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        Play(1, 2.02f);
        Assert.Equal("00 : 02", Get<TextMesh>("Timer").text);
    }
}
