/*
 * Builds the two scenes in code and registers each builder with Player under "menu" and "game", so
 * starting or loading a scene runs it afresh. The menu is one object carrying Choice; the game
 * builder makes the ship, the following and minimap cameras, the sun with its light controller,
 * ten goals, the goal and message controllers and one trigger zone per story event, wiring their
 * fields to each other. It keeps the objects the host and tests inspect in static fields, which
 * each build of the game overwrites.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu and game scenes, made in code as the editor's scenes would hold them, with the fields
/// set as the Inspector would. The fields below keep what the host reads back.
/// </summary>
public static class Scenes {

    public static GameObject ship;
    public static GameObject minimap;
    public static GoalController goals;
    public static MessageController messages;
    public static LightContoller lights;

    // The events that the story starts from a place, one trigger zone each.
    static string[] events = { "Landing_01", "Goal_01", "Goal_02", "Goal_03", "Goal_04", "Goal_05", "Goal_06", "Goal_07", "trap_1", "trap_2", "Goal_09", "Final" };

    public static void Register() {
        Player.AddScene("menu", Menu);
        Player.AddScene("game", Game);
    }

    static void Menu() {
        new GameObject("Menu").AddComponent<Choice>();
    }

    static void Game() {
        ship = new GameObject("Ship");
        ship.transform.position = new Vector3(0, 20, 0);
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<Collider>();
        ship.AddComponent<ShipControll>();

        GameObject pivot = new GameObject("CameraPivot");
        pivot.transform.position = new Vector3(0, 22, -12);
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.transform.position = new Vector3(0, 30, -30);
        CameraControl follow = mainCamera.AddComponent<CameraControl>();
        follow.ship = ship;
        follow.cameraPivot = pivot;

        minimap = new GameObject("Minimap Camera");
        minimap.transform.position = new Vector3(0, 120, 0);
        minimap.AddComponent<Minimap>().ship = ship;

        GameObject sun = new GameObject("Sun");
        sun.transform.eulerAngles = new Vector3(50, 30, 0);
        sun.AddComponent<Light>().intensity = 1;
        lights = sun.AddComponent<LightContoller>();
        lights.flashlight = new GameObject("Flashlight");
        lights.blackout = new GameObject("Blackout").AddComponent<Image>();
        lights.finalText = new GameObject("FinalText");
        RenderSettings.fogColor = new Color(0.6f, 0.5f, 0.4f);

        for (int i = 1; i <= 10; i++) {
            // x cycles through -30, 30, 90, -90 as i % 4 goes 1, 2, 3, 0, and z steps 80 per goal,
            // so Goal_03 sits at (90, 0, 240) and Goal_10 at (30, 0, 800); "00" pads the number to
            // names such as Goal_03.
            new GameObject("Goal_" + i.ToString("00")).transform.position = new Vector3(60 * (i % 4) - 90, 0, 80 * i);
        }
        goals = new GameObject("GoalController").AddComponent<GoalController>();
        goals.goalMarker = new GameObject("GoalMarker").AddComponent<Image>();
        // The Camera goes on the same object as CameraControl, so the goal marker projects through
        // the camera that follows the ship.
        goals.cameraMain = mainCamera.AddComponent<Camera>();

        GameObject radio = new GameObject("MessageController");
        radio.AddComponent<AudioSource>();
        messages = radio.AddComponent<MessageController>();
        messages.messageBar = new GameObject("MessageBar");
        messages.goalController = goals.gameObject;
        messages.lightController = sun;
        messages.portraitImage = new GameObject("Portrait").AddComponent<Image>();
        messages.nameText = new GameObject("Name").AddComponent<Text>();
        messages.messageText = new GameObject("Message").AddComponent<Text>();
        messages.names = new string[] { "Control", "Maria", "W" };
        messages.portaits = new Sprite[3];
        for (int i = 0; i < 3; i++) {
            messages.portaits[i] = new Sprite { name = "portrait_" + i };
        }
        // AudioClip.Create here gives a length of lengthSamples / frequency, so each clip lasts 3
        // s (3 × 44100 / 44100), which sets how long a message plays.
        messages.voiceOvers = new AudioClip[40];
        for (int i = 0; i < 40; i++) {
            messages.voiceOvers[i] = AudioClip.Create("voice_" + i.ToString("00"), 3 * 44100, 1, 44100, false);
        }

        // Each zone is named after its event plus " zone", which is how Program's enter command
        // and the tests find it, and carries a Collider beside its MessageTrigger.
        foreach (string eventID in events) {
            GameObject zone = new GameObject(eventID + " zone");
            zone.AddComponent<Collider>();
            zone.AddComponent<MessageTrigger>().eventID = eventID;
        }
    }
}
