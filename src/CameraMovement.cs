using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private Vector3 offsetCam;

    [SerializeField] private float minX;
    [SerializeField] private float maxX;

    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        // Movemos la camara
        transform.position = player.position + offsetCam;

        // Controlamos la posicion de la camara (Clamping)
        float clampedX = Mathf.Clamp(transform.position.x, minX, maxX);
        // Y is fixed to offsetCam.y, so only X follows the player; e.g. player x 12, offset x 2,
        // maxX 10 gives x 10.
        transform.position = new Vector3(clampedX, offsetCam.y, transform.position.z);
    }
}
