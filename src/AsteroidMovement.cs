/*
 * Moves an asteroid each frame along moveDirection times speed and spins it by rotationSpeed
 * degrees per frame. While it overlaps a trigger tagged OrbitPlayer, each physics step adds a pull
 * toward that trigger's parent, using abilityGravity once an ability has touched it.
 * SetMoveDirection and SetSpeed must be called first, since both start at zero.
 */
using UnityEngine;

public class AsteroidMovement : MonoBehaviour
{
    const float MIN_START_SPEED = 2f;
    const float MAX_START_SPEED = 30f;

    const float SLOW_AMOUNT = 0.009f;
    const float SPEED_UP_AMOUNT = 0.009f;

    const float MIN_SPEED = 1f;

    const float DEFAULT_GRAVITY = 0.03f;

    private float speed;
    private Vector3 moveDirection;
    private float rotationSpeed;

    private Transform player;
    Vector3 dirTowardsPlayer;

    private float gravity;
    private bool abilityAffected;
    private float abilityGravity;

    public bool AbilityAffected
    {
        get { return abilityAffected; }
        set { abilityAffected = value; }
    }

    public float Speed
    {
        get { return speed; }
    }

    private void Awake() {
        gravity = DEFAULT_GRAVITY;
        abilityGravity = DEFAULT_GRAVITY;
    }

    void Update()
    {
        Move();

        // Rotate the asteroid
        this.transform.Rotate(new Vector3(0, 0, rotationSpeed));
    }

    /// <summary>
    /// moveDirection is never renormalized, so pulls change both heading and distance per second.
    /// </summary>
    void Move() {
        this.transform.position += moveDirection * speed * Time.deltaTime;
    }

    /// <summary>
    /// Angle in radians becomes a unit vector, e.g. 0 gives (1, 0).
    /// </summary>
    public void SetMoveDirection(float direction) {
        moveDirection = new Vector2(Mathf.Cos(direction), Mathf.Sin(direction));
    }
    public void SetSpeed() {
        speed = UnityEngine.Random.Range(MIN_START_SPEED, MAX_START_SPEED);
        // The int overload excludes its upper bound, so rotation is a whole number from -4 to 3.
        rotationSpeed = UnityEngine.Random.Range(-4, 4);
    }

    public void SetSpeed(float speed) {
        this.speed = speed;
    }

    private void CalculateDirTowardsPlayer() {
        dirTowardsPlayer = player.transform.position - this.transform.position;
        if (abilityAffected) {
            moveDirection += dirTowardsPlayer.normalized * abilityGravity;
        } else {
            moveDirection += dirTowardsPlayer.normalized * gravity;
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (other.CompareTag("OrbitPlayer")) {
            // The pull target follows whichever OrbitPlayer trigger is overlapped.
            if (player == null || player != other.transform.parent)
                player = other.transform.parent;

            CalculateDirTowardsPlayer();
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("OrbitPlayer")) {
            dirTowardsPlayer = Vector3.zero;
        }
    }

    public void SlowAsteroid() {
        abilityAffected = true;

        // Each call shrinks speed by 0.9%, e.g. 10 becomes 9.91; hitting the floor of 1 also
        // restores the default pull.
        speed = speed - speed * SLOW_AMOUNT;
        abilityGravity -= abilityGravity * SLOW_AMOUNT;

        if (speed < MIN_SPEED) {
            speed = MIN_SPEED;
            abilityGravity = DEFAULT_GRAVITY;
        }
    }

    public void SpeedUpAsteroid() {
        abilityAffected = true;

        speed = speed + speed * SPEED_UP_AMOUNT;
        abilityGravity += abilityGravity * SPEED_UP_AMOUNT;
    }

    public void ResetAsteroidGravity() {
        abilityAffected = false;
        abilityGravity = DEFAULT_GRAVITY;
    }
}
