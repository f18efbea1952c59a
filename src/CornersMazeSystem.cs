/*
 * Finds each maze corner's neighbours at startup by raycasting up, down, left and right. It then
 * serves them to the maze controllers as Corner entries tagged with their direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class CornersMazeSystem : MonoBehaviour
{
    [SerializeField] private List<Corner> cornerDirections = new List<Corner>();
    [SerializeField] private LayerMask mazeLayers;

    // Start is called before the first frame update
    private void Start()
    {
        ConnectCornerts();
    }

    public Corner CheckDirection(MazeDirection direction)
    {
        // Returns null when no exit lies in that direction.
        return cornerDirections.Find(x => x.cornerDirection == direction);
    }

    public int GetCornerCount()
    {
        return cornerDirections.Count;
    }

    public Corner GetUniqueCorner()
    {
        return cornerDirections[0];
    }

    public List<Corner> GetCorners()
    {
        return cornerDirections;
    }

    public void ConnectCornerts()
    {
        Vector3[] dirs = new Vector3[4];
        dirs[0] = Vector3.up;
        dirs[1] = Vector3.down;
        dirs[2] = Vector3.left;
        dirs[3] = Vector3.right;

        for (int i = 0; i < dirs.Length; i++)
        {
            // Only the first hit within 500 units on mazeLayers counts, and a hit without a
            // CornersMazeSystem leaves that direction closed. The (MazeDirection)i cast relies on
            // enum values 0–3 following this up, down, left, right order.
            if (Physics.Raycast(transform.position, dirs[i], out RaycastHit hit, 500, mazeLayers))
            {
                // Si el racyast le pega a otra esquina, la direción es válida

                CornersMazeSystem other = hit.collider.GetComponent<CornersMazeSystem>();

                if (other != null)
                {
                    Corner c = new Corner((MazeDirection)i, other);
                    cornerDirections.Add(c);
                }
            }
        }
    }

}
