/*
 * Keeps this object at the target's x and z while it keeps its own height. The copy runs in
 * Update, FixedUpdate and LateUpdate.
 */
using UnityEngine;

public class FloowShadow : MonoBehaviour {
    public GameObject target;
    public Vector3 startPoint;
	// Use this for initialization
	void Start () {
        startPoint = target.transform.position;
	}

    void Update()
    {
        CheckMove();
    }
    void LateUpdate()
    {
        CheckMove();
        CheckScale();
    }
    void FixedUpdate()
    {
        CheckMove();
    }
    void CheckScale()
    {
    }
    void CheckMove()
    {
        Vector3 x = transform.position;
        x.x = target.transform.position.x;
        x.z = target.transform.position.z;
        transform.position = x;
    }
}
