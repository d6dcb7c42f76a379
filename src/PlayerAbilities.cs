using UnityEngine;

// This class is responsible for applying the player abilities to the asteroids inside its orbit (speeding them up or slowing them down)
public class PlayerAbilities : MonoBehaviour
{
    // Private variables
    private OrbitController orbitController;
    private PlayerStatus playerStatus;

    private void Awake()
    {
        // The orbit must be the first child of the player object.
        orbitController = transform.GetChild(0).GetComponent<OrbitController>();
        playerStatus = GetComponent<PlayerStatus>();
    }

    // Applies slow gravity and change the orbit to the slow one for all the asteroids inside it
    public void ApplySlow()
    {
        orbitController.ChangeOrbitSprite(EnumOrbitType.SLOW);

        foreach (GameObject asteroid in orbitController.Asteroids)
        {
            AsteroidStatus aStatus = asteroid.GetComponent<AsteroidStatus>();

            // Check if the asteroid if either free or controlled by the current player before applying the slow gravity
            if (aStatus.AsteroidControlled == -1 || aStatus.AsteroidControlled == playerStatus.PlayerId)
                asteroid.GetComponent<AsteroidMovement>().SlowAsteroid();
        }
    }

    // Applies speed gravity and change the orbit to the speed one for all the asteroids inside it
    public void ApplySpeed()
    {
        orbitController.ChangeOrbitSprite(EnumOrbitType.FAST);

        foreach (GameObject asteroid in orbitController.Asteroids)
        {
            AsteroidStatus aStatus = asteroid.GetComponent<AsteroidStatus>();

            // Check if the asteroid if either free or controlled by the current player before applying the speed gravity and set the right asteroid status on
            // Control the asteroid so it can begin to hurt other players inside its orbit
            if (aStatus.AsteroidControlled == -1 || aStatus.AsteroidControlled == playerStatus.PlayerId)
            {
                asteroid.GetComponent<AsteroidMovement>().SpeedUpAsteroid();
                // Only speeding up claims an asteroid. Slowing leaves the owner unchanged, so a
                // free asteroid that is slowed stays free.
                asteroid.GetComponent<AsteroidStatus>().SetAsteroidControlled(playerStatus.PlayerId, playerStatus.PlayerColor);
            }

        }
    }

    // Returns the orbit back to its normal status
    public void ApplyNormalOrbit()
    {
        // This only swaps the sprite and resets gravity through OrbitController. Asteroids already
        // claimed stay claimed.
        orbitController.ChangeOrbitSprite(EnumOrbitType.NORMAL);
    }
}
