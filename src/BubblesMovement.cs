/*
 * Floats a bubble upward with a sideways sine wobble. Start gives each bubble its own speed,
 * amplitude and frequency. The bubble is destroyed when it touches a DestroyBubbles trigger or
 * when the puzzle flags it is finished.
 */
using UnityEngine;

public class BubblesMovement : MonoBehaviour
{
    [SerializeField] private float minSpeed;
    [SerializeField] private float maxSpeed;

    [SerializeField] private float minZigzagAmplitude;
    [SerializeField] private float maxZigzagAmplitude;
    [SerializeField] private float minZigzagFrequency;
    [SerializeField] private float maxZigzagFrequency;


    private float speed;
    private float amplitude;
    private float frequency;
    private float elapsedTime;

    private BubblesPuzzle bubblesPuzzle; 

    void Start()
    {
        speed = Random.Range(minSpeed, maxSpeed);
        amplitude = Random.Range(minZigzagAmplitude, maxZigzagAmplitude);
        frequency = Random.Range(minZigzagFrequency, maxZigzagFrequency);

        bubblesPuzzle = GameObject.Find("BubblePuzzle").GetComponent<BubblesPuzzle>();
    }

    void Update()
    {
        // Mueve la burbuja hacia arriba y en zigzag
        float xOffset = Mathf.Sin(elapsedTime * frequency) * amplitude;
        // The sine value acts as a sideways velocity: at amplitude 2 and the sine's peak, the
        // bubble drifts 2 units per second while rising.
        transform.position += new Vector3(xOffset * Time.deltaTime, speed * Time.deltaTime, 0);

        elapsedTime += Time.deltaTime;

        if(bubblesPuzzle.puzzleBubblesFinish)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("DestroyBubbles"))
        {      
           
            // Si la burbuja llega a la parte superior, destruirla
            Destroy(gameObject);
        }

    }
}
