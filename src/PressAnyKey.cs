using Rewired;
using UnityEngine;

public class PressAnyKey : MonoBehaviour
{
    [SerializeField]
    private GameObject panel1, panel2;

    private void Update()
    {
        // If any button is pressed show the next panel (how many player panel) and hide the PressAnyKey panel
        if (ReInput.controllers.GetAnyButtonDown())
        {
            // Any button on any controller, joystick or keyboard, moves from the first panel to
            // the player count panel.
            panel2.SetActive(true);
            panel1.SetActive(false);
        }
    }
}
