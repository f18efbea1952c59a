/*
 * Runs the clock minigame: a random target time is shown as text and by the guest hands, and the
 * player drags the hours and minutes hands to match it. ClockSystem on each draggable hand calls
 * SelectClockHand on mouse down. Update then turns the selected hand toward the cursor while the
 * left button is held and rechecks the match. CheckWin turns the alignment of each hand pair into
 * progress; on a match it fills the bar, fades to panel 2 and calls EnterTrain on GamesManager. A
 * right click rerolls the time.
 */
using LanlaVia.Maths;
using LanlaVia.Moves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClockControl : MonoBehaviour
{
    private Transform selectedHand;
    private float angleHand;
    private bool isWin;

    [SerializeField] private Transform hours;
    [SerializeField] private Transform minutes;
    [SerializeField] private Transform hoursGuest;
    [SerializeField] private Transform minutesGuest;
    [SerializeField][Range(0, 12)] private int hourTime;
    [SerializeField][Range(0, 60)] private int minuteTime;
    [SerializeField] private TextMeshProUGUI nextTrainUGUI;

    [SerializeField] private float progressVelocity = 2;
    [SerializeField] private Image progressBar;
    [SerializeField] [Range(0.001f, 0.01f)] private float rangeSuccess = 0.001f;
    private string nextTrainText = "NEXT TRAIN - ";
    [SerializeField] private GamesManager manager;
    private float maxProgress;
    private float currentProgress;
    private float progressPercent;
    private bool[] cinematicActives = new bool[4];
    [SerializeField] private Camera mainCamera;

    private void Start()
    {
        RestartGame();
    }

    private void RestartGame()
    {
        selectedHand = null;
        isWin = false;
        // Random.Range with ints excludes the top value, so hours are 1 to 12 and minutes 0 to 59.
        SetTime(Random.Range(1, 13), Random.Range(0, 60));
        nextTrainUGUI.text = $"{nextTrainText} {hourTime.ToString("00")}. {minuteTime.ToString("00")}";
        maxProgress = 2;
        currentProgress = 0;
        progressPercent = 0;
        progressBar.fillAmount = 0;
        cinematicActives = new bool[4];

        float minuteRot = minuteTime * 6;
        minutesGuest.localEulerAngles = new Vector3(0, 0, minuteRot);
        // Each minute moves the hour hand half a degree, using integer division: 9:45 gives 270 +
        // 22 = 292 degrees.
        float hourRot = hourTime * 30 + (minuteTime / 2);
        hoursGuest.localEulerAngles = new Vector3(0, 0, hourRot);

        CheckWin();
    }

    public void SetTime(int hour, int minute)
    {
        hourTime = hour;
        minuteTime = minute;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            RestartGame();
        }

        // The guest hands are recomputed every frame from hourTime and minuteTime, so a SetTime
        // call shows without a restart.
        float rot = minuteTime * 6;
        minutesGuest.localEulerAngles = new Vector3(0, 0, rot);
        float hourRot = hourTime * 30 + (minuteTime / 2);
        hoursGuest.localEulerAngles = new Vector3(0, 0, hourRot);
      
        if (!isWin)
        {
            if (selectedHand != null)
            {
                if (Input.GetMouseButton(0))
                {
                    Vector2 clickPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
                    // When AngleToTarget returns null, the angle falls back to 0 before the 90
                    // degree offset is applied.
                    angleHand = Maths.AngleToTarget(selectedHand, clickPos, GraphicsMode.TwoD) ?? default;

                    selectedHand.rotation = Quaternion.AngleAxis(angleHand - 90, Vector3.forward);
                    CheckWin();
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    selectedHand = null;
                }
            }

            // The bar eases toward the target only until the win, which sets it straight to 1.
            if (progressBar != null)
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progressPercent, Time.deltaTime * progressVelocity);
            }
        }
    }

    private void CheckWin()
    {
        float hourDot = Vector3.Dot(hours.up, hoursGuest.up);
        float minuteDot = Vector3.Dot(minutes.up, minutesGuest.up);

        // Each dot product runs from -1 (opposite) to 1 (aligned) and is mapped to 0..1. With the
        // hour hand aligned and the minute hand opposite, progress is (1 + 0) / 2 = 0.5.
        float hourTarget = (hourDot + 1) / 2;
        float minuteTarget = (minuteDot + 1) / 2;

        currentProgress = hourTarget + minuteTarget;
        progressPercent = currentProgress / maxProgress;
        // The win requires both dot products to pass Maths.IsInRange against 1 with tolerance
        // rangeSuccess.
        if (Maths.IsInRange(1, hourDot, rangeSuccess) && Maths.IsInRange(1, minuteDot, rangeSuccess))
        {
            isWin = true;
            progressBar.fillAmount = 1;
            manager.ChangeFadePanels(2);
            manager.EnterTrain();
        }
    }

    public void SelectClockHand(Transform hand)
    {
        selectedHand = hand;
    }

    public void SetCinematicActive()
    {
        if (progressPercent >= 0.25f && !cinematicActives[0])
        {
            cinematicActives[0] = true;
        }

        if (progressPercent >= 0.50f && !cinematicActives[1])
        {
            cinematicActives[1] = true;
        }

        if (progressPercent >= 0.75f && !cinematicActives[2])
        {
            cinematicActives[2] = true;
        }

        if (progressPercent >= 1f && !cinematicActives[3])
        {
            cinematicActives[3] = true;
        }
    }
}
