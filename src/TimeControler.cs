using UnityEngine;

public class TimeControler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F1))
        {
            // Decrements by whole steps; reaching zero freezes physics, and Unity rejects negative
            // values.
            Time.timeScale--;
        }
        if(Input.GetKeyDown(KeyCode.F2))
        {
            Time.timeScale++;
        }
    }
}
