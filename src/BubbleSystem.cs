/*
 * Moves one spawned bubble upward with a sine zigzag and reports back to its BubblesControl.
 * BubblesControl must first call SetBubble to supply the motion values, the owner and the destroy
 * height. Leaving the top and being pressed both hand removal to the owner.
 */
using UnityEngine;

public class BubbleSystem : MonoBehaviour
{
    private BubblesControl control;
    private bool isBad;
    private float speed;
    private float amplitude;
    private float frequency;
    private float elapsedTime;
    private float destroyLimit;

    /// <summary>
    /// Each value is drawn once per bubble from its range, so bubbles differ but each keeps a
    /// steady motion.
    /// </summary>
    public void SetBubble(BubblesControl control, BubbleData bubbleData, bool isBad, float destroyLimit)
    {
        speed = Random.Range(bubbleData.rangeSpeed.x, bubbleData.rangeSpeed.y);
        amplitude = Random.Range(bubbleData.rangeZigzagAmplitude.x, bubbleData.rangeZigzagAmplitude.y);
        frequency = Random.Range(bubbleData.rangeZigzagFrequency.x, bubbleData.rangeZigzagFrequency.y);
        this.control = control;
        this.isBad = isBad;
        this.destroyLimit = destroyLimit;
    }

    private void Update()
    {
        float horizontalOffset = Mathf.Sin(elapsedTime * frequency) * amplitude;
        transform.position += new Vector3(horizontalOffset * Time.deltaTime, speed * Time.deltaTime, 0);
        elapsedTime += Time.deltaTime;

        if (transform.position.y > destroyLimit)
        {
            control.BubbleDestroy(gameObject);
        }
    }


    public void BubblePressed()
    {
        control.BubblePressed(isBad, this.gameObject);
    }
}
