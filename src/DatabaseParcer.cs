using System.Collections.Generic;
using UnityEngine;
using System.IO;

public static class DatabaseParcer
{
    private struct satellite{
        public float inclilnation;
        public float apogee;
        public string name;
    }
    private static List<satellite> sats = new List<satellite>();

#if UNITY_EDITOR
    [UnityEditor.MenuItem("Database/Generate Database")]
#endif
    public static void GenerateDatabase()
    {
        Debug.Log("parcing started ");
        StreamReader sr = new StreamReader("Assets/Resorces/sats.csv");
        StreamWriter sw = new StreamWriter("Assets/Resorces/newsats.txt");

        //removes the headder
        sr.ReadLine();
        while(!sr.EndOfStream)
        {
            try
            {
                string line = sr.ReadLine().Replace("\"","");
                string[] values = line.Split(',');

                string name = values[0];

                float apogee = float.Parse(values[11]);
                float inclination = float.Parse(values[13]);
                string mes = name + "," + apogee +","+inclination;
                sw.WriteLine(mes);
            }catch{
            }
        }
        sr.Close();
        sw.Close();

        Debug.Log("Pacing ended");
    }
}
