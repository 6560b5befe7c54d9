using UnityEngine;

public class Minimap : MonoBehaviour {

    public GameObject ship;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Tracks the ship in x and z but keeps its own height, staying at a fixed altitude above
        // the ship.
        transform.position = new Vector3(ship.transform.position.x, transform.position.y, ship.transform.position.z);
	}
}
