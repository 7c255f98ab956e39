/*
 * Cycles the sprite through every hue at full saturation and value.
 */
using UnityEngine;

public class RozueruController : MonoBehaviour
{
    [SerializeField] private float span;

    private SpriteRenderer P_SpriteRenderer;

    [SerializeField] private float Hue;

    void Start()
    {
        P_SpriteRenderer = GetComponent<SpriteRenderer>();
    }


    public void Gaming()
    {

        // 0.0027777778 is 1/360, so with span 360 the hue completes one cycle per second.
        Hue += 0.0027777778f * Time.deltaTime * span;
        P_SpriteRenderer.color = Color.HSVToRGB(Hue, 1, 1);

        if (Hue >= 1)
        {
            Hue = 0;
        }

    }//メソッド派Gaming

    void Update()
    {

        Gaming();

    }
}
