/*
 * Scrolls the sprite's main texture sideways; the offset grows by speed units per second.
 */
using UnityEngine;

public class FondoAnim : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteRenderer;
    public float speed;
    private float timer;

    private void Update()
    {
        timer += Time.deltaTime * speed;

        spriteRenderer.material.SetTextureOffset("_MainTex", new Vector2(timer, 0));
    }
}
