/*
 * Turns and moves the object each frame from the horizontal and vertical input axes.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public float movementSpeed = 10;
    public float turningSpeed = 60;

    void Update()
    {
        // Scaling by deltaTime makes turningSpeed degrees per second, so full input turns 60
        // degrees each second.
        float turn = Input.GetAxis("Horizontal") * turningSpeed * Time.deltaTime;
        transform.Rotate(0, turn, 0);

        float speed = Input.GetAxis("Vertical") * movementSpeed * Time.deltaTime;
        transform.Translate(0, 0, speed);
    }
}
