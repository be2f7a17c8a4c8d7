/*
 * Editor context-menu helpers that fill haveObjectList with copies of its first entry and then
 * number the copies. UpdateShow renames each entry by its index and sends SetIndext with that
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateItem : MonoBehaviour {
    public int max;
    public List<GameObject> haveObjectList = new List<GameObject>();

    void Start()
    {

    }
    void Update()
    {

    }
    [ContextMenu("StartCreate")]
    public void StartCreate()
    {
        // Starts at the current count, so a rerun adds only what is missing. With 3 entries and
        // max 10, it adds 7 copies. Needs at least one entry.
        for (int i = haveObjectList.Count; i < max; i++)
        {
            GameObject obj = GameObject.Instantiate(haveObjectList[0]);
            obj.transform.parent = haveObjectList[0].transform.parent;
            obj.transform.localScale = haveObjectList[0].transform.localScale;
            obj.transform.position = haveObjectList[0].transform.position;
            haveObjectList.Add(obj);
        }
    }
    [ContextMenu("UpdateShow")]
    public void UpdateShow()
    {
        for (int i = 0; i < haveObjectList.Count; i++)
        {
            haveObjectList[i].name = "Task_Item_" + i;
            haveObjectList[i].SendMessage("SetIndext", i);
        }
    }
}
