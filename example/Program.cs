// The host's part: Scenes builds the two scenes as the scene files would, Program plays one fixed run.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and returns its objects keyed by name, the map through which Program
/// and the tests reach them.
/// </summary>
public static class Scenes
{
    static Dictionary<string, GameObject> scene;

    /// <summary>
    /// A second object with the same name replaces the first in the map, while both stay in
    /// Engine.objects.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag, activeSelf = active };
        scene[name] = o;
        return o;
    }

    /// <summary>
    /// Engine.Touch hands each side the other's Collider2D, so an object without one would pass
    /// null to the trigger handlers.
    /// </summary>
    static GameObject Zone(string name, string tag = "Untagged") => Obj(name, tag).AddComponent<Collider2D>().gameObject;

    static GameObject Body(string name, string tag)
    {
        var o = Zone(name, tag);
        o.AddComponent<Animator>();
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    static Text Message(string name, string text)
    {
        var message = Obj(name).AddComponent<Text>();
        message.text = text;
        return message;
    }

    // Scene 0: the menu, whose button's click calls FadeToLevel on both.
    public static Dictionary<string, GameObject> Menu()
    {
        scene = new();
        Obj("Fader").AddComponent<Animator>().gameObject.AddComponent<Sceneload>();
        Obj("Button").AddComponent<Animator>().gameObject.AddComponent<Buttom>();
        return scene;
    }

    // Scene 1: the level.
    public static Dictionary<string, GameObject> Level()
    {
        scene = new();
        var player = Body("Survivor", "Player");
        player.AddComponent<AudioSource>();
        player.AddComponent<Survivor>().Sound = Obj("Breath");

        var counter = Obj("Counter").AddComponent<Counter>();
        // Engine.Set writes a non-public field by reflection, so the name string must match the
        // field exactly.
        Engine.Set(counter, "counter", counter.gameObject.AddComponent<TMP_Text>());
        counter.Candies = 2;
        counter.door = Obj("Door");
        counter.Sound = Obj("DoorSound", active: false);
        foreach (var name in new[] { "Candy1", "Candy2" })
            Engine.Set(Zone(name).AddComponent<Candy>(), "Counter", counter);

        var killer = Body("Killer", "Killer").AddComponent<Killer>();
        killer.scene = 1;
        killer.Gamer = player;
        killer.RIP = Zone("RIP", "RIP");
        killer.Sound = Obj("Scream", active: false);
        killer.TextGameObject = Message("CaughtText", "Пойман");
        // Each of these zones is named after its tag, which is how the Touch calls in Program find
        // them.
        foreach (var tag in new[] { "Behind", "RightUp", "LeftDown", "Coldtracker0", "Coldtracker1" }) Zone(tag, tag);

        Zone("LightZone").AddComponent<Light>().light = Obj("Lamp", active: false);
        var off = Zone("Switch").AddComponent<Off>();
        off.my = off.gameObject;
        off.trg = Obj("Switch2", active: false);

        var win = Zone("WinZone").AddComponent<Win>();
        win.TextGameObject = Message("WinText", "Свобода");
        var intro = Message("Intro", "Беги!");
        intro.gameObject.AddComponent<Textprinting>().TextGameObject = intro;
        var fps = Obj("FPS").AddComponent<FPS>();
        Engine.Set(fps, "counter", fps.gameObject.AddComponent<TMP_Text>());
        return scene;
    }
}

public static class Program
{
    /// <summary>
    /// Each frame advances this many seconds, so Play(8) runs about 160 frames.
    /// </summary>
    const float Step = 0.05f;
    static Dictionary<string, GameObject> scene;
    static readonly Dictionary<string, string> seen = new();

    public static void Main()
    {
        Load(0);
        Play(Step);
        Console.WriteLine("click");
        scene["Fader"].GetComponent<Sceneload>().FadeToLevel();
        scene["Button"].GetComponent<Buttom>().FadeToLevel();
        // Long enough for the fade's request of scene 1, which the tests expect after about 7 s;
        // Play then keeps running inside the new scene.
        Play(8);
        Touch("Killer", "Survivor");
        // Covers the catch sequence, whose reload request the tests expect about 8 s after the
        // touch.
        Play(9);
        Input.axes["Horizontal"] = 1;
        Play(0.2f);
        Input.axes["Horizontal"] = 0;
        Touch("Survivor", "Candy1");
        Touch("Survivor", "Candy2");
        Touch("Survivor", "LightZone");
        Touch("Survivor", "LightZone", meet: false);
        Touch("Killer", "RightUp");
        Touch("Survivor", "WinZone");
        // The tests expect a win to request scene 0 within about 6.5 s.
        Play(7);
        Console.WriteLine("Escape");
        // Frame clears Input.key at its end, so the key counts as pressed for one frame only.
        Input.key = KeyCode.Escape;
        Play(Step);
    }

    static void Touch(string a, string b, bool meet = true)
    {
        Console.WriteLine($"{a} {(meet ? "meets" : "leaves")} {b}");
        if (meet) Engine.Meet(scene[a], scene[b]);
        else Engine.Part(scene[a], scene[b]);
        Play(Step);
    }

    static void Play(float seconds)
    {
        for (var t = 0f; t < seconds && !Application.quitting; t += Step)
        {
            Engine.Frame(Step);
            // LoadScene doomed every object and Frame destroyed them at its end, so the requested
            // scene is built here and this frame prints nothing.
            if (SceneManager.requested is int n) Load(n);
            else Show(true);
        }
        if (Application.quitting) Console.WriteLine("quit");
    }

    static void Load(int n)
    {
        Console.WriteLine($"scene {n} loads");
        // Cleared first so the next frame does not build the scene again.
        SceneManager.requested = null;
        scene = n == 0 ? Scenes.Menu() : Scenes.Level();
        // Records states without printing, so the output after a load shows only later changes.
        Show(false);
    }

    // Prints what changed since the last frame: objects destroyed or (de)activated, texts and velocities.
    static void Show(bool print)
    {
        // The union also covers objects absent from the map, such as Instantiate clones, while
        // destroyed objects from the map still show after they leave Engine.objects.
        foreach (var o in scene.Values.Union(Engine.objects))
        {
            var state = (o.destroyed ? "destroyed" : o.activeSelf ? "active" : "inactive") + string.Concat(o.components.Select(c => c switch
            {
                Text t => $", text \"{t.text}\"",
                TMP_Text t => $", text \"{t.text}\"",
                Rigidbody2D r => $", velocity ({r.velocity.x}, {r.velocity.y})",
                _ => ""
            }));
            // A name not seen before gives null, which never equals a state, so a new object
            // prints on the first frame that is shown.
            if (print && seen.GetValueOrDefault(o.name) != state) Console.WriteLine($"{o.name}: {state}");
            seen[o.name] = state;
        }
    }
}
