/*
 * Runs a wire-matching minigame: a left column of output connectors and a right column of input
 * connectors share the same distinct colors in different orders. Pressing the left button on an
 * enabled output starts a parabolic line that follows the cursor. Releasing over an input of the
 * same color connects the pair, disables both and adds progress. When no left connector is still
 * enabled, GamesManager is asked to switch to panel 2. The outputConnector and inputConnector
 * fields carry the drag between frames and are cleared after every release.
 */
using LanlaVia.Lists;
using LanlaVia.Moves;
using LanlaVia.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConnectingControl : MonoBehaviour
{
    [SerializeField] private GameObject connectorPrefab;
    private RaycastHit2D hit;
    private LineRenderer line;
    [SerializeField] private Transform leftConnectors;
    [SerializeField] private Transform rightConnectors;
    [SerializeField] private List<Color> connectorColors;
    private float scaleFactor;
    private ConnectorSystem outputConnector;
    private ConnectorSystem inputConnector;
    private List<Color> usedColors = new List<Color>();
    private int parabolicPoints = 30;
    [SerializeField] private float parabolicAngle = -0.5f;
    [SerializeField] private int maxConnectors = 5;
    [SerializeField] private float progressVelocity = 2;
    [SerializeField] private Image progressBar;
    private float maxProgress = 4;
    [SerializeField] private GamesManager manager;
    private bool[] cinematicActives = new bool[4];
    private float currentProgress;
    private float progressPercent;
    [SerializeField] private Camera mainCamera;

    private void Start()
    {
        line = GetComponent<LineRenderer>();
        scaleFactor = transform.localScale.x;
        // The width is multiplied once, at start, by the local x scale, so a scale of 0.5 halves
        // the width.
        line.startWidth = line.startWidth * scaleFactor;

        RestartGame();
    }

    public void RestartGame()
    {
        currentProgress = 0;
        progressPercent = 0;
        progressBar.fillAmount = 0;
        cinematicActives = new bool[4];
        Tools.DestroyChildren(leftConnectors);
        Tools.DestroyChildren(rightConnectors);

        // Clamping to the color count lets SelectConnectorColors find a distinct color for every
        // connector. With more connectors than colors, its retry loop would have no unused index
        // left.
        if (maxConnectors > connectorColors.Count)
        {
            maxConnectors = connectorColors.Count;
        }
        // Progress is counted in matched pairs, so each match adds 1/maxConnectors.
        maxProgress = maxConnectors;

        SelectConnectorColors();
        SpawnConnectors();
    }

    private void SelectConnectorColors()
    {
        usedColors = new List<Color>();
        List<int> usedIndex = new List<int>();

        // Indices are drawn at random and redrawn while already taken, giving maxConnectors
        // distinct colors in random order.
        for (int i = 0; i < maxConnectors; i++)
        {
            int index = Random.Range(0, connectorColors.Count);

            while (usedIndex.Contains(index))
            {
                index = Random.Range(0, connectorColors.Count);
            }

            usedIndex.Add(index);
            usedColors.Add(connectorColors[index]);
        }
    }

    private void SpawnConnectors()
    {
        List<Color> left = usedColors;

        // The right side is a shuffled copy, so each side holds every chosen color once, in
        // independent orders.
        List<Color> right = new List<Color>(usedColors);
        right = Lists.Shuffle(right);

        for (int i = 0; i < maxConnectors; i++)
        {
            Color leftColor = left[i];
            GameObject leftConnector = Instantiate(connectorPrefab, leftConnectors);
            leftConnector.GetComponent<ConnectorSystem>().SetConnector(this, ConnectorType.Output,leftColor);
            Color rightColor = right[i];
            GameObject rightConnector = Instantiate(connectorPrefab, rightConnectors);
            rightConnector.GetComponent<ConnectorSystem>().SetConnector(this, ConnectorType.Input, rightColor);
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A raycast with a zero direction acts as a point test at the cursor's world position.
            hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                outputConnector = hit.transform.GetComponent<ConnectorSystem>();

                // Only enabled outputs can start a drag; matched outputs are disabled and so
                // cannot be picked again.
                if (outputConnector.connectorType == ConnectorType.Output && outputConnector.enabled == true)
                {
                    OutputConnector();
                }
                else
                {
                    outputConnector = null;
                }

                inputConnector = null;
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // A release counts only if a drag was started; otherwise the held output is dropped.
            if (hit.collider != null && outputConnector != null)
            {
                inputConnector = hit.transform.GetComponent<ConnectorSystem>();

                if (inputConnector.connectorType == ConnectorType.Input)
                {
                    InputConnector();
                }
                else
                {
                    outputConnector = null;
                    inputConnector = null;
                }
            }
            else
            {
                outputConnector = null;
            }
        }

        // The line shows only while an output is held, and it is redrawn each frame toward the
        // cursor.
        line.enabled = outputConnector != null;

        if (line.enabled)
        {
            LineController();
        }

        if (progressBar != null)
        {
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progressPercent, Time.deltaTime * progressVelocity);
        }
    }

    private void LineController()
    {
        Vector2 mousePos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        // Moves.Parabolic supplies the curve points from the output to the cursor, bent by
        // parabolicAngle.
        Vector2[] points = Moves.Parabolic((Vector2)outputConnector.transform.position, mousePos, parabolicPoints, parabolicAngle);
        line.positionCount = parabolicPoints;

        for (int i = 0; i < points.Length; i++)
        {
            line.SetPosition(i, points[i]);
        }
    }

    private void OutputConnector()
    {
        line.material.color = outputConnector.connectorColor;
    }

    private void InputConnector()
    {
        // A mismatched color only ends the drag, since both fields are cleared below either way.
        if (outputConnector.connectorColor == inputConnector.connectorColor)
        {
            outputConnector.Connect(line);

            outputConnector.enabled = false;
            inputConnector.enabled = false;

            currentProgress++;
            // With 5 connectors, the second match gives 2 / 5 = 0.4.
            progressPercent = currentProgress / maxProgress;

            SetCinematicActive();
            CheckConnectors();
        }

        outputConnector = null;
        inputConnector = null;
    }

    private void CheckConnectors()
    {
        // Any enabled left connector means a pair is still open, so the game continues.
        for (int i = 0; i < leftConnectors.childCount; i++)
        {
            if (leftConnectors.GetChild(i).GetComponent<ConnectorSystem>().enabled == true)
            {
                return;
            }
        }

        manager.ChangeFadePanels(2);
    }

    /// <summary>
    /// Marks each quarter threshold of progress once; the flags reset only in RestartGame.
    /// </summary>
    public void SetCinematicActive()
    {
        if (progressPercent >= 0.25f && !cinematicActives[0])
        {
            cinematicActives[0] = true;
        }

        if (progressPercent >= 0.50f && !cinematicActives[1])
        {
            cinematicActives[1] = true;
        }

        if (progressPercent >= 0.75f && !cinematicActives[2])
        {
            cinematicActives[2] = true;
        }

        if (progressPercent >= 1f && !cinematicActives[3])
        {
            cinematicActives[3] = true;
        }
    }
}
