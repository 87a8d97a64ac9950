/*
 * Once Init has collected the floor tiles tagged Floor, Update drops a power-up on a random one
 * each time spawnPowerEverySeconds of wall-clock time has passed since the last drop.
 */
using UnityEngine;
using System;

public class PowerUpSpawner : MonoBehaviour {

    public GameObject prefabPowerUp;
    public float spawnPowerEverySeconds = 10f;
    [HideInInspector]
    public bool isReady;

    GameObject[] floors;
    DateTime dateLastDrop;
    bool IsActive;
    // Use this for initialization
    public void Init()
    {
        floors = GameObject.FindGameObjectsWithTag("Floor");
        dateLastDrop = DateTime.Now;
        isReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isReady)
        {
            if (DateTime.Now >= dateLastDrop.AddSeconds(spawnPowerEverySeconds))
            {
                Drop();
            }
        }
    }

    void Drop()
    {
        dateLastDrop = DateTime.Now;
        int rd = UnityEngine.Random.Range(0, floors.Length);
        Debug.Log("rd : "+ rd+ " size : "+floors.Length);
        Vector3 posPower = floors[rd].transform.position;
        // The power-up is placed one unit lower in z than its floor tile.
        posPower.z -=  1;
            
            
        Instantiate(prefabPowerUp, posPower, Quaternion.identity);
        
    }
}
