/*
 * Builds the game's one scene by creating every object, attaching its components and setting their
 * starting values. The scripts later reach this setup through GameObject.Find, tags, or the
 * references filled in here. The helpers below make named objects, blank sprites, sounds and named
 * clips. SceneManager runs Build while loading. The last step turns off every object whose script
 * is switched on later, so only the title, music, camera and egg run at first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

/// <summary>
/// The scene "Main" as the engine's editor would hold it: every object that the scripts find or are
/// handed, with the values set in the inspector. Art is blank: a SpriteRenderer with a size.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Program and the tests both register this method as "Main", and each load runs it again on an
    /// emptied scene.
    /// </summary>
    public static void Build()
    {
        var camera = Add("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Animator>();

        var music = Add("MusicPlayer").AddComponent<MusicPlayerScript>();
        music.gameObject.AddComponent<AudioSource>();
        music.musicLibrary = Clips("LizardMusic", "FoxAppearsMusic", "FoxHatchesMusic", "IdleMusic", "BabyMusic");

        Sprite("Egg", null, 0, -2).AddComponent<Animator>();

        var jackie = Add("Jackie");
        jackie.AddComponent<Animator>();
        var goose = jackie.AddComponent<GooseScript>();
        // With idealTemp 37 and tolerance 3, GooseScript counts 34 to 40 inclusive as a gosling,
        // below 34 as cold and above 40 as hot.
        goose.eggTemp = 37;
        goose.idealTemp = 37;
        goose.tempTolerance = 3;
        // The list starts empty; the neck tests see it grow to four pieces and shrink again.
        jackie.AddComponent<GooseNeckScript>().gooseNecks = new List<GameObject>();
        Sprite("Goosehead", jackie, 0, 1);
        // Neck hangs under NeckParent, which hangs under Jackie, so moving Jackie moves the head
        // and the whole neck.
        Sprite("Neck", Add("NeckParent", jackie), 0, 0);

        var countdown = Add("Countdown");
        countdown.AddComponent<TextMeshProUGUI>();
        countdown.AddComponent<CountdownScript>();

        var fox = Add("FoxAttack").AddComponent<FoxScript>();
        fox.foxHealthTimer = 2;
        fox.heatUp = 0.01f;
        fox.foxEatTimer = 8;
        fox.endTimer = 2;
        fox.honkDuration = 0.5f;
        fox.honks = Clips("Honk1", "Honk2", "Honk3", "Honk4");
        Sprite("windowfox", fox.gameObject, 5, 2).AddComponent<Animator>();
        Sound("HonkSound", fox.gameObject);

        var door = Add("DoorEvent").AddComponent<DoorScript>();
        door.windChill = 0.01f;
        var doorGo = door.gameObject;
        // doorOpenScript adds flySpeed times deltaTime to x each frame, so a flying door moves
        // left 8 units a second.
        Sprite("doorOpened", doorGo, -6, 0).AddComponent<doorOpenScript>().flySpeed = -8;
        Sprite("doorClosed", doorGo, -6, 0);
        Sprite("doorHandle", doorGo, -5.5f, 0);
        Add("Wind", doorGo).AddComponent<Animator>();
        var foot = Sprite("Foot", doorGo, -4, -1);
        foot.AddComponent<Animator>();
        var spawner = foot.AddComponent<footSpawnerScript>();
        // Leg is made outside the scene, so Find and the frame loop never see it. It is only
        // copied: the tests look for "Leg(Clone)".
        spawner.legGO = new GameObject("Leg", false);
        spawner.legGO.AddComponent<SpriteRenderer>().size = new Vector3(1, 1, 0);
        spawner.hackyXValue = 2;
        spawner.hackyYValue = 0;
        spawner.hackyXPos = -6;
        foreach (var name in new[] { "WindSound", "DoorOpenSound", "DoorSlamSound", "DoorBreakSound" }) { Sound(name, doorGo); }

        var egg = Add("EggEvent").AddComponent<EggScript>();
        egg.eggCrackingTimer = 3;
        egg.foxSpitTimer = 2;
        egg.eventTimer = 8;
        foreach (var name in new[] { "HotEvent", "ColdEvent", "BabyGooseEvent" }) { Add(name, egg.gameObject); }
        Add("HatchFox", Add("FoxEvent", egg.gameObject)).AddComponent<Animator>();

        var end = Add("EndEvent");
        end.AddComponent<Animator>();
        end.AddComponent<EndScript>();
        Sound("Congradulations", end);

        var gm = Add("GM").AddComponent<GMScript>();
        // The GM events go by this clock: the fox turns on once it passes 45 and the door once it
        // passes 25. That is about 15 and 35 seconds after start.
        gm.countdownTimer = 60;
        gm.FoxTime = 45;
        gm.DoorTime = 25;
        gm.FoxEventGO = fox.gameObject;
        gm.DoorEventGO = doorGo;
        gm.EggEventGO = egg.gameObject;
        gm.EndEventGO = end;

        var title = Add("Title").AddComponent<StartScript>();
        title.gameObject.AddComponent<Animator>();
        title.startTimer = 1;
        title.Jackie = jackie;
        title.GM = gm.gameObject;
        title.Countdown = countdown;
        title.Credits = Sprite("Credits", null, 0, 0);

        // What the scripts turn on later starts off.
        foreach (var off in new[] { jackie, gm.gameObject, countdown, title.Credits, fox.gameObject, doorGo, egg.gameObject, end }) { off.SetActive(false); }
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        return go;
    }

    /// <summary>
    /// The position is set after parenting, so x and y are world coordinates. Later moves of the
    /// parent carry the sprite along.
    /// </summary>
    static GameObject Sprite(string name, GameObject parent, float x, float y)
    {
        var go = Add(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().size = new Vector3(1, 1, 0);
        return go;
    }

    /// <summary>
    /// The clip takes the object's name, so output reads like "DoorBreakSound: plays
    /// DoorBreakSound".
    /// </summary>
    static void Sound(string name, GameObject parent) => Add(name, parent).AddComponent<AudioSource>().clip = new AudioClip { name = name };

    /// <summary>
    /// The clips are blank and carry only a name. Their order is the order given.
    /// </summary>
    static List<AudioClip> Clips(params string[] names) => names.Select(name => new AudioClip { name = name }).ToList();
}
