/*
 * Runs the bubble minigame: bubbles spawn at a fixed interval along the bottom limit, and pressing
 * one shifts a score that fills the progress bar. Good bubbles add one and bad ones subtract one,
 * and the score never goes below zero. Reaching bubblesFinish stops spawning, clears the bubbles
 * and asks GamesManager to switch to panel 2. The children of the limits transform give the spawn
 * x range and the height at which BubbleSystem discards a bubble.
 */
using LanlaVia.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubblesControl : MonoBehaviour
{
    private List<GameObject> bubbles = new List<GameObject>();
    [SerializeField] private GameObject bubble;
    [SerializeField] private Transform limits;
    [SerializeField] private Transform bubbleParent;
    [SerializeField] private BubbleData bubbleData;
    [SerializeField] private int bubblesFinish;
    [SerializeField] private float intervalSpawn;
    [SerializeField] private Sprite[] bubbleType;
    private int bubblesCount;
    private bool puzzleBubblesFinish;
    private float leftLimit;
    private float rightLimit;
    private float destroyLimit;
    [SerializeField] private Image progressBar;
    private float maxProgress;
    private float currentProgress;
    private float progressPercent;
    [SerializeField] private float progressVelocity = 2;
    [SerializeField] private GamesManager manager;
    private bool[] cinematicActives = new bool[4];

    private void Start()
    {
        // Children are read by position: 0 and 1 give the left and right spawn x, and 2 gives the
        // y above which bubbles are removed.
        leftLimit = limits.GetChild(0).position.x;
        rightLimit = limits.GetChild(1).position.x;
        destroyLimit = limits.GetChild(2).position.y;

        RestartGame();
    }

    private void RestartGame()
    {
        Tools.DestroyChildren(bubbleParent);
        bubbles = new List<GameObject>();
        bubblesCount = 0;
        maxProgress = bubblesFinish;
        currentProgress = 0;
        progressPercent = 0;
        progressBar.fillAmount = 0;
        cinematicActives = new bool[4];
        puzzleBubblesFinish = false;
        // The first spawn comes after one second, then one every intervalSpawn seconds until it is
        // cancelled on completion.
        InvokeRepeating("SpawnBubbles", 1, intervalSpawn);
    }

    private void Update()
    {
        if (progressBar)
        {
            progressBar.fillAmount = Mathf.MoveTowards(progressBar.fillAmount, progressPercent, progressVelocity * Time.deltaTime);
        }
    }

    private void SpawnBubbles()
    {
        GameObject inst = Instantiate(bubble, bubbleParent);
        inst.transform.position = new Vector3(Random.Range(leftLimit, rightLimit), limits.position.y, 0);
        bubbles.Add(inst);
        // About half of the bubbles are bad; bubbleType[0] is the bad sprite and bubbleType[1] the
        // good one.
        bool isBad = Random.value > 0.5f;
        inst.GetComponent<Image>().sprite = isBad ? bubbleType[0] : bubbleType[1];
        inst.GetComponent<BubbleSystem>().SetBubble(this, bubbleData, isBad, destroyLimit);
    }

    public void BubblePressed(bool isBad, GameObject bubble)
    {
        Destroy(bubble);
        bubbles.Remove(bubble);
        bubblesCount = isBad ? bubblesCount - 1 : bubblesCount + 1;

        if (bubblesCount < 0)
        {
            bubblesCount = 0;
        }

        currentProgress = bubblesCount;
        // With bubblesFinish 10 and a score of 3 the bar target is 0.3, and Update eases the bar
        // toward it.
        progressPercent = currentProgress / maxProgress;

        if (bubblesCount == bubblesFinish)
        {
            puzzleBubblesFinish = true;
            manager.ChangeFadePanels(2);
            CancelInvoke("SpawnBubbles");
            Tools.DestroyChildren(bubbleParent);
        }
    }

    public void BubbleDestroy(GameObject bubble)
    {
        Destroy(bubble);
        bubbles.Remove(bubble);
    }
}
