/*
 * Switches between minigame panels behind a fade and crossfades two audio sources.
 * ChangeFadePanels shows the fade; after one second the ActiveGame coroutine hides it and leaves
 * only the requested panel active. Returning to panel 2 also handles the bubble animation and
 * releases the player after a delay. Update eases both source volumes each frame according to
 * inTrain and getBubble, which EnterTrain, ExitTrain, BubbleOn and BubbleOff set.
 */
using System.Collections;
using UnityEngine;

public class GamesManager : MonoBehaviour
{
    [SerializeField] private GameObject[] allGames;
    [SerializeField] private Animator Fade;
    [SerializeField] private Animator playerAnim;
    [SerializeField] private PlayerController player;
    [SerializeField] private VagabundoStates vagabundoStates;
    [SerializeField] private Texture2D cursor;
    public static bool bubbleOn = true;

    private void Start()
    {
        // A zero hotspot puts the cursor's click point at the texture's top-left corner.
        Cursor.SetCursor(cursor, Vector2.zero, CursorMode.Auto);
        generalVolume[0] = generalAudio[0].volume;
        generalVolume[1] = 0f;
    }

    public void ChangeFadePanels(int index)
    {
        Fade.gameObject.SetActive(true);
        Fade.enabled = true;
        StartCoroutine(ActiveGame(index, 1));
    }

    IEnumerator ActiveGame(int index, float t)
    {
        // lastGame ends as the highest-index panel that was active before the switch.
        int lastGame = 0;

        yield return new WaitForSeconds(t);

        // Rebind resets the fade animator so it plays from the start on the next ChangeFadePanels.
        Fade.Rebind();
        Fade.enabled = false;
        Fade.gameObject.SetActive(false);

        for (int i = 0; i < allGames.Length; i++)
        {
            if (allGames[i].activeSelf)
            {
                lastGame = i;
            }

            allGames[i].SetActive(i == index);
        }

        if (index == 2)
        {
            if (lastGame == 4)
                vagabundoStates.SetAutoMove();

            // The static bubbleOn flag is consumed once: when it is false, the bubble is skipped
            // for this return only and the flag goes back to true.
            if (bubbleOn)
            {
                Invoke("PutBubble", 2);
                Invoke("SetActivePlayer", 7);
            }
            else
            {
                playerAnim.SetBool("bubbleOn", false);
                bubbleOn = true;
                Invoke("SetActivePlayer", 1);
            }
        }
    }

    private void PutBubble()
    {
        playerAnim.SetBool("bubbleOn", true);
        BubbleOn();
    }

    public void SetActivePlayer()
    {
        player.minigameTriggered = false;
    }

    [SerializeField] private AudioSource[] generalAudio;
    [SerializeField] private float[] generalVolume;
    [SerializeField] private float[] generalMaxVol;
    [SerializeField] private float[] generalMinVol;

    [SerializeField] private bool getBubble;
    [SerializeField] private bool inTrain;

    private void Update()
    {
        if (inTrain)
        {
            if (getBubble)
            {
                // The Lerp factor 0.01 is applied per frame without deltaTime, so each frame
                // closes 1% of the gap; going from 0 toward a max of 1, the first frame reaches
                // 0.01.
                generalVolume[0] = Mathf.Lerp(generalVolume[0], generalMaxVol[0], 0.01f);
                generalVolume[1] = Mathf.Lerp(generalVolume[1], generalMinVol[1], 0.01f);
            }
            else
            {
                generalVolume[0] = Mathf.Lerp(generalVolume[0], generalMinVol[0], 0.01f);
                generalVolume[1] = Mathf.Lerp(generalVolume[1], generalMaxVol[1], 0.01f);
            }
            generalAudio[0].volume = generalVolume[0];
            generalAudio[1].volume = generalVolume[1];
        }
        else
        {
            generalVolume[0] = Mathf.Lerp(generalVolume[0], generalMaxVol[0], 0.01f);
            generalVolume[1] = Mathf.Lerp(generalVolume[1], 0f, 0.01f);
            generalAudio[0].volume = generalVolume[0];
            generalAudio[1].volume = generalVolume[1];
        }

    }

    public void EnterTrain()
    {
        inTrain = true;
        getBubble = true;
    }

    public void ExitTrain()
    {
        inTrain = false;
        getBubble = true;
    }

    public void BubbleOn()
    {
        getBubble = true;
    }

    public void BubbleOff()
    {
        Invoke("DelayBubbleOff", 1.2f);
    }

    public void DelayBubbleOff()
    {
        getBubble = false;
    }
}
