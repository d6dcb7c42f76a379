using UnityEngine;
using UnityEngine.UI;

// This class is responsible for coloring the player count button it sits on, white or in its selected color
public class ButtonColorChanger : MonoBehaviour
{
    [SerializeField]
    private Color selectedColor = Color.yellow;

    // Colors the button white, when it is not the selected one
    public void ChangeToWhite()
    {
        GetComponent<Text>().color = Color.white;
    }

    // Colors the button in its selected color
    public void SetSelectedColor()
    {
        GetComponent<Text>().color = selectedColor;
    }
}
