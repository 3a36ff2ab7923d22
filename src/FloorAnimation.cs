/*
 * Cycles the floor material's texture and emission offsets through six fixed steps, one every
 * speed seconds, for as long as the object lives. Awake takes the renderer's material and starts
 * the endless coroutine; Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorAnimation : MonoBehaviour
{
    public float speed = .5f;

    private Material floor;

    void Awake()
    {
        // Renderer.material gives this renderer its own material instance, so the offsets change
        // only this floor and not others sharing the asset.
        floor = this.gameObject.GetComponent<Renderer>().material;

        // Started by name, so renaming AnimateFloor silently stops the animation.
        StartCoroutine("AnimateFloor");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator AnimateFloor()
    {
        while(true)
        {
            // Each step waits first, so the authored offsets stay for the first speed seconds;
            // with speed 0.5 one cycle of six steps takes 3 seconds.
            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0, 0));
           
            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0.1f, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0f, 0.1f));

            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0.2f, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0f, 0.2f));

            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0f, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0.2f, 0.3f));

            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0.1f, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0.1f, 0.4f));

            yield return new WaitForSeconds(speed);
            floor.SetVector("_Floor_Offset", new Vector2(0.2f, 0));
            floor.SetVector("_Emission_Offset", new Vector2(0f, 0.5f));
        }
    }
}
