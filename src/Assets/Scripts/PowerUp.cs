/*
 * A pickup that acts on the first core collider staying in its trigger. A minion core spawns a new
 * minion on a random floor and destroys the pickup at once. A monster core speeds up that monster,
 * hides the sprite, and leaves the pickup alive until StopPowerUpRush removes the bonus and
 * destroys it.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

    public GameObject prefabMinion;
    public GameObject sprite;
    private GameObject target;
    private bool isAlredyEated=false;
    public float powerUpSpeed=3f;
    public float timeBonusSpeed=6f;

    void OnTriggerStay(Collider co)
    {
        if (co.transform.tag == "MinionCore" && !isAlredyEated)
        {
            // OnTriggerStay repeats every physics step while colliders overlap, so this flag stops
            // a second pickup during the bonus time.
            isAlredyEated = true;
            SpawnMinion();
            Destroy(transform.gameObject);
        }
        if(co.tag == "MonsterCore" && ! isAlredyEated)
        {
            isAlredyEated = true;
            Debug.Log("speed !");
            co.transform.parent.gameObject.GetComponent<Movements>().speed += powerUpSpeed;
            target = co.transform.parent.gameObject;
            Invoke("StopPowerUpRush", timeBonusSpeed);
            sprite.GetComponent<SpriteRenderer>().enabled=false;
        }
    }

    private void StopPowerUpRush()
    {
        Debug.Log("speed ecoule");
        target.GetComponent<Movements>().speed -= powerUpSpeed;
        Destroy(transform.gameObject);
    }

    private void SpawnMinion()
    {
        GameObject[] floors = GameObject.FindGameObjectsWithTag("Floor");
        Vector3 posMinion = floors[Random.Range(0, floors.Length)].transform.position;
        posMinion.z = -1;

        GameObject minion = Instantiate(prefabMinion, posMinion, Quaternion.identity);
        GameObject.Find("MinionManager").GetComponent<MinionManager>().AddNewMinion(minion);
    }
}
