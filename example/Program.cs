// Example host: builds the one level in code, as Unity would load it from a scene, and plays it from
// typed commands, one a line from standard input. Clips and windows are named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;

// Builds one level, prints its state, then runs each line of standard input as a command on that
// same level and prints the state again until input ends. The constructor wires every script's
// fields through Set, so the scripts get the references a loaded scene would give them. Run
// advances the engine in fixed frames, and Report reads back what those frames changed.
var level = new Level();
Console.Write(level.Report());
// ReadLine returns null at end of input, which ends the loop; an empty line still reaches Run and
// gets the usage text.
for (string line; (line = Console.ReadLine()) != null;)
{
    level.Run(line);
    Console.Write(level.Report());
}

/// <summary>
/// The level a scene would hold, and the commands that stand in for keys, contacts and clicks.
/// </summary>
public class Level
{
    /// <summary>
    /// Every command advances time in steps of this length, so 50 frames of movement is one second
    /// of simulated time.
    /// </summary>
    private const float FrameTime = 0.02f;
    private const string Usage = "Commands: right N, left N, wait N (N frames), key R|Escape, "
        + "touch Snowdrift1|Snowdrift2|Snowdrift3|Rock1|Rock2|Hint|House, "
        + "click HintWindow|QuickRestartWindow|QuickReturnToMainMenuWindow (while it is open)";
    public readonly GameObject Player;
    public readonly CinemachineFollow Camera;
    public readonly TextMeshProUGUI SnowText, RequiredText;
    /// <summary>
    /// Names the touch command accepts; Report lists the entries whose objects are still active.
    /// </summary>
    public readonly Dictionary<string, Collider> Touchable = new Dictionary<string, Collider>();
    public readonly Dictionary<string, GameObject> Windows = new Dictionary<string, GameObject>();
    private readonly Collider _playerCollider;
    private readonly Hint _hint;
    private readonly UI_Window_Handler _windowHandler;

