/*
 * Runs a distortion-tuning minigame: two rotatable controllers feed a shader, and the goal is to
 * turn both back until the distortion fades. Each frame the z components of the controllers' local
 * rotations are smoothed into the material's _DistortionPowerX and _DistortionPowerY. Their
 * absolute sum drives the progress bar and the material's _Alpha. Outside code turns dragging on
 * for a controller through SetActiveDistortionX or SetActiveDistortionY, and releasing the left
 * button turns it off. Holding the distortion at or under rangeToWin for countToWin seconds ends
 * the game and fades the overlay out.
 */
using UnityEngine;
using LanlaVia.Maths;
using LanlaVia.Moves;
using UnityEngine.UI;

public class DistortionControl : MonoBehaviour
{
    [SerializeField] private SpriteRenderer distortionRender;
    [SerializeField] private Transform distortionControllerX;
    [SerializeField] private Transform distortionControllerY;
    [SerializeField] private float distortionSpeed = 3;
    [SerializeField] private float limitAlpha = 0.5f;
    [SerializeField] private float rangeToWin = 0.5f;
    [SerializeField] private float countToWin = 2;
    [SerializeField] private Image progressBar;
    [SerializeField] private GamesManager manager;

    private float maxProgress = 20;
    private Material distortionMaterial;
    private float currentAlpha;

    private float distortionControllerRotX;
    private float distortionAngleX;
    private bool distortionControllerActivedX;

    private float distortionControllerRotY;
    private float distortionAngleY;
    private bool distortionControllerActivedY;

    private float resultDistortionPercent;
    private float currentCountToWin;

    private bool[] cinematicActives = new bool[4];
    private bool finishGame;
    private float currentProgress;
    [SerializeField] private Camera mainCamera;

    private void Start()
    {
        // Reading renderer.material gives this renderer its own material instance, so the shader
        // values set here stay on this renderer.
        distortionMaterial = distortionRender.material;
        RestartGame();
    }

    public void RestartGame()
    {
        progressBar.fillAmount = 0;
        currentProgress = 0f;
        resultDistortionPercent = 0;
        currentCountToWin = 0;
        cinematicActives = new bool[4];
        currentAlpha = 1f;
        finishGame = false;
        RandomizeDistortionController();
        InitRotation();
    }

    private void RandomizeDistortionController()
    {
        distortionControllerX.parent.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        // Integer Random.Range excludes its top value, so parents get 0 to 359 degrees and
        // controllers 90 to 269.
        distortionControllerX.localEulerAngles = new Vector3(0, 0, Random.Range(90, 270));
        distortionControllerY.parent.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        distortionControllerY.localEulerAngles = new Vector3(0, 0, Random.Range(90, 270));
    }

    private void InitRotation()
    {
        distortionAngleX = Maths.AngleToTarget(distortionControllerX, mainCamera.ScreenToWorldPoint(Input.mousePosition), GraphicsMode.TwoD) ?? default;
        distortionControllerX.rotation = Quaternion.AngleAxis(distortionAngleX, Vector3.forward);
        // Seeding the smoothed value from the current rotation makes the shader start at the real
        // value instead of easing in from 0.
        distortionControllerRotX = distortionControllerX.localRotation.z;
        distortionMaterial.SetFloat("_DistortionPowerX", distortionControllerRotX);

        distortionAngleY = Maths.AngleToTarget(distortionControllerY, mainCamera.ScreenToWorldPoint(Input.mousePosition), GraphicsMode.TwoD) ?? default;
        distortionControllerY.rotation = Quaternion.AngleAxis(distortionAngleY, Vector3.forward);
        distortionControllerRotY = distortionControllerY.localRotation.z;
        distortionMaterial.SetFloat("_DistortionPowerY", distortionControllerRotY);
    }

    private void Update()
    {
        if (!finishGame)
        {
            ControllerX();
            ControllerY();

            Vector2 controllerRotation = new Vector2(Mathf.Abs(distortionControllerX.localRotation.z), Mathf.Abs(distortionControllerY.localRotation.z));
            // A rotation quaternion's z lies in -1..1, so the sum of absolutes times 10 spans 0 to
            // 20, matching maxProgress. For example, z values 0.3 and 0.1 give 4, a progress of
            // 0.2 and a bar fill of 0.8.
            resultDistortionPercent = (controllerRotation.x + controllerRotation.y) * 10;
            float progressPercent = resultDistortionPercent / maxProgress;
            // currentProgress keeps the highest distortion fraction reached since restart, and
            // only a new high rechecks the quarter thresholds.
            if (progressPercent > currentProgress)
            {
                currentProgress = progressPercent;
                SetCinematicActive();
            }

            // The bar is inverted, so it fills as the distortion falls.
            progressBar.fillAmount = 1 - progressPercent;

            WinControl();
        }

        AlphaControl();
    }

