using Rewired;
using UnityEngine;

/*
 * Esta clase se encarga de leer los inputs del usuario usando el Rewired, a continucación cuando se reciba 
 * un input de movimiento, el script PlayerMovement gestionara el movimiento en consecuencia,
 * cuando se reciba un input de habilidad, el script PlayerAbilities gestionara en consecuencia
 * y cuando se reciba un input de pausa, el script pausemenu gestionara en consecuencia
*/
public class InputsReader : MonoBehaviour
{
    private PlayerMovement playerMovement;          //RERFERENCIA AL PLAYERMOVEMENT DEL MISMO JUGADOR
    private PlayerAbilities playerAbilities;        //REFERENCIA AL PLAYERABILITIES DEL MISMO JUGADOR
    private Player player;                          //REFERENCIA AL PLAYER DE REWIRED

    private PlayerStatus playerStatus;

    private void Awake()
    {
        playerMovement = GetComponent<PlayerMovement>();
        playerAbilities = GetComponent<PlayerAbilities>();
        playerStatus = GetComponent<PlayerStatus>();

        // Get the Rewired player for this player id, and print a hint if Rewired is not available
        try
        {
            // Needs PlayerStatus on the same object. If Rewired is not running, the lookup throws,
            // player stays unassigned and only the hint is printed.
            player = ReInput.players.GetPlayer(playerStatus.PlayerId);
        }
        catch
        {
            print("IF YOU ARE ON THE EDITOR MODE, REMEMBER TO ACTIVATE THE GAME OBJECT 'REWIRED INPUT MANAGER'");
        }
    }

    /// <summary>
    /// Turns auto-assignment back on after the menu turned it off, so a joystick connected
    /// mid-match goes to a player.
    /// </summary>
    private void Start()
    {
        // Forces the player to be set as soon as any connection is made,
        ReInput.configuration.autoAssignJoysticks = true;
    }
    void Update()
    {
        // Call for every method to check all the inputs
        CheckMovementsInputs();
        CheckAbilitiesInputs();
        CheckPauseInputs();
    }

    void CheckMovementsInputs()
    {
        // Analog inputs so the player don't suffer from center deadzone too much
        //Depending on the axis is pressed it invokes the method move on the playermovement

        if (player.GetAxis("VerticalMove") > 0.3f)
            playerMovement.Move(Vector3.up);
        // Each axis is tested on its own, so a diagonal stick calls Move twice in one frame, once
        // per axis. Values within 0.3 of centre are ignored.
        if (player.GetAxis("VerticalMove") < -0.3f)
            playerMovement.Move(Vector3.down);
        if (player.GetAxis("HorizontalMove") > 0.3f)
            playerMovement.Move(Vector3.right);
        if (player.GetAxis("HorizontalMove") < -0.3f)
            playerMovement.Move(Vector3.left);
    }

    void CheckAbilitiesInputs()
    {
        //Depending on the button is pressed it invokes the method speedUp or slow at playeabilities
        if (player.GetButton("SlowAbility"))
            playerAbilities.ApplySlow();
        // Both abilities run every frame while held. If both are held, speed runs after slow, so
        // the fast sprite is the one shown.
        if (player.GetButton("SpeedUpAbility"))
            playerAbilities.ApplySpeed();

        // If the player stop pressing both speedup and slowdown then return to the normal orbit speed
        if (player.GetButtonUp("SlowAbility") && !player.GetButton("SpeedUpAbility") || player.GetButtonUp("SpeedUpAbility") && !player.GetButton("SlowAbility"))
            playerAbilities.ApplyNormalOrbit();
    }

    void CheckPauseInputs()
    {
        //Depending on the button is pressed it's invoked the method to enter pausemenu
        //The pausemenu is found even while it is inactive
        if (player.GetButtonDown("Pause"))
            Resources.FindObjectsOfTypeAll<PauseMenu>()[0].EnterPauseMenu(playerStatus.PlayerId);
    }
}
