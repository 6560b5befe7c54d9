/*
 * Keeps a screen-space marker image over a target object and manages cursor lock. Other objects
 * drive it by name through SendMessage to SetGoal and HideGoal, so those method names must not
 * change. SetGoal finds the target with GameObject.Find and shows the marker; HideGoal only hides
 * it, so Update keeps moving the hidden marker while a target is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalController : MonoBehaviour {

    public Image goalMarker;
    public GameObject goalObj;
    public Camera cameraMain;

	void Awake () {
        // Gives the marker a starting target but leaves it hidden until a SetGoal call shows it.
        SetGoal("Goal_01");
        HideGoal();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

      
    }

    void SetGoal(string goalName) {
        // GameObject.Find returns null for a missing or inactive name. Update then stops moving
        // the marker, yet the line below still enables it.
        goalObj = GameObject.Find(goalName);
        goalMarker.enabled = true;
    }

    void HideGoal() {
        goalMarker.enabled = false;
    }

	// Update is called once per frame
	void Update () {
        if (goalObj != null) {
            goalMarker.rectTransform.position = cameraMain.WorldToScreenPoint(goalObj.transform.position);

            if (goalMarker.rectTransform.position.x < 10) {
                goalMarker.rectTransform.position = new Vector3(10, Screen.height/2, goalMarker.rectTransform.position.z);
            }

            if (goalMarker.rectTransform.position.x > Screen.width) {
                goalMarker.rectTransform.position = new Vector3(Screen.width - 10, Screen.height / 2, goalMarker.rectTransform.position.z);
            }

            // WorldToScreenPoint's z is the distance in front of the camera and is negative behind
            // it; below -35 the marker is pinned to the left edge.
            if (goalMarker.rectTransform.position.z < -35) {
                goalMarker.rectTransform.position = new Vector3(10, Screen.height / 2, goalMarker.rectTransform.position.z);
            }

        }
        // Escape frees the cursor and a left click locks it again.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None; 
        }

        if (Input.GetMouseButtonDown(0)) {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            }
	}
}
