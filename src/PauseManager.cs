using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pauses by setting Time.timeScale to 0, which also freezes WaitForSeconds coroutines and
/// deltaTime movement.
/// </summary>
public class PauseManager : MonoBehaviour
{
    [SerializeField] public GameObject pauseMenuUI;
    private bool isPaused = false;
    // Start is called before the first frame update
    public void Start()
    {
        // Убеждаемся, что меню неактивно при старте
        pauseMenuUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Проверяем нажатие клавиши Esc
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Esc toggles, so the same key both pauses and resumes.
            if (isPaused)
                ResumeGame();
            else
                PauseGame();
        }
    }

    // Метод для паузы
    public void PauseGame()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f; // Останавливаем время
        isPaused = true;
    }

    // Метод для продолжения
    public void ResumeGame()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f; // Возвращаем нормальное течение времени
        isPaused = false;
    }

    // Метод для выхода из игры
    public void QuitGame()
    {
        Debug.Log("Выход из игры...");
        Application.Quit();
    }

    // Метод для рестарта уровня
    public void RestartLevel()
    {
        // Reset before loading, otherwise the reloaded scene would start frozen at timeScale 0.
        Time.timeScale = 1f; // Убираем паузу
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); // Перезагружаем текущую сцену
    }

    // Метод для возврата в главное меню
    public void ResumeToMenu()
    {
        Time.timeScale = 1f; // Убираем паузу
        SceneManager.LoadScene("StartMenu"); // Загружаем сцену главного меню
    }
}
