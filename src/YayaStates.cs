/*
 * Starts and stops the yaya walk. Stopping also disables yayaState and changes fade panels with
 * index 3.
 */
using UnityEngine;

public class YayaStates : MonoBehaviour
{

    [SerializeField] private Animator yaya;
    [SerializeField] private Animator yayaState;
    [SerializeField] private GamesManager manager;

    public void SetWalkYaya()
    {
        yaya.SetBool("isWalking", true);
    }

    public void SetStopYaya()
    {
        yaya.SetBool("isWalking", false);
        InitGame();
    }

    public void InitGame()
    {
        yayaState.enabled = false;
        manager.ChangeFadePanels(3);
    }

}
