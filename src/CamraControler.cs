/*
 * Moves the camera each frame from keyboard input: the horizontal and vertical axes orbit it
 * around the world origin, Q and E step it along its view direction, and Escape quits the
 * application.
 */
using UnityEngine;

public class CamraControler : MonoBehaviour
{
    // Start is called before the first frame update

    private void Start()
    {
       
    }

    private Vector3 rotateAround = Vector3.zero;
    // Update is called once per frame
    private void Update()
    {
        // Keeps the pitch and yaw but sets roll to zero, clearing any roll left by the orbits
        // below before new input is applied.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        
        if(Input.GetAxis("Horizontal") != 0)
        {
            transform.RotateAround(rotateAround, transform.up, -2 * Input.GetAxis("Horizontal"));
        
        }
        if (Input.GetAxis("Vertical") != 0)
        {
            transform.RotateAround(rotateAround, transform.right, 2 * Input.GetAxis("Vertical"));
        }
        if (Input.GetKey(KeyCode.Q))
        {
            // Each step is 25 units per frame while the key is held, with no scaling by frame
            // time.
            transform.position -= transform.forward * 25f;
        }
        if(Input.GetKey(KeyCode.E))
        {
            transform.position += transform.forward * 25f;
        }
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
