/*
 * Drives the nina animator. The first FallNina plays the fall, disables ninaStates and starts
 * InitGame a second later. Every call schedules UpNina three seconds on, which re-enables
 * controlNina and resumes running.
 */
using UnityEngine;

public class NinaStates : MonoBehaviour
{

    //Control de animaciones

    [SerializeField] private Animator nina;
    [SerializeField] private Animator ninaStates;
    [SerializeField] private GamesManager manager;
    [SerializeField] private ControlNina controlNina;

    private bool firstTake = true;

    public void SetWalkNina()
    {
        //Control de movimiento de Nina
        nina.SetBool("isRunning", true);
    }

    public void SetStopNina()
    {
        nina.SetBool("isRunning", false);
    }

    public void FallNina()
    {
        if (firstTake)
        {
            SetStopNina();
            nina.SetTrigger("fallTrigger");

            Invoke(nameof(InitGame), 1);

            ninaStates.enabled = false;
            firstTake = false;
        }
        Invoke(nameof(UpNina), 3);
    }

    public void UpNina()
    {
        controlNina.enabled = true;
        nina.SetTrigger("Exitfall");
        SetWalkNina();
    }

    public void InitGame()
    {
        // Clears the static bubbleOn flag before changing fade panels with index 5.
        GamesManager.bubbleOn = false;
        manager.ChangeFadePanels(5);
    }

}
