/*
 * Runs the maze game. The ray travels between linked corners, steered by the Vertical and
 * Horizontal axes, while the bubble enemies chase it. RestartGame resets the ray, points, bubbles
 * and cinematics. RayController runs every frame: it picks a new corner on arrival and allows
 * reversing or queuing a turn while travelling. GetPoint is called when the ray's trigger meets a
 * point. It recounts progress and, once every point is gone, hides the bubbles and schedules
 * ExitGame.
 */
using LanlaVia.Maths;
using LanlaVia.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MazeControl : MonoBehaviour
{
    [SerializeField] private Transform cornersParent;
    [SerializeField] private Transform bubbleParent;
    [SerializeField] private Transform pointsParent;
    [SerializeField] private Transform ray;
    [SerializeField] private CornersMazeSystem initCorner;
    [SerializeField] private float raySpeed;
    [SerializeField] private float distanceArrive;
    private CornersMazeSystem currentCorner;
    private CornersMazeSystem lastCorner;
    private MazeDirection currentDirection;
    /// <summary>
    /// The last direction pressed while travelling. It is tried at later arrivals when no key is
    /// held, so a turn can be queued before reaching the corner. Only RestartGame clears it.
    /// </summary>
    private MazeDirection savedDirection;
    private bool arrived;

    [SerializeField] private Image progressBar;
    [SerializeField] private float progressVelocity = 2.0f;

    //Cinematic
    [SerializeField] private GameObject[] cinematics;
    [SerializeField] private GameObject finalCinematics;
    [SerializeField] private GamesManager manager;

    // Escalas
    private float speedScale;

    private float maxProgress;
    private float currentProgress;
    private float progressPercent;

    //Cinematic
    private float cinematicPercent;

    private List<Transform> bubbles = new List<Transform>();

    private void Start()
    {
        RestartGame();
    }

    public void RestartGame()
    {
        // Ray and bubble speeds are multiplied by the maze's horizontal scale, so a maze scaled to
        // 0.5 is crossed in the same time.
        speedScale = transform.localScale.x;
        currentDirection = MazeDirection.None;
        savedDirection = MazeDirection.None;

        currentCorner = initCorner;
        ray.position = initCorner.transform.position;
        // Starting as arrived makes the first RayController call read input instead of moving.
        arrived = true;

        Tools.ActiveAllChildren(pointsParent, true);

        maxProgress = pointsParent.childCount;
        currentProgress = 0;
        progressPercent = 0;

        if (progressBar != null)
        {
            progressBar.fillAmount = 0;
        }

        //Cinematic
        cinematicPercent = 1.0f / cinematics.Length;

        // Spawn de las burbujas
        List<int> cornerIds = new List<int>();

        for (int i = cornersParent.childCount - 1; i >= 0; i--)
        {
            cornerIds.Add(i);
        }

        bubbles = new List<Transform>();

        // Each bubble is reactivated and restarted from the corner Maths.GetNearObject returns for
        // it among cornersParent's children.
        for (int j = 0; j < bubbleParent.childCount; j++)
        {
            var bubbleChild = bubbleParent.GetChild(j);
            bubbleChild.gameObject.SetActive(true);
            bubbles.Add(bubbleChild);

            GameObject nearCorner = Maths.GetNearObject(bubbleChild, cornersParent);

            // Lanzar cada burbuja
            bubbleChild.GetComponent<BubbleEnemyControl>().SetBubble(ray, nearCorner, speedScale);
        }

        // Only the first stage cinematic is visible at the start.
        for (int i = 0; i < cinematics.Length; i++)
        {
            cinematics[i].SetActive(i == 0);
        }
    }

    private void Update()
    {
        RayController();

        if (progressBar != null)
        {
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progressPercent, Time.deltaTime * progressVelocity);
        }
    }

    private void RayController()
    {
        if (arrived)
        {
            Corner cornerToTake = null;

            // Vertical input is checked first, so a diagonal press uses only the vertical axis,
            // even at a corner with no exit that way.
            if (Input.GetAxis("Vertical") > 0)
            {
                // UP
                cornerToTake = currentCorner.CheckDirection(MazeDirection.Up);
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                // DOWN
                cornerToTake = currentCorner.CheckDirection(MazeDirection.Down);
            }
            else if (Input.GetAxis("Horizontal") > 0)
            {
                // Right
                cornerToTake = currentCorner.CheckDirection(MazeDirection.Right);
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                // Left
                cornerToTake = currentCorner.CheckDirection(MazeDirection.Left);
            }
            else
            {
                //SIN COMANDO DE MOVIMIENTO 
                if (savedDirection != MazeDirection.None)
                {
                    // PARA GUARDAR LA DISTANCIA

                    var saved = currentCorner.CheckDirection(savedDirection);

                    if (saved != null)
                    {
                        cornerToTake = saved;
                        currentDirection = savedDirection;
                    }
                }
            }

            // A chosen exit replaces the direction. Otherwise the ray keeps heading the way it was
            // going and only stops at a corner with no exit that way.
            if (cornerToTake != null)
            {
                lastCorner = currentCorner;
                currentDirection = cornerToTake.cornerDirection;
                currentCorner = cornerToTake.cornerMazeSystem;
                arrived = false;
            }
            else
            {
                // Vuelta sobre si mismo

                if (currentDirection != MazeDirection.None)
                {
                    // Si hay una dirección, no he llegado, obligo a continuar ies porque estoy entre... 
                    Corner cornerToGo = currentCorner.CheckDirection(currentDirection);

                    if (cornerToGo != null)
                    {
                        lastCorner = currentCorner;
                        currentCorner = cornerToGo.cornerMazeSystem;
                        arrived = false;
                    }

                }
            }
        }
        else
        {
            // Si no ha llegado

            if (Input.GetAxis("Vertical") < 0)
            {
                // DOWN
                if (currentDirection == MazeDirection.Up)
                {
                    // Cambiar direción y esquinas
                    Corner cornerToGo = currentCorner.CheckDirection(MazeDirection.Down);

                    // currentCorner is the corner being approached, so its opposite neighbour is
                    // the one just left. Going up from A to B, B's Down neighbour is A, and the
                    // ray turns back mid-corridor.
                    lastCorner = currentCorner;
                    currentCorner = cornerToGo.cornerMazeSystem;
                    currentDirection = cornerToGo.cornerDirection;
                }

                // The press is stored even without a reversal, so a perpendicular key pressed
                // mid-corridor becomes a queued turn.
                savedDirection = MazeDirection.Down;
            }

            if (Input.GetAxis("Vertical") > 0)
            {
                // UP
                if (currentDirection == MazeDirection.Down)
                {
                    // Cambiar direción y esquinas
                    Corner cornerToGo = currentCorner.CheckDirection(MazeDirection.Up);

                    lastCorner = currentCorner;
                    currentCorner = cornerToGo.cornerMazeSystem;
                    currentDirection = cornerToGo.cornerDirection;
                }

                savedDirection = MazeDirection.Up;
            }

            if (Input.GetAxis("Horizontal") > 0)
            {
                // RIGHT
                if (currentDirection == MazeDirection.Left)
                {
                    // Cambiar direción y esquinas
                    Corner cornerToGo = currentCorner.CheckDirection(MazeDirection.Right);

                    lastCorner = currentCorner;
                    currentCorner = cornerToGo.cornerMazeSystem;
                    currentDirection = cornerToGo.cornerDirection;
                }

                savedDirection = MazeDirection.Right;
            }

            if (Input.GetAxis("Horizontal") < 0)
            {
                // LEFT
                if (currentDirection == MazeDirection.Right)
                {
                    // Cambiar direción y esquinas
                    Corner cornerToGo = currentCorner.CheckDirection(MazeDirection.Left);

                    lastCorner = currentCorner;
                    currentCorner = cornerToGo.cornerMazeSystem;
                    currentDirection = cornerToGo.cornerDirection;
                }

                savedDirection = MazeDirection.Left;
            }

            ray.position = Vector2.MoveTowards(ray.position, currentCorner.transform.position, raySpeed * Time.deltaTime * speedScale);

            // Snapping exactly onto the corner within distanceArrive keeps small leftovers from
            // building up from one corridor to the next.
            if (Vector2.Distance(ray.position, currentCorner.transform.position) < distanceArrive)
            {
                arrived = true;
                ray.position = currentCorner.transform.position;
            }
        }
    }

    public void GetPoint(Transform point)
    {
        // Only the matching child is hidden. Hitting an already hidden point changes nothing,
        // because progress is recounted from scratch.
        for (int i = 0; i < pointsParent.childCount; i++)
        {
            Transform child = pointsParent.GetChild(i);

            if (child == point)
            {
                child.gameObject.SetActive(false);
                break;
            }
        }

        currentProgress = GetCollectedPoints();
        // With 20 points and 5 hidden, the bar's target becomes 0.25.
        progressPercent = currentProgress / maxProgress;

        if (CheckWin())
        {
            // Inhabilitar burbujas cuando se termine el juego
            for (int i = 0; i < bubbles.Count; i++)
            {
                bubbles[i].gameObject.SetActive(false);
            }

            //Espera unos segundos y se va

            Invoke(nameof(ExitGame), 3);

            //Desactivar tras maze, activar cinemática final y desactivar cinematicas 
            finalCinematics.SetActive(true);

            for (int i = 0; i < cinematics.Length; i++)
            {
                cinematics[i].SetActive(false);
                
            }
        }
        else
        {
            SetCinematicActive();
        }

    }
    
    /// <summary>
    /// Passes index 9 to the manager's fade-panel change.
    /// </summary>
    private void ExitGame()
    {
        // Cambiar a Final 
        manager.ChangeFadePanels(9);
    }

    /// <summary>
    /// A point counts as collected when it is inactive, so the total is the number of hidden
    /// children of pointsParent.
    /// </summary>
    private int GetCollectedPoints()
    {
        int count = 0;
        for (int i = 0; i < pointsParent.childCount; i++)
        {
            if (!pointsParent.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// An empty pointsParent counts as a win.
    /// </summary>
    private bool CheckWin()
    {
        for (int i = 0; i < pointsParent.childCount; i++)
        {
            if (pointsParent.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }

        return true;
    }

    //CINEMATIC

    public void SetCinematicActive()
    {
        // Exactly one stage cinematic stays active. With 4 cinematics and 60% collected,
        // floor(2.4) = 2, and 100% gives 4, which is clamped to 3.
        int index = Mathf.FloorToInt(progressPercent * cinematics.Length);

        if (index >= cinematics.Length)
        {
            index = cinematics.Length - 1;
        }

        for (int i = 0; i < cinematics.Length; i++)
        {
            cinematics[i].SetActive(i == index);
        }
    }
}

/// <summary>
/// Pairs a direction with the corner found that way. Being serializable lets CornersMazeSystem
/// lists appear in the Inspector.
/// </summary>
[System.Serializable]
public class Corner
{
    public MazeDirection cornerDirection;
    public CornersMazeSystem cornerMazeSystem;

    public Corner(MazeDirection direction, CornersMazeSystem mazeSystem)
    {
        cornerDirection = direction;
        cornerMazeSystem = mazeSystem;
    }

    /// <summary>
    /// Leaves both fields at their defaults: a null corner and the direction enum's zero value.
    /// </summary>
    public Corner()
    {

    }
}
