/// <summary>
/// Shows showObject[0] for state 0 (off) or showObject[1] for state 1 (on) and hides the other.
/// </summary>
public class StatusSwitch : ShowObject {

    public void SetState(int State)
    {
        ShowIndext(State);
    }
}
