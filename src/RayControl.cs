using UnityEngine;

public class RayControl : MonoBehaviour
{
    
    [SerializeField] private MazeControl control;

    /// <summary>
    /// Tags decide the outcome: a point is collected, while a bubble restarts the maze and its
    /// progress.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Comprobar la colisión del rayo con el Box Collider de la ecena Maze
        if (other.CompareTag("MazePoint"))
        {
            control.GetPoint(other.transform);
        }
        else if (other.CompareTag("MazeBubble"))
        {
            control.RestartGame();
        }
    }

}
