/*
 * Each physics step, pulls every non-trigger rigidbody inside the planet's trigger volume toward
 * the planet's centre, and destroys whatever collides with the planet.
 */
using UnityEngine;

public class Planet : MonoBehaviour
{
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        // Trigger colliders that overlap the volume are skipped, so only solid bodies are pulled.
        if(other.isTrigger)
        {
            return;
        }

        Rigidbody rb = other.gameObject.GetComponent<Rigidbody>();
        if(rb != null)
        {
            Vector3 gravityDirection = gameObject.transform.position - other.gameObject.transform.position;
            float distanceFactor = gravityDirection.magnitude;
            // The pull is 6.7 × planet scale × body scale × 900, divided by distance squared. It
            // is applied as acceleration, so mass is ignored; for example, scales 10 and 1 at
            // distance 300 give 60300 / 90000 ≈ 0.67.
            float gravitationalForce = 6.7f * (transform.localScale.x * other.gameObject.transform.localScale.x * 30 * 30);
            Vector3 force = gravityDirection.normalized * gravitationalForce / (distanceFactor * distanceFactor);
            rb.AddForce(force, ForceMode.Acceleration);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        Destroy(collision.gameObject);
    }
}
