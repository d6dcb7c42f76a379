using UnityEngine;
using System.Collections.Generic;

// This class is responsible for changing the orbit sprite and changing asteroids status while entering and leaving the orbit
public class OrbitController : MonoBehaviour
{
    [SerializeField]
    private Sprite normalOrbitSprite;
    [SerializeField]
    private Sprite slowOrbitSprite;
    [SerializeField]
    private Sprite fastOrbitSprite;

    private SpriteRenderer orbitSprite;

    // List of asteroids currently inside the orbit
    private List<GameObject> asteroids;
    /// <summary>
    /// Returns the live list, so callers see asteroids as the triggers add and remove them.
    /// </summary>
    public List<GameObject> Asteroids { get { return asteroids; } }

    private void Awake()
    {
        asteroids = new List<GameObject>();
        orbitSprite = GetComponent<SpriteRenderer>();
    }

    // Changes the orbit sprite depending on the orbit type, and for the normal orbit returns every asteroid to normal gravity
    public void ChangeOrbitSprite(EnumOrbitType orbitType)
    {
        switch (orbitType)
        {
            case EnumOrbitType.NORMAL:
                orbitSprite.sprite = normalOrbitSprite;
                // Only the normal orbit resets gravity. Slow and fast leave the asteroids alone
                // because PlayerAbilities changes each one itself.
                foreach (GameObject asteroid in asteroids)
                    asteroid.GetComponent<AsteroidMovement>().ResetAsteroidGravity();
                break;
            case EnumOrbitType.SLOW:
                orbitSprite.sprite = slowOrbitSprite;
                break;
            case EnumOrbitType.FAST:
                orbitSprite.sprite = fastOrbitSprite;
                break;
        }
    }

    // Adds to the asteroid list the asteroids entering the orbit
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged Asteroid are tracked, so other colliders passing through the orbit
        // are never slowed or sped up.
        if (other.CompareTag("Asteroid"))
            asteroids.Add(other.gameObject);
    }

    // Removes the asteroids from the asteroid list and return them their normal speed
    private void OnTriggerExit2D(Collider2D other)
    {
        // Only asteroids recorded on entry are reset and removed.
        if (other.CompareTag("Asteroid") && asteroids.Contains(other.gameObject))
        {
            other.GetComponent<AsteroidMovement>().ResetAsteroidGravity();
            asteroids.Remove(other.gameObject);
        }
    }
}

// Enum for the different orbit types - this enum is used in other scripts as well
public enum EnumOrbitType { NORMAL, SLOW, FAST }
