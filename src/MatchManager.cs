using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// This class is responsible for the match: it takes part the chosen players, keeps asteroids coming and ends the match when only one player is alive
public class MatchManager : MonoBehaviour
{
    private const int DEFAULT_NUMBER_OF_PLAYERS = 2;
    private const float SPAWN_DELAY = 2f;
    private const float SPAWN_MARGIN = 1f;

    private static MatchManager instance;
    // The manager of the current match
    public static MatchManager Instance { get { return instance; } }

    [SerializeField]
    private GameObject[] players; // Every player of the scene, each with its id set on its PlayerStatus
    [SerializeField]
    private GameObject asteroidPrefab;
    [SerializeField]
    private Text winnerText;

    private GameObject[] allPlayers;
    // The players still alive in the match
    public GameObject[] AllPlayers { get { return allPlayers; } }

    private bool gameOver;
    // True once only one player is left
    public bool GameOver { get { return gameOver; } }

    private float spawnTimer;

    private void Awake()
    {
        instance = this;

        // Take part the number of players chosen on the main menu, the others are left out before they wake
        int numberOfPlayers = PlayerPrefs.GetInt("NumberOfPlayers", DEFAULT_NUMBER_OF_PLAYERS);
        List<GameObject> chosenPlayers = new List<GameObject>();
        foreach (GameObject player in players)
        {
            if (player.GetComponent<PlayerStatus>().PlayerId < numberOfPlayers)
                chosenPlayers.Add(player);
            else
                player.SetActive(false);
        }
        allPlayers = chosenPlayers.ToArray();
    }

    private void Update()
    {
        // No more asteroids once the match is over
        if (gameOver)
            return;

        // Send a new asteroid at every interval
        spawnTimer -= Time.deltaTime;
        if (spawnTimer <= 0)
        {
            spawnTimer = SPAWN_DELAY;
            SpawnAsteroid();
        }
    }

    // Creates an asteroid just outside the view and sends it towards a random point of the view
    private void SpawnAsteroid()
    {
        Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0));
        Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(1, 1));
        Vector3 center = (min + max) / 2;

        // Place it on a circle around the view
        float angle = Random.Range(0f, 2 * Mathf.PI);
        GameObject asteroid = Instantiate(asteroidPrefab);
        asteroid.transform.position = center + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * (Vector3.Distance(center, max) + SPAWN_MARGIN);

        // Set it going towards its target at a random speed
        Vector3 target = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
        AsteroidMovement movement = asteroid.GetComponent<AsteroidMovement>();
        movement.SetMoveDirection(Mathf.Atan2(target.y - asteroid.transform.position.y, target.x - asteroid.transform.position.x));
        movement.SetSpeed();
    }

    // Removes the dead player from the players alive, and when only one is left ends the match showing the winner
    public void UpdatePlayersAlive(int playerId)
    {
        List<GameObject> playersAlive = new List<GameObject>(allPlayers);
        playersAlive.RemoveAll(player => player.GetComponent<PlayerStatus>().PlayerId == playerId);
        allPlayers = playersAlive.ToArray();

        if (allPlayers.Length == 1)
        {
            gameOver = true;
            PlayerStatus winner = allPlayers[0].GetComponent<PlayerStatus>();
            winnerText.text = "Player " + (winner.PlayerId + 1) + " wins!";
            winnerText.color = winner.PlayerColor;
        }
    }

    // Goes back to the main menu
    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
