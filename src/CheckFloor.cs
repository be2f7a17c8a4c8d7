/*
 * Keeps a chain of floor pieces ahead of the player and reuses pieces from a pool for each prefab.
 * Start sets farPosition at the start floor's first show point. Each Update first adds at most one
 * piece at farPosition while fewer than haveObjectCount are in use, then retires at most one piece
 * the player has passed. GetFloor returns an idle pooled piece of the chosen prefab index, or
 * creates and pools a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckFloor : MonoBehaviour {
    public Floor[] floorPrefab;
    public Floor startFloor;
    public Vector3 farPosition;
    public PlayerControl playerControl;
    /// <summary>
    /// Indexed with the same index as floorPrefab, so it needs an entry for every prefab.
    /// </summary>
    public SaveFloor[] saveFloor = new SaveFloor[3];
    public List<Floor> haveUse = new List<Floor>();
    public int haveObjectCount = 3;
    void Start()
    {
        farPosition = startFloor.transform.position + startFloor.showPoint[0];
    }
    void Update()
    {
        CheckHaveFloor();
        CheckUseFloor();
    }
    void CheckHaveFloor()
    {
        if (haveUse.Count < haveObjectCount)
        {
            int index = Random.Range(0, floorPrefab.Length);
            Floor item = GetFloor(index);
            // Example: showPoint[0]=(0,0,10) and showPoint[1]=(0,0,-10) give pointDis (0,0,20).
            // The centre goes 10 past farPosition, and the new farPosition lands 20 past the old
            // one.
            Vector3 pointDis = item.showPoint[0] - item.showPoint[1];
            Vector3 target = farPosition + pointDis * 0.5f;
            item.transform.position = target;
            item.SetUse(true);
            farPosition = item.transform.position + item.showPoint[0];
            haveUse.Add(item);
        }
    }
    void CheckUseFloor()
    {
        for (int i = 0; i < haveUse.Count; i++)
        {
            // A piece retires once the player's z passes its z plus twice showPoint[0].z. The
            // break is needed because RemoveAt shifts the later indices.
            if (playerControl.transform.position.z > haveUse[i].transform.position.z + haveUse[i].showPoint[0].z * 2)
            {
                haveUse[i].isUse = false;
                haveUse.RemoveAt(i);
                break;
            }
        }
    }
    Floor GetFloor(int StateIndext)
    {
        for (int i = 0; i < saveFloor[StateIndext].haveFloor.Count; i++)
        {
            if (!saveFloor[StateIndext].haveFloor[i].isUse)
            {
                return saveFloor[StateIndext].haveFloor[i];
            }
        }
        Floor tmp = GameObject.Instantiate<Floor>(floorPrefab[StateIndext]);
        saveFloor[StateIndext].haveFloor.Add(tmp);

        return tmp;
    }
    [System.Serializable]
    public class SaveFloor
    {
        public List<Floor> haveFloor = new List<Floor>();
    }
}
