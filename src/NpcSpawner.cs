/*
 * On start, spawns one NPC at this spawner's position, choosing the male or female prefab with
 * equal chance, parents it here, and hides the spawner's own mesh.
 */
using System;
using UnityEngine;

public class NpcSpawner : MonoBehaviour
{
    public GameObject malePrefab;
    public GameObject femalePrefab;

    private void Start()
    {
        // Integer Range excludes its upper bound, so this yields only 0 or 1.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            GameObject npc = Instantiate(malePrefab, transform.position, Quaternion.identity);
            npc.transform.SetParent(gameObject.transform);
            npc.transform.localEulerAngles = new Vector3(-90, 0, 0);
            

        }
        else
        {
            GameObject npc = Instantiate(femalePrefab, transform.position, Quaternion.identity);
            npc.transform.SetParent(gameObject.transform);
            npc.transform.localEulerAngles = new Vector3(-90, 0, 0);
            
        
        }
        GetComponent<MeshRenderer>().enabled=false;
    }
}
