/*
 * Shows three counters. The collision count is a static value that Satelite raises through
 * Collision, and it is shown every frame. The satellite and debris counts come from tag searches
 * in SlowUpdate every half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    [SerializeField]
    Text sats;

    [SerializeField]
    Text collisions;

    [SerializeField]
    Text debree;

    /// <summary>
    /// Static, so Collision can be called without a reference to this component.
    /// </summary>
    static int collnum = 0;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SlowUpdate", 0.5f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        collisions.text = "Collisions: " + collnum;
    }

    public static void Collision()
    {
        collnum++;
    }

    void SlowUpdate()
    {
        // FindGameObjectsWithTag returns only active objects, so inactive satellites are not
        // counted.
        GameObject[] allsats = GameObject.FindGameObjectsWithTag("sat");
        sats.text = "Number of Satellites: " + allsats.Length;

        GameObject[] alldeb = GameObject.FindGameObjectsWithTag("Debree");
        debree.text = "Amount of Debree " + alldeb.Length;
    }
}
