using UnityEngine;

// This class is responsable for the movement of the selector on the main menu
public class SelectorController : MonoBehaviour
{
    // This method changes the position to a given transform, in this case is the buttons from the main menu
    public void ChangeSelectorPosition(Transform position)
    {
        // Only the position is copied. The selector keeps its own rotation and scale.
        transform.position = position.position;
    }
}
