using System.Collections;
using Rewired;
using UnityEngine;

/// <summary>
/// Only the player who opened the menu drives it. The object is inactive between pauses, so Update
/// runs only while paused.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    private int playerIdControlling;

    [SerializeField]
    private Transform selectorPos1;
    [SerializeField]
    private Transform selectorPos2;
    [SerializeField]
    private Transform selector;

    [SerializeField]
    private AudioSource gameSound;

    private bool backToMenu;
    private bool canMove = true;

    private void Update()
    {
        CheckInputs();
    }

    private void CheckInputs()
    {
        // Move the selector vertically
        if (canMove)
        {
            // Either direction toggles, because there are only two options. The 0.3 threshold
            // matches the movement dead zone in InputsReader.
            if (ReInput.players.GetPlayer(playerIdControlling).GetAxis("VerticalMove") > 0.3f || ReInput.players.GetPlayer(playerIdControlling).GetAxis("VerticalMove") < -0.3f)
            {
                // Change between the two options available on the menu
                backToMenu = !backToMenu;

                // Set the selector position
                if (backToMenu)
                    selector.position = selectorPos2.position;
                else
                    selector.position = selectorPos1.position;

                // Prevent the selector from moving early
                canMove = false;
                // The short lockout stops a held stick from flipping the choice every frame.
                StartCoroutine(ApplyDelaySelector());
            }
        }

        // Use the A or B button to confirm the choice
        if (ReInput.players.GetPlayer(playerIdControlling).GetButtonDown("SlowAbility") || ReInput.players.GetPlayer(playerIdControlling).GetButtonDown("SpeedUpAbility"))
        {
            // If answer is yes, then invoke the method from the MatchManager
            if (backToMenu)
            {
                // Resume the time back to normal before going back to the main menu, so other player can use the game normally again
                Time.timeScale = 1f;
                // Time is restored first so the next scene does not start frozen.
                MatchManager.Instance.LoadMainMenu();
            }
            // If answer is no, then just close the pausemenu
            else
                ExitPauseMenu();
        }

        // If the player press the pause button twice, then close the pause menu
        if (ReInput.players.GetPlayer(playerIdControlling).GetButtonDown("Pause"))
            ExitPauseMenu();
    }

    private IEnumerator ApplyDelaySelector()
    {
        // Time.timeScale is 0 while paused, so the delay must use real time or it would never end.
        yield return new WaitForSecondsRealtime(0.2f);
        canMove = true;
    }

    private void ExitPauseMenu()
    {
        // Back to normal time, and the volume that was lowered to 0.1 on entry
        Time.timeScale = 1f;
        gameSound.volume = 1f;

        // Disable the pause menu
        gameObject.SetActive(false);
    }

    // Opens the pause menu for a certain player, this method is invoked by the player that pressed the pause button
    public void EnterPauseMenu(int playerControlling)
    {
        // The id is stored before the menu is enabled so its first Update reads the right player.
        playerIdControlling = playerControlling;
        // Stop time and reduce sound
        Time.timeScale = 0f;
        gameSound.volume = 0.1f;
        // Enable the pause menu
        gameObject.SetActive(true);
    }
}
