using UnityEngine;

public class BubblesPuzzle : MonoBehaviour
{
    // Prefabs de las burbujas
    [SerializeField] private GameObject prefabBubbleMala;
    [SerializeField] private GameObject prefabBubbleBuena;

    // Cantidad de burbujas buenas a destruir
    [SerializeField] private int bubblesFinish;

    // Rango de spawn en el eje X
    [SerializeField] private float spawnRange;

    // Área de spawn
    [SerializeField] private Transform spawnArea;

    // Contador de burbujas
    private int bubblesCount = 0;

    // Cronómetro para generar burbujas
    [SerializeField] private float intervalSpawn;
    private float spawnTimer;

    // Bool para controlar el puzzle
    public bool puzzleBubblesFinish = false;

    // Referencia a PlayerController
    private PlayerController playerController;

    /// <summary>
    /// Subtracting the interval from a zero timer makes it negative, so the first Update spawns a
    /// bubble at once.
    /// </summary>
    private void Start(){
        // Inicializamos el cronómetro para que genere al empezar
        spawnTimer -= intervalSpawn;

        // Buscamos el objeto con el script PlayerController
        playerController = GameObject.Find("Character").GetComponent<PlayerController>();
    }


    private void Update(){
        // Once finished, spawning and clicks both stop; bubbles already in the scene stay.
        if (!puzzleBubblesFinish){
            // Cronómetro
            spawnTimer -= Time.deltaTime;
            if (spawnTimer <= 0){
                // Generar burbujas igual que los coins
                
                // Random prefab
                GameObject prefabSpawn = Random.value > 0.5f ? prefabBubbleMala : prefabBubbleBuena;

                // Posicion random
                float spawnX = Random.Range(-spawnRange, spawnRange);
                Vector3 spawnPosition = spawnArea.position + new Vector3(spawnX, 0, 0);

                // Instanciamos
                Instantiate(prefabSpawn, spawnPosition, Quaternion.identity);

                // Reset to the full interval rather than adding to it, so any overshoot past zero
                // is dropped.
                spawnTimer = intervalSpawn;
            }

            // A zero-direction raycast only checks colliders under the cursor point.
            if (Input.GetMouseButtonDown(0)){
                // Mandamos un raycast
                RaycastHit2D raycastHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (raycastHit.collider != null){
                    GameObject objHitted = raycastHit.collider.gameObject;
                    // A bad bubble lowers the count, which can go negative, so each one costs an
                    // extra good bubble.
                    if (objHitted.CompareTag("BubbleBad")){
                        bubblesCount--;
                        Debug.Log($"Burbuja Mala destruida. Contador: {bubblesCount}");
                        Destroy(objHitted);
                    } else if (objHitted.CompareTag("BubbleGood")){
                        bubblesCount++;
                        Debug.Log($"Burbuja Buena destruida. Contador: {bubblesCount}");

                        // With bubblesFinish at 0 or below, the first good bubble finishes the
                        // puzzle.
                        if (bubblesCount >= bubblesFinish){
                            Debug.Log("Finish hihi");
                            puzzleBubblesFinish = true;
                            
                            // Liberamos el jugador de su minigame
                            playerController.minigameTriggered = false;
                        }
                    }

                    //Destruimos la burbuja
                    Destroy(objHitted);
                }
            }
        }       
    }
}
