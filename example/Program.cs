/*
 * Drives the game from standard input: Main registers the scenes, launches the player in the menu,
 * then reads one command per line until input ends or the game quits. Command turns the words of a
 * line into one Player call and returns an error text, or null on success. On success the loop
 * prints State, read back through the static fields Scenes filled when it last built the game.
 * Register must come before Start, since Start builds the scene registered under that name.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the host's part: starts the player in the menu, feeds it the commands typed on standard
/// input, one a line, and prints what the scripts changed after each.
/// </summary>
public static class Program {

    public static void Main() {
        Scenes.Register();
        Player.Start("menu");
        string line;
        // quit is tested before each read, so the loop ends right after the command that quit the
        // game, without waiting for another line.
        while (!Player.quit && (line = Console.ReadLine()) != null) {
            Console.WriteLine(Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ?? State());
        }
    }

    // Runs one command and returns null, or the error.
    static string Command(string[] words) {
        string verb = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : "";
        float seconds;
        KeyCode key;
        // Parsing ignores case, so "space" gives KeyCode.Space; IsDefined rejects numeric text
        // such as "9", which TryParse accepts as an undefined value.
        bool isKey = Enum.TryParse(arg, true, out key) && Enum.IsDefined(key);
        if (verb == "choose" && int.TryParse(arg, out int num)) {
            GameObject menu = GameObject.Find("Menu");
            if (menu == null) {
                return "error: no menu here";
            }
            // The button's frame, in which the game scene loads.
            menu.GetComponent<Choice>().Choise(num);
            // Running one deltaTime is one frame (0.02 / 0.02 rounds to 1), so the new scene's
            // scripts get Awake and Start before State reads them.
            Player.Run(Time.deltaTime);
        }
        else if (verb == "hold" && isKey && words.Length > 2 && float.TryParse(words[2], out seconds)) {
            Player.Hold(key, seconds);
        }
        else if (verb == "press" && isKey) {
            Player.Press(key);
        }
        else if (verb == "click") {
            Player.Click();
        }
        else if (verb == "enter") {
            // Zones are named after their event plus " zone", so "enter trap_2" looks for "trap_2
            // zone"; a zone that has already fired is gone and gives the error.
            GameObject zone = GameObject.Find(arg + " zone");
            if (zone == null) {
                return "error: no trigger left for '" + arg + "'";
            }
            Player.Enter(zone, Scenes.ship.GetComponent<Collider>());
        }
        else if (verb == "wait" && float.TryParse(arg, out seconds)) {
            // The frame count is seconds / 0.02 rounded, so "wait 1" is 50 frames, fewer if the
            // game quits.
            Player.Run(seconds);
        }
        else {
            return "error: unknown command or key: " + string.Join(" ", words);
        }
        return null;
    }

    /// <summary>
    /// Outside the game scene only time and scene are printed, since the Scenes fields stay null
    /// until the game is first built.
    /// </summary>
    static string State() {
        string state = "t=" + Time.time.ToString("0.00") + " " + Player.scene;
        if (Player.scene == "game") {
            Rigidbody body = Scenes.ship.GetComponent<Rigidbody>();
            Transform camera = Scenes.goals.cameraMain.transform;
            Transform marker = Scenes.goals.goalMarker.rectTransform;
            MessageController m = Scenes.messages;
            LightContoller l = Scenes.lights;
            state += "\n  ship " + V(Scenes.ship.transform.position) + " v " + V(body.velocity) + " angles " + V(Scenes.ship.transform.eulerAngles)
                + "\n  camera " + V(camera.position) + " angles " + V(camera.eulerAngles) + " | minimap " + V(Scenes.minimap.transform.position)
                + "\n  marker " + Shown(Scenes.goals.goalMarker.enabled) + " at (" + marker.position.x.ToString("0") + ", " + marker.position.y.ToString("0")
                + ") goal " + (Scenes.goals.goalObj == null ? "none" : Scenes.goals.goalObj.name) + " | cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden")
                + "\n  bar " + Shown(m.messageBar.activeSelf) + " " + m.nameText.text + ": \"" + m.messageText.text + "\" clip " + m.GetComponent<AudioSource>().clip?.name
                + "\n  sun " + l.GetComponent<Light>().intensity.ToString("0.00") + " angles " + V(l.transform.eulerAngles) + " fog " + C(RenderSettings.fogColor)
                + "\n  blackout " + Shown(l.blackout.enabled) + " " + C(l.blackout.color) + " | flashlight " + On(l.flashlight.activeSelf) + " | final text " + On(l.finalText.activeSelf);
        }
        return state + (Player.quit ? "\nthe game quit" : "");
    }

    static string V(Vector3 v) {
        return "(" + v.x.ToString("0.0") + ", " + v.y.ToString("0.0") + ", " + v.z.ToString("0.0") + ")";
    }

    /// <summary>
    /// Alpha is included, so the fog colour set in Scenes prints as (0.60, 0.50, 0.40, 1.00).
    /// </summary>
    static string C(Color c) {
        return "(" + c.r.ToString("0.00") + ", " + c.g.ToString("0.00") + ", " + c.b.ToString("0.00") + ", " + c.a.ToString("0.00") + ")";
    }

    static string Shown(bool shown) {
        return shown ? "shown" : "hidden";
    }

    static string On(bool on) {
        return on ? "on" : "off";
    }
}
