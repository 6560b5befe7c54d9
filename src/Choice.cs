/*
 * Logs the given number, then loads the scene named "game".
 */
using UnityEngine;

public class Choice : MonoBehaviour {

	public Choice(){}

    public void Choise(int num) {
        Debug.Log("Choice: " + num);
        Application.LoadLevel("game");
    }
}
