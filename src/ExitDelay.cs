/*
 * After timer seconds from Start, asks the GamesManager to change fade panels with index 8.
 */
using UnityEngine;

public class ExitDelay : MonoBehaviour
{

    [SerializeField] private GamesManager manager;
    [SerializeField] private float timer;

    void Start()
    {
      Invoke(nameof(ChangeScene), timer);
    }

    void ChangeScene()
    {

        manager.ChangeFadePanels(8);

    }
}
