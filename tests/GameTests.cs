/*
 * Drives the game's scripts through the stubbed engine: each test builds a scene with Scenes,
 * steps whole 0.05 s frames and checks objects found by name in the returned map. Load resets the
 * engine's static state before building, so nothing carries over from an earlier test. Meet always
 * follows a touch with one frame so Update and coroutines can react before the asserts. The timed
 * tests check just before and just after the moment a change is expected.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests take the engine's shared state in turn.
public class GameTests
{
    Dictionary<string, GameObject> scene;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins in the level unless it calls
    /// Load(0).
    /// </summary>
    public GameTests() => Load(1);

    void Load(int n)
    {
        Engine.Reset();
        scene = n == 0 ? Scenes.Menu() : Scenes.Level();
        // One frame so every behaviour's Start has run before the test acts.
        Play(0.05f);
    }

    static void Play(float seconds)
    {
        // Rounds to the nearest frame count: Play(2.8f) gives 2.8 * 20 + 0.5 = 56.5, so 56 frames,
        // and Play(0.05f) gives 1.5, so one frame.
        for (var i = (int)(seconds * 20 + 0.5f); i > 0; i--) Engine.Frame(0.05f);
    }

    void Meet(string a, string b)
    {
        Engine.Meet(scene[a], scene[b]);
        Play(0.05f);
    }

    Vector2 Turn(string tag)
    {
        Meet("Killer", tag);
        return Get<Rigidbody2D>("Killer").velocity;
    }

    T Get<T>(string name) => scene[name].GetComponent<T>();
    string Shown(string name) => Get<Text>(name).text;
    bool Active(string name) => scene[name].activeSelf;
    bool Gone(string name) => scene[name].destroyed;
    float Facing(string name) => scene[name].transform.localScale.x;
    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException if the script never set that parameter.
    /// </summary>
    bool Param(string name, string parameter) => Get<Animator>(name).parameters[parameter];

    [Fact]
    public void WalkTheSurvivor()
    {
        Get<Survivor>("Survivor").speed = 2;
        Input.axes["Horizontal"] = -1;
        Input.axes["Vertical"] = 1;
        Play(0.05f);
        Assert.Equal(new Vector2(-2, 2), Get<Rigidbody2D>("Survivor").velocity);
        Assert.True(Get<AudioSource>("Survivor").enabled);
        Assert.False(Active("Breath"));
        Assert.Equal(-1, Facing("Survivor"));
        Assert.True(Param("Survivor", "Up"));
        Input.axes["Horizontal"] = 1;
        // Vertical 0.9 is expected to leave Up false where 1 set it true.
        Input.axes["Vertical"] = 0.9f;
        Play(0.05f);
        Assert.Equal(1, Facing("Survivor"));
        Assert.False(Param("Survivor", "Up"));
        Input.axes.Clear();
        Play(0.05f);
        Assert.False(Get<AudioSource>("Survivor").enabled);
        Assert.True(Active("Breath"));
    }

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

    [Fact]
    public void ShowTheFrameRate()
    {
        Engine.Frame(0.016f);
        // 1 / 0.016 is about 62.5, expected to show as 62.
        Assert.Equal("FPS: 62", Get<TMP_Text>("FPS").text);
        Input.key = KeyCode.Escape;
        Play(0.05f);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void EnemyPatrols()
    {
        // After Coldtracker1 the turns expected from LeftDown and RightUp change, and Coldtracker0
        // brings back the first RightUp turn.
        Assert.Equal(new Vector2(-1, 0), Turn("Behind"));
        Assert.Equal(-1, Facing("Killer"));
        Assert.Equal(new Vector2(0, -3), Turn("RightUp"));
        Assert.True(Param("Killer", "Down"));
        Assert.Equal(new Vector2(-3, 0), Turn("LeftDown"));
        Assert.False(Param("Killer", "Down"));
        Turn("Coldtracker1");
        Assert.Equal(new Vector2(0, 3), Turn("LeftDown"));
        Assert.True(Param("Killer", "Up"));
        Assert.Equal(new Vector2(-3, 0), Turn("RightUp"));
        Assert.False(Param("Killer", "Up"));
        Assert.Equal(new Vector2(3, 0), Turn("Behind"));
        Assert.Equal(1, Facing("Killer"));
        Turn("Coldtracker0");
        Assert.Equal(new Vector2(0, -3), Turn("RightUp"));
    }

    [Fact]
    public void EnemyCatchesTheSurvivor()
    {
        // A distinct x lets the assert below recognise the new object made at the killer's
        // position.
        scene["Killer"].transform.position = new Vector3 { x = 5 };
        Meet("Killer", "Survivor");
        Assert.True(Active("Scream"));
        Assert.True(Gone("Survivor"));
        Assert.Equal(5, Engine.objects[^1].transform.position.x);
        // Counted from the catch frame, the text is expected after 2.8 s and by 3.3 s, and the
        // reload request after 8.0 s and by 8.3 s.
        Play(2.8f);
        Assert.Equal("", Shown("CaughtText"));
        Play(0.5f);
        Assert.Equal("Пойман", Shown("CaughtText"));
        Play(4.7f);
        Assert.Null(SceneManager.requested);
        Play(0.3f);
        Assert.Equal(1, SceneManager.requested);
    }

    [Fact]
    public void LightZone()
    {
        Meet("Survivor", "LightZone");
        Assert.True(Active("Lamp"));
        // Part sends the exit message at once, so the lamp changes with no frame in between.
        Engine.Part(scene["Survivor"], scene["LightZone"]);
        Assert.False(Active("Lamp"));
        Meet("RIP", "LightZone");
        Engine.Part(scene["RIP"], scene["LightZone"]);
        // By the end the lamp is expected on, so the RIP zone's exit does not switch it off as the
        // survivor's did.
        Assert.True(Active("Lamp"));
    }

    [Fact]
    public void SwitchZone()
    {
        Meet("Survivor", "Switch");
        Assert.False(Active("Switch2"));
        Meet("Killer", "Switch");
        Assert.True(Active("Switch2"));
        Assert.False(Active("Switch"));
    }

    [Fact]
    public void FadeToTheLevel()
    {
        Load(0);
        Get<Sceneload>("Fader").FadeToLevel();
        Assert.True(Param("Fader", "fade"));
        // The level request is expected between 6.9 and 7.1 s after the fade starts.
        Play(6.9f);
        Assert.Null(SceneManager.requested);
        Play(0.2f);
        Assert.Equal(1, SceneManager.requested);
    }

    [Fact]
    public void MenuButton()
    {
        Load(0);
        Get<Buttom>("Button").FadeToLevel();
        Assert.True(Param("Button", "go"));
        Input.key = KeyCode.Escape;
        Play(0.05f);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void IntroText()
    {
        Play(2.9f);
        Assert.Equal("", Shown("Intro"));
        Play(0.15f);
        // At 3.05 s only one or two characters are expected, so the text appears gradually.
        Assert.InRange(Shown("Intro").Length, 1, 2);
        Play(0.3f);
        Assert.Equal("Беги!", Shown("Intro"));
        Play(2.8f);
        Assert.False(Gone("Intro"));
        Play(0.3f);
        Assert.True(Gone("Intro"));
    }

    [Fact]
    public void WinZone()
    {
        // The killer in the win zone is expected to start nothing; the timings below count from
        // the survivor's last Meet.
        Meet("Killer", "WinZone");
        Play(4);
        Assert.Equal("", Shown("WinText"));
        Meet("Survivor", "WinZone");
        Engine.Part(scene["Survivor"], scene["WinZone"]);
        Meet("Survivor", "WinZone");
        Play(2.6f);
        Assert.Equal("", Shown("WinText"));
        Play(0.7f);
        Assert.Equal("Свобода", Shown("WinText"));
        Play(2.6f);
        Assert.Null(SceneManager.requested);
        Play(0.5f);
        Assert.Equal(0, SceneManager.requested);
    }
}
