using UnityEngine;

// This class is responsible for taking damage of all kind and applying it to the player lifebar (damage from asteroids or onboard inputs)
public class PlayerHealth : MonoBehaviour
{
    // Private variables
    private float life;
    private PlayerStatus playerStatus;
    private PlayerLifebar lifebar;

    private void Awake()
    {
        playerStatus = GetComponent<PlayerStatus>();
        // Sets life points from the status
        life = playerStatus.Life;
        lifebar = GetComponentInChildren<PlayerLifebar>();
    }

    // Decrements the actual life points by the damage points given as paramenter, updates the lifebar progressively and destroy the player when recheives no life
    public void GiveDamage(float damage)
    {
        // Damage is ignored once the match is over, so a late hit cannot change the result.
        if (!MatchManager.Instance.GameOver)
        {
            life -= damage;
            if (life <= 0)
            {
                // Clamped to 0 so the lifebar scale never goes negative.
                life = 0;
                // Removes the player from the all players list and if it is the last one then ends the match
                SetPlayerDead();
                // The match manager is told before the object is destroyed. Destroy takes effect
                // at the end of the frame, so the lifebar update below still runs.
                Destroy(gameObject);
            }
            lifebar.UpdateLifebar(life);
        }
    }

    // Removes the player from the all players list and if it is the last one then ends the match
    private void SetPlayerDead()
    {
        MatchManager.Instance.UpdatePlayersAlive(playerStatus.PlayerId);
    }
}
