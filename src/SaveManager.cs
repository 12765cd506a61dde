/*
 * Keeps the player's level in a small JSON file under the persistent data folder. Save overwrites
 * the file, Load reads it back or returns 1 when no file exists, and ResetSave writes level 1. The
 * path is built in Awake, so Save and Load must not run before it.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class SaveData
{
    public int currentLevel; // Сохраняем последний пройденный уровень
}

public class SaveManager : MonoBehaviour
{
    public string saveFilePath;

    private void Awake()
    {
        saveFilePath = Path.Combine(Application.persistentDataPath, "save.json");
        Debug.Log("Путь сохранения: " + saveFilePath);
    }

    public void Save(int level)
    {
        SaveData data = new SaveData { currentLevel = level };
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(saveFilePath, json);
        Debug.Log($"Сохранено: Уровень {level} в {saveFilePath}");
    }

    public int Load()
    {
        if (File.Exists(saveFilePath))
        {
            string json = File.ReadAllText(saveFilePath);
            // Read errors and malformed JSON are not caught here and reach the caller.
            SaveData data = JsonUtility.FromJson<SaveData>(json);
            Debug.Log($"Загружено: Уровень {data.currentLevel}");
            return data.currentLevel;
        }
        else
        {
            Debug.Log("Файл сохранения не найден. Уровень установлен на 1.");
            return 1; // Если файла нет, начинаем с 1 уровня
        }
    }

    public void ResetSave()
    {
        Save(1);
        Debug.Log("Новая игра! Уровень сброшен на 1.");
    }
}
