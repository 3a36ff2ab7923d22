using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.Playables;

public class SceneScript : MonoBehaviour
{
    /// <summary>
    /// Must be set in the Inspector, or Start throws.
    /// </summary>
    public AudioMixerSnapshot Outdoor;

    public Animator TransitionAnimatorController;

    void Start()
    {
        //play ambience audio
        Outdoor.TransitionTo(0.01f);
    }

    // Update is called once per frame
    void Update()
    {
        //if player chich esc key then closes game 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Quit does nothing when running inside the Unity editor.
            Application.Quit();
        }

    }

   
}
