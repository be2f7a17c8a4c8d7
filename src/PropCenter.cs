using UnityEngine;

/// <summary>
/// On the player: picks up the props it touches and lets barriers kill. Cars are handled by
/// PlayerControl.OnControllerColliderHit.
/// </summary>
public class PropCenter : MonoBehaviour {
    public GameMain gameMain;
    public PlayerControl playerControl;
    /// <summary>
    /// Seconds a magnet, accelerate or invincible power-up lasts, as the bar's boost.
    /// </summary>
    public float propTime = 10;

    public delegate void AddPropDelegate(PropType State);
    public event AddPropDelegate AddPropEvent;

    void OnTriggerEnter(Collider other)
    {
        Prop tempProp = other.GetComponent<Prop>();
        if (tempProp == null)
        {
            return;
        }
        switch (tempProp.propType)
        {
            case PropType.Gold:
                gameMain.AddGold();
                break;
            case PropType.Magnet:
                gameMain.SetMagnet(true, propTime);
                break;
            case PropType.Accelerate:
                gameMain.SetAccelerate(true, propTime);
                break;
            case PropType.Invincible:
                gameMain.SetInvincible(true, propTime);
                break;
            case PropType.Fly:
                playerControl.PropFly();
                break;
            case PropType.Down:
                // Ducking passes under; like a car, ignored in the revive window.
                if (!playerControl.isDown && !gameMain.isRelief)
                {
                    playerControl.RandomDie();
                }
                return;
            case PropType.Jump:
                if (playerControl.controller.isGrounded && !gameMain.isRelief)
                {
                    playerControl.RandomDie();
                }
                return;
            default:
                return;
        }
        tempProp.SetUse(false);
        if (AddPropEvent != null)
        {
            AddPropEvent(tempProp.propType);
        }
    }
}
