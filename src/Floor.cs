/*
 * A floor piece that CheckFloor pools and places. Its two local show points mark the piece's ends,
 * and CheckFloor uses them both to place pieces and to retire them.
 */
using UnityEngine;

public class Floor : MonoBehaviour {
    public GameMain gameMain;
    public bool isUse;
    public Prop toProp;
    public Vector3[] showPoint = new Vector3[2];
    public float range = 1f;
    void Awake()
    {
        gameMain = GameObject.FindObjectOfType(typeof(GameMain)) as GameMain;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public float GetLong()
    {
        // Length between the two show points, independent of which end is first.
        return (showPoint[1] - showPoint[0]).magnitude;
    }
    void OnDrawGizmos()
    {
        for (int i = 0; i < showPoint.Length; i++)
        {
            Gizmos.DrawWireSphere(transform.position + showPoint[i], range);
        }
    }
    /// <summary>
    /// Only SetUse(true) can start the attached prop, and it does so only when GameMain is not
    /// accelerating. False only clears isUse.
    /// </summary>
    public void SetUse(bool State)
    {
        if (State && toProp != null)
        {
            if (!gameMain.isAccelerate)
            {
                toProp.SetUse(State);
            }
        }
        isUse = State;
    }
}
