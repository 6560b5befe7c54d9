/*
 * Flies a Rigidbody ship from the keyboard. Update applies the Space lift. FixedUpdate adds W/S
 * thrust and A/D torque only while speed is under its caps, then clamps every Euler angle to
 * within 70 degrees of zero.
 */
using UnityEngine;

public class ShipControll : MonoBehaviour {

    Rigidbody ship;
    
    // controlls
    float moveMaxSpeed = 15f;
    float moveSpeed = 20f;
    float rotateMaxSpeed = 1f;
    float rotateSpeed = 0.5f;
    float maxAngle = 90f;

    bool canControl = true;

	// Use this for initialization
	void Start () {
        ship = GetComponent<Rigidbody>();
        // Moving the centre of mass to local z 0.5 shifts the point that torque and collisions
        // turn the ship around.
        ship.centerOfMass = new Vector3(0, 0, 0.5f);
	}
	
    void Update() {
        // Key-down is true only in the frame of the press, which may run no physics step, so it is
        // read here and not in FixedUpdate.
        if (canControl && Input.GetKeyDown(KeyCode.Space)) {
            // Replaces vertical speed with 10 and keeps horizontal speed. Nothing checks for
            // ground, so pressing again mid-air lifts again.
            ship.velocity = new Vector3(ship.velocity.x, 10, ship.velocity.z);
        }
    }

    void FixedUpdate() {
        if (canControl) {

            // The cap counts full speed, vertical included. Above 15 the thrust stops, but the
            // speed is not reduced.
            if (ship.velocity.magnitude < moveMaxSpeed) {
                if (Input.GetKey(KeyCode.W)) {
                    // W pushes along local −Y and S along +Y; W wins if both keys are held.
                    ship.AddRelativeForce(new Vector3(0, -1, 0) * moveSpeed);
                }
                else if (Input.GetKey(KeyCode.S)) {
                    ship.AddRelativeForce(new Vector3(0, 1, 0) * moveSpeed);
                }
            }

            if (ship.angularVelocity.magnitude < rotateMaxSpeed) {
                if (Input.GetKey(KeyCode.A)) {
                    // VelocityChange adds 0.5 rad/s per step whatever the mass. From rest, two
                    // steps reach 1.0, and then the cap blocks more.
                    ship.AddRelativeTorque(new Vector3(0, 0, -1) * rotateSpeed, ForceMode.VelocityChange);
                }
                else if (Input.GetKey(KeyCode.D)) {
                    ship.AddRelativeTorque(new Vector3(0, 0, 1) * rotateSpeed, ForceMode.VelocityChange);
                }
            }
        }

        //clamp angles
        float clampAngleX = transform.eulerAngles.x;
        // Euler angles read from 0 to 360, so they are made signed first. For example, 250 becomes
        // −110, is clamped to −70, and is written back as 290.
        if (clampAngleX > 180) {
            clampAngleX -= 360;
        }
        clampAngleX = Mathf.Clamp(clampAngleX, -70f, 70f);
        if (clampAngleX < 0) {
            clampAngleX += 360;
        }

        float clampAngleY = transform.eulerAngles.y;
        if (clampAngleY > 180) {
            clampAngleY -= 360;
        }
        clampAngleY = Mathf.Clamp(clampAngleY, -70f, 70f);
        if (clampAngleY < 0) {
            clampAngleY += 360;
        }

        float clampAngleZ = transform.eulerAngles.z;
        if (clampAngleZ > 180) {
            clampAngleZ -= 360;
        }
        clampAngleZ = Mathf.Clamp(clampAngleZ, -70f, 70f);
        if (clampAngleZ < 0) {
            clampAngleZ += 360;
        }

        // Writing the rotation back every step means the clamp overrides any physics that turns
        // the ship beyond 70 degrees.
        transform.eulerAngles = new Vector3(clampAngleX, clampAngleY, clampAngleZ);
    }
}
