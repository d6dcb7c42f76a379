using System.Collections;
using UnityEngine;

// This class is responsible for updating and fadding the lifebar visually
public class PlayerLifebar : MonoBehaviour
{
    private const float delayToHide = 3f;
    private float showingOpacity = 1f;
    private float hiddenOpacity = 0.25f;

    // Private variables
    private float initialLife;
    private float initialScale;
    private float currentLife;
    private SpriteRenderer sprite;

    private void Awake()
    {
        // Store initial life and scale reference
        initialLife = GetComponentInParent<PlayerStatus>().Life;
        initialScale = transform.localScale.x;

        currentLife = initialLife;
        sprite = GetComponent<SpriteRenderer>();
        UpdateLifebarColor();
    }

    private void Start()
    {
        StartCoroutine(FadeLifebarDelay(delayToHide, hiddenOpacity));
    }

    // Update the lifebar progressively
    public void UpdateLifebar(float life)
    {
        // Updates the lifebar scale
        transform.localScale = new Vector3(life * initialScale / 100f, transform.localScale.y);
        // Updates the current life of the player
        currentLife = life;

        UpdateLifebarColor();

        // Show the lifebar when it's updated and hides it after a delay
        FadeLifebar(showingOpacity);
        // Cancels a pending fade from an earlier hit, so the bar stays fully visible for 3 seconds
        // after the latest hit.
        StopAllCoroutines();
        StartCoroutine(FadeLifebarDelay(delayToHide, hiddenOpacity));
    }

    // Updates the player lifebar color depending on the current player life
    private void UpdateLifebarColor()
    {
        // Example: 80 of 100 is green, 50 is yellow, 30 is red. Exactly 0.75 is yellow and exactly
        // 0.35 is red.
        float lifePercentage = currentLife / initialLife;

        if (lifePercentage > 0.75f)
        {
            // These preset colors have alpha 1, so a bar that changes band is shown fully until
            // the next fade.
            if (sprite.color != Color.green)
                sprite.color = Color.green;
        }
        else if (lifePercentage > 0.35f)
        {
            if (sprite.color != Color.yellow)
                sprite.color = Color.yellow;
        }
        else
        {
            if (sprite.color != Color.red)
                sprite.color = Color.red;
        }
    }

    // Fades the lifebar into a certain opacity
    private void FadeLifebar(float opacity)
    {
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, opacity);
    }

    // Fades the lifebar into a certain opacity after a delay, this is used to hide the lifebar after the player takes damage
    private IEnumerator FadeLifebarDelay(float seconds, float opacity)
    {
        // Real time, so the bar still fades while the game is paused with timeScale 0.
        yield return new WaitForSecondsRealtime(seconds);
        FadeLifebar(opacity);
    }
}
