using UnityEngine;

// NinaStates lo habilita cuando Nina se levanta
public class ControlNina : MonoBehaviour
{
}
