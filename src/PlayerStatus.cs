using UnityEngine;

// This class store some important static datas of the player, such as Id, Speed, Size, Orbit size and more
public class PlayerStatus : MonoBehaviour
{
    /// <summary>
    /// The lifebar scale divides by 100, so it stays correct only while DEFAULT_LIFE is 100.
    /// </summary>
    private const float DEFAULT_MOVE_SPEED = 20f;
    private const float DEFAULT_LIFE = 100f;

    // Player Id assigned only when the player is instantiated
    [SerializeField]
    private int playerId;
    public int PlayerId { get { return playerId; } }

    // Player color as it is representation on the game
    [SerializeField]
    private Color playerColor = Color.white;
    public Color PlayerColor { get { return playerColor; } }

    // Private variables
    private float speed;
    //Distance that allows to move around the screen
    public float Speed { get { return speed; } }

    private float playerRadius;
    // Player size (radius)
    public float PlayerRadius { get { return playerRadius; } }

    private float orbitRadius;
    // Player orbit size (radius)
    public float OrbitRadius { get { return orbitRadius; } }

    private float life;
    // Player life when it's instantiated
    public float Life { get { return life; } }

    private void Awake()
    {
        // Initialize the variables using data obtained from the prefabs at the editor mode
        playerRadius = GetComponent<CircleCollider2D>().radius;
        //orbit radius is the radius of the trigger zone multiplied by its scale.
        orbitRadius = transform.GetChild(0).GetComponent<CircleCollider2D>().radius * transform.GetChild(0).localScale.x;
        life = DEFAULT_LIFE;
        speed = DEFAULT_MOVE_SPEED;
    }
}
