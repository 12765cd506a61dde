/*
 * Logs a message and quits the application; in the Unity Editor, Application.Quit does nothing.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void QuitGame()
    {
        Debug.Log("Выход из игры...");

        Application.Quit();
    }
}
