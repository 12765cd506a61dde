// The host's part of the scenes: the build settings and the objects of each scene, with the
// scripts they carry and how their fields are linked.
using System;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene method creates its objects, adds their components and fills the fields that link
/// them, using small helpers for positions, colliders and buttons.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Objects get these layer numbers, and masks are shifted from them: GroundLayer gives 64,
    /// PlayerLayer 128, EnemyLayer 256 and BossLayer 512.
    /// </summary>
    private const int GroundLayer = 6, PlayerLayer = 7, EnemyLayer = 8, BossLayer = 9;

    public static void Register()
    {
        // Each scene name is paired with the method that creates that scene's objects.
        SceneManager.AddScene("StartMenu", StartMenu);
        SceneManager.AddScene("Level1", Level1);
        SceneManager.AddScene("Level2", Level2);
    }

    private static void StartMenu()
    {
        GameObject menu = new GameObject("Menu");
        // Levels adds a SaveManager to the same object and links it to the LevelManager.
        LevelManager levels = Levels(menu);
        menu.AddComponent<FileCreator>();
        ExitGame exit = menu.AddComponent<ExitGame>();
        GameObject fade = new GameObject("Fade");
        BlackFade black = fade.AddComponent<BlackFade>();
        // Idle is added first, so it is the fade's default, and with length 0 it never runs out;
        // FadeIn lasts one second.
        black.anim = fade.AddComponent<Animator>();
        black.anim.AddState("Idle", 0);
        black.anim.AddState("FadeIn", 1);
        // The delegates are combined in the order given, so NewGame calls black.FadeIn before
        // levels.LoadNewGame; a null parent leaves these buttons at the root.
        Button("NewGame", null, black.FadeIn, levels.LoadNewGame);
        Button("Continue", null, levels.LoadLevelFromMenu);
        Button("Exit", null, exit.QuitGame);
    }

    private static void Level1()
    {
        // Three grounds at different heights: the village with its top at 0, the cave at -4.22 and
        // the house at -21.5; the newPosition values below are set against these tops.
        Ground("Village", -20, 60, 0);
        Ground("Cave", -48, -18, -4.22f);
        Ground("House", 20, 64, -21.5f);
        // Every door, exit and pit of this level gets this one screen animator as its anim.
        Animator screen = ScreenAndPause();
        // At y 0.5 with height 1, the player's bottom edge sits on the village top at 0.
        GameObject player = Body("Player", 0, 0.5f, PlayerLayer, 1);
        player.tag = "Player";
        player.AddComponent<CharacterAnim>().anim = player.AddComponent<Animator>();
        MainWalk walk = player.AddComponent<MainWalk>();
        walk.speed = 2;
        // As a child placed at y -0.5, GroundCheck is positioned relative to the player, at the
        // bottom edge of its 1-high box.
        walk.groundCheck = Make("GroundCheck", 0, -0.5f, player.transform).transform;
        // The mask holds only the ground layer, value 64.
        walk.groundMask = 1 << GroundLayer;
        // The camera is a child of the player and, in this level only, carries ParallaxCamera.
        MainCamera(player).AddComponent<ParallaxCamera>();

        GameObject background = new GameObject("Background");
        background.AddComponent<ParallaxBackground>();
        // Sky, Sun and Hills are children of Background; Sun gets no ParallaxLayer, so only Sky
        // (0.9) and Hills (0.5) carry a factor.
        Make("Sky", 0, 0, background.transform).AddComponent<ParallaxLayer>().parallaxFactor = 0.9f;
        Make("Sun", 0, 0, background.transform);
        Make("Hills", 0, 0, background.transform).AddComponent<ParallaxLayer>().parallaxFactor = 0.5f;

        GameObject fade = new GameObject("Fade");
        BlackFade black = fade.AddComponent<BlackFade>();
        black.anim = fade.AddComponent<Animator>();
        black.anim.AddState("Idle", 0);
        // FadeOut lasts one second and, at its end, sends the message EndBlackFade to the
        // components of the Fade object.
        black.anim.AddState("FadeOut", 1).AddEvent(1, "EndBlackFade");
        black.anim.AddState("FadeIn", 1);
        fade.AddComponent<EndFade>().fade = fade;
        // The intro's signals call black.FadeOut and walk.StopMove at 0 s and walk.CanMove at 1 s,
        // when the one-second FadeOut ends.
        PlayableDirector intro = new GameObject("Intro").AddComponent<PlayableDirector>();
        intro.playOnAwake = true;
        intro.AddSignal(0, black.FadeOut);
        intro.AddSignal(0, walk.StopMove);
        intro.AddSignal(1, walk.CanMove);
        GameObject border = new GameObject("Border");
        border.AddComponent<Other>().anim = border.AddComponent<Animator>();

        GameObject npc = Make("NPC", 3, 0.5f);
        // The NPC has a 3 by 2 trigger; the dialogue panel, its animator and its text are created
        // here and handed to the manager.
        Box(npc, 3, 2, true);
        FreeDialogueManager dialogue = npc.AddComponent<FreeDialogueManager>();
        dialogue.dialoguePanel = new GameObject("DialoguePanel");
        dialogue.anim = dialogue.dialoguePanel.AddComponent<Animator>();
        dialogue.dialogueText = Make("DialogueText", 0, 0, dialogue.dialoguePanel.transform).AddComponent<TMP_Text>();
        dialogue.dialogueLines = new[] { "Здравствуй, путник!", "За деревней начинается лес." };

        // Doors and exits are 1 by 2 triggers centred on their y, so at y 0.5 this one spans -0.5
        // to 1.5 above the village ground.
        EnterHouseTrigger houseDoor = Trigger<EnterHouseTrigger>("HouseDoor", 6, 0.5f);
        houseDoor.player = player;
        houseDoor.anim = screen;
        // (24, -21) is 0.5 above the house top at -21.5, which is half the player's height, so the
        // player's bottom edge would sit on that ground.
        houseDoor.newPosition = new Vector3(24, -21, 0);
        houseDoor.MarkerAnim = houseDoor.gameObject.AddComponent<Animator>();
        // RoomExit is inside the house, and its target x of 58.861 lies within the house ground,
        // which spans 20 to 64.
        NextRoom roomExit = Trigger<NextRoom>("RoomExit", 28, -20.5f);
        roomExit.player = player;
        roomExit.anim = screen;
        roomExit.newPosition = new Vector3(58.861f, -21, 0);
        EnterHouseTrigger houseExit = Trigger<EnterHouseTrigger>("HouseExit", 60, -20.5f);
        houseExit.player = player;
        houseExit.anim = screen;
        // This leads back to the village, one unit past HouseDoor at x 6.
        houseExit.newPosition = new Vector3(7, 0.5f, 0);
        houseExit.MarkerAnim = houseExit.gameObject.AddComponent<Animator>();

        // The fence has only a 2 by 2 trigger and no solid box; FenceCollider gets the sprite
        // renderer that is added to the same object.
        GameObject fence = Make("Fence", 9, 0.5f);
        Box(fence, 2, 2, true);
        fence.AddComponent<FenceCollider>().spriteRenderer = fence.AddComponent<SpriteRenderer>();

        // A second LevelManager with its own SaveManager, shared by the village exit and the cave
        // exit.
        LevelManager levels = Levels(new GameObject("LevelManager"));
        EndLvl villageExit = Trigger<EndLvl>("VillageExit", 14, 0.5f);
        villageExit.anim = screen;
        villageExit.lvlManager = levels;
        enterCave caveEntrance = Trigger<enterCave>("CaveEntrance", -4, 0.5f);
        caveEntrance.player = player;
        caveEntrance.anim = screen;
        // (-33, -3.72) is the middle of the cave ground, which runs from -48 to -18, and 0.5 above
        // its top at -4.22.
        caveEntrance.newPosition = new Vector3(-33, -3.72f, 0);
        caveEntrance.MarkerAnim = caveEntrance.gameObject.AddComponent<Animator>();
        // At y -3.22, the bottom of the 2-high trigger lies on the cave top at -4.22.
        EndLvlCave caveExit = Trigger<EndLvlCave>("CaveExit", -38, -3.22f);
        caveExit.anim = screen;
        caveExit.lvlManager = levels;
        caveExit.MarkerAnim = caveExit.gameObject.AddComponent<Animator>();
        Trigger<LevelResetTrigger>("ResetPit", -12, 0.5f).anim = screen;
    }

    private static void Level2()
    {
        // A single ground from -20 to 130, with its top at 0, carries every body in this level.
        Ground("Forest", -20, 130, 0);
        Animator screen = ScreenAndPause();
        GameObject player = Body("Player", 0, 0.5f, PlayerLayer, 1);
        player.tag = "Player";
        // At y 1 with height 2, the boss's bottom sits on the ground; it is turned 180 degrees
        // about y.
        GameObject boss = Body("Boss", 120, 1, BossLayer, 2);
        boss.transform.eulerAngles = new Vector3(0, 180, 0);
        GameObject enemy = Body("Enemy", 14, 0.5f, EnemyLayer, 1);
        GameObject game = new GameObject("Game");

        // Idle is added first, so it is the default; each attack state lasts 0.3 s (15 frames),
        // sends OnAttackPoint on entry and OffAttackPoint 0.2 s later, then falls back to Idle
        // unless another state is called for.
        Animator playerAnim = player.AddComponent<Animator>();
        playerAnim.AddState("Idle", 0);
        playerAnim.AddState("attack_trigger", 0.3f).AddEvent(0, "OnAttackPoint").AddEvent(0.2f, "OffAttackPoint");
        playerAnim.AddState("frontAttack_trigger", 0.3f).AddEvent(0, "OnAttackPoint").AddEvent(0.2f, "OffAttackPoint");
        player.AddComponent<CharacterAnim>().anim = playerAnim;
        MainRun run = player.AddComponent<MainRun>();
        run.speed = 3;
        run.jumpForce = 10;
        run.groundCheck = Make("GroundCheck", 0, -0.5f, player.transform).transform;
        run.groundMask = 1 << GroundLayer;
        // attackManager gets its masks, attack points and player links here; its enemy, boss and
        // restart links are filled in further down, once those objects exist.
        attackManager fight = player.AddComponent<attackManager>();
        fight.range = 1;
        fight.frontRange = 1.2f;
        fight.enemyLayer = 1 << EnemyLayer;
        fight.bossLayer = 1 << BossLayer;
        fight.anim = playerAnim;
        fight.player = player;
        fight.mainRun = run;
        // rb and playerRb are the same Rigidbody2D, the one that Body added.
        fight.rb = fight.playerRb = player.GetComponent<Rigidbody2D>();
        fight.attackPoint = Make("AttackPoint", -0.8f, 0, player.transform).transform;
        fight.frontAttackPoint = Make("FrontAttackPoint", -1.2f, 0, player.transform).transform;
        player.AddComponent<HideManager>();
        // Slash starts inactive, so Host runs none of its components until something activates it;
        // offPoint holds it as attackPoint.
        GameObject slash = Make("Slash", 0, 0, player.transform);
        slash.SetActive(false);
        player.AddComponent<offPoint>().attackPoint = slash;
        MainCamera(player);

        GameObject vcam = new GameObject("CM vcam");
        vcam.AddComponent<CinemachineVirtualCamera>();
        vcam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        vcam.AddComponent<CameraShake>();

        GameObject corpse = Make("Corpse", 4, 0.5f);
        corpse.AddComponent<EnemyAlreadyDead>().anim = corpse.AddComponent<Animator>();
        corpse.AddComponent<SpriteRenderer>();
        GameObject bush = Make("Bush", 8, 1);
        bush.tag = "Hide";
        Box(bush, 2, 2, true);
        bush.AddComponent<SpriteRenderer>();
        bush.AddComponent<CoverTrigger>();

        // Besides the solid 1 by 1 body from Body, the enemy gets a 12 by 3 trigger on the same
        // object.
        Box(enemy, 12, 3, true);
        Animator enemyAnim = enemy.AddComponent<Animator>();
        enemyAnim.AddState("Idle", 0);
        // TriggerAttack lasts 0.6 s and sends AnimAttack at 0.4 s; Stan runs EnemyStan's callbacks
        // for one second; isDead has length 0, so once entered it stays as long as no bool named
        // isDead exists.
        enemyAnim.AddState("TriggerAttack", 0.6f).AddEvent(0.4f, "AnimAttack");
        enemyAnim.AddState("Stan", 1, new EnemyStan());
        enemyAnim.AddState("isDead", 0);
        EnemyChase chase = enemy.AddComponent<EnemyChase>();
        // enemyFight and EnemyChase point at each other, through chase.enemyD and
        // enemyHealth.isLookAtPlayer.
        enemyFight enemyHealth = enemy.AddComponent<enemyFight>();
        chase.speed = 2;
        chase.player = player.transform;
        chase.range = 1;
        chase.attackPoint = Make("AttackPoint", -0.7f, 0, enemy.transform).transform;
        chase.playerLayer = 1 << PlayerLayer;
        chase.main = player;
        chase.enemy = enemy;
        chase.enemyD = enemyHealth;
        chase.canAttack = true;
        enemyHealth.anim = enemyAnim;
        enemyHealth.enemyRb = enemy.GetComponent<Rigidbody2D>();
        enemyHealth.isLookAtPlayer = chase;
        enemy.AddComponent<EnemyCheck>();
        // The player's attack code is linked to this chase only; the guard below is not linked to
        // it.
        fight.enemyChase = chase;

        // The guard has only EnemyChaseStealth and a 6 by 3 trigger, with no enemyFight or
        // EnemyCheck.
        GameObject guard = Body("Guard", -10, 0.5f, EnemyLayer, 1);
        Box(guard, 6, 3, true);
        Animator guardAnim = guard.AddComponent<Animator>();
        guardAnim.AddState("Idle", 0);
        guardAnim.AddState("TriggerAttack", 0.5f);
        EnemyChaseStealth stealth = guard.AddComponent<EnemyChaseStealth>();
        stealth.player = player.transform;
        stealth.range = 1.5f;
        stealth.attackPoint = Make("AttackPoint", -0.7f, 0, guard.transform).transform;
        stealth.playerLayer = 1 << PlayerLayer;
        stealth.main = player;
        stealth.enemy = guard;
        stealth.canAttack = true;

        GameObject arrival = Make("BossArrival", 26, 0.5f);
        EnemyCom com = arrival.AddComponent<EnemyCom>();
        com.targetObject = boss.transform;
        com.destinationPoint = Make("BossSpawn", 36, 1).transform;
        // Box returns the collider, so EnemyCom can keep its own 1 by 3 trigger.
        com.triggerCollider = Box(arrival, 1, 3, true);

        PlayableDirector bossDeath = new GameObject("BossDeath").AddComponent<PlayableDirector>();
        boss.AddComponent<SpriteRenderer>();
        Animator bossAnim = boss.AddComponent<Animator>();
        // Move is added first, so it is the boss's default; the timed states end after one second
        // (Block after 0.3 s), while wait and AlreadyDead have length 0 and stay once entered as
        // long as no bool of their name exists.
        bossAnim.AddState("Move", 0, new bossMove());
        // Both melee attacks send OpenParryWindow at 0.1 s and Attack at 0.5 s; Stan sends Parry
        // as soon as it is entered.
        bossAnim.AddState("frontAttack", 1).AddEvent(0.1f, "OpenParryWindow").AddEvent(0.5f, "Attack");
        bossAnim.AddState("upAttack", 1).AddEvent(0.1f, "OpenParryWindow").AddEvent(0.5f, "Attack");
        bossAnim.AddState("rangeAttack", 1, new rangeAttack()).AddEvent(0.1f, "RangeAttack");
        bossAnim.AddState("Stan", 1, new bossStan()).AddEvent(0, "Parry");
        bossAnim.AddState("Block", 0.3f);
        bossAnim.AddState("wait", 0);
        bossAnim.AddState("AlreadyDead", 0);
        BossHelth bossHealth = boss.AddComponent<BossHelth>();
        bossHealth.bossDeathCutScene = bossDeath;
        bossHealth.boss = boss;
        bossHealth.anim = bossAnim;
        bossAttack bossFight = boss.AddComponent<bossAttack>();
        bossLookAtPlayer look = boss.AddComponent<bossLookAtPlayer>();
        look.player = player.transform;
        bossFight.playerLayer = 1 << PlayerLayer;
        bossFight.range = 3;
        bossFight.longRange = 1;
        bossFight.main = player;
        bossFight.canAttack = true;
        bossFight.bossForrest = Make("BossAura", 0, 0, boss.transform);
        bossFight.attackPoint = Make("AttackPoint", -1, 0, boss.transform).transform;
        bossFight.rangeAttackPoint = Make("RangeAttackPoint", -1.5f, 0, boss.transform).transform;
        bossFight.bossRb = boss.GetComponent<Rigidbody2D>();
        bossFight.isLooked = look;
        bossFight.player = player.transform;
        bossFight.anim = bossAnim;
        bossFight.spriteRenderer = boss.GetComponent<SpriteRenderer>();
        // The player's attack code gets its boss links only now, after both boss scripts exist.
        fight.boss = bossFight;
        fight.bossHelth = bossHealth;

        // RestartLvl, ObjectPositionSaver and EndScene share the Game object and point at each
        // other: restart.resetPos is the saver and saver.noPoints is restart.
        RestartLvl restart = game.AddComponent<RestartLvl>();
        ObjectPositionSaver saver = game.AddComponent<ObjectPositionSaver>();
        EndScene end = game.AddComponent<EndScene>();
        restart.bossHelth = bossHealth;
        restart.playerHelth = fight;
        restart.resetPos = saver;
        restart.playerAnim = playerAnim;
        restart.FadeAnim = screen;
        restart.mainRun = run;
        restart.bossAnim = bossAnim;
        saver.noPoints = restart;
        // Only the player and the boss are listed for saving.
        saver.objectsToSave.Add(player);
        saver.objectsToSave.Add(boss);
        end.player = player;
        fight.restartLvl = restart;
        // The boss death cutscene calls FreezePositionY at 0 s and UnfreezePositionY at 3 s.
        bossDeath.AddSignal(0, end.FreezePositionY);
        bossDeath.AddSignal(3, end.UnfreezePositionY);

        GameObject intro = new GameObject("BossIntro");
        PlayableDirector director = intro.AddComponent<PlayableDirector>();
        SceneDialogueManager dialogue = intro.AddComponent<SceneDialogueManager>();
        dialogue.dialoguePanel = new GameObject("CutscenePanel");
        dialogue.anim = dialogue.dialoguePanel.AddComponent<Animator>();
        dialogue.dialogueText = Make("CutsceneText", 0, 0, dialogue.dialoguePanel.transform).AddComponent<TMP_Text>();
        dialogue.dialogueLines = new[] { "Ты зашёл слишком далеко.", "Этот лес станет твоей могилой!" };
        // The intro's signals: at 0 s BsWait, ShowPanel and StartDialogue; NextLine at 2 s and 4
        // s; UnShowpanel at 4 s; CutSceneFlip at 4.5 s; and at 5 s SavePositions, then
        // CurrentHelthPlus.
        director.AddSignal(0, fight.BsWait);
        director.AddSignal(0, dialogue.ShowPanel);
        director.AddSignal(0, dialogue.StartDialogue);
        director.AddSignal(2, dialogue.NextLine);
        director.AddSignal(4, dialogue.NextLine);
        director.AddSignal(4, dialogue.UnShowpanel);
        director.AddSignal(4.5f, look.CutSceneFlip);
        director.AddSignal(5, saver.SavePositions);
        director.AddSignal(5, fight.CurrentHelthPlus);
        // StartCutDLvl2 sits on a 1 by 3 trigger at x 30 tagged PlayerIn, between BossArrival at
        // 26 and BossSpawn at 36, and holds the intro director.
        GameObject cutscene = Make("BossCutscene", 30, 0.5f);
        cutscene.tag = "PlayerIn";
        Box(cutscene, 1, 3, true);
        cutscene.AddComponent<StartCutDLvl2>().startCutScene = director;
    }

    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y count from the parent, or are world
        // positions when the parent is null.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    private static void Ground(string name, float left, float right, float top)
    {
        // The ground is centred between left and right and 1 below top with height 2, so its upper
        // edge is exactly at top: Village (-20, 60, 0) is centred at (20, -1) and is 80 wide.
        GameObject go = Make(name, (left + right) / 2, top - 1);
        go.layer = GroundLayer;
        Box(go, right - left, 2, false);
    }

    /// <summary>
    /// Adds a Rigidbody2D and a solid box 1 wide; callers set y to half the height above the ground
    /// top.
    /// </summary>
    private static GameObject Body(string name, float x, float y, int layer, float height)
    {
        GameObject go = Make(name, x, y);
        go.layer = layer;
        go.AddComponent<Rigidbody2D>();
        Box(go, 1, height, false);
        return go;
    }

    /// <summary>
    /// A door, exit or pit: its script on a trigger 1 wide and 2 high.
    /// </summary>
    private static T Trigger<T>(string name, float x, float y) where T : Component, new()
    {
        GameObject go = Make(name, x, y);
        Box(go, 1, 2, true);
        return go.AddComponent<T>();
    }

    private static GameObject MainCamera(GameObject player)
    {
        GameObject camera = Make("Main Camera", 0, 0, player.transform);
        // This replaces the (0, 0) from Make, putting the camera 10 units back on z as the
        // player's child.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    private static LevelManager Levels(GameObject go)
    {
        SaveManager save = go.AddComponent<SaveManager>();
        LevelManager levels = go.AddComponent<LevelManager>();
        levels.saveManager = save;
        return levels;
    }

    /// <summary>
    /// Screen: the fades and transitions that doors, exits and restarts trigger; and the pause menu.
    /// </summary>
    private static Animator ScreenAndPause()
    {
        Animator screen = new GameObject("Screen").AddComponent<Animator>();
        PauseManager pause = new GameObject("PauseManager").AddComponent<PauseManager>();
        pause.pauseMenuUI = new GameObject("PauseMenu");
        Transform menu = pause.pauseMenuUI.transform;
        // The pause buttons are children of PauseMenu, and each one calls one PauseManager method.
        Button("Resume", menu, pause.ResumeGame);
        Button("Restart", menu, pause.RestartLevel);
        Button("Menu", menu, pause.ResumeToMenu);
        Button("Quit", menu, pause.QuitGame);
        return screen;
    }

    private static void Button(string name, Transform parent, params Action[] onClick)
    {
        // Delegate.Combine joins the actions into one Action that calls them in order; with no
        // actions it gives null.
        Make(name, 0, 0, parent).AddComponent<Button>().onClick = (Action)Delegate.Combine(onClick);
    }
}