    /// <summary>
    /// Unloads the last level, builds this one and runs its first frame.
    /// </summary>
    public Level()
    {
        Engine.Unload();
        // Report shows the time scale, so each new level resets it to normal speed.
        Time.timeScale = 1;
        var ground = Make("Ground");
        // The ground sits on layer 6, the one layer the movement's ground mask 1 << 6 (value 64)
        // selects.
        ground.layer = 6;
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.transform.localScale = new Vector3(20, 1, 400);
        ground.AddComponent<Collider>();

        Player = Make("Player");
        Player.tag = "Player";
        Player.transform.position = new Vector3(0, 2, 0);
        _playerCollider = Player.AddComponent<Collider>();
        var playerAudio = Make("PlayerAudio", Player);
        var deathSound = Set(playerAudio.AddComponent<audioPlayer>(),
            "_source", playerAudio.AddComponent<AudioSource>(), "_playerDeathSound", Clip("player death"));
        var movement = Set(Player.AddComponent<PlayerMovement>(),
            "_rb", Player.AddComponent<Rigidbody>(), "_moveSpeed", 1f, "_groundLayer", new LayerMask { value = 1 << 6 });
        var input = Player.AddComponent<PlayerInput>();
        // The input script and the component manager refer to each other, so the manager is wired
        // first and Set's return value becomes the input's _pcm.
        Set(input, "_pcm", Set(Player.AddComponent<PlayerComponentManager>(), "_playerInputScr", input, "_playerMovementScr", movement));
        Set(Player.AddComponent<PlayerSnowPoints>(),
            "_snowPoints", 10f, "_meshToOff", Player.AddComponent<MeshRenderer>(), "_audioSource", deathSound);

        var sounds = Make("Sounds");
        Set(sounds.AddComponent<AudioOther>(), "_source", sounds.AddComponent<AudioSource>());
        var ambient = Make("Ambient");
        Set(ambient.AddComponent<AudioAmbient>(),
            "_source", ambient.AddComponent<AudioSource>(), "_winds", new[] { Clip("wind 1"), Clip("wind 2"), Clip("wind 3") });

        foreach (var name in new[] { "Snowdrift1", "Snowdrift2", "Snowdrift3" })
        {
            // Each snowdrift and rock is a trigger registered under its name, and the script's
            // _cols array holds that same collider.
            var col = Trigger<MeshCollider>(name);
            Set(col.gameObject.AddComponent<Snowdrift>(),
                "_giveSnowPoints", 5f, "_beforeDieDelay", 0.5f, "_deathSound", Clip("snow"), "_cols", new[] { col });
        }
        foreach (var name in new[] { "Rock1", "Rock2" })
        {
            var col = Trigger<Collider>(name);
            Set(col.gameObject.AddComponent<Obstruction>(),
                "_hitSnowPoint", 4f, "_beforeDieDelay", 0.5f, "_deathSound", Clip("rock"), "_cols", new[] { col });
        }

        var ui = Make("UI");
        foreach (var name in new[] { "HintWindow", "LoseWindow", "WinWindow", "QuickRestartWindow", "QuickReturnToMainMenuWindow" })
        {
            Windows[name] = Make(name, ui);
            // Windows start closed; the click command accepts a window only while it is open.
            Windows[name].SetActive(false);
        }
        _hint = Set(Trigger<Collider>("Hint").gameObject.AddComponent<Hint>(), "_hintWindow", Windows["HintWindow"]);

        var house = Make("House");
        // The house gets a plain collider, not a trigger, so it is registered by hand.
        Touchable["House"] = house.AddComponent<Collider>();
        Set(house.AddComponent<TargetHouse>(), "_requiredSnowPoints", 14f, "_timeBeforeDestroy", 1f,
            "_deathParticles", house.AddComponent<ParticleSystem>(), "_deathSound", Clip("house"));

        SnowText = Make("SnowText", ui).AddComponent<TextMeshProUGUI>();
        RequiredText = Make("RequiredText", ui).AddComponent<TextMeshProUGUI>();
        Set(ui.AddComponent<UI_SnowPointsWindow>(), "_playerSnowPoints", SnowText, "_requiredSnowPoints", RequiredText);
        _windowHandler = Set(ui.AddComponent<UI_Window_Handler>(),
            "_loseWindow", Windows["LoseWindow"], "_winWindow", Windows["WinWindow"],
            "_quickRestartWindow", Windows["QuickRestartWindow"], "_quickReturnToMainMenuWindow", Windows["QuickReturnToMainMenuWindow"],
            "_audioSource", ui.AddComponent<AudioSource>(),
            "_clickSound", Clip("click"), "_winJingle", Clip("win jingle"), "_loseJingle", Clip("lose jingle"));

        var camera = Make("Camera");
        Camera = camera.AddComponent<CinemachineFollow>();
        Camera.FollowOffset = new Vector3(0, 4, -10);
        Set(camera.AddComponent<cameraOffset>(), "_camera", Camera);

        // Running one frame here means the first Report already shows the state after that frame.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Carries out one command; anything not understood is answered with the commands and changes nothing.
    /// </summary>
    public void Run(string line)
    {
        // Anything but exactly two words leaves verb and arg empty, which only the usage branch
        // accepts; "right" alone or "right 5 6" prints the usage.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length == 2 ? words[0] : "", arg = words.Length == 2 ? words[1] : "";
        // A zero, negative or unparsable count also falls through to the usage text.
        if (verb is "right" or "left" or "wait" && int.TryParse(arg, out int frames) && frames > 0)
        {
            // wait holds the axis at 0, so its frames pass with no steering.
            Input.Axes["Horizontal"] = verb == "right" ? 1 : verb == "left" ? -1 : 0;
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(FrameTime);
            }
            // Clearing the axis keeps steering from carrying over into the next command's frames.
            Input.Axes["Horizontal"] = 0;
        }
        else if (verb == "key" && arg is "R" or "Escape")
        {
            // One frame runs after the key is added so the scripts can read it.
            Input.KeysDown.Add(Enum.Parse<KeyCode>(arg));
            Engine.Frame(FrameTime);
        }
        else if (verb == "touch" && Touchable.TryGetValue(arg, out var other))
        {
            // The contact is between the player's collider and the named one; the following frame
            // lets its effects show in the report.
            Engine.Contact(_playerCollider, other);
            Engine.Frame(FrameTime);
        }
        else if (verb == "click" && arg is "HintWindow" or "QuickRestartWindow" or "QuickReturnToMainMenuWindow" && Windows[arg].activeSelf)
        {
            if (arg == "HintWindow")
            {
                _hint.CloseHint();
            }
            else
            {
                _windowHandler.DeactivateSpecialWindow(Windows[arg]);
            }
        }
        else
        {
            Console.WriteLine(Usage);
        }
    }

    /// <summary>
    /// What the screen shows: the HUD, the player, the camera height, open windows, time and active objects.
    /// </summary>
    public string Report()
    {
        var ball = Player.transform;
        // Unity's object truth test is false once the player has been destroyed, so the report
        // prints gone.
        string player = Player ? $"x {ball.position.x:0.00}, scale {ball.localScale.x}" : "gone";
        return $"{RequiredText.text}\n{SnowText.text}\n"
            + $"player: {player}; camera height: {Camera.FollowOffset.y}; time scale: {Time.timeScale}\n"
            + $"open windows: {string.Join(", ", Windows.Where(w => w.Value.activeSelf).Select(w => w.Key))}\n"
            + $"active: {string.Join(", ", Touchable.Where(t => t.Value.gameObject.activeSelf).Select(t => t.Key))}\n\n";
    }

    /// <summary>
    /// With no parent the object stays at the root of the hierarchy.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    private T Trigger<T>(string name) where T : Collider, new()
    {
        var col = Make(name).AddComponent<T>();
        col.isTrigger = true;
        Touchable[name] = col;
        return col;
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Sets a script's serialized fields by name, as the scene file would.
    /// </summary>
    private static T Set<T>(T target, params object[] fields)
    {
        // Fields come as name and value pairs, so i steps by two; each name must match a
        // non-public instance field declared on T, as in Set(input, "_pcm", manager).
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
        return target;
    }
}
