/*
 * Checks the hub's game manager by building the scene with Program's Hub, Make and Add, then
 * running frames and asserting which panel is on, the fade, the player's bubble, the ambient
 * volumes and the characters' states at set moments. The first test runs Main whole and reads its
 * console output. The others build their own hub and call the manager or a character's state
 * methods directly. Each delay is bracketed: one Run stops just short of the expected moment and
 * the next goes just past it, so both sides are asserted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

public class HubTests : SceneTest
{
    [Fact]
    public void S1_ExampleWinsTheClockAndGoesToTheStation()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Main writes its progress to the console, so output is captured here; the finally puts
        // the real writer back even when Main throws, so later tests do not write into this
        // StringWriter.
        Console.SetOut(output);
        int code;
        try { code = Main(); } finally { Console.SetOut(console); }

        Assert.Equal(0, code);
        // The time after the dash is whatever the clock chose, so only the fixed prefix is
        // matched.
        Assert.Contains("Station clock: NEXT TRAIN - ", output.ToString());
        // This is the exact line Main prints when it returns 0: the bar is full, panel 2 is the
        // only one on, and the manager reports the player in the train.
        Assert.Contains("Progress: 1.00; the manager switched to panel 2; in the train: True", output.ToString());
    }

    /// <summary>
    /// Builds a vagabundo with its two animators and a large speed, so its movement shows within a
    /// second of frames, and stores it in the manager's vagabundoStates field.
    /// </summary>
    VagabundoStates Vagabundo(GamesManager manager)
    {
        GameObject vagabundo = Make("Vagabundo");
        var states = Add<VagabundoStates>(vagabundo, ("vagabundo", Add<Animator>(vagabundo)),
            ("vagabundoState", Add<Animator>(Make("VagabundoState"))), ("manager", manager), ("vagabundoSpeed", 100f));
        Host.Set(manager, "vagabundoStates", states);
        return states;
    }

    [Fact]
    public void G1_FadeShowsThenOnlyTheNewPanelAndTheBubbleComesBack()
    {
        GamesManager manager = Hub(out GameObject[] panels);
        VagabundoStates vagabundo = Vagabundo(manager);
        Animator fade = Host.Get<Animator>(manager, "Fade"), player = Host.Get<Animator>(manager, "playerAnim");
        // A triggered player with panel 4 on is the state the player is in while inside the
        // vagabundo's game.
        Host.Get<PlayerController>(manager, "player").minigameTriggered = true;
        panels[4].SetActive(true);
        Host.Frame(Step);

        manager.ChangeFadePanels(2);
        Assert.True(fade.gameObject.activeSelf && fade.enabled);
        // 0.9 s is just before the switch, so panel 4 must still be the one on; 0.2 s later only
        // panel 2 is on and the fade object is hidden.
        Run(0.9f);
        Assert.Equal(4, ActivePanel(panels));
        Run(0.2f);
        Assert.Equal(2, ActivePanel(panels));
        Assert.False(fade.gameObject.activeSelf);
        Assert.True(Host.Get<Animator>(vagabundo, "vagabundo").GetBool("isWalking"));
        Assert.True(vagabundo.transform.position.x < 0);

        // The totals since ChangeFadePanels are 2.9 s then 3.1 s, so the bubble must come back
        // between them; the player is freed between 7.9 s and 8.1 s.
        Run(1.8f);
        Assert.False(player.GetBool("bubbleOn"));
        Run(0.2f);
        Assert.True(player.GetBool("bubbleOn"));
        Run(4.8f);
        Assert.True(Host.Get<PlayerController>(manager, "player").minigameTriggered);
        Run(0.2f);
        Assert.False(Host.Get<PlayerController>(manager, "player").minigameTriggered);
    }

    /// <summary>
    /// Leaving panel 5 differs from leaving panel 4: the bubble is off at once and stays off, and
    /// the player is freed by 2.2 s.
    /// </summary>
    [Fact]
    public void G1_AfterNinasGameTheBubbleIsOffAndThePlayerFreeAtOnce()
    {
        GamesManager manager = Hub(out GameObject[] panels);
        PlayerController player = Host.Get<PlayerController>(manager, "player");
        Animator playerAnim = Host.Get<Animator>(manager, "playerAnim");
        playerAnim.SetBool("bubbleOn", true);
        player.minigameTriggered = true;
        panels[5].SetActive(true);
        // bubbleOn is static and shared by every test, so it is set to a known value before the
        // call.
        GamesManager.bubbleOn = false;

        manager.ChangeFadePanels(2);
        Run(1.1f);
        Assert.Equal(2, ActivePanel(panels));
        Assert.False(playerAnim.GetBool("bubbleOn"));
        Assert.True(GamesManager.bubbleOn);
        Run(1.1f);
        Assert.False(player.minigameTriggered);
        Run(2);
        Assert.False(playerAnim.GetBool("bubbleOn"));
    }

    [Fact]
    public void G2_AmbientSoundFollowsTheTrainAndTheBubble()
    {
        GamesManager manager = Hub(out _);
        // The sources are in Hub's order: the ambient sound first, then the train. The ranges
        // below come from Hub's generalMaxVol { 1, 0.8 } and generalMinVol { 0.2, 0.1 }.
        AudioSource[] audio = Host.Get<AudioSource[]>(manager, "generalAudio");
        audio[0].volume = 0.5f;
        Host.Frame(Step);
        Assert.Same(Host.Get<Texture2D>(manager, "cursor"), Cursor.current);

        manager.EnterTrain();
        Run(3);
        Assert.InRange(audio[0].volume, 0.85f, 1f);
        Assert.InRange(audio[1].volume, 0.05f, 0.1f);

        manager.BubbleOff();
        // About 1.1 s after BubbleOff the ambient volume is still rising; 0.2 s later it is
        // falling toward its minimum.
        Run(1.1f);
        float before = audio[0].volume;
        Host.Frame(Step);
        Assert.True(audio[0].volume > before);
        Run(0.2f);
        before = audio[0].volume;
        Host.Frame(Step);
        Assert.True(audio[0].volume < before);
        Run(3);
        Assert.InRange(audio[0].volume, 0.2f, 0.5f);
        Assert.InRange(audio[1].volume, 0.5f, 0.8f);

        manager.ExitTrain();
        Run(5);
        Assert.True(audio[0].volume > 0.8f);
        Assert.True(audio[1].volume < 0.1f);
    }

    [Fact]
    public void G10_YayaAndTheVagabundoStartTheirGamesAndExitDelayEnds()
    {
        GamesManager manager = Hub(out GameObject[] panels);
        GameObject yaya = Make("Yaya");
        Animator yayaState = Add<Animator>(Make("YayaState"));
        var yayaStates = Add<YayaStates>(yaya, ("yaya", Add<Animator>(yaya)), ("yayaState", yayaState), ("manager", manager));
        yayaStates.SetWalkYaya();
        Assert.True(yaya.GetComponent<Animator>().GetBool("isWalking"));
        yayaStates.SetStopYaya();
        Assert.False(yaya.GetComponent<Animator>().GetBool("isWalking") || yayaState.enabled);
        Run(1.1f);
        Assert.Equal(3, ActivePanel(panels));

        VagabundoStates vagabundo = Vagabundo(manager);
        vagabundo.SetStopVagabundo();
        Run(1.1f);
        Assert.Equal(4, ActivePanel(panels));
        vagabundo.SetAutoMove();
        Run(1);
        Assert.InRange(vagabundo.transform.position.x, -52f, -50f);

        // A 2 s timer plus the one-second panel change seen above puts the switch to panel 8
        // between 2.9 s and 3.1 s.
        Add<ExitDelay>(Make("Exit"), ("manager", manager), ("timer", 2f));
        Run(2.9f);
        Assert.Equal(4, ActivePanel(panels));
        Run(0.2f);
        Assert.Equal(8, ActivePanel(panels));
    }

    [Fact]
    public void G10_NinaFallsStartsHerGameOnceAndGetsUp()
    {
        GamesManager manager = Hub(out GameObject[] panels);
        GameObject nina = Make("Nina");
        Animator states = Add<Animator>(Make("NinaStates"));
        ControlNina control = Add<ControlNina>(nina);
        // ControlNina starts disabled, and the test expects it back on only once Nina gets up, at
        // about 3.1 s.
        control.enabled = false;
        var ninaStates = Add<NinaStates>(nina, ("nina", Add<Animator>(nina)), ("ninaStates", states), ("manager", manager), ("controlNina", control));
        ninaStates.SetWalkNina();

        ninaStates.FallNina();
        Assert.False(nina.GetComponent<Animator>().GetBool("isRunning") || states.enabled);
        Run(1.1f);
        Assert.False(GamesManager.bubbleOn);
        Run(1);
        Assert.Equal(5, ActivePanel(panels));
        Assert.False(control.enabled);
        Run(1);
        Assert.True(control.enabled && nina.GetComponent<Animator>().GetBool("isRunning"));

        // With bubbleOn set and panel 5 off, a second fall must start no game: no panel comes on
        // (ActivePanel gives -1) and the flag stays set.
        GamesManager.bubbleOn = true;
        panels[5].SetActive(false);
        ninaStates.FallNina();
        Run(2.2f);
        Assert.True(GamesManager.bubbleOn);
        Assert.Equal(-1, ActivePanel(panels));
    }
}
