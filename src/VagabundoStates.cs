/*
 * Controls the vagabundo animator. SetAutoMove starts the walk, and Update slides it left at
 * vagabundoSpeed while its x is above -50. SetStopVagabundo ends the walk, and InitGame disables
 * vagabundoState and changes fade panels with index 4.
 */
using UnityEngine;

public class VagabundoStates : MonoBehaviour
{

    [SerializeField] private Animator vagabundo;
    [SerializeField] private Animator vagabundoState;
    [SerializeField] private GamesManager manager;

    [SerializeField] private float vagabundoSpeed;

    private bool autoMove;

    private void Update()
    {
        if (autoMove && vagabundo.transform.position.x > -50)
        {
            vagabundo.transform.Translate(Vector3.left * vagabundoSpeed * Time.deltaTime);
        }
    }

    public void SetWalkVagabundo()
    {
        vagabundo.SetBool("isWalking", true);
    }

    public void SetStopVagabundo()
    {
        vagabundo.SetBool("isWalking", false);
        InitGame();
    }

    public void InitGame()
    {
        vagabundoState.enabled = false;
        manager.ChangeFadePanels(4);
    }

    public void SetAutoMove()
    {
        autoMove = true;
        SetWalkVagabundo();
    }

}
