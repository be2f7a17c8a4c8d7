using UnityEngine;

/// <summary>
/// One goal slot: the text of its goal index, from Resources/Task.txt, and a done mark while
/// isGameEnd.
/// </summary>
public class TaskItems : MonoBehaviour {

    public UILabel taskText;
    public GameObject doneObject;
    public bool isGameEnd;

    static string[] taskList;

    void Update()
    {
        doneObject.SetActive(isGameEnd);
    }

    public void SetIndext(int Indext)
    {
        if (taskList == null)
        {
            taskList = ((TextAsset)Resources.Load("Task")).text.Split('\n');
        }
        taskText.text = Indext < taskList.Length ? taskList[Indext] : string.Empty;
    }
}
