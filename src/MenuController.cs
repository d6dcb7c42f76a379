using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the player count menu. Joysticks go to players first. The remaining players get keyboard
/// 1 and then keyboard 2.
/// </summary>
public class MenuController : MonoBehaviour
{
    // CONSTANTS
    private const int MAX_NUMBER_OF_PLAYERS = 4;

    [SerializeField]
    private Button[] numOfPlayersBtns;
    [SerializeField]
    private Text[] listOfPlayersTxt;
    [SerializeField]
    private SelectorController selectorController;

    private int currentJoystickCount;

    [SerializeField]
    private int numberOfPlayers = 2;

    private void Start()
    {
        // Disables auto assign, that on Rewired is done automatically when the game starts (so the first player gets a joystick)
        ReInput.configuration.autoAssignJoysticks = false;
        // Check every change on the connected device
        ReInput.ControllerConnectedEvent += OnControllerConnected;

        AssignJoysticksForPlayers();

        // This is read after assigning, and before the buttons and texts are refreshed, because
        // both of those use the count.
        currentJoystickCount = ReInput.controllers.joystickCount;

        UpdateNumOfPlayersBtns();
        UpdatePlayersText();
    }

    void Update()
    {
        // If there is any change on the joystick number, update the buttons and the texts
        if (currentJoystickCount != ReInput.controllers.joystickCount)
        {
            // This catches disconnections as well as connections, so the 3 and 4 player buttons
            // lock again when a joystick leaves.
            currentJoystickCount = ReInput.controllers.joystickCount;
            UpdateNumOfPlayersBtns();
        }
    }

    private void OnDestroy()
    {
        // Stop listening when the menu goes, so a joystick connected later in the match is left to auto-assign
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
    }

    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        // Iterates between the 4 players to know which one does not have a joystick
        for (int i = 0; i < MAX_NUMBER_OF_PLAYERS; i++)
        {
            // A player counts as free while it holds no joystick. The first free one, counting
            // from player 0, gets the new controller.
            if (ReInput.players.GetPlayer(i).controllers.joystickCount == 0)
            {
                // Add 1 joystick count and add a joystick to the player
                currentJoystickCount++;

                // Assign the joystick to the player
                ReInput.players.GetPlayer(i).controllers.AddController(args.controller, true);
                // Remove keyboard input
                ReInput.players.GetPlayer(i).controllers.hasKeyboard = false;
                // Then update the buttons and text, which read who holds a joystick
                UpdateNumOfPlayersBtns();
                // Stops after one player so a single controller is never given to two players.
                break;
            }
        }
    }

    /// <summary>
    /// Joystick i goes to player i, so joysticks fill players from player 0 upward in the order
    /// Rewired lists them.
    /// </summary>
    private void AssignJoysticksForPlayers()
    {
        // Iterates from Rewired.Player 0 to the number of joysticks and assigns a joystick for each player if there is any joystick available
        for (int i = 0; i < ReInput.controllers.joystickCount; i++)
        {
            // Assign joysticks to the players and remove Keyboard control
            ReInput.players.GetPlayer(i).controllers.AddController(ReInput.controllers.Joysticks[i], true);
            ReInput.players.GetPlayer(i).controllers.hasKeyboard = false;
        }
    }

    /// <summary>
    /// Only the labels are refreshed here, since which buttons are usable depends on the joystick
    /// count, not on the chosen count.
    /// </summary>
    public void UpdateNumberOfPlayers(int newNumberOfPlayers)
    {
        numberOfPlayers = newNumberOfPlayers;
        UpdatePlayersText();
    }

    private void UpdateNumOfPlayersBtns()
    {
        // Apply rules based on the number of joystick active
        switch (currentJoystickCount)
        {
            // Button k selects k + 2 players. With 0 joysticks only 2 players are allowed (both
            // keyboards), 1 joystick allows 3, and 2 or more allow 4.
            case 0:
                numOfPlayersBtns[1].interactable = false;
                numOfPlayersBtns[2].interactable = false;
                break;
            case 1:
                numOfPlayersBtns[1].interactable = true;
                numOfPlayersBtns[2].interactable = false;
                break;
            default:
                numOfPlayersBtns[1].interactable = true;
                numOfPlayersBtns[2].interactable = true;
                break;
        }

        // If the number of players was 3 and the joysticks active go back to 2, then set 2 as default and update the button color of the 3
        if(currentJoystickCount + 2 < numberOfPlayers)
        {
            // Example: 4 players are chosen and the joystick count drops to 1. Button 2 turns
            // white, the count becomes 3, and button 1 is highlighted with the selector moved onto
            // it.
            numOfPlayersBtns[numberOfPlayers - 2].GetComponent<ButtonColorChanger>().ChangeToWhite();
            numberOfPlayers = currentJoystickCount + 2;
            numOfPlayersBtns[currentJoystickCount].GetComponent<ButtonColorChanger>().SetSelectedColor();
            selectorController.ChangeSelectorPosition(numOfPlayersBtns[currentJoystickCount].transform);
        }
        // Update the texts for each player
        UpdatePlayersText();
    }

    /// <summary>
    /// Players holding a joystick are labelled with it; of the others, one gets keyboard 1 and every
    /// further one keyboard 2. Example: 3 players with 1 joystick gives Joystick, Keyboard 1, Keyboard 2.
    /// </summary>
    private void UpdatePlayersText()
    {
        // Start with the 1st keyboard available (0 = Player 1, 1 = Player 2)
        int numOfKeyboard = 1;

        for (int i = 0; i < listOfPlayersTxt.Length; i++)
        {
            // If the player is not assigned to a player clear the text
            if (i >= numberOfPlayers)
            {
                listOfPlayersTxt[i].text = string.Empty;
            }
            // Else if this player holds a joystick, then label it so
            else if (ReInput.players.GetPlayer(i).controllers.joystickCount != 0)
            {
                listOfPlayersTxt[i].text = "Player " + (i + 1) + " - Joystick";
            }
            // Else if the keyboard of player 1 is available, then asign to the player and decrease the number of keyboards by 1
            else if (numOfKeyboard > 0)
            {
                listOfPlayersTxt[i].text = "Player " + (i + 1) + " - Keyboard 1";
                // A keyboard player holds the keyboard, also after a joystick it had has left.
                ReInput.players.GetPlayer(i).controllers.hasKeyboard = true;
                // Only one of the two keyboard layouts is enabled per player, so each keyboard
                // player reads only their own key set.
                ReInput.players.GetPlayer(i).controllers.maps.SetMapsEnabled(true, "Default", "Default");
                ReInput.players.GetPlayer(i).controllers.maps.SetMapsEnabled(false, "Default", "SecondKeyboard");

                numOfKeyboard--;
            }
            // If none of the above is true, then give the 2nd keyboard controller to that player
            else
            {
                listOfPlayersTxt[i].text = "Player " + (i + 1) + " - Keyboard 2";
                ReInput.players.GetPlayer(i).controllers.hasKeyboard = true;
                ReInput.players.GetPlayer(i).controllers.maps.SetMapsEnabled(false, "Default", "Default");
                ReInput.players.GetPlayer(i).controllers.maps.SetMapsEnabled(true, "Default", "SecondKeyboard");
            }
        }
    }

    /// <summary>
    /// The game scene reads this key. It stores whatever count is selected at the moment of the
    /// call.
    /// </summary>
    public void SaveNumberOfPlayers()
    {
        // Save the number of players to be accessed on the game scene
        PlayerPrefs.SetInt("NumberOfPlayers", numberOfPlayers);
    }
}
