using UnityEngine;

// This class stores which player controls the asteroid, and hurts the other players that a controlled asteroid touches
public class AsteroidStatus : MonoBehaviour
{
    private const float BASE_FONT_SIZE = 20f;

    [SerializeField]
    private GameObject hitTextPrefab;

    private int asteroidControlled = -1;
    // -1 while the asteroid is free, else the id of the player that controls it
    public int AsteroidControlled { get { return asteroidControlled; } }

    // The player takes control of the asteroid, which takes the player color
    public void SetAsteroidControlled(int playerId, Color color)
    {
        asteroidControlled = playerId;
        GetComponent<SpriteRenderer>().color = color;
    }

    // A controlled asteroid touching the body of another player hurts it by its speed, shows the damage and is destroyed
    private void OnTriggerEnter2D(Collider2D other)
    {
        PlayerStatus player = other.GetComponent<PlayerStatus>();
        if (asteroidControlled == -1 || player == null || player.PlayerId == asteroidControlled)
            return;

        float damage = Mathf.Round(GetComponent<AsteroidMovement>().Speed);
        other.GetComponent<PlayerHealth>().GiveDamage(damage);

        // The hit number shows where it hit, bigger for bigger damage
        GameObject hitText = Instantiate(hitTextPrefab);
        hitText.transform.position = transform.position;
        hitText.GetComponent<HitText>().SetTextValue(damage, BASE_FONT_SIZE + damage);

        Destroy(gameObject);
    }
}
