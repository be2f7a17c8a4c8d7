using UnityEngine;

/// <summary>
/// Beside the remProp and remPropAccelerate boxes: hides each prop they touch and counts it by type.
/// </summary>
public class RemoveProp : MonoBehaviour {
    public int[] removeNumber = new int[8];

    void OnTriggerEnter(Collider other)
    {
        Prop tempProp = other.GetComponent<Prop>();
        if (tempProp != null)
        {
            tempProp.SetUse(false);
            removeNumber[(int)tempProp.propType]++;
        }
    }

    public int GetRemoveNumber(PropType State)
    {
        return removeNumber[(int)State];
    }
}
