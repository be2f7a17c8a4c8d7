/*
 * Moves this object by the target's displacement each frame, so it keeps its starting offset.
 * Example: a target step of (0,0,3) moves this object (0,0,3).
 */
using UnityEngine;

public class FlowMove : MonoBehaviour {
    public GameObject targetObject;
    public Vector3 targetPreviousPosition;
    public Vector3 previousPosition;
	// Use this for initialization
	void Start () {
        targetPreviousPosition = targetObject.transform.position;
        previousPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        CheckMove();
    }
    void CheckMove()
    {
        Vector3 dis = targetObject.transform.position - targetPreviousPosition;
        targetPreviousPosition = targetObject.transform.position;
        transform.position += dis;
    }
}
