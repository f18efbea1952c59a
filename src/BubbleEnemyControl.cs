/*
 * Moves a maze enemy from corner to corner and picks, at each junction, the exit nearest a target
 * transform. SetBubble puts it on its starting corner, and Update starts moving it one second
 * later. Update glides toward currentCorner. Once the enemy is within 0.1 units,
 * CheckNextPointByRay chooses the next corner and uses lastCorner to avoid turning back.
 */
using UnityEngine;

public class BubbleEnemyControl : MonoBehaviour
{
    [SerializeField] private float bubbleSpeed;
    private CornersMazeSystem currentCorner;
    private CornersMazeSystem lastCorner;
    private CornersMazeSystem initCorner;
    private Transform ray;
    private bool arrived;
    private bool playing;
    
    private float speedScale;

    public void SetBubble(Transform ray, GameObject corner, float speedScale)
    {
        this.speedScale = speedScale;
        playing = false;

        // Only the first call caches the starting corner. Later calls ignore the corner argument,
        // so every restart returns the bubble to the same spot.
        if (initCorner == null)
        {
            initCorner = corner.GetComponent<CornersMazeSystem>();
        }

        transform.position = initCorner.transform.position;
        currentCorner = initCorner;

        this.ray = ray;

        // Until DelayStart runs a second later, playing is false and Update leaves the bubble
        // still.
        Invoke(nameof(DelayStart), 1);

    }

    private void DelayStart()
    {
        playing = true;
    }

    private void Update()
    {
        if (playing)
        {
            if (arrived)
            {
                CheckNextPointByRay();
                arrived = false;
            }
            else
            {
                if (currentCorner != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, currentCorner.transform.position, Time.deltaTime * bubbleSpeed * speedScale);

                    if (Vector3.Distance(transform.position, currentCorner.transform.position) < 0.1f)
                    {
                        arrived = true;
                    }
                }
                else
                {
                    arrived = true;
                }
            }
        }
    }

    private void CheckNextPointByRay()
    {
        // With a single exit the bubble takes it, even back to lastCorner, which is how it leaves
        // dead ends.
        if (currentCorner.GetCornerCount() == 1)
        {
            // Si EL corner solo tiene una dirección entonces..
            lastCorner = currentCorner;
            currentCorner = currentCorner.GetUniqueCorner().cornerMazeSystem;

        }
        else
        {
            // Si EL corner tiene varias direcciones entonces..
            // Descarto el camino ya recorrido
            var list = currentCorner.GetCorners();
            var newlist = new System.Collections.Generic.List<Corner>();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].cornerMazeSystem != lastCorner)
                {
                    newlist.Add(list[i]);
                }
            }

            // CALCULO LA DISTANCIA
            Corner closestCorner = null;
            float closestDistance = float.PositiveInfinity;

            // The surviving exit closest to ray wins: exits at distances 3 and 5 give the one at
            // 3. Because the test is a strict <, a tie keeps the earlier entry.
            for (int i = 0; i < newlist.Count; i++)
            {
                var distance = Vector3.Distance(ray.position, newlist[i].cornerMazeSystem.transform.position);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestCorner = newlist[i];
                }
            }

            // COMRPREBO A QUE CORNER QUIEREN IR
            lastCorner = currentCorner;
            currentCorner = closestCorner.cornerMazeSystem;

        }
    }
}
