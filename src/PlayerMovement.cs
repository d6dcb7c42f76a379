using UnityEngine;

// This class is responsible for moving the player around and checking if the desired position is valid not getting out of the camera and against other players
public class PlayerMovement : MonoBehaviour
{
    // Private variables
    [SerializeField]
    private Transform[] otherPlayers; // Stores all the other players in the match to check if it can move to a certain direction, not entering the player orbit
    private PlayerStatus playerStatus;

    private void Awake()
    {
        playerStatus = GetComponent<PlayerStatus>();
        // MatchManager.Instance must already hold every player in AllPlayers before this Awake
        // runs.
        SelectOtherPlayers();
    }

    // Selects the other players from the match to be able to check if the player cannot enter the player orbit
    private void SelectOtherPlayers()
    {
        GameObject[] allPlayers = MatchManager.Instance.AllPlayers;
        // Sized one less than all players, which relies on this player appearing exactly once in
        // AllPlayers.
        otherPlayers = new Transform[allPlayers.Length - 1];
        int j = 0;

        // Iterates to find the other players
        foreach (GameObject go in allPlayers)
        {
            if (go.GetComponent<PlayerStatus>().PlayerId != playerStatus.PlayerId)
            {
                otherPlayers[j] = go.transform;
                j++;
            }
        }
    }

    // Moves the player in a certain direction only if it will not get out of camera or inside the player orbit range
    public void Move(Vector3 direction)
    {
        // Example: speed 20 at 60 frames per second moves about 0.33 units per frame.
        Vector3 desiredPosition = transform.position + direction * playerStatus.Speed * Time.deltaTime;

        // Check if the desired position is inside the viewport limits
        bool isInsideViewport = IsPositionInViewport(desiredPosition);

        // Check if the desired position is out of every player orbit (diameter)
        bool isOutOfPlayersOrbit = isPositionOutOfPlayersOrbit(desiredPosition);

        // If the position passed both validation then move the player to that position
        if (isInsideViewport && isOutOfPlayersOrbit)
            transform.position = desiredPosition;
    }

    // Check if the position is inside the viewport with a certain padding (size of the player)
    private bool IsPositionInViewport(Vector3 position)
    {
        // The edges are taken from the main camera on every call, so the bounds follow the camera.
        // Subtracting the radius keeps the whole body on screen.
        if (position.y < Camera.main.ViewportToWorldPoint(new Vector3(0, 1)).y - playerStatus.PlayerRadius)
            if (position.y > Camera.main.ViewportToWorldPoint(new Vector3(0, 0)).y + playerStatus.PlayerRadius)
                if (position.x < Camera.main.ViewportToWorldPoint(new Vector3(1, 0)).x - playerStatus.PlayerRadius)
                    if (position.x > Camera.main.ViewportToWorldPoint(new Vector3(0, 0)).x + playerStatus.PlayerRadius)
                        return true;
        return false;
    }

    // Check if the position is not inside any other player orbit, to prevent the player from entering it and get damages
    private bool isPositionOutOfPlayersOrbit(Vector3 position)
    {
        // Check the distance of every player orbit 
        foreach (Transform player in otherPlayers)
            if (player != null && Vector3.Distance(position, player.position) < playerStatus.OrbitRadius * 2)
                return false;

        // Return true if the position is safe to go
        return true;
    }
}
