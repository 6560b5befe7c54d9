/*
 * When any collider enters, this one-shot volume sends its eventID to showMessage on the object
 * named MessageController, then destroys itself.
 */
using UnityEngine;

public class MessageTrigger : MonoBehaviour {

    GameObject messageController;

    public string eventID;

	// Use this for initialization
	void Start () {
        messageController = GameObject.Find("MessageController");
	}

    void OnTriggerEnter(Collider other) {
        Debug.Log("Enter");
        messageController.SendMessage("showMessage", eventID);
        
        Destroy(gameObject);
    }
}
