using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

// One class, so that the tests take the engine's shared state in turn.
public class Jobs
{
    Dictionary<string, GameObject> scene;

    public Jobs()
    {
        Engine.Reset();
        scene = Scenes.Level();
        Play(0.05f);
    }

    static void Play(float seconds)
    {
        for (var i = (int)(seconds * 20 + 0.5f); i > 0; i--) Engine.Frame(0.05f);
    }

    void Meet(string a, string b)
    {
        Engine.Meet(scene[a], scene[b]);
        Play(0.05f);
    }

    T Get<T>(string name) => scene[name].GetComponent<T>();
    bool Active(string name) => scene[name].activeSelf;
    bool Gone(string name) => scene[name].destroyed;

    [Fact]
    public void CollectTheCandies()
    {
        Meet("Killer", "Candy1");
        Assert.False(Gone("Candy1"));
        Meet("Survivor", "Candy1");
        Assert.True(Gone("Candy1"));
        Assert.Equal("Осталось конфет: 1", Get<TMP_Text>("Counter").text);
        Assert.False(Gone("Door"));
        Meet("Survivor", "Candy2");
        Assert.True(Gone("Door"));
        Assert.True(Active("DoorSound"));
    }
}
