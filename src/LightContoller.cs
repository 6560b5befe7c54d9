/*
 * Runs two timed sequences on the light this component sits on. SetNight and SetDawn are called by
 * name through SendMessage; each records a start time that Update measures against, and zero means
 * idle. Night fades a black overlay in, turns the sun off, then fades the overlay out. Dawn swings
 * the light for 30 seconds and ends in a white fade with the final text, after which Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightContoller : MonoBehaviour {

    private Light sun;
    public GameObject flashlight;
    public Image blackout;
    public GameObject finalText;

    private float blackoutDuration = 2f;
    private float blackoutStart;
    private float dawnStart;

    private bool gameOver = false;
    // Use this for initialization
    void Start () {
        sun = GetComponent<Light>();
        flashlight.SetActive(false);
        blackout.enabled = false;
        blackout.color = new Color(0, 0, 0, 0);
        finalText.SetActive(false);
    }

    void SetNight() {
        blackoutStart = Time.time;
        blackout.enabled = true;
    }

    void SetDawn() {
        dawnStart = Time.time;
        flashlight.SetActive(false);
    }

    void FlashlightOn() {
        flashlight.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
        if (blackoutStart > 0) {
            if (Time.time < blackoutStart + blackoutDuration) {
                blackout.color = new Color(0f, 0f, 0f, Mathf.Lerp(0f, 1f, (Time.time - blackoutStart) / blackoutDuration));
            }
            // From 2 to 6 s the overlay keeps its last faded-in alpha. From 6 to 12 s it fades
            // out; for example, at 7.5 s alpha = 1 − 1.5/6 = 0.75.
            if (Time.time > blackoutStart + 6f && Time.time < blackoutStart + 12) {
                sun.intensity = 0f;
                transform.eulerAngles = new Vector3(-90, 0, 0);
                blackout.color = new Color(0f, 0f, 0f, Mathf.Lerp(1f, 0f, (Time.time - blackoutStart - 6f) / 6f));
                RenderSettings.fogColor = new Color(0.2f, 0.2f, 0.4f);
            }
            if (Time.time > blackoutStart + 12f) {
                blackout.enabled = false;
                // Zeroing the start time ends the night sequence, so each SetNight call plays it
                // once.
                blackoutStart = 0;
            }
        }

        if (dawnStart > 0) {
            if (Time.time < dawnStart + 30) {
                // Lerps the Euler values, so X moves from 340 to 368, which is 354 at 15 s.
                transform.eulerAngles = Vector3.Lerp(new Vector3(340, 270, 0), new Vector3(368, 270, 0), (Time.time - dawnStart)/30);
            }
            // dawnStart is never cleared. After 31 s both checks fail and the white overlay stays
            // as last set.
            if (Time.time > dawnStart + 28 && Time.time < dawnStart + 31) {
                blackout.enabled = true;
                blackout.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, (Time.time - dawnStart - 28f) / 3f));
                finalText.SetActive(true);
                gameOver = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) && gameOver) {
            Application.Quit();
        }
    }
}
