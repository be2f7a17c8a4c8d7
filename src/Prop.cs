using UnityEngine;

/// <summary>
/// One item on a track piece: a coin, a power-up, a car or a barrier.
/// </summary>
public class Prop : MonoBehaviour {
    public PropType propType;

    public void SetUse(bool State)
    {
        gameObject.SetActive(State);
    }
}
