/*
 * Controls one satellite. Setup gives it a starting velocity, Update adds rare small random
 * nudges, and entering a trigger makes it dodge for five seconds. When it is destroyed, it spawns
 * five debris copies and raises the UI collision count. Awake must run before Setup, because Setup
 * uses the rigidbody and the Earth object found there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Satelite : MonoBehaviour
{
    private Vector3 startvelocity;
    /// <summary>
    /// Scales the orbital speed computed in CalculateStatVelocity.
    /// </summary>
    public float mult = 16f;
    /// <summary>
    /// Size of the impulse Dodge applies in each direction.
    /// </summary>
    public float force = 30f;

    private GameObject Earth;
    Rigidbody rb;

    [SerializeField]
    GameObject debree;

    /// <summary>
    /// Seconds since the first Update; during the first 30 seconds, collisions with anything not
    /// tagged Respawn are ignored.
    /// </summary>
    private float age;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        

        Earth = GameObject.Find("Earth");
    }

    public void Setup(float hight, float inclination, string name)
    {
        // The height argument is not read; the radius comes from wherever the object was placed.
        rb.velocity = CalculateStatVelocity(inclination);
        gameObject.name = name;
    }

    private Vector3 CalculateStatVelocity(float inclination)
    {
        // Tilts the x axis about z by the inclination, so 0 gives x and 90 gives y; the velocity
        // always lies perpendicular to z.
        Vector3 axi = Quaternion.AngleAxis(inclination, Vector3.forward)*Vector3.right;
            
        float orbitRadius = Mathf.Abs((transform.position - Earth.transform.position).magnitude);
        // Speed is sqrt(6.7 × Earth scale / radius); for example, scale 1000 at radius 2500 gives
        // sqrt(2.68) ≈ 1.64, and × mult 16 that is about 26.2.
        float SpeedMagnature = Mathf.Sqrt(6.7f * Earth.transform.localScale.x / orbitRadius);

        int RandomDir = Random.Range(0, 2);
        return axi * SpeedMagnature * mult;
    }

    // Update is called once per frame
    private void Update()
    {
        age += Time.deltaTime;
        // Range(0,101) yields integers 0 to 100, so only 100 passes, giving about one frame in 101
        // a 0.5 force nudge.
        if(Random.Range(0,101) > 99f)
        {
            Vector3 randomDir = new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f);
            rb.AddForce(randomDir.normalized * 0.5f);
        }
    }

 

    private void OnDestroy()
    {
        UI.Collision();
        // Each fragment starts with the satellite's velocity and, if it already has a box
        // collider, does not collide with the satellite.
        for(int i = 0; i < 5; i++)
        {
            GameObject g = Instantiate(debree, transform.position, transform.rotation);
            if(g.GetComponent<BoxCollider>() != null)
            {
                Physics.IgnoreCollision(GetComponent<BoxCollider>(), g.GetComponent<BoxCollider>());
            }
            g.GetComponent<Rigidbody>().velocity = rb.velocity;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag != "Respawn")
        {
            // Any trigger except Respawn starts Dodge, found by its name string.
            StartCoroutine("Dodge", other.gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The grace check comes first, so a satellite younger than 30 seconds ignores sat contacts
        // and can only be destroyed through Respawn.
        if(age < 30f && collision.gameObject.tag != "Respawn")
        {
            Physics.IgnoreCollision(GetComponent<BoxCollider>(), collision.gameObject.GetComponent<BoxCollider>());
            return;
        }
        if (collision.gameObject.tag == "sat")
        {
            Debug.Log("coll");
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Respawn")
        {
            Debug.Log("fell");
            Destroy(gameObject);
        }
    }

    private IEnumerator Dodge(GameObject other)
    {
        Vector3 dir = transform.position - other.transform.position; 
        dir = dir.normalized;
        // Pushes away from the other object, then after five seconds applies the opposite impulse,
        // cancelling the net velocity change.
        rb.AddForce(dir * force, ForceMode.Impulse);
        yield return new WaitForSeconds(5);
        rb.AddForce( - dir * force, ForceMode.Impulse);
    }
}
