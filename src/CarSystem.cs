using UnityEngine;

/// <summary>
/// Draggable car. Its direction fixes the axis CarParkControl moves it along.
/// </summary>
public class CarSystem : MonoBehaviour
{
    [SerializeField] private CarDirection carDirection;
    private Vector2 initPosition;

    public CarDirection direction { get => carDirection; set => carDirection = value; }
    // Start is called before the first frame update
    void Start()
    {
        SetInitPositions();
    }

    private void SetInitPositions()
    {
        // Only x and y are kept, so ResetPosition also sets z to 0.
        initPosition = transform.position;
    }

    public void ResetPosition()
    {
        transform.position = initPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
