/*
 * Drives one debris fragment. It gets a single random impulse on its first Update and gains a box
 * collider after five seconds. It is destroyed when it leaves a cube reaching 2000 units from the
 * origin on each axis, when it hits a Respawn-tagged object, or when C is pressed. Any sat-tagged
 * object it enters as a trigger is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Debree : MonoBehaviour
{
    bool force;
    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(AddColl());
    }

    // Update is called once per frame
    private void Update()
    {
        // The flag makes the impulse fire once, on the first frame.
        if (!force)
        {
            force = true;
            // Each component is an integer from -100 to 99 before normalizing, so the 5-unit
            // impulse points in a random direction; an all-zero draw normalizes to zero and gives
            // no push.
            Vector3 forceDir = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100)).normalized;
            GetComponent<Rigidbody>().AddForce(forceDir * 5f, ForceMode.Impulse);
        }

        if(transform.position.x > 2000 || transform.position.y > 2000 || transform.position.z > 2000)
        {
            Destroy(gameObject);
        }

        if (transform.position.x < -2000 || transform.position.y < -2000 || transform.position.z < -2000)
        {
            Destroy(gameObject);
        }
        if(Input.GetKeyDown(KeyCode.C))
        {
            Destroy(gameObject);
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Debree")
        {
            // After the first contact between two debris pieces, that pair stops colliding.
            Physics.IgnoreCollision(GetComponent<BoxCollider>(), collision.gameObject.GetComponent<BoxCollider>());
        }
        if(collision.gameObject.tag == "Respawn")
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "sat")
        {
            Destroy(other.gameObject);
        }
    }

    private IEnumerator AddColl()
    {
        // Until the collider is added after five seconds, the fragment has no collider of its own
        // and so no contact events.
        yield return new WaitForSeconds(5);
        gameObject.AddComponent<BoxCollider>();
    }
}
