using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Mientras es true el jugador esta dentro de un minijuego
    public bool minigameTriggered;
}
