/*
 * Sets this object's sprite transparency for other scripts, clamping the requested alpha to 0–1
 * and keeping its color.
 */
using UnityEngine;

public class AntenController : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetAlpha(float alpha)
    {
        Color color = spriteRenderer.color;
        color.a = Mathf.Clamp01(alpha);
        spriteRenderer.color = color;
    }

}
