using UnityEngine;

/// <summary>
/// The character or board panel: each ZItem shows its saved flag, locked or owned, and the item at
/// usedIndex shows as selected.
/// </summary>
public class CharacetPanelManager : MonoBehaviour {

    public ZItem[] items;
    /// <summary>
    /// Reads ZGameClass.GetSkateboard and select_Skateboard instead of the player ones.
    /// </summary>
    public bool isSkateboard;
    public int usedIndex;

    void Awake()
    {
        usedIndex = PlayerPrefs.GetInt(isSkateboard ? "select_Skateboard" : "select_Player");
    }

    void OnEnable()
    {
        UpdateShow();
    }

    public void UpdateShow()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].ShowIndext(isSkateboard ? ZGameClass.GetSkateboard(i) : ZGameClass.GetPlayer(i));
            items[i].SetSelect(usedIndex);
        }
    }
}
