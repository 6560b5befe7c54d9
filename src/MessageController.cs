/*
 * Plays a scripted chain of radio messages. showMessage(id) fills the message bar with a speaker
 * name, portrait, text line and voice clip. It may also tell the goal or light controller to act
 * through SendMessage, and it may queue a follow-up id with a delay. Only one follow-up is held at
 * a time, in pauseStart, pauseDelay and nextMessageNum. Update fires that follow-up once its delay
 * passes, and the follow-up can queue the next one, so a single trigger runs a whole chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageController : MonoBehaviour {

    public GameObject messageBar;
    /// <summary>
    /// Receives SetGoal and HideGoal by name, so a mismatch surfaces only at run time.
    /// </summary>
    public GameObject goalController;
    public GameObject lightController;
    public Image portraitImage;
    public Text nameText;
    public Text messageText;
    /// <summary>
    /// Only indexes 0 to 2 are used. Each index pairs with the same index in portaits to pick the
    /// speaker.
    /// </summary>
    public string[] names;
    public Sprite[] portaits;
    /// <summary>
    /// The cases use indexes 0 to 39, so this array needs at least 40 clips. A shorter array throws
    /// when the case runs, after the bar is already shown.
    /// </summary>
    public AudioClip[] voiceOvers;
    AudioSource audioPlayer;

    /// <summary>
    /// Holds the time the pending follow-up was queued; zero means none is pending.
    /// </summary>
    float pauseStart;
    float pauseDelay;

    /// <summary>
    /// Holds the id of the single pending follow-up; each new NextMessage call replaces it.
    /// </summary>
    string nextMessageNum;

	// Use this for initialization
	void Start () {
        messageBar.SetActive(false);
        // Update reads this every frame, so an AudioSource must be on the same object.
        audioPlayer = GetComponent<AudioSource>();
	}
	
    /// <summary>
    /// Triggers call this with their eventID, and Update calls it for queued follow-ups. The id
    /// must match a case string exactly, letter case included.
    /// </summary>
    public void showMessage(string num) {
        // The bar is shown before the switch. An unknown id or trap_2 therefore shows it with its
        // previous content until Update hides it because no audio is playing.
        messageBar.SetActive(true);
        switch (num) {
            case "Landing_01":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Landing accomplished. All systems functional.";
                audioPlayer.clip = voiceOvers[0];
                audioPlayer.Play();
                // Starts the landing chain: Landing_02 about 5 s later, Landing_03 at 9 s,
                // Landing_04 at 13 s and Landing_05 at 19 s. Each fires on the first frame past
                // its delay.
                NextMessage("Landing_02", 5f);
                break;
            case "Landing_02":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Connecting to the control center.";
                audioPlayer.clip = voiceOvers[1];
                audioPlayer.Play();
                NextMessage("Landing_03", 4f);
                break;
            case "Landing_03":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "I believe you know who you are and why you are here, monster.";
                audioPlayer.clip = voiceOvers[2];
                audioPlayer.Play();
                // Each clip should last about as long as its delay; if a clip ends early, the bar
                // hides before the next line appears.
                NextMessage("Landing_04", 4f);
                break;
            case "Landing_04":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "I control this mission. Maria is our operator. She will be your guide.";
                audioPlayer.clip = voiceOvers[3];
                audioPlayer.Play();
                NextMessage("Landing_05", 6f);
                break;
            case "Landing_05":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Hello! I've set the navigation marker for you. Please, follow it.";
                audioPlayer.clip = voiceOvers[4];
                audioPlayer.Play();
                // Ends the landing chain without queuing anything and points the marker at the
                // scene object named Goal_01.
                goalController.SendMessage("SetGoal", "Goal_01");
                break;

            case "Goal_01":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Good. I see you understand the basics.";
                audioPlayer.clip = voiceOvers[5];
                audioPlayer.Play();
                goalController.SendMessage("HideGoal");
                NextMessage("Goal_01_02", 4f);
                break;

            case "Goal_01_02":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Here is the next target. There should be something interesting.";
                audioPlayer.clip = voiceOvers[6];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_02");
                // This 12 s follow-up is replaced if a queuing message such as Goal_02 runs first,
                // because NextMessage keeps only one pending id.
                NextMessage("Goal_01_03", 12f);
                break;

            case "Goal_01_03":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Oxygen level - 98%";
                audioPlayer.clip = voiceOvers[7];
                audioPlayer.Play();
                // Queues nothing, so this chain stops here until a trigger starts another.
                break;

            case "Goal_02":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "It looks artificial, isn't it? You are on track. Inspect these objects thoroughly and go to the next point.";
                audioPlayer.clip = voiceOvers[8];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_03");
                NextMessage("Goal_02_02", 14f);
                break;

            case "Goal_02_02":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Battery level - 95%";
                audioPlayer.clip = voiceOvers[9];
                audioPlayer.Play();
                break;

            case "Goal_03":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Navigation marker is updated. The target is nearby.";
                audioPlayer.clip = voiceOvers[10];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_04");
                // Sets the next target without a follow-up; the story waits for the player to
                // reach a trigger.
                break;

            case "Goal_04":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Be careful. We are not finished yet.";
                audioPlayer.clip = voiceOvers[11];
                audioPlayer.Play();
                goalController.SendMessage("HideGoal");
                NextMessage("Goal_04_02", 4f);
                break;

            case "Goal_04_02":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "Exactly. You are not supposed to die here.";
                audioPlayer.clip = voiceOvers[12];
                audioPlayer.Play();
                // The Goal_04 chain runs Goal_04_02 at 4 s, Goal_04_03 at 8 s, Goal_04_04 at 12 s
                // and Goal_04_05 at 42 s.
                NextMessage("Goal_04_03", 4f);
                break;

            case "Goal_04_03":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "Move faster. Don't waste our time.";
                audioPlayer.clip = voiceOvers[13];
                audioPlayer.Play();
                NextMessage("Goal_04_04", 4f);
                break;

            case "Goal_04_04":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "I've set the new coordinates.";
                audioPlayer.clip = voiceOvers[15];
                audioPlayer.Play();
                NextMessage("Goal_04_05", 30f);
                // Queuing before SetGoal has no effect on the result, because NextMessage only
                // stores values and nothing fires until a later Update.
                goalController.SendMessage("SetGoal", "Goal_05");
                break;

            case "Goal_04_05":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "These are remains of the old civilization. Just useless ruin now.";
                audioPlayer.clip = voiceOvers[14];
                audioPlayer.Play();
                break;

            case "Goal_05":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "This is only the beginning. I got new data. More buildings ahead.";
                audioPlayer.clip = voiceOvers[16];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_06");
                // Goal_05_02 follows 8 s later unless a trigger message queues something else
                // first.
                NextMessage("Goal_05_02", 8f);
                break;

            case "Goal_05_02":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Oxygen level - 91%";
                audioPlayer.clip = voiceOvers[17];
                audioPlayer.Play();
                break;

            case "Goal_06":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "Are you okay? Your target is near.";
                audioPlayer.clip = voiceOvers[18];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_07");
                break;

            case "Goal_07":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "I see you've collected almost all data.";
                audioPlayer.clip = voiceOvers[19];
                audioPlayer.Play();
                goalController.SendMessage("HideGoal");
                // The Goal_07 chain runs Goal_07_02 at 9 s, Goal_07_03 at 15 s, Goal_07_04 at 27
                // s, Goal_07_05 at 30 s and Goal_07_06 at 35 s, all counted from Goal_07.
                NextMessage("Goal_07_02", 9f);
                break;

            case "Goal_07_02":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "Do you understand what happend here, human? I hope you do.";
                audioPlayer.clip = voiceOvers[20];
                audioPlayer.Play();
                NextMessage("Goal_07_03", 6f);
                break;

            case "Goal_07_03":
                nameText.text = names[1];
                portraitImage.sprite = portaits[1];
                messageText.text = "I marked the final place for you, monster.";
                audioPlayer.clip = voiceOvers[21];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_08");
                NextMessage("Goal_07_04", 12f);
                break;

            case "Goal_07_04":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Scanning the area...";
                audioPlayer.clip = voiceOvers[22];
                audioPlayer.Play();
                // The short 3 s gap makes the next system line follow straight after this one.
                NextMessage("Goal_07_05", 3f);
                break;

            case "Goal_07_05":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Organic lifeforms detected. Status - unknown.";
                audioPlayer.clip = voiceOvers[23];
                audioPlayer.Play();
                NextMessage("Goal_07_06", 5f);
                break;

            case "Goal_07_06":
                nameText.text = names[0];
                portraitImage.sprite = portaits[0];
                messageText.text = "Shut up, W!";
                audioPlayer.clip = voiceOvers[24];
                audioPlayer.Play();
                break;

            case "trap_1":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "No! No! No!";
                audioPlayer.clip = voiceOvers[25];
                audioPlayer.Play();
                // Hides the marker and queues nothing.
                goalController.SendMessage("HideGoal");
                break;

            case "trap_2":
                // Sets no text or audio. It starts the night sequence and queues trap_3 one second
                // later, when the fade to black is halfway through its 2 s.
                lightController.SendMessage("SetNight");
                NextMessage("trap_3", 1f);
                break;

            case "trap_3":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "It's a trap!";
                audioPlayer.clip = voiceOvers[26];
                audioPlayer.Play();
                // trap_4 arrives 11 s after SetNight, while the light controller is fading the
                // overlay out between 6 and 12 s.
                NextMessage("trap_4", 10f);
                break;

            case "trap_4":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Amazing! We are still alive!";
                audioPlayer.clip = voiceOvers[27];
                audioPlayer.Play();
                // trap_5 gives the new target Goal_09; trap_6 and trap_7 follow at 4 s and 12 s
                // after it.
                NextMessage("trap_5", 6f);
                break;

            case "trap_5":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Let's get out of here. I have an idea where to go.";
                audioPlayer.clip = voiceOvers[28];
                audioPlayer.Play();
                goalController.SendMessage("SetGoal", "Goal_09");
                NextMessage("trap_6", 4f);
                break;

            case "trap_6":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Flashlight activated";
                // Turns the flashlight on; SetDawn turns it off again.
                lightController.SendMessage("FlashlightOn");
                audioPlayer.clip = voiceOvers[29];
                audioPlayer.Play();
                NextMessage("trap_7", 8f);
                break;

            case "trap_7":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "This is bad, man. This is really bad. I hope we will find something there.";
                audioPlayer.clip = voiceOvers[30];
                audioPlayer.Play();
                NextMessage("trap_8", 12f);
                break;

            case "trap_8":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Oxygen - 15%. Battery - 12%.";
                audioPlayer.clip = voiceOvers[31];
                audioPlayer.Play();
                break;

            case "Goal_09":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Fuck!";
                audioPlayer.clip = voiceOvers[32];
                audioPlayer.Play();
                goalController.SendMessage("HideGoal");
                // The Goal_09 chain runs Goal_09_02 at 2 s, Goal_09_03 at 6 s and Goal_09_04 at 16
                // s.
                NextMessage("Goal_09_02", 2f);
                break;
            case "Goal_09_02":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Empty! No supplies. Absolutely no supplies.";
                audioPlayer.clip = voiceOvers[33];
                audioPlayer.Play();
                NextMessage("Goal_09_03", 4f);
                break;
            case "Goal_09_03":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Fuck! Fuck! Fuck!";
                audioPlayer.clip = voiceOvers[34];
                audioPlayer.Play();
                NextMessage("Goal_09_04", 10f);
                break;
            case "Goal_09_04":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Calm down. I have another idea. Let's go.";
                audioPlayer.clip = voiceOvers[35];
                audioPlayer.Play();
                // The next target is Goal_10. Nothing is queued, so the story continues from a
                // trigger.
                goalController.SendMessage("SetGoal", "Goal_10");
                break;

            case "Final":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Here it is. The place for monsters like you and me.";
                audioPlayer.clip = voiceOvers[36];
                audioPlayer.Play();
                // Starts the 30 s dawn sequence. Final_2 at 4 s, Final_3 at 9 s and Final_4 at 14
                // s all play before the white fade begins at 28 s.
                lightController.SendMessage("SetDawn");
                goalController.SendMessage("HideGoal");
                NextMessage("Final_2", 4f);
                break;

            case "Final_2":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "It's a good place to watch the dawn.";
                audioPlayer.clip = voiceOvers[37];
                audioPlayer.Play();
                NextMessage("Final_3", 5f);
                break;

            case "Final_3":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Your oxygen is low. My battaries are low too.";
                audioPlayer.clip = voiceOvers[38];
                audioPlayer.Play();
                NextMessage("Final_4", 5f);
                break;

            case "Final_4":
                nameText.text = names[2];
                portraitImage.sprite = portaits[2];
                messageText.text = "Let's spend this time on something beautiful.";
                audioPlayer.clip = voiceOvers[39];
                // The last line queues nothing. The light controller's dawn sequence takes over
                // from here.
                audioPlayer.Play();
                break;

            // Unknown ids change nothing except the bar's visibility.
            default:
                break;
        }
    }

    /// <summary>
    /// Stores one pending message and overwrites any earlier one. The delay is counted from the
    /// time of this call.
    /// </summary>
    void NextMessage(string num, float delay) {
        pauseDelay = delay;
        nextMessageNum = num;
        // Update treats zero as idle, so Time.time must be above zero here for the message to
        // fire.
        pauseStart = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        // Ties the bar to the clip. The bar hides as soon as playback ends, whether or not a
        // follow-up is pending, and right after any message that plays no clip.
        if (audioPlayer.isPlaying == false) {
            messageBar.SetActive(false);
        }

        if (pauseStart > 0 && Time.time > pauseStart + pauseDelay) {
            // Cleared before showMessage because showMessage may queue the next message. Clearing
            // it afterwards would wipe that new entry and stop the chain.
            pauseStart = 0;
            showMessage(nextMessageNum);
        }
	}
}
