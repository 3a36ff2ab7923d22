/*
 * Records whether a trigger contact happened while the object was flagged as carried.
 */
using UnityEngine;
using UnityEngine.Events;


public class GrabbableObject : MonoBehaviour
{
    public float throwForce;
    public int throwDamage;
    public bool beingCarried;

    public bool touchedByEnviroment;

    void OnTriggerEnter(Collider other) {

        Debug.Log("Collied");
        // Uncarried contacts change nothing; nothing here clears the flag.
        if (beingCarried) {
            touchedByEnviroment = true;
        }
    }
    
}
