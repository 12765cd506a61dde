/*
 * Plays the assigned Timeline cutscene whenever a collider tagged Player enters this trigger,
 * including on every re-entry.
 */
using UnityEngine;

public class StartCutDLvl2 : MonoBehaviour
{   

    public UnityEngine.Playables.PlayableDirector startCutScene;

    public void StartCutScene()
    {
        startCutScene.Play();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartCutScene();
        }
    }
}
