/*
 * Loads satellite records from newsats.txt once in Start, then calls spawn on a timer. Each call
 * instantiates the satellite prefab on the z axis at a random record's height and passes that
 * record to Setup. Update stores the last frame time so that spawn can hold off while frames are
 * slow.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class Spawner : MonoBehaviour
{
    [SerializeField]
    GameObject satelight;

    private struct sats{
        public float hight;
        public float inclination;
        public string name;
    }

    List<sats> allsats = new List<sats>();

    /// <summary>
    /// Spawns per second; the repeat interval is 1 / spawnrate, so 0.5 gives one call every 2
    /// seconds, and the value is read only in Start.
    /// </summary>
    public float spawnrate = 0.5f;
    private float minhight = 1000;
    /// <summary>
    /// Records above this height are removed from the list when drawn.
    /// </summary>
    private float maxHight = 2000;

    private List<GameObject> satGameObjects = new List<GameObject>();

    private void Start()
    {
        GenerateSats();

        // The string must match the method name spawn exactly, since InvokeRepeating finds the
        // method by name.
        InvokeRepeating("spawn",2f , 1 / spawnrate);
    }

    private void GenerateSats()
    {
       StreamReader sr = new StreamReader("Assets/Resorces/newsats.txt");

       while(!sr.EndOfStream)
       {
            try{
                // Each line holds name, height and inclination; a line that lacks three fields or
                // fails to parse is skipped by the empty catch.
                string[] val = sr.ReadLine().Split(',');
                sats s;
                s.name = val[0];
                s.hight = float.Parse(val[1]);
                s.inclination = float.Parse(val[2]);
                allsats.Add(s);
            }catch{

            }
       }
       sr.Close();
       Debug.Log("array generated" + allsats.Count);
    }
   
    private float FrameTime;
    // Update is called once per frame
    private void Update()
    {
        FrameTime = Time.deltaTime;
    }

    private void spawn()
    {
        // Spawns only while the last frame took under 0.32 s and more than 500 records remain, so
        // removals stop once 500 are left.
        if(FrameTime < 0.32f && allsats.Count > 500)
        {
            int randnum = Random.Range(0,allsats.Count);
            float height = allsats[randnum].hight;
            if(height > maxHight)
            {
                // A too-high record is removed and spawn retries at once with a fresh draw, within
                // the same call.
                allsats.RemoveAt(randnum);
                spawn();
                Debug.Log("too high");
                return;
            }
            // Places the satellite at the record height plus 1000 along z; a height of 1500 gives
            // z = 2500.
            GameObject g = Instantiate(satelight, new Vector3(0,0, height + 1000), new Quaternion());
            g.GetComponent<Satelite>().Setup(allsats[randnum].hight, allsats[randnum].inclination, allsats[randnum].name);
            satGameObjects.Add(g);
        }
    }


    Vector3 RandomPointOnCircleEdge(float radius)
    {
        // Returns a point at the given radius in the xz plane, in a random direction.
        var vector2 = Random.insideUnitCircle.normalized * radius;
        return new Vector3(vector2.x, 0, vector2.y);
    }

}
