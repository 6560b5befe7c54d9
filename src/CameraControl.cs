/*
 * Every physics step, eases the camera toward the pivot's X and Z at a height two units above the
 * ship, then turns it to face the ship.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public GameObject ship;
    public GameObject cameraPivot;

    private float cameraMoveSpeed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
        Vector3 pivotPos = new Vector3(cameraPivot.transform.position.x, ship.transform.position.y + 2, cameraPivot.transform.position.z);
        transform.position = Vector3.Slerp(transform.position, pivotPos, cameraMoveSpeed * Time.deltaTime);
        transform.LookAt(ship.transform);
    }
}
