/*
 * Runs a sliding-car puzzle. SetMoveCar selects a car, and holding the left mouse button drags it
 * along its own axis unless a circle probe ahead overlaps a collider. When the car crosses the
 * rectangle between bottomLeftLimit and topRightLimit, CheckLimits hands it to MoveExitCar. It
 * then advances progress and the cinematic animators and starts a deactivation whose callback
 * checks for a win. RestartGame runs a second after Start or on right-click and restores every
 * car.
 */
using LanlaVia.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CarParkControl : MonoBehaviour
{

    // VARIABLES PARA EL AVANCE EN CAR PARK
    [SerializeField] private float carSpeed = 10.0f;
    [SerializeField] private float carExitSpeed = 2.0f;
    [SerializeField] private float scaleCollider;
    [SerializeField] private Transform carParent;
    [SerializeField] private Transform topRightLimit;
    [SerializeField] private Transform bottomLeftLimit;

    // VARIABLES PARA LA BARRA DE PROGRESO
    [SerializeField] private float progressVelocity = 2.0f;
    [SerializeField] private Image progressBar;

    // VARIABLES PARA EL CINEMATIC
    [SerializeField] private Animator[] cinematics = new Animator[6];
    [SerializeField] private GamesManager manager;

    //VARIABLES AVANCE AVTUAL
    private CarSystem currentCar;

    //VARIABLES AVANCE COCHE QUE SALE

    private CarSystem exitCar;
    /// <summary>
    /// The side the latest car left through; MoveExitCar keeps driving it that way.
    /// </summary>
    private MoveDirection moveDirection;

    //VARIABLES POR COCHE

    // (0 - derecha y arriba , 1 - izquierda y abajo)
    private Transform carPoints;
    /// <summary>
    /// Handle of the pending deactivation for exitCar. It is kept so a newer exit or a restart can
    /// stop it before its callback runs.
    /// </summary>
    private Coroutine exitCoroutine;

    // VARIABLES CONTROL GAME

    private float maxProgress;
    private float currentProgress;
    private float progressPercent;
    private float carExitCount;
    private float progressPercentExit;

    //VARIABLES CINEMATIC

    private float cinematicPercent;

    private void Start()
    {
        // The one-second delay means each CarSystem has already run Start and recorded the
        // position that ResetPosition restores.
        Invoke(nameof(RestartGame), 1);
    }


    private void RestartGame()
    {
        // Limpieza de objetos e booleans
        currentCar = null;
        exitCar = null;
        moveDirection = MoveDirection.None;
        carPoints = null;

        for (int i = 0; i < carParent.childCount; i++)
        {

            // Resetear Posiciones
            carParent.GetChild(i).GetComponent<CarSystem>().ResetPosition();
            carParent.GetChild(i).GetComponent<EventTrigger>().enabled = true;
            carParent.GetChild(i).gameObject.SetActive(true);
        }

        // Progress counts every car under carParent, so with 8 cars each exit adds 0.125 to the
        // bar's target.
        maxProgress = carParent.childCount;
        currentProgress = 0f;
        carExitCount = 0;
        progressPercent = 0;

        progressBar.fillAmount = 0f;

        //Cinematic
        cinematicPercent = 1.0f / cinematics.Length;

        // Stopping the pending deactivation keeps its win check from firing on the freshly reset
        // board.
        if (exitCoroutine != null)
        {
            StopCoroutine(exitCoroutine);
        }
    }

    private void Update()
    {
        // Resetear juego (Depuración)
        if (Input.GetMouseButtonDown(1))
        {
            RestartGame();
        }

        // Movimiento del Carro
        if (currentCar != null)
        {
            // Cars move only while the button is held. Releasing it drops the car, so the next
            // drag needs another SetMoveCar call.
            if (Input.GetMouseButton(0))
            {
                if (currentCar.direction == CarDirection.Horizontal)
                {
                    //Horizontal (izquierdo y derecha)
                    if (Input.GetAxis("Mouse X") > 0) // Derecho
                    {
                        // Only the side the mouse moves toward is probed, so a blocked car can
                        // still slide back the other way.
                        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(carPoints.GetChild(0).transform.position, scaleCollider);

                        if (!CollWithSomething(hitColliders))
                        {
                            // The step scales with the mouse delta, so faster drags move the car
                            // further per frame.
                            currentCar.transform.Translate(Vector3.right * Input.GetAxis("Mouse X") * Time.deltaTime * carSpeed, Space.World);
                        }

                    }
                    else if (Input.GetAxis("Mouse X") < 0) // Izquierdo
                    {
                        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(carPoints.GetChild(1).transform.position, scaleCollider);

                        if (!CollWithSomething(hitColliders))
                        {
                            currentCar.transform.Translate(Vector3.right * Input.GetAxis("Mouse X") * Time.deltaTime * carSpeed, Space.World);
                        }
                    }
                }
                else if (currentCar.direction == CarDirection.Vertical)
                {
                    //Vertical (arriba y abajo)
                    if (Input.GetAxis("Mouse Y") > 0) // Arriba
                    {
                        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(carPoints.GetChild(0).transform.position, scaleCollider);

                        if (!CollWithSomething(hitColliders))
                        {
                            currentCar.transform.Translate(Vector3.up * Input.GetAxis("Mouse Y") * Time.deltaTime * carSpeed, Space.World);
                        }
                    }
                    else if (Input.GetAxis("Mouse Y") < 0) // Abajo
                    {
                        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(carPoints.GetChild(1).transform.position, scaleCollider);

                        if (!CollWithSomething(hitColliders))
                        {
                            currentCar.transform.Translate(Vector3.up * Input.GetAxis("Mouse Y") * Time.deltaTime * carSpeed, Space.World);
                        }
                    }
                }

                // Limits are checked right after moving, so a car that just crossed an edge
                // becomes the exit car in this same frame.
                CheckLimits();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                currentCar = null;
            }
        }

        MoveExitCar();

        // Progress bar
        if (progressBar != null)
        {
            // Each frame the fill covers about deltaTime × progressVelocity of the remaining gap,
            // e.g. 0.016 × 2 ≈ 3%.
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progressPercent, Time.deltaTime * progressVelocity);
        }
    }

    //Colisiones del Carro
    private bool CollWithSomething(Collider2D[] hitColliders)
    {
        if (hitColliders.Length >= 1)
        {
            // Colision
            return true;
        }
        else
        {
            // No hay Colision
            return false;
        }
    }

    // CONTROLAR LIMITES DE LA PARTIDA

    private void CheckLimits()
    {
        // The local shadows the field, so the field changes only when a car leaves. Later checks
        // override earlier ones: a car past both the right and bottom edges gets Down.
        MoveDirection moveDirection = MoveDirection.None;

        // Right
        if (currentCar.transform.position.x > topRightLimit.position.x)
        {
            moveDirection = MoveDirection.Right;
        }

        // Left

        if (currentCar.transform.position.x < bottomLeftLimit.position.x)
        {
            moveDirection = MoveDirection.Left;
        }

        // Up

        if (currentCar.transform.position.y > topRightLimit.position.y)
        {
            moveDirection = MoveDirection.Up;
        }

        // Down
        if (currentCar.transform.position.y < bottomLeftLimit.position.y)
        {
            moveDirection = MoveDirection.Down;
        }

        // Salen del juego
        if (moveDirection != MoveDirection.None)
        {
            this.moveDirection = moveDirection;


            // A previous exit car still driving off is hidden at once. Its deactivation is stopped
            // below, so only the newest exit's callback checks for a win.
            if (exitCar != null)
            {
                exitCar.GetComponent<EventTrigger>().enabled = false;
                exitCar.gameObject.SetActive(false);
            }

            exitCar = currentCar;
            currentCar = null;

            if (exitCoroutine != null)
            {
                StopCoroutine(exitCoroutine);
            }

            currentProgress++;

            // The win check runs from the callback rather than here because this car is still
            // active now, and AllCarsOutsite would return false.
            exitCoroutine = StartCoroutine(Tools.DeactivateAfter(exitCar.gameObject, 1, () =>
            {
                CheckWinGame();
            }));

            // Both fractions use the count after this exit, e.g. 3 of 6 cars gives 0.5.
            progressPercent = currentProgress / maxProgress;
            progressPercentExit = currentProgress / maxProgress;

            carExitCount++;

            SetCinematicActive();
        }

    }

    private void MoveExitCar()
    {
        if (exitCar != null)
        {

            // None falls to default and leaves the exit car in place.
            switch (moveDirection)
            {

                case MoveDirection.Left:
                    exitCar.transform.Translate(Vector2.left * carExitSpeed * Time.deltaTime, Space.World);
                    break;
                case MoveDirection.Right:
                    exitCar.transform.Translate(Vector2.right * carExitSpeed * Time.deltaTime, Space.World);
                    break;
                case MoveDirection.Up:
                    exitCar.transform.Translate(Vector2.up * carExitSpeed * Time.deltaTime, Space.World);
                    break;
                case MoveDirection.Down:
                    exitCar.transform.Translate(Vector2.down * carExitSpeed * Time.deltaTime, Space.World);
                    break;
                default:
                    break;
            }
        }
    }

    private void CheckWinGame()
    {
        if (AllCarsOutsite())
        {
            // Cambio de Escena a vagabundo

            manager.ChangeFadePanels(7);

        }
    }

    /// <summary>
    /// Returns true when carParent has no children as well.
    /// </summary>
    private bool AllCarsOutsite()
    {
        for (int i = 0; i < carParent.childCount; i++)
        {
            if (carParent.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }

        return true;
    }

    // Interfaz de SetMoveCar (Coche, sus puntos de movimiento)

    public void SetMoveCar(Transform car)
    {
        currentCar = car.GetComponent<CarSystem>();
        // The car's first child must hold the two probe points used while dragging.
        carPoints = car.GetChild(0);
    }

    // CINEMATIC
    public void SetCinematicActive()
    {
        // With 6 animators and 4 of 8 cars out, floor(0.5 × 6) = 3. The last exit gives 6, which
        // is clamped to 5. Animators are only ever enabled in this class, so earlier ones stay on.
        int index = Mathf.FloorToInt(progressPercentExit * cinematics.Length);

        if (index >= cinematics.Length)
        {
            index = cinematics.Length - 1;
        }

        if (!cinematics[index].enabled)
        {
            cinematics[index].enabled = true;
        }
    }
    
}