    private void ControllerX()
    {
        if (distortionControllerActivedX)
        {
            // While active, the controller's world rotation follows the cursor angle, with 0 used
            // when AngleToTarget returns null.
            distortionAngleX = Maths.AngleToTarget(distortionControllerX, mainCamera.ScreenToWorldPoint(Input.mousePosition), GraphicsMode.TwoD) ?? default;
            distortionControllerX.rotation = Quaternion.AngleAxis(distortionAngleX, Vector3.forward);

            if (Input.GetMouseButtonUp(0))
            {
                SetActiveDistortionX(false);
            }
        }

        // The material is updated only while the smoothed value still differs. Each frame closes
        // distortionSpeed × deltaTime of the gap: at speed 3 and 60 frames per second, about 5%
        // per frame.
        if (distortionControllerRotX != distortionControllerX.localRotation.z)
        {
            distortionControllerRotX = Mathf.Lerp(distortionControllerRotX, distortionControllerX.localRotation.z, distortionSpeed * Time.deltaTime);
            distortionMaterial.SetFloat("_DistortionPowerX", distortionControllerRotX);
        }
    }

    private void ControllerY()
    {
        if (distortionControllerActivedY)
        {
            distortionAngleY = Maths.AngleToTarget(distortionControllerY, mainCamera.ScreenToWorldPoint(Input.mousePosition), GraphicsMode.TwoD) ?? default;
            distortionControllerY.rotation = Quaternion.AngleAxis(distortionAngleY, Vector3.forward);

            if (Input.GetMouseButtonUp(0))
            {
                SetActiveDistortionY(false);
            }
        }

        if (distortionControllerRotY != distortionControllerY.localRotation.z)
        {
            distortionControllerRotY = Mathf.Lerp(distortionControllerRotY, distortionControllerY.localRotation.z, distortionSpeed * Time.deltaTime);
            distortionMaterial.SetFloat("_DistortionPowerY", distortionControllerRotY);
        }
    }

    private void AlphaControl()
    {
        if (!finishGame)
        {
            // Near the solved state, at a sum of 1 or less, the alpha eases toward limitAlpha;
            // otherwise it eases back toward 1.
            if (resultDistortionPercent <= 1)
            {
                currentAlpha = Mathf.Lerp(currentAlpha, limitAlpha, distortionSpeed * Time.deltaTime);
                distortionMaterial.SetFloat("_Alpha", currentAlpha);
            }
            else
            {
                currentAlpha = Mathf.Lerp(currentAlpha, 1, distortionSpeed * Time.deltaTime);
                distortionMaterial.SetFloat("_Alpha", currentAlpha);
            }
        }
        else
        {
            // After the win the alpha eases to 0, while Update no longer reads the controllers.
            currentAlpha = Mathf.Lerp(currentAlpha, 0, distortionSpeed * Time.deltaTime);
            distortionMaterial.SetFloat("_Alpha", currentAlpha);
        }
    }

    private void WinControl()
    {
        // The timer needs an unbroken stretch: any frame above rangeToWin resets it, so with
        // countToWin 2 the distortion must stay low for two seconds in a row.
        if (resultDistortionPercent <= rangeToWin)
        {
            currentCountToWin += Time.deltaTime;

            if (currentCountToWin >= countToWin)
            {
                finishGame = true;
                // finishGame stops further win checks, so the fade to panel 2 is requested once.
                progressBar.fillAmount = 1;
                manager.ChangeFadePanels(2);
            }
        }
        else
        {
            currentCountToWin = 0;
        }
    }

    public void SetActiveDistortionX(bool active)
    {
        distortionControllerActivedX = active;
    }

    public void SetActiveDistortionY(bool active)
    {
        distortionControllerActivedY = active;
    }

    public void SetCinematicActive()
    {
        if (currentProgress >= 0.25f && !cinematicActives[0])
        {
            cinematicActives[0] = true;
        }

        if (currentProgress >= 0.50f && !cinematicActives[1])
        {
            cinematicActives[1] = true;
        }

        if (currentProgress >= 0.75f && !cinematicActives[2])
        {
            cinematicActives[2] = true;
        }

        if (currentProgress >= 1f && !cinematicActives[3])
        {
            cinematicActives[3] = true;
        }
    }
}
