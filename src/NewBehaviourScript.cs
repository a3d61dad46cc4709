/*
 * Moves a Rigidbody from keyboard input. Update reads both axes, doubled, and latches a Space
 * press. FixedUpdate applies the jump as an upward velocity change of 5, clears the latch, then
 * sets x and z velocity from the axes while keeping y.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// The flag carries a one-frame GetKeyDown press over to the next physics step.
    /// </summary>
    private bool jumpKeyWasPressed;
    private float horizontalInput;
    private float verticalInput;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            jumpKeyWasPressed = true;
        }
        horizontalInput = Input.GetAxis("Horizontal");
        horizontalInput *= 2f;
        verticalInput = Input.GetAxis("Vertical");
        verticalInput *= 2f;
    }

    private void FixedUpdate()
    {
        if (jumpKeyWasPressed)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 5, ForceMode.VelocityChange);
            jumpKeyWasPressed = false;
        }

        GetComponent<Rigidbody>().velocity = new Vector3(horizontalInput, GetComponent<Rigidbody>().velocity.y, verticalInput);
    }
}
