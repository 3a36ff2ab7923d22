using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private static PlayerController _instance;
    public static PlayerController Instance { get { return _instance; } }

    // Locked by GameManager during the intro and at the exit
    public bool canLook = true;
    public bool canMove = true;
    public bool canCrouch = true;
    public bool canZoom = true;

    // Picks the bathroom music snapshots
    public bool inBathroom;
    // Dancing in loud drains the detection bar
    public bool isDancing;

    // Kills push the ragdoll along this camera's forward
    public Camera mainCamera;
    public float killForce;

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
    }
}
