/*
 * Tracks the current level number, loaded from SaveManager at start. NextLevel increments it,
 * saves it and loads the scene named Level plus the number, so level 3 loads Level3. The menu and
 * new-game paths load by build index instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public int currentLevel;
    public SaveManager saveManager;

    void Start()
    {

        currentLevel = saveManager.Load();
        Debug.Log("Текущий уровень: " + currentLevel);
    }

    public void NextLevel()
    {

        currentLevel++;
        saveManager.Save(currentLevel);
        Debug.Log("Переход на уровень: " + currentLevel);
        LoadLevel(currentLevel);
    }

    public void LoadLevel(int level)
    {
        SceneManager.LoadScene("Level" + level);
    }

    public void LoadLevelFromMenu()
    {
        SceneManager.LoadScene(currentLevel);
    }

    public void LoadNewGame()
    {
        if (saveManager != null)
        {
            saveManager.ResetSave();
            // Invoke looks the method up by name, so renaming LoadFirstLevel requires changing
            // this string; the load happens two seconds after the reset.
            Invoke("LoadFirstLevel", 2f);
        }
        else
        {
            Debug.LogError("SaveManager не установлен в LevelManager!");
        }
    }
    private void LoadFirstLevel()
    {
        SceneManager.LoadScene(1);
    }
}
