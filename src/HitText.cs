/*
 * Shows a hit value as floating text that rises 10 units per second and destroys itself after half
 * a second, about 5 units up.
 */
using UnityEngine;

// Number shooting up after an asteroid is hit
public class HitText : MonoBehaviour
{
    private float value = 0;
    private float speed = 10f;

    void Awake() {
        this.GetComponent<Renderer>().sortingLayerName = "HitNumbers";

        Destroy(this.gameObject, 0.5f);
    }

    void Update()
    {
        this.transform.position += Vector3.up * speed * Time.deltaTime;
    }

    public void SetTextValue(float value, float fontSize) {

        TextMesh textMesh = this.GetComponent<TextMesh>();

        textMesh.text = value.ToString();

        // Fractional sizes are truncated.
        textMesh.fontSize = (int)fontSize;
    }
}
