/*
 * At start, makes sure a save.json exists in the persistent data folder, writing one with
 * currentLevel 1 if it is missing; an existing file is left untouched.
 */
using UnityEngine;
using System.IO;

public class FileCreator : MonoBehaviour
{
    private string filePath;

    private void Start()
    {
        filePath = Path.Combine(Application.persistentDataPath, "save.json");

        if (!File.Exists(filePath))
        {
            File.WriteAllText(filePath, "{\"currentLevel\": 1}");
            Debug.Log("Файл save.json был создан вручную.");
        }
        else
        {
            Debug.Log("Файл save.json уже существует.");
        }
    }
}
