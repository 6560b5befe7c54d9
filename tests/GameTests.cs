/*
 * Checks the example's scripts end to end: each test builds a scene, drives it with Player's input
 * and time helpers, and asserts on the components Scenes kept. Game starts a scene afresh, which
 * destroys every object a previous test left and resets the clock, then runs one frame so new
 * scripts get Awake and Start. Methods sent through SendMessage outside a frame act at once;
 * per-frame behaviour needs a Run of 0.02 s frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts one of the example's scenes and plays it through the stand-in's player loop.
/// </summary>
public class GameTests {

    static void Game(string scene = "game") {
        Scenes.Register();
        Player.Start(scene);
        Player.Run(Time.deltaTime);
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance) {
        Assert.InRange(actual.x, expected.x - tolerance, expected.x + tolerance);
        Assert.InRange(actual.y, expected.y - tolerance, expected.y + tolerance);
        Assert.InRange(actual.z, expected.z - tolerance, expected.z + tolerance);
    }

    [Fact]
    public void MenuChoiceLoadsTheGame() {
        Game("menu");
        // Called outside a frame, so the scene switch is seen at once; Menu is gone because
        // loading destroys every object and Find skips destroyed ones.
        GameObject.Find("Menu").GetComponent<Choice>().Choise(3);
        Assert.Equal("game", Player.scene);
        Assert.NotNull(GameObject.Find("Ship"));
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void ShipThrustsAlongLocalYUnderTheCapAndSpaceSetsLift() {
        Game();
        Rigidbody body = Scenes.ship.GetComponent<Rigidbody>();
        // 0.1 s is 5 frames, after which S has brought velocity.y to 2 (0.4 a frame); W then runs
        // 100 frames against it.
        Player.Hold(KeyCode.S, 0.1f);
        Assert.Equal(2f, body.velocity.y, 3);
        Player.Hold(KeyCode.W, 2f);
        Assert.InRange(body.velocity.y, -15.4f, -15f);
        Player.Press(KeyCode.Space);
        Assert.Equal(10f, body.velocity.y);
    }

    [Fact]
    public void ShipRollIsCappedAndAnglesClampedTo70() {
        Game();
        Rigidbody body = Scenes.ship.GetComponent<Rigidbody>();
        // One frame of D gives 0.5 rad/s of roll; 50 frames of A end at -1, the capped value.
        Player.Hold(KeyCode.D, Time.deltaTime);
        Assert.Equal(0.5f, body.angularVelocity.z, 3);
        Player.Hold(KeyCode.A, 1f);
        Assert.Equal(-1f, body.angularVelocity.z, 3);
        Scenes.ship.transform.eulerAngles = new Vector3(100, 300, 0);
        // Over these 100 frames the roll stays at -1 rad/s, about 1.15 degrees a step (57.3 ×
        // 0.02), while x starting at 100 is held at 70 and y stays 300.
        Player.Run(2f);
        Vector3 angles = Scenes.ship.transform.eulerAngles;
        Assert.Equal(70f, angles.x, 3);
        Assert.Equal(300f, angles.y, 3);
        // The roll goes on, so the physics step after the clamp turns it one step past -70.
        Assert.InRange(angles.z, 288.8f, 290f);
    }

    [Fact]
    public void CameraClosesOnThePivotAtShipHeightAndLooksAtTheShip() {
        Game();
        Scenes.ship.transform.position = new Vector3(0, 50, 0);
        // 250 frames let the camera settle at the pivot, 2 above the ship as in Scenes (22 against
        // 20), and the ship then projects to the screen centre, (640, 360).
        Player.Run(5f);
        Camera camera = Scenes.goals.cameraMain;
        Near(new Vector3(0, 52, -12), camera.transform.position, 0.05f);
        Vector3 ship = camera.WorldToScreenPoint(Scenes.ship.transform.position);
        Assert.Equal(Screen.width / 2f, ship.x, 0.5f);
        Assert.Equal(Screen.height / 2f, ship.y, 0.5f);
    }

    [Fact]
    public void MinimapKeepsTheShipsXAndZAtItsOwnHeight() {
        Game();
        Scenes.ship.transform.position = new Vector3(30, 5, -40);
        Player.Run(Time.deltaTime);
        Near(new Vector3(30, 120, -40), Scenes.minimap.transform.position, 0.001f);
    }

    [Fact]
    public void MarkerTracksTheGoalAndPinsToAnEdge() {
        Game();
        Image marker = Scenes.goals.goalMarker;
        Assert.False(marker.enabled);
        Scenes.goals.gameObject.SendMessage("SetGoal", "Goal_03");
        Player.Run(Time.deltaTime);
        Transform goal = GameObject.Find("Goal_03").transform;
        Assert.True(marker.enabled);
        Vector3 onScreen = Scenes.goals.cameraMain.WorldToScreenPoint(goal.position);
        Assert.InRange(onScreen.x, 10, Screen.width);
        Near(onScreen, marker.rectTransform.position, 0.01f);
        // Each case is goal x, y, z and the expected marker x: far right pins to 1270, far left to
        // 10, and a goal behind the camera (z -100) also to 10, with y held at 360.
        float[][] cases = { new float[] { 500, 20, 0, Screen.width - 10 }, new float[] { -500, 20, 0, 10 }, new float[] { 0, 20, -100, 10 } };
        foreach (float[] c in cases) {
            goal.position = new Vector3(c[0], c[1], c[2]);
            Player.Run(Time.deltaTime);
            Assert.Equal(c[3], marker.rectTransform.position.x);
            Assert.Equal(Screen.height / 2, marker.rectTransform.position.y);
        }
        Scenes.goals.gameObject.SendMessage("HideGoal");
        Assert.False(marker.enabled);
    }

    [Fact]
    public void EscapeFreesTheCursorAndAClickLocksItWithOrWithoutAGoal() {
        Game();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Scenes.goals.gameObject.SendMessage("SetGoal", "Nowhere");
        Player.Press(KeyCode.Escape);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Player.Click();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void EnteringATriggerSendsItsEventOnceAndRemovesIt() {
        Game();
        // Enter runs one frame and delivers OnTriggerEnter in its physics step, so the text is set
        // and the zone destroyed by the time it returns.
        Player.Enter(GameObject.Find("Landing_01 zone"), Scenes.ship.GetComponent<Collider>());
        Assert.Equal("Landing accomplished. All systems functional.", Scenes.messages.messageText.text);
        Assert.Null(GameObject.Find("Landing_01 zone"));
    }

    [Fact]
    public void RadioChainShowsQueuesReplacesAndHides() {
        Game();
        MessageController m = Scenes.messages;
        AudioSource audio = m.GetComponent<AudioSource>();
        // Landing_01 uses speaker 2 and clip 0; its 3 s clip ends within the 155 frames of 3.1 s,
        // hiding the bar while the text remains, and 2 s later the chained message shows.
        m.gameObject.SendMessage("showMessage", "Landing_01");
        Assert.True(m.messageBar.activeSelf);
        Assert.Equal("W", m.nameText.text);
        Assert.Same(m.portaits[2], m.portraitImage.sprite);
        Assert.Same(m.voiceOvers[0], audio.clip);
        Player.Run(3.1f);
        Assert.False(m.messageBar.activeSelf);
        Assert.Equal("Landing accomplished. All systems functional.", m.messageText.text);
        Player.Run(2f);
        Assert.Equal("Connecting to the control center.", m.messageText.text);
        Assert.True(m.messageBar.activeSelf);

        // Goal_05 replaces Goal_04_05, which Goal_04_04 queued 30 s on, and counts its own delay.
        m.gameObject.SendMessage("showMessage", "Goal_04_04");
        Player.Run(10f);
        m.gameObject.SendMessage("showMessage", "Goal_05");
        Player.Run(7.9f);
        Assert.Equal("This is only the beginning. I got new data. More buildings ahead.", m.messageText.text);
        Player.Run(21f);
        Assert.Equal("Oxygen level - 91%", m.messageText.text);

        // An unknown id shows the bar without changing text or clip, and the next frame hides it
        // again.
        m.gameObject.SendMessage("showMessage", "Unknown");
        Assert.True(m.messageBar.activeSelf);
        Assert.Equal("Oxygen level - 91%", m.messageText.text);
        Assert.Same(m.voiceOvers[17], audio.clip);
        Player.Run(Time.deltaTime);
        Assert.False(m.messageBar.activeSelf);
    }

    [Fact]
    public void Trap2BringsTheNightAndLaterTheFlashlight() {
        Game();
        LightContoller l = Scenes.lights;
        Light sun = l.GetComponent<Light>();
        Player.Enter(GameObject.Find("trap_2 zone"), Scenes.ship.GetComponent<Collider>());
        // Timeline after the trap, in total seconds: at 1 blackout alpha is 0.5, at 3 nearly
        // opaque with the sun still at 1, at 9 the sun is 0 with angles (270, 0, 0), night fog and
        // alpha back at 0.5, at 12.1 the blackout is off, and by 21.6 the flashlight is on with
        // its message.
        Player.Run(1f);
        Assert.True(l.blackout.enabled);
        Assert.Equal(0.5f, l.blackout.color.a, 2);
        Player.Run(2f);
        Assert.True(l.blackout.color.a > 0.98f);
        Assert.Equal(1f, sun.intensity);
        Player.Run(6f);
        Assert.Equal(0f, sun.intensity);
        Near(new Vector3(270, 0, 0), l.transform.eulerAngles, 0.001f);
        Assert.Equal(new Color(0.2f, 0.2f, 0.4f), RenderSettings.fogColor);
        Assert.Equal(0.5f, l.blackout.color.a, 2);
        Player.Run(3.1f);
        Assert.False(l.blackout.enabled);
        Assert.False(l.flashlight.activeSelf);
        Player.Run(9.5f);
        Assert.Equal("Flashlight activated", Scenes.messages.messageText.text);
        Assert.True(l.flashlight.activeSelf);
    }

    [Fact]
    public void FinalBringsTheDawnThenEscapeQuits() {
        Game();
        LightContoller l = Scenes.lights;
        Player.Enter(GameObject.Find("Final zone"), Scenes.ship.GetComponent<Collider>());
        // At 15 s the sun is near (354, 270, 0) and the blackout off; Escape does not quit yet,
        // but at 28.5 s a red blackout and the final text are up and Escape then quits.
        Player.Run(15f);
        Near(new Vector3(354, 270, 0), l.transform.eulerAngles, 0.1f);
        Assert.False(l.blackout.enabled);
        Player.Press(KeyCode.Escape);
        Assert.False(Player.quit);
        Player.Run(13.5f);
        Assert.True(l.blackout.enabled);
        Assert.Equal(1f, l.blackout.color.r);
        Assert.True(l.finalText.activeSelf);
        Player.Press(KeyCode.Escape);
        Assert.True(Player.quit);
    }
}
