/*
 * Snapshots the world position and rotation of a list of objects at a checkpoint and puts them
 * back on restore. Snapshots are matched to objects by list index. Saving also calls
 * RestartLvl.CheckPointReached, which makes later restarts restore these positions instead of
 * reloading the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPositionSaver : MonoBehaviour
{

    public RestartLvl noPoints;
    public List<GameObject> objectsToSave = new List<GameObject>(); // Объекты, которые нужно сохранить
    private List<SaveState> savedStates = new List<SaveState>(); // Сохранённые состояния

    // Метод для сохранения текущих позиций и поворотов объектов
    public void SavePositions()
    {
        savedStates.Clear(); // Очищаем старые сохранения

        foreach (GameObject obj in objectsToSave)
        {
            SaveState state = new SaveState
            {
                position = obj.transform.position,
                rotation = obj.transform.rotation
            };
            savedStates.Add(state);
        }
        noPoints.CheckPointReached();
        Debug.Log("Positions saved!");
    }

    // Метод для восстановления позиций и поворотов объектов
    public void RestorePositions()
    {
        for (int i = 0; i < objectsToSave.Count; i++)
        {
            // Objects added to the list after the last save have no snapshot and stay where they
            // are. Before any save, nothing moves.
            if (i < savedStates.Count)
            {
                objectsToSave[i].transform.position = savedStates[i].position;
                objectsToSave[i].transform.rotation = savedStates[i].rotation;
            }
        }

        Debug.Log("Positions restored!");
    }
}

[System.Serializable]
public class SaveState
{
    public Vector3 position;
    public Quaternion rotation;
}
