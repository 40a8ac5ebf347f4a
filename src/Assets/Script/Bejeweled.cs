/*
 * Drives the 8x8 board. Initialize builds a DiamondCore from PlayerPrefs, and the core keeps each
 * cell as a long of shape and flag bits. This component mirrors those cells onto a grid of
 * GameObjects, spawns effects, moves tiles and passes taps and swipes back to the core. Start must
 * run Initialize before SetStartHelp, because SetStartHelp reads the core. Each Update runs the
 * guide first, then stops while the game has not begun, is paused or over, or while any static
 * Playing flag or DiamondAction is set. Otherwise it handles input, shuffle, clear-all and
 * bottom-line clears, then runs Effect. Results go to PlayerPrefs.
 */
using UnityEngine;
public partial class Bejeweled : MonoBehaviour {
    /// <summary>
    /// Prefab references are set in the Unity inspector and are only instantiated here, never
    /// changed. The array fields are indexed by variant, and each index is picked by the code that
    /// spawns it.
    /// </summary>
    public GameObject ComboPrefab;
    public GameObject HintPrefab;
    public GameObject SoilExplodePrefab;
    public GameObject FallSoilBossPrefab;
    public GameObject DiamondAndSoilPrefab;
    public GameObject DustPrefab;
    public GameObject RelicPrefab;
    public GameObject MousePrefab;
    public GameObject SpiralSmogPrefab;
    public GameObject TargetReachPrefab;
    public GameObject ChallengeScorePrefab;
    public GameObject LittleTimePrefab;
    /// <summary>
    /// Index 0 is the beam stretched from a fixed point to a magic tile; index 1 is the animation
    /// placed on the tile itself.
    /// </summary>
    public GameObject[] ToaskPrefab;
    /// <summary>
    /// Index 1 flies from ButtonCtrl.BomberPosition to the target tile through BombCtrl2; index 0
    /// is spawned once at the bomber position and once at the tile.
    /// </summary>
    public GameObject[] BoomPrefab;
    /// <summary>
    /// Index 0 is the aura parented to a super-star tile; indices 1 and 2 are the row and column
    /// blasts spawned when the star explodes.
    /// </summary>
    public GameObject[] CataclysmgemExplodePrefab;
    public GameObject[] CrossgemExplodePrefab;
    public GameObject[] FlamegemExplodePrefab;
    /// <summary>
    /// Index 0 is the aura of a super-energy tile, index 3 the beam drawn in HaveSuperEnergy, index
    /// 4 the row explosion in CheckForClear.
    /// </summary>
    public GameObject[] ShapedstonesExplodePrefab;
    /// <summary>
    /// Flying reward pieces: index 0 for fossil, 1 for crystal and 2 for gold ore cells, matching
    /// the SetRare values 1, 2 and 3.
    /// </summary>
    public GameObject[] RarePrefab;
    /// <summary>
    /// Index 0 is the aura of a power tile; index 2 flies from (-4.5, -6) to an insect that eats
    /// power.
    /// </summary>
    public GameObject[] PowergemsExplodePrefab;
    /// <summary>
    /// Index 0 is the aura of a mystery tile; the beams in HaveMysterious use index 1, 4 or 5,
    /// chosen by scoreType.
    /// </summary>
    public GameObject[] MysteriousExplodePrefab;
    /// <summary>
    /// Indices 0 to 5 are the insects for shapes 1 to 6, so shape 3 uses index 2; index 6 is the
    /// boss insect.
    /// </summary>
    public GameObject[] InsectPrefab;
    public GameObject InsectEatPowerPrefab;
    public GameObject ShowEatPower;
    public GameObject ShowWordPrefab;
    public GameObject FullPowerPrefab;
    public GameObject FingerPrefab;
    public GameObject SoilBoomPrefab;
    public GameObject ChangeTiemPrefab;
    public GameObject MenuSystem;
    public GameObject RewardPrefab;
    public GameObject GameOverPrefab;
    public GameObject TimePrefab;
    public GameObject StageDialog;
    /// <summary>
    /// One success dialog per language, indexed by the language setting.
    /// </summary>
    public GameObject[] SuccessDialog;
    /// <summary>
    /// Set once the stage result has been shown; from then on Update returns before any board work.
    /// </summary>
    public bool GameState;
    public GameObject Sound03Prefab;
    public GameObject SpotLightPrefab;
    public GameObject DialogPrefab;
    public GameObject FingerGuidePrefab;
    public GameObject ArrowPrefab;
    /// <summary>
    /// Entries before the last are tinted yellow, and entry 7 is tinted red separately, so the
    /// array needs at least eight entries.
    /// </summary>
    public GameObject[] TextArray;

    /// <summary>
    /// Each guide array holds Length/2 dialogs per language, so step s for language L is at index s
    /// + Length/2 * L.
    /// </summary>
    public GameObject[] DigGuideArrayPrefab;
    public GameObject[] MonsterGuideArrayPrefab;
    public GameObject[] BossGuideArrayPrefab;

    /// <summary>
    /// Looked up by the name "Directional light" on the first guide frame; it stays null outside
    /// the guide, and the light helpers depend on it.
    /// </summary>
    Light DirectionalLight;
    Camera camera;
    /// <summary>
    /// View grid indexed [line, column]. Cell (y, x) rests at world (4x, -4y, 0), so (2, 3) sits at
    /// (12, -8, 0). Entries are swapped and rotated so that they follow the core's moves.
    /// </summary>
    GameObject[,] Diamond_M;
    /// <summary>
    /// Boss mode only: one dust object per cell, placed at z 0.5.
    /// </summary>
    GameObject[,] DustGameObject;
    /// <summary>
    /// Temporary tiles that rise from below while new soil comes in. Rows count from the first
    /// rising line, and an older object in the same slot is destroyed before it is replaced.
    /// </summary>
    GameObject[,] RiseGameObjectTemp;
    /// <summary>
    /// Hint wave; Hint creates one only while this is empty, so at most one wave exists at a time.
    /// </summary>
    GameObject WaveGameObject;
    GameObject RelicGameObjcet;
    /// <summary>
    /// Selection marker; RotateDiamond re-parents it to the selected tile and hides or shows its
    /// renderer instead of destroying it.
    /// </summary>
    GameObject MouseGameObject;
    GameObject LittleTimeGameObject;
    GameObject Sound03GameObject;
    GameObject[] Sound4GameObject;
    /// <summary>
    /// Static so that other classes can reach the core through Bejeweled.Diamond_core; Initialize
    /// replaces it with a new instance each time it runs.
    /// </summary>
    public static DiamondCore Diamond_core;
    /// <summary>
    /// Identity rotation (x, y, z all 0, w 1), shared by many Instantiate calls.
    /// </summary>
    Quaternion quaternion = new Quaternion(0,0,0,1);
    /// <summary>
    /// Tags record which effect a tile already carries, so ChangeToEffectDiamond attaches an effect
    /// only once instead of once per frame. Unity throws on tags that are not defined in the tag
    /// manager.
    /// </summary>
    string Untagged = "Untagged";
    string FireTag = "FireTag";
    string ThunderTag = "ThunderTag";
    string SuperStarTag = "SuperStarTag";
    /// <summary>
    /// The super-energy tag is the string "Thunder", which differs from ThunderTag's "ThunderTag",
    /// so the two effects remain distinguishable.
    /// </summary>
    string SuperEnergyTag = "Thunder";
    string CoinTag = "CoinTag";
    string DustEmptyTag = "DustEmptyTag";
    string PowerTag = "PowerTag";
    string MysteriousTag = "MysteriousTag";
    string InsectTag = "InsectTag";
    /// <summary>
    /// Latest copy of the core's cells. The low bits masked by DiamondCore.GETSHAPE give the shape,
    /// and the other bits are flags tested with masks such as WITHFIRE.
    /// </summary>
    long[,] m;
    /// <summary>
    /// Per-column count of tiles refilled during the current Effect pass; each pass allocates a
    /// fresh array, so every count starts at zero.
    /// </summary>
    int[] FallY;
    /// <summary>
    /// The core's fall array. ForEmptyDiamond reads it from the bottom row upward: the first refill
    /// in column j takes row 7, the second row 6, and so on.
    /// </summary>
    long[,] Fall_m;
    int[,] bossArray;
    /// <summary>
    /// Per shape, slot 0 holds the beam origin and slots 1 and up hold the targets; the 64 slots
    /// match the 64 board cells.
    /// </summary>
    Vector3[,] superEnergyArray;
    int[] superEnergyCount;
    bool haveSuperEnergy;
    /// <summary>
    /// Same layout as superEnergyArray, used for mystery explosions.
    /// </summary>
    Vector3[,] MysteriousArray;
    int[] MysteriousCount;
    bool haveMysterious;
    int[,] challengeMarkArray;
    /// <summary>
    /// Scratch transform of the cell being processed. CenterPlay, UpdateDiamond,
    /// ChangeToEffectDiamond and BossLevel read it, so callers set it before each call.
    /// </summary>
    Transform transformTemp;
    Vector3 StartPos;
    Vector3 EndPos;
    bool haveTouchStart;
    /// <summary>
    /// Guards the boss PLAYFINISH branch so that the relic animation and the save run on one frame
    /// only.
    /// </summary>
    bool RelicAnimationPlaying;
    /// <summary>
    /// Hint timer: TimerHint stores the current time in secondTime, and copying secondTime into
    /// firstTime restarts the idle countdown.
    /// </summary>
    public static float firstTime;
    public static float secondTime;
    float period;
    /// <summary>
    /// The board is 8 lines by 8 columns with 4 world units per cell, so columns span x 0 to 28 and
    /// lines span y 0 to -28.
    /// </summary>
    const int lineNum = 8;
    const int columnNum = 8;
    const int columnCenter = 14;
    const int lineCenter = -14;
    /// <summary>
    /// Chip 8 of a level is its boss stage; AdditionLevel moves to the next level after it.
    /// </summary>
    const int BossChip = 8;
    /// <summary>
    /// Offset in rows used when placing refilled tiles during a clear-all in ForEmptyDiamond.
    /// </summary>
    const int roomNum = 4;
    const float NormalMoveSpeed = 1f;
    const int circleNum = 3;
    /// <summary>
    /// Size of rewardsArray; Initialize fills BaseLevel + 1 = 10 entries.
    /// </summary>
    const int REWARDSNUM = 10;
    /// <summary>
    /// While set, Update runs the shuffle animation and skips the rest of the board logic.
    /// </summary>
    bool reLoadFlag;
    int rotateCount;
    /// <summary>
    /// Frames spent on the rotation part of the shuffle; the whole shuffle lasts moveTime + lineNum
    /// = 18 frames.
    /// </summary>
    int moveTime = 10;
    const int rotateSpeed = -5;
    /// <summary>
    /// Seconds without a move before TimerHint asks the core for a hint.
    /// </summary>
    const int hintTime = 5;
    /// <summary>
    /// Progress of the clear-all sweep: 1 to 8 while rows explode, and lineNum + 1 once the sweep
    /// has finished.
    /// </summary>
    int clearLine;
    /// <summary>
    /// z values that layer effects, hints and rare pieces apart from the tiles at z 0.
    /// </summary>
    const int fireDepth = -1;
    const int thunderDepth = -1;
    const int hintDepth = -2;
    const int fallSoilDepth = -1;
    const int rareDepth = -6;
    /// <summary>
    /// Set by CheckForClear. It changes where refilled tiles start in ForEmptyDiamond, and Effect
    /// clears it after playing the spiral.
    /// </summary>
    bool clearSoilFlag;
    /// <summary>
    /// Set on the pass that spawns rising tiles, so that the next pass calls RiseSoil once and then
    /// clears it.
    /// </summary>
    bool NewRiseDiamondFlag;
    bool SlowForRise;
    /// <summary>
    /// True once any tile was refilled this pass; while it is true, tiles are not sent back to
    /// their grid positions.
    /// </summary>
    bool haveEmpty;
    /// <summary>
    /// BaseLevel + 1 = 10 is the number of reward counters read and written under the keys
    /// "Rewards0" to "Rewards9".
    /// </summary>
    const long BaseLevel = 9L;
    /// <summary>
    /// Update skips all board work while this value is nonzero.
    /// </summary>
    public static ulong DiamondAction;
    /// <summary>
    /// Per-pass flag that stops Effect from sending every tile back to its grid slot, for example
    /// while a magic tile, a zoom or a bomb animates.
    /// </summary>
    bool NoNeedReturnPosition;
    /// <summary>
    /// Stays true between the first and second tile of a jump swap, so that every pass in between
    /// also suppresses the return to slot.
    /// </summary>
    bool AllwayNoNeedReturnPosition;
    /// <summary>
    /// First line at or below the core's beginNewSoilLine, found in NewRiseDiamond; -1 means none
    /// has been found yet.
    /// </summary>
    int soilRisePosition = -1;
    float MoveSpeed = NormalMoveSpeed;
    int[] rewardsArray = new int[REWARDSNUM];
    int Chip;
    /// <summary>
    /// Delay for the next magic tile within one pass: 0 for the first, 0.5 for the second, 1.0 for
    /// the third.
    /// </summary>
    float withMagicDiamondDelayTime;
    /// <summary>
    /// Set when the first jump tile has been seen; firstjump then holds its [line, column] until
    /// the second tile arrives.
    /// </summary>
    bool havefirstjumpDiamond;
    int[] firstjump = new int[2];
    /// <summary>
    /// When true, normal-mode tiles below shape 9 replay their child effect animation on this pass.
    /// </summary>
    bool haveEffectDiamondShow;
    /// <summary>
    /// Shape bits of the cell being processed, set together with transformTemp.
    /// </summary>
    long diamondShape;
    bool haveCreateLittleTimeGameObject;
    /// <summary>
    /// Stored as float so that Depht / SuccessDepth in SetScore divides as floats instead of
    /// truncating to 0.
    /// </summary>
    float SuccessDepth;
    float SuccessMosterNum;
    Vector3 DiamondPosition;
    bool isMonsterMode;
    bool isChallengeMode;
    bool isBossMode;
    /// <summary>
    /// The -1 values never match the core's counts, so the first SetScore call pushes every value
    /// to the UI.
    /// </summary>
    int ChallengeScore = -1;
    int Coin = -1;
    int Depht = -1;
    int MosterNum = -1;
    int RotateNum = -2;
    /// <summary>
    /// Previously selected cell packed as line*10+column, whose insect animation is resumed later;
    /// -1 means none.
    /// </summary>
    int RotateNumGlobe = -1;
    /// <summary>
    /// One-time popups: each flag is cleared after its popup first appears. firstFullTime is set
    /// again by BigBoom.
    /// </summary>
    bool firstShowEatPower = true;
    bool firstShowCrazy = true;
    bool firstFullTime = true;
    bool firstShowInsectBoss = true;
    int language;
    /// <summary>
    /// -1 differs from any clamped time, so ShowTime updates the bars on its first call.
    /// </summary>
    long Pretime = -1L;
    bool firstGuideEffect = true;
    /// <summary>
    /// Once set, Update returns right after BigBoom on every frame until a later BigBoom call
    /// clears it.
    /// </summary>
    bool bigBoomFlag;
    GameObject mySpotLight;
    GameObject mySpotLight2;
    GameObject guideDialog;
    GameObject fingerGuide;
    GameObject arrow;
    /// <summary>
    /// Mirrors which of the six tool buttons the guide has enabled; the guide helpers keep it in
    /// step with the messages they broadcast.
    /// </summary>
    public static bool[] guideButtonFlag;

    /// <summary>
    /// Static animation flags: while any Playing flag below is true, Update skips input and board
    /// updates. This class sets several of them; nothing here clears them.
    /// </summary>
    public static bool EffectPlaying = false;
    public static bool FirePlaying = false;
    public static bool ThunderPlaying = false;
    public static bool SuperEnergyPlaying = false;
    public static bool MysteriousPlaying = false;
    public static bool SuperStarPlaying = false;
    public static bool RelicAnimationFinish = false;
    public static bool BigPlaying = false;
    /// <summary>
    /// Set by CheckForClear when the core reports a clear-all; nothing in this class resets it, and
    /// while it stays true Update returns after CheckForClear.
    /// </summary>
    public static bool clearFlag = false;
    /// <summary>
    /// False until the game begins; until then Update only runs the guide and shows the target
    /// banner once.
    /// </summary>
    public static bool GameBeginFlag = false;
    public static bool pausegame = false;
    public static bool singleMovePlaying = false;
    public static bool StartHelpFlag = false;
    public static int needToClearLine = 0;
    /// <summary>
    /// Screen points that flying rare pieces and power pieces travel to.
    /// </summary>
    public static Vector3 rareEndPosition = new Vector3(-10f, -2f, rareDepth);
    public static Vector3 powerEndPosition = new Vector3(-4.8f, -4f, rareDepth);
    /// <summary>
    /// Tile tints: normal mode darkens shapes 9 and up in the bottom two lines and gives every
    /// other tile NormalColor.
    /// </summary>
    public static Color NormalColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    public static Color DarkColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
    public static int GlobalLevel = 0;
    /// <summary>
    /// Relic footprint in cells, from the bounding box found in InitRelic; it scales the relic
    /// texture at 320 or 150 pixels per cell.
    /// </summary>
    public static int RelicWide = 0;
    public static int RelicHeight = 0;
    public static int fallGroundLineNum = 1;

    // Use this for initialization
    void Start()
    {
        // Order matters: Initialize creates Diamond_core and sets the mode flags, SetStartHelp
        // allocates Diamond_M and reads the core's array, InitDiamond needs both, and SetGreen
        // needs the created tiles.
        Initialize();
        SetStartHelp();
        InitDiamond();
        SetGreen();
    }

    void SetGreen()
    {
        int index = 4;
        for (int i = 1; i < lineNum - 1; i++)
        {
            Diamond_M[index, i].GetComponent<DiamondAndSoilCtrl>().SetGreen();
        }
        Diamond_M[index + 1, 0].GetComponent<DiamondAndSoilCtrl>().SetGreen();
        Diamond_M[index + 1, columnNum - 1].GetComponent<DiamondAndSoilCtrl>().SetGreen();
    }

    void SetStartHelp()
    {
        GameBeginFlag = false;
        // BroadcastMessage calls DisableButton on every component of this object and its children,
        // so buttons stay off until they are enabled again.
        BroadcastMessage("DisableButton");
        StartHelpFlag = true;
        PlayerPrefs.SetInt("ChallengeModeFlag", 1);
        PlayerPrefs.SetInt("Isfirst", 1);
        PlayerPrefs.Save();
        // Both grids are allocated here; InitDiamond fills Diamond_M right after Start calls this
        // method.
        RiseGameObjectTemp = new GameObject[lineNum, columnNum];
        Diamond_M = new GameObject[lineNum, columnNum];
        m = Diamond_core.GetArray();
        camera = Camera.mainCamera;
        // One row per normal shape plus one, each with 64 slots, one per board cell.
        superEnergyArray = new Vector3[DiamondCore.NORMALDIAMONDNUM + 1, 64];
        superEnergyCount = new int[DiamondCore.NORMALDIAMONDNUM + 1];
        MysteriousArray = new Vector3[DiamondCore.NORMALDIAMONDNUM + 1, 64];
        MysteriousCount = new int[DiamondCore.NORMALDIAMONDNUM + 1];
        // Boss setup needs isBossMode, which Initialize sets, and the boss array, which the core
        // provides.
        InitBossLevel();
    }

    /// <summary>
    /// Spawns the opening target banner; its TargetType is 1 for boss, 3 for monster, 2 for
    /// challenge and 0 otherwise.
    /// </summary>
    void ShowGameBegin()
    {
        GameObject targetReachGameObject = (GameObject)Instantiate(TargetReachPrefab);
        // Boss is checked first and monster before challenge, so a monster challenge stage gets
        // type 3.
        if (isBossMode)
        {
            targetReachGameObject.GetComponent<TargetReachCtrl>().TargetType = 1;
            // In boss mode the character and both dialog renderers in the menu are hidden.
            Transform childTransform = MenuSystem.transform.FindChild("MenuGB").FindChild("Dialog_bg");
            childTransform.FindChild("Cahractar").FindChild("AnimationSrc").renderer.enabled = false;
            childTransform.FindChild("Dialog").renderer.enabled = false;
            childTransform.FindChild("Dialog2").renderer.enabled = false;
        }
        else if (isMonsterMode)
        {
            targetReachGameObject.GetComponent<TargetReachCtrl>().TargetType = 3;
        }
        else if (isChallengeMode)
        {
            targetReachGameObject.GetComponent<TargetReachCtrl>().TargetType = 2;
        }
        else
        {
            targetReachGameObject.GetComponent<TargetReachCtrl>().TargetType = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the begin check, so guide lights and dialogs update even before the game
        // starts and while it is paused.
        GuideEffect();
        
        if (!GameBeginFlag)
        {
            // StartHelpFlag is true only after SetStartHelp, so the banner is shown once.
            if (StartHelpFlag)
            {
                ShowGameBegin();
                StartHelpFlag = false;
            }
            return;
        }
        // After the result (GameState) or during a pause, nothing below runs, including score
        // updates.
        if (GameState || pausegame)
            return;
        ShowSystemInfo();

        // While any effect animation plays or DiamondAction is nonzero, input, hints and board
        // updates wait.
        if (FirePlaying || ThunderPlaying || SuperEnergyPlaying || MysteriousPlaying || SuperStarPlaying || BigPlaying || singleMovePlaying || DiamondAction > 0)
            return;
        // The hint timer and input only advance on frames where the board is idle.
        TimerHint();
        TouchPlay();
        CheckForReLoad();
        // The shuffle takes several frames; the board is not updated until it finishes.
        if (reLoadFlag)
            return;
        CheckForClear();
        if (clearFlag)
            return;
        BigBoom();
        if (bigBoomFlag)
            return;
        // The arrays are refreshed just before Effect, so Effect sees the core's state after the
        // input of this frame.
        UpdateDiamondArray();
        UpdateBossArray();
        Effect();
        ShowAd();
    }

    //刷新钻石数组
    void UpdateDiamondArray()
    {
        // Replaces the local snapshot; Effect may replace it again with the pre-change array when
        // new soil rises.
        m = Diamond_core.GetArray();
    }
    //刷新BOSS数组
    void UpdateBossArray()
    {
        if (isBossMode)
        {
            // Only boss stages have a boss array; in other modes it stays as last set.
            bossArray = Diamond_core.GetBossArray();
        }
    } 

    /// <summary>
    /// Applies one snapshot of the core to the view. When new soil appears it only spawns rising
    /// tiles. Otherwise it pairs swapped cells, updates every other cell (effects, hints, refills),
    /// fires the queued beam effects and, if nothing is falling, sends tiles back to their slots.
    /// </summary>
    void Effect()
    {
        // The first WITHCHANGE cell is stored with x in component 0 and y in component 1, and
        // every later flagged cell is swapped with it in Diamond_M.
        bool haveFirstChanged = false;
        Vector3 firstChangedPosition = new Vector3(0f, 0f, 0f);
        // Per-pass flags start cleared; cell processing below sets them again.
        haveEffectDiamondShow = false;
        haveSuperEnergy = false;
        haveMysterious = false;
        haveEmpty = false;
        NoNeedReturnPosition = false;
        withMagicDiamondDelayTime = 0;
        // A new array each pass, so every column's refill count starts at 0.
        FallY = new int[lineNum];
        // Read before the loop, because ForEmptyDiamond takes the next shapes from it.
        Fall_m = Diamond_core.GetFallArray();
        // When the core reports a super-energy or mystery explosion, the beam buffers are emptied
        // before this pass fills them again.
        if (Diamond_core.GetIsHasSuperEnergyExplode())
        {
            System.Array.Clear(superEnergyArray, 0, (DiamondCore.NORMALDIAMONDNUM + 1) * 64);
            System.Array.Clear(superEnergyCount, 0, superEnergyCount.Length);
        }
        if (Diamond_core.GetIsHasMysteryExplode())
        {
            System.Array.Clear(MysteriousArray, 0, (DiamondCore.NORMALDIAMONDNUM + 1) * 64);
            System.Array.Clear(MysteriousCount, 0, superEnergyCount.Length); 
        }
        // The selection marker is updated before the cell loop; the loop then overwrites
        // transformTemp for each cell.
        RotateDiamond();
        SetMonsterEffect();
        if (Diamond_core.GetIsHasSoilDiamondShow())
        {
            haveEffectDiamondShow = true;
        }
        // With sound on, the music object is replayed if it exists or created from its prefab;
        // with sound off, it is destroyed.
        if (Diamond_core.GetIsRevertMusic())
        {
            if (ButtonCtrl.SoundState)
            {
                if (Sound03GameObject)
                {
                    Sound03GameObject.GetComponent<AudioSource>().Play();
                }
                else
                {
                    Sound03GameObject = (GameObject)Instantiate(Sound03Prefab);
                }
            }
            else
            {
                if (Sound03GameObject)
                    Destroy(Sound03GameObject);
            }
        }
        // Challenge marks are fetched only in challenge mode; otherwise the field keeps its
        // earlier value.
        if (isChallengeMode)
        {
            challengeMarkArray = Diamond_core.GetChallengeMarkArray();
        }
        // Combo popups and sounds come before the board changes of this pass.
        SetCurrentComboHitsSound();
        if (Diamond_core.GetIsMakeNewSoil())
        {
            // The pre-change array is used so that the rising tiles show the shapes from before
            // the new soil; RiseSoil runs on the next pass because NewRiseDiamondFlag is set.
            m = Diamond_core.GetBeforeArray();
            NewRiseDiamond();
            NewRiseDiamondFlag = true;
        }
        else
        {
            // Runs once on the pass after NewRiseDiamond, parking the tiles below the board.
            if (NewRiseDiamondFlag)
            {
                SlowForRise = RiseSoil();
                NewRiseDiamondFlag = false;
            }
            for (int y = 0; y < lineNum; y++)
            {
                for (int x = 0; x < columnNum; x++)
                {
                    // Cells flagged WITHCHANGE only swap objects and skip the per-cell updates on
                    // this pass; for example, flagged cells (2,3) and (2,4) exchange their
                    // GameObjects.
                    if ((m[y, x] & DiamondCore.WITHCHANGE) == DiamondCore.WITHCHANGE)//计算钻石从土中升起的数组
                    {
                       
                        if (haveFirstChanged)
                        {
                            GameObject swapDiamond = Diamond_M[(int)firstChangedPosition[1], (int)firstChangedPosition[0]];
                            Diamond_M[(int)firstChangedPosition[1], (int)firstChangedPosition[0]] = Diamond_M[y, x];
                            Diamond_M[y, x] = swapDiamond;
                        }
                        else
                        {
                            haveFirstChanged = true;
                            firstChangedPosition = new Vector3(x, y, 0);
                        }
                    }
                    else//正常的钻石动画和特效
                    {
                        // transformTemp and diamondShape are set first because the calls below
                        // read both of them for this cell.
                        transformTemp = Diamond_M[y, x].transform;
                        diamondShape = m[y, x] & DiamondCore.GETSHAPE;
                        CenterPlay(y, x);
                        UpdateDiamond(y, x);
                        Hint(y, x);
                        ForEmptyDiamond(y, x);
                    }
                }
            }
            // Between the two tiles of a jump swap, every pass keeps tiles from being pulled back
            // to their slots.
            if (AllwayNoNeedReturnPosition)
            {
                NoNeedReturnPosition = true;
            }
            // A clear-all plays the spiral once, after its refills were placed using
            // clearSoilFlag.
            if (clearSoilFlag)
            {
                SpiralAnimation();
                clearSoilFlag = false;
            }
            // Beams are drawn after the loop, so they use the positions gathered during this pass.
            HaveSuperEnergy();
            HaveMysterious();
            // Runs only when nothing fell and no animation asked to hold the tiles: each tile gets
            // MoveSpeed and, if it is off its slot, a target at (4x, -4y, 0); cell (2,3) goes to
            // (12, -8, 0).
            if (!haveEmpty && !NoNeedReturnPosition) //所有钻石掉落完之后速度修改，回归预定位置
            {
                for (int y = 0; y < lineNum; y++)
                {
                    for (int x = 0; x < columnNum; x++)
                    {
                        // The pause check sits inside the loop because SetMonsterEffect or
                        // ChangeToEffectDiamond can pause the game during the pass.
                        if (!pausegame)
                        {
                            Diamond_M[y, x].GetComponent<bejeweled_attribute>().Speed = MoveSpeed;
                            DiamondPosition = new Vector3((float)x * 4, (float)-y * 4, 0);
                            if (Diamond_M[y, x].transform.position != DiamondPosition)
                            {
                                Diamond_M[y, x].GetComponent<bejeweled_attribute>().AddTarger(DiamondPosition);
                            }
                        }
                    }
                }
                // The rise speed and any other MoveSpeed change last only until every tile has
                // been sent home.
                SlowForRise = false;
                MoveSpeed = NormalMoveSpeed;
            }
            // The super-star explosion flag is reset in the core after one pass has spawned its
            // blasts.
            if (Diamond_core.GetIsSuperStarExploder())
            {
                Diamond_core.SetIsSuperStarExplodeFalse();
            }
        }
    }

    /// <summary>
    /// Monster mode only: on eat-power it shows a time change of 1 with the core's eatPowTotalNum,
    /// the crazy banner once outside the guide, and a finger over the power control when the core
    /// asks.
    /// </summary>
    void SetMonsterEffect()
    {
        if (isMonsterMode)
        {
            if (Diamond_core.GetIsEatPower())
            {
                GameObject littleTimeGameObject = (GameObject)Instantiate(LittleTimePrefab, new Vector3(0, 0, fireDepth - 1), quaternion);
                littleTimeGameObject.GetComponent<LittleTimeCtrl>().isEatPower = true;
                GameObject changeTiemGameObject = (GameObject)Instantiate(ChangeTiemPrefab, new Vector3(0, 0, fireDepth - 1), quaternion);
                changeTiemGameObject.GetComponent<ChangeTimeCtrl>().SetTime(1, Diamond_core.eatPowTotalNum);
            }
            if (Diamond_core.isCrazy && firstShowCrazy && !Diamond_core.isGuideing)
            {
                GameObject showWord = (GameObject)Instantiate(ShowWordPrefab);
                // The crazy banner texture is at language + 2; the boss banner in
                // ChangeToEffectDiamond uses plain language.
                showWord.GetComponent<ShowWordCtrl>().textureIndex = language + 2;
                firstShowCrazy = false;
            }
            if (Diamond_core.GetIsShowFingerOnPower())
            {
                Instantiate(FingerPrefab);
            }
        }
    }

    void BigBoom()
    {
        if (isMonsterMode)
        {
            if (needToClearLine >= 1)
            {
                if (needToClearLine == 1)
                {
                    SpiralAnimation();
                    bigBoomFlag = true;
                }
                if (needToClearLine > Diamond_core.fallGroundLineNum)
                {
                    bigBoomFlag = false;
                    firstFullTime = true;
                    Diamond_core.UseFallGround();
                }
                else
                {
                    // Each cell of the line loses its effects, gets texture 0 and spawns a soil
                    // blast at its position.
                    int Line = lineNum - needToClearLine;
                    for (int i = 0; i < columnNum; i++)
                    {
                        ClearEffect(Line, i, 0);
                        Diamond_M[Line, i].GetComponent<DiamondAndSoilCtrl>().SetTexture(0);
                        Instantiate(SoilBoomPrefab, Diamond_M[Line, i].transform.position, Quaternion.identity);
                    }
                }
                // Zeroed even when no line was cleared, so each request is handled once.
                needToClearLine = 0;
            }
        }
    }

    /// <summary>
    /// Refills an empty cell. The object gets the next shape from Fall_m, is placed above or below
    /// the board depending on mode, and moves to the top of its column in Diamond_M; later passes
    /// then move it down to its slot.
    /// </summary>
    void ForEmptyDiamond(int i, int j)
    {
        if (diamondShape == DiamondCore.EMPTYDIAMOND)
        {
            ClearEffect(i, j, 0);
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetAll(0);
            // Shapes come from the bottom of Fall_m upward: with FallY[j] at 0 this reads row 7,
            // then row 6 for the next refill in the same column.
            long nextShape = Fall_m[(lineNum - FallY[j] - 1), j] & DiamondCore.GETSHAPE;
            //下落铺钻石
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(nextShape);
            if (clearSoilFlag)
            {
                if (i < lineNum / 2)
                {
                    Diamond_M[i, j].transform.position = new Vector3(j * 4, -(lineNum - i + roomNum - 1) * 4, 0);
                }
                else
                {
                    // Lower-half cells start at (FallY[j] - 3) * 4, so the first refill of a
                    // column starts at y -12.
                    Diamond_M[i, j].transform.position = new Vector3(j * 4, (FallY[j] - roomNum + 1) * 4, 0);
                }
            }
            else
            {
                // Normal refill: the first tile of a column starts one cell above the top line at
                // y 4, the second at y 8, stacking upward.
                Diamond_M[i, j].transform.position = new Vector3(j * 4, (FallY[j] + 1) * 4, 0);
            }
            // Clears any pending targets so that the tile does not finish an earlier move from its
            // new start.
            Diamond_M[i, j].GetComponent<bejeweled_attribute>().ClearTarger();
            Cogradient(i, j, true);
            FallY[j]++;
            // A refill counts as activity: the hint countdown restarts and the marker and hint are
            // removed.
            firstTime = secondTime;
            haveEmpty = true;
            ClearMouseAndHint();
        }
    }

    /// <summary>
    /// Removes every child effect of a tile, immediately when delayTime is 0 or after delayTime
    /// through the effect's own timer. The tag is reset only when effects exist, so
    /// ChangeToEffectDiamond can attach a new one later.
    /// </summary>
    void ClearEffect(int i, int j, float delayTime)
    {
        DiamondEffectCtrl[] delayEffectArray = Diamond_M[i, j].GetComponentsInChildren<DiamondEffectCtrl>();
        if (delayEffectArray.Length > 0)
        {
            Diamond_M[i, j].tag = Untagged;
        }
        for (int index = 0; index < delayEffectArray.Length; index++)
        {
            if (delayEffectArray[index])
            {
                // A positive delay only marks the effect; it removes itself later.
                if (delayTime > 0)
                {
                    delayEffectArray[index].needToDelayKillMe = true;
                    delayEffectArray[index].delayKillMeTime = delayTime;
                }
                else
                {
                    delayEffectArray[index].KillMe();
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the tile has any child DiamondEffectCtrl; i and j do not affect the result.
    /// </summary>
    bool HaveEffect(GameObject DiamondTemp, int i, int j)
    {
        DiamondEffectCtrl effect = DiamondTemp.GetComponentInChildren<DiamondEffectCtrl>();
        if (effect)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Brings a tile's attached effects in line with its flag bits. Tags make each attachment
    /// happen once, so repeated passes over the same cell spawn nothing new. Afterwards the base
    /// texture, tint and cover are refreshed, and a falling-soil cell plays its burst and sound.
    /// </summary>
    void ChangeToEffectDiamond(GameObject DiamondTemp, int i, int j)
    {
        // 初始化金币特效
        if ((m[i, j] & DiamondCore.WITHFLY) != DiamondCore.WITHFLY && (m[i, j] & DiamondCore.WITHCOINDIAMOND) == DiamondCore.WITHCOINDIAMOND && !DiamondTemp.CompareTag(CoinTag))
        {
            // The coin look is applied once, unless the cell is flagged as flying.
            DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetCoin();
            DiamondTemp.tag = CoinTag;
            DiamondTemp.transform.position = transformTemp.position;
        }
        // 初始化超级钻石特效
        if ((m[i, j] & DiamondCore.WITHSUPERSTAR) == DiamondCore.WITHSUPERSTAR)
        {
            // Only on the pass where the core reports the star explosion: row and column blasts
            // are spawned and the star's own effects removed.
            if (Diamond_core.GetIsSuperStarExploder())
            {
                SuperStarPlaying = true;
                float explodeX = transformTemp.position.x;
                float explodeY = transformTemp.position.y;
                if (i == 0)
                {
                    explodeY = -4;
                }
                if (i == lineNum - 1)
                {
                    explodeY = -24;
                }
                if (j == 0)
                {
                    explodeX = 4;
                }
                if (j == columnNum - 1)
                {
                    explodeX = 24;
                }
                // The row blast is centred horizontally at columnCenter, and the column blast is
                // centred vertically at lineCenter.
                Instantiate(CataclysmgemExplodePrefab[1], new Vector3(columnCenter, explodeY, transformTemp.position.z), Quaternion.identity);
                Instantiate(CataclysmgemExplodePrefab[2], new Vector3(explodeX, lineCenter, transformTemp.position.z), Quaternion.identity);
                ClearEffect(i, j, 0);
            }
            // The aura is added whether or not the star exploded this pass, so a new star shows it
            // at once.
            if (!DiamondTemp.CompareTag(SuperStarTag))
            {
                GameObject starGameObject = (GameObject)Instantiate(CataclysmgemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                starGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = SuperStarTag;
            }
        }
            // 初始化火球特效
        else if ((m[i, j] & DiamondCore.WITHFIRE) == DiamondCore.WITHFIRE)
        {
            if (!DiamondTemp.CompareTag(FireTag))
            {
                ClearEffect(i, j, 0);
                GameObject FireGameObject = (GameObject)Instantiate(FlamegemExplodePrefab[1], transformTemp.position, Quaternion.identity);
                FireGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = FireTag;
                // For shapes 9 and up the effect is attached without its animation and with its
                // one-time sound suppressed; lower shapes animate it.
                if (diamondShape >= 9) //超级钻石
                {
                    FireGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(false);
                    FireGameObject.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
                }
                else
                {
                    FireGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(true);
                    // Normal fire tiles carry a second flame prefab, index 0, on top of the index
                    // 1 effect.
                    GameObject Fire = (GameObject)Instantiate(FlamegemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                    Fire.transform.parent = transformTemp;
                }
            }
        }
            // 初始化闪电特效
        else if ((m[i, j] & DiamondCore.WITHTHUNDER) == DiamondCore.WITHTHUNDER)
        {
            if (!DiamondTemp.CompareTag(ThunderTag))
            {
                ClearEffect(i, j, 0);
                GameObject ThunderGameObject = (GameObject)Instantiate(CrossgemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                ThunderGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = ThunderTag;

                if (diamondShape >= 9) //超级钻石
                {
                    ThunderGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(false);
                    ThunderGameObject.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
                }
                else
                {
                    ThunderGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(true);
                }
            }
        }
            // 初始化六边形特效
        else if ((m[i, j] & DiamondCore.WITHSUPERENERGY) == DiamondCore.WITHSUPERENERGY)
        {
            if (!DiamondTemp.CompareTag(SuperEnergyTag))
            {
                ClearEffect(i, j, 0);
                // The tile's own texture switches to the super-energy shape before the effect is
                // attached.
                DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetTexture(DiamondCore.SUPERENERGYDIAMOND);
                GameObject SuperEnergyGameObject = (GameObject)Instantiate(ShapedstonesExplodePrefab[0], transformTemp.position, Quaternion.identity);
                SuperEnergyGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = SuperEnergyTag;
                if (diamondShape >= 9) //超级钻石
                {
                    SuperEnergyGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(false);
                    SuperEnergyGameObject.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
                }
                else
                {
                    SuperEnergyGameObject.GetComponent<DiamondEffectCtrl>().PlayAnimation(true);
                }
            }
        }
            // 初始化神秘钻石特效
        else if ((m[i, j] & DiamondCore.WITHMYSTERYDIAMOND) == DiamondCore.WITHMYSTERYDIAMOND)
        {
            if (!DiamondTemp.CompareTag(MysteriousTag))
            {
                GameObject MysteriousGameObject = (GameObject)Instantiate(MysteriousExplodePrefab[0], transformTemp.position, Quaternion.identity);
                MysteriousGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = MysteriousTag;
            }
        }
            // 初始化能量盒子特效
        else if ((m[i, j] & DiamondCore.WITHPOWERDIAMOND) == DiamondCore.WITHPOWERDIAMOND && (m[i, j] & DiamondCore.WITHFLY) != DiamondCore.WITHFLY)
        {
            // Power boxes are skipped while the cell is flagged as flying, like coins.
            if (!DiamondTemp.CompareTag(PowerTag))
            {
                GameObject PowerEffectGameObject = (GameObject)Instantiate(PowergemsExplodePrefab[0], transformTemp.position, Quaternion.identity);
                PowerEffectGameObject.transform.parent = transformTemp;
                DiamondTemp.tag = PowerTag;
            }
        }
        //初始化怪物
        if (isMonsterMode)
        {
            // A monster replaces any other effect on the cell; the InsectTag check keeps it from
            // being spawned on every pass.
            if ((m[i, j] & DiamondCore.WITHMONSTER) == DiamondCore.WITHMONSTER && !DiamondTemp.CompareTag(InsectTag))
            {
                ClearEffect(i, j, 0);
                // Only shapes 1 to 6 have insect prefabs; other shapes get no insect body here and
                // are not tagged.
                if (diamondShape < 7 && diamondShape > 0)
                {
                    GameObject Insect = (GameObject)Instantiate(InsectPrefab[diamondShape - 1], transformTemp.position, Quaternion.identity);
                    Insect.transform.parent = transformTemp;
                    DiamondTemp.tag = InsectTag;
                }
                if ((m[i, j] & DiamondCore.WITHMONSTEREATPOWER) == DiamondCore.WITHMONSTEREATPOWER)
                {
                    GameObject InsectEatPower = (GameObject)Instantiate(InsectEatPowerPrefab, transformTemp.position, Quaternion.identity);
                    InsectEatPower.transform.parent = transformTemp;
                    // The first eat-power insect seen outside the guide pauses both the core and
                    // this view and shows a tip, passing it the core instance.
                    if (firstShowEatPower && !Diamond_core.isGuideing)
                    {
                        Diamond_core.SetGamePause(true);
                        pausegame = true;
                        GameObject eatPower = (GameObject)Instantiate(ShowEatPower, transformTemp.position, Quaternion.identity);
                        eatPower.GetComponent<ShowEatPowerCtrl>().text = StringTable.ReadGoTip[language, 3];
                        eatPower.GetComponent<ShowEatPowerCtrl>().Diamond_core = Diamond_core;
                        firstShowEatPower = false;
                    }
                }
                // The boss insect blanks the tile texture and uses prefab 6; its banner is shown
                // once.
                if (diamondShape == DiamondCore.MONSTERBOSSDIAMOND)
                {
                    DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetTexture(0);
                    GameObject InsectBoss = (GameObject)Instantiate(InsectPrefab[6], transformTemp.position, Quaternion.identity);
                    InsectBoss.transform.parent = transformTemp;
                    DiamondTemp.tag = InsectTag;
                    if (firstShowInsectBoss)
                    {
                        GameObject boss = (GameObject)Instantiate(ShowWordPrefab);
                        boss.GetComponent<ShowWordCtrl>().textureIndex = language;
                        firstShowInsectBoss = false;
                    }
                }
            }
            //防止钻石刷入怪物内，使钻石始终初始在怪物外围一个钻石
            if ((m[i, j] & DiamondCore.WITHMONSTERUP) == DiamondCore.WITHMONSTERUP)
            {   
                // The sound plays only when the insect is in one of the top three lines.
                if (i <= 2)
                {
                    SetSound("Sound107");
                }
                if (i > 0)
                {
                    GameObject swapDiamond = Diamond_M[i - 1, j];
                    Diamond_M[i - 1, j] = Diamond_M[i, j];
                    Diamond_M[i, j] = swapDiamond;
                    SetSound("Sound103");
                }
                else
                {
                    DiamondTemp.transform.Translate(0, 4, 0);
                    print("WITHMONSTERUP");
                }
                // The flying power piece targets whatever object sits at [i, j] after the swap.
                if ((m[i, j] & DiamondCore.WITHMONSTEREATPOWER) == DiamondCore.WITHMONSTEREATPOWER)
                {
                    SetSound("Sound106");
                    GameObject powerInsect = (GameObject)Instantiate(PowergemsExplodePrefab[2], new Vector3(-4.5f, -6f, fireDepth), Quaternion.identity);
                    powerInsect.GetComponent<Fly>().AddTarger(Diamond_M[i, j].transform.position);
                }
            }
        }
        //去掉覆盖的特效
        int coverDiamond = (int)((m[i, j] & DiamondCore.GETWITHSOILDIAMONDSHAPE) >> DiamondCore.WITHSOILDIAMONMOVE);
        // The texture is reset to the plain shape only when nothing covers the cell and it is not
        // part of a super-energy, coin, mystery or boss-insect group, whose textures are set
        // elsewhere.
        if (coverDiamond == 0 && (m[i,j] & DiamondCore.WILLSUPERENERGY) != DiamondCore.WILLSUPERENERGY && (m[i,j] & DiamondCore.SUPERENERGYCENTER) != DiamondCore.SUPERENERGYCENTER &&
            (m[i,j] & DiamondCore.WITHCOINDIAMOND) != DiamondCore.WITHCOINDIAMOND && (m[i,j] & DiamondCore.MYSTERYDIAMONDMENBER) != DiamondCore.MYSTERYDIAMONDMENBER && (m[i,j] & DiamondCore.MYSTERYDIAMONDCENTER) != DiamondCore.MYSTERYDIAMONDCENTER && diamondShape != DiamondCore.MONSTERBOSSDIAMOND)
            //普通钻石非爆炸特效曾也没有
        {
            DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetTexture(diamondShape);
        }
        // Tint and cover are applied only in normal mode; boss and monster stages skip this block.
        if (!isBossMode && !isMonsterMode)
        {
            if (diamondShape >= 9 && i > 5)
            {
                DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetColor(DarkColor);
            }
            else
            {
                DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetColor(NormalColor);
            }
            DiamondTemp.GetComponent<DiamondAndSoilCtrl>().SetHide(coverDiamond);

            // Runs when new soil rose or the core reports a soil diamond reveal.
            if (haveEffectDiamondShow && diamondShape < 9)
            {
                DiamondEffectCtrl diamondEffectCtrl = DiamondTemp.GetComponentInChildren<DiamondEffectCtrl>();
                if (diamondEffectCtrl)
                {
                    diamondEffectCtrl.PlayAnimation(true);
                }
            }
            // Soil landing on a cell spawns a burst, reapplies the shape texture and plays the
            // sound for the cell's former soil type.
            if ((m[i, j] & DiamondCore.WITHFALLSOIL) == DiamondCore.WITHFALLSOIL)
            {
                Instantiate(SoilExplodePrefab, transformTemp.position, Quaternion.identity);

                SetDiamond(Diamond_M[i, j], i, j);

                // The sound name is built from the index, so a former soil of 2 plays
                // "SoundSoil2".
                int soilIndex = (int)Diamond_core.mSoilFormer[i, j];
                SetSound("SoundSoil" + soilIndex);
            }
        }
    }

    /// <summary>
    /// Per-cell updates for rare ores, explosions and tool effects, run for each non-swapped cell.
    /// Rare cells show a buried marker until flagged WITHFLY, then launch a flying piece carrying
    /// the core's coinValue. Magic, jump, zoom and bomb flags start their animations and can hold
    /// tiles off their slots.
    /// </summary>
    void UpdateDiamond(int i,int j)
    {
        //初始化稀有钻石
        if ((m[i, j] & DiamondCore.WITHSOILFOSSIL) == DiamondCore.WITHSOILFOSSIL)
        {
            // A flying fossil spawns its piece at the cell and clears the rare marker with
            // SetRare(0); until then SetRare(1) shows it buried.
            if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
            {
                GameObject rareTempGame = (GameObject)Instantiate(RarePrefab[0], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                rareTempGame.GetComponent<Fly>().AddTarger(rareEndPosition);
                RareCtrl rareCtrl = rareTempGame.GetComponent<RareCtrl>();
                rareCtrl.Number = Diamond_core.coinValue;
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
            }
            else
            {
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(1);
            }
        }
        else if ((m[i, j] & DiamondCore.WITHSOILCRYSTLCV) == DiamondCore.WITHSOILCRYSTLCV)
        {
            if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
            {
                GameObject rareTempGame = (GameObject)Instantiate(RarePrefab[1], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                rareTempGame.GetComponent<Fly>().AddTarger(rareEndPosition);
                RareCtrl rareCtrl = rareTempGame.GetComponent<RareCtrl>();
                rareCtrl.Number = Diamond_core.coinValue;
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
            }
            else
            {
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(2);
            }
        }
        else
        {
            // Fossil is checked before crystal and crystal before gold ore, so a cell shows at
            // most one rare type.
            if ((m[i, j] & DiamondCore.WITHSOILGOLDORE) == DiamondCore.WITHSOILGOLDORE)
            {
                if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
                {
                    GameObject rareTempGame = (GameObject)Instantiate(RarePrefab[2], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                    rareTempGame.GetComponent<Fly>().AddTarger(rareEndPosition);
                    RareCtrl rareCtrl = rareTempGame.GetComponent<RareCtrl>();
                    rareCtrl.Number = Diamond_core.coinValue;
                    Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
                }
                else
                {
                    Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(3);
                }
            }
        }
        //初始化爆炸特效钻石
        if ((m[i, j] & DiamondCore.SHRINKCENTER) == DiamondCore.SHRINKCENTER)
        {
            ClearEffect(i, j, 0);
        }
        ChangeToEffectDiamond(Diamond_M[i, j], i, j);
        //初始化大力神特效
        if ((m[i, j] & DiamondCore.WITHMAGICALIAMOND) == DiamondCore.WITHMAGICALIAMOND)
        {
            // The beam starts at a fixed point (29, -1) just right of the board and points at the
            // tile.
            Vector3 Not_Magic = new Vector3(29, -1, 0);//非大力神钻石位置
            float xdirection = Not_Magic.x - transformTemp.position.x;
            float ydirection = Not_Magic.y - transformTemp.position.y;
            // The tiny offsets keep the slope finite when a difference is 0, for example a tile in
            // the same column as the start point.
            float slope = (ydirection + 0.00001f) / (xdirection + 0.00001f);
            float jiaodu = Mathf.Atan(slope) * 180 / Mathf.PI;
            // Atan only covers -90 to 90 degrees; adding 180 when the start lies to the right of
            // the tile turns the beam to face it. Tile (28, -28): slope 27, about 87.9 degrees,
            // becomes 267.9.
            if (xdirection >= 0)
            {
                jiaodu = jiaodu + 180;
            }
            // The beam prefab is stretched to the distance divided by 20: about 27.0 units to (28,
            // -28) gives a scale of 1.35.
            float daxiao = Mathf.Sqrt(xdirection * xdirection + ydirection * ydirection) / (columnCenter + 6);

            //计算出不是大力丸钻石到大力丸距离
            GameObject DatNgoneEffrct = (GameObject)Instantiate(ToaskPrefab[0], Not_Magic, Quaternion.AngleAxis(jiaodu, new Vector3(0, 0, 1)));
            // Stretched only along its local x axis.
            DatNgoneEffrct.transform.localScale = new Vector3(daxiao, 1, 1);
            DatNgoneEffrct.GetComponent<ExplodeCtrl>().delayTime = withMagicDiamondDelayTime;

            //计算出大力丸动画
            GameObject DatNgone = (GameObject)Instantiate(ToaskPrefab[1], transformTemp.position, Quaternion.identity);
            // The beam and the tile animation share one delay, so several magic tiles fire in
            // turn.
            DatNgone.GetComponent<ExplodeCtrl>().delayTime = withMagicDiamondDelayTime;
            DatNgone.GetComponent<ExplodeCtrl>().setDirectionalLight(0.4f);
            // BigCtrl starts half a second after the beam.
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;
            Diamond_M[i, j].GetComponent<BigCtrl>().delayTime = withMagicDiamondDelayTime + 0.5f;
            Diamond_M[i, j].transform.Translate(0, 0, fireDepth - 1);
            ClearEffect(i, j, 0);
            // Only the first magic tile in a pass holds the tiles off their slots.
            if (withMagicDiamondDelayTime == 0)
            {
                NoNeedReturnPosition = true;
            }
            // Each further magic tile in the same pass waits 0.5 s longer.
            withMagicDiamondDelayTime += 0.5f;
        }
        //初始化即时大力神功能特效
        if ((m[i, j] & DiamondCore.WITHJUMP) == DiamondCore.WITHJUMP)
        {
            // Both jump tiles are lifted toward the camera layer and enlarged by 1.3.
            Diamond_M[i, j].transform.Translate(0, 0, fireDepth - 1);
            Diamond_M[i, j].transform.localScale *= 1.3f;
            AllwayNoNeedReturnPosition = true;
            // The first tile is only remembered; the swap runs when the second flagged tile is
            // reached later in the same or a later pass.
            if (havefirstjumpDiamond)
            {
                // The speed is the distance over 10, so tiles 8 units apart move at 0.8; both
                // tiles and MoveSpeed use it.
                float jumpSpeed = Vector3.Distance(Diamond_M[i, j].transform.position, Diamond_M[firstjump[0], firstjump[1]].transform.position) / 10;
                MoveSpeed = jumpSpeed;
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().Speed = jumpSpeed;
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().Speed = jumpSpeed;
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().isJumpChange = true;
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().isJumpChange = true;
                // Each tile gets the other's position and then its own as targets.
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarger(Diamond_M[firstjump[0], firstjump[1]].transform.position);
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().AddTarger(Diamond_M[i, j].transform.position);
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarger(Diamond_M[i, j].transform.position);
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().AddTarger(Diamond_M[firstjump[0], firstjump[1]].transform.position);
                // Once the pair has started, the hold is released, BigPlaying blocks Update until
                // it is cleared, and the tool buttons are turned back on.
                havefirstjumpDiamond = false;
                BigPlaying = true;
                AllwayNoNeedReturnPosition = false;
                ButtonCtrl.ToolSetBlackFlag = false;
                BroadcastMessage("EnableToolButton");
            }
            else
            {
                // Stores [line, column] of the first jump tile.
                firstjump[0] = i;
                firstjump[1] = j;
                havefirstjumpDiamond = true;
            }
        }
        //初始化大力神核心
        if ((m[i, j] & DiamondCore.WITHZOOM) == DiamondCore.WITHZOOM)
        {
            // The zoom tile starts BigCtrl at once and blocks Update through BigPlaying.
            Diamond_M[i, j].transform.Translate(0, 0, fireDepth - 1);
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;
            BigPlaying = true;
            NoNeedReturnPosition = true;
        }
        //初始化炸弹工具
        if ((m[i, j] & DiamondCore.WITHCLEARSINGLEMOVE) == DiamondCore.WITHCLEARSINGLEMOVE)
        {
            // The bomb tile gets a BigCtrl lifetime of 1 before it starts, and singleMovePlaying
            // blocks Update while it runs.
            Diamond_M[i, j].transform.Translate(0, 0, fireDepth - 1);
            Diamond_M[i, j].GetComponent<BigCtrl>().lifeTime = 1;
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;
            // The flying bomb starts at the tool button position and is given this tile as its end
            // point.
            GameObject boom1 = (GameObject)Instantiate(BoomPrefab[1], ButtonCtrl.BomberPosition, Quaternion.identity);
            boom1.GetComponent<BombCtrl2>().EndPosition = transformTemp.position;
            Instantiate(BoomPrefab[0], ButtonCtrl.BomberPosition, Quaternion.identity);
            Instantiate(BoomPrefab[0], transformTemp.position, Quaternion.identity);
            singleMovePlaying = true;
            NoNeedReturnPosition = true;
            ButtonCtrl.ToolSetBlackFlag = false;
            BroadcastMessage("EnableToolButton");
        }
    }

    /// <summary>
    /// Draws the super-energy beams gathered this pass. For each shape, slot 0 is the origin and
    /// every later slot gets a beam from it, 0.02 s after the previous one. Both buffers are
    /// emptied afterwards.
    /// </summary>
    void HaveSuperEnergy()
    {
        if (haveSuperEnergy)
        {
            haveSuperEnergy = false;
            for (int shape = 0; shape < DiamondCore.NORMALDIAMONDNUM + 1; shape++)
            {
                float delayTime = 0;
                if (superEnergyCount[shape] != 0)
                {
                    // A count of 4 gives three beams with delays 0, 0.02 and 0.04; a count of 1
                    // gives no beam but still sets SuperEnergyPlaying.
                    for (int superCount = 1; superCount < superEnergyCount[shape]; superCount++)
                    {

                        // The difference points from the target to the origin, and the angle is
                        // found the same way as for the magic beam.
                        float xdirection = superEnergyArray[shape, 0].x - superEnergyArray[shape, superCount].x;
                        float ydirection = superEnergyArray[shape, 0].y - superEnergyArray[shape, superCount].y;
                        float slope = (ydirection + 0.00001f) / (xdirection + 0.00001f);
                        float jiaodu = Mathf.Atan(slope) * 180 / Mathf.PI;
                        if (xdirection >= 0)
                        {
                            jiaodu = jiaodu + 180;
                        }
                        // columnCenter + 16 is 30, so a beam 15 units long gets a scale of 0.5.
                        float daxiao = Mathf.Sqrt(xdirection * xdirection + ydirection * ydirection) / (columnCenter + 16);
                        GameObject ExplodeGameObject = (GameObject)Instantiate(ShapedstonesExplodePrefab[3], superEnergyArray[shape, 0], Quaternion.AngleAxis(jiaodu, new Vector3(0, 0, 1)));
                        ExplodeGameObject.transform.localScale = new Vector3(daxiao, 1, 1);
                        ExplodeGameObject.GetComponent<ExplodeCtrl>().setDirectionalLight(0.4f);
                        ExplodeGameObject.GetComponent<ExplodeCtrl>().delayTime = delayTime;
                        delayTime += 0.02f;
                    }
                    // Set for every shape with a nonzero count, so Update waits until the beams
                    // have finished.
                    SuperEnergyPlaying = true;
                }
            }
            // Cleared here as well, so a beam is never drawn twice.
            System.Array.Clear(superEnergyArray, 0, (DiamondCore.NORMALDIAMONDNUM + 1) * 64);
            System.Array.Clear(superEnergyCount, 0, superEnergyCount.Length);
        }
    }

    /// <summary>
    /// Draws the mystery beams gathered this pass, grouped by shape, with beam origin
    /// MysteriousArray[0, 0]. The prefab is picked from the core's mysterDiamondValue, and the
    /// buffers are cleared afterwards.
    /// </summary>
    void HaveMysterious()
    {
        if (haveMysterious)
        {
            haveMysterious = false;
            for (int mysteriousIndex = 0; mysteriousIndex < DiamondCore.NORMALDIAMONDNUM + 1; mysteriousIndex++)
            {
                float delayTime = 0;
                if (MysteriousCount[mysteriousIndex] != 0)
                {
                    for (int mCount = 1; mCount < MysteriousCount[mysteriousIndex]; mCount++)
                    {
                        // The origin is slot [0, 0] for every group; targets come from the group's
                        // own slots 1 and up.
                        float xdirection = MysteriousArray[0, 0].x - MysteriousArray[mysteriousIndex, mCount].x;
                        float ydirection = MysteriousArray[0, 0].y - MysteriousArray[mysteriousIndex, mCount].y;
                        float slope = (ydirection + 0.00001f) / (xdirection + 0.00001f);
                        float jiaodu = Mathf.Atan(slope) * 180 / Mathf.PI;
                        if (xdirection >= 0)
                        {
                            jiaodu = jiaodu + 180;
                        }
                        float daxiao = Mathf.Sqrt(xdirection * xdirection + ydirection * ydirection) / 30;
                        int scoreType = 1;
                        // Value 1 uses prefab 1 and value 2 uses prefab 4. Value 3 uses prefab 4
                        // for the small member type and 5 for the big one (types are stored
                        // 1-based, so compared as index + 1); any other group keeps prefab 1.
                        switch(Diamond_core.mysterDiamondValue)
                        {
                            case 1:
                                scoreType = 1;
                                break;
                            case 2:
                                scoreType = 4;
                                break;
                            case 3:
                                if (mysteriousIndex == (Diamond_core.smallMysterDiamondMenberType - 1))
                                {
                                    scoreType = 4;
                                }
                                else if (mysteriousIndex == (Diamond_core.bigMysterDiamondMenberType - 1))
                                {
                                    scoreType = 5;
                                }
                                break;
                             default:
                                break;   
                        }
                        // Placed at the shared origin and rotated and stretched as in
                        // HaveSuperEnergy, with a fixed divisor of 30.
                        GameObject ExplodeGameObject = (GameObject)Instantiate(MysteriousExplodePrefab[scoreType], MysteriousArray[0, 0], Quaternion.AngleAxis(jiaodu, new Vector3(0, 0, 1)));
                        ExplodeGameObject.transform.localScale = new Vector3(daxiao, 1, 1);
                        ExplodeGameObject.GetComponent<ExplodeCtrl>().setDirectionalLight(0.4f);
                        ExplodeGameObject.GetComponent<ExplodeCtrl>().delayTime = delayTime;
                        delayTime += 0.02f;
                    }
                    MysteriousPlaying = true;
                }
            }
            System.Array.Clear(MysteriousArray, 0, (DiamondCore.NORMALDIAMONDNUM + 1) * 64);
            System.Array.Clear(MysteriousCount, 0, superEnergyCount.Length);
        }
    }

    /// <summary>
    /// Shows combo popups and plays the combo sound. A total above 4 shows the text popup, a
    /// current count above 1 shows its number, and any count above 0 plays "Sound4" plus the count
    /// capped at 3: a count of 1 plays "Sound41", a count of 5 plays "Sound43".
    /// </summary>
    void SetCurrentComboHitsSound()
    {
        int comboHits = Diamond_core.GetShowCurrentTotalComboHits();
        if (comboHits > 4)
        {
            GameObject comboGameObject = (GameObject)Instantiate(ComboPrefab);
            ComboCtrl comboCtrl = comboGameObject.GetComponent<ComboCtrl>();
            comboCtrl.num = comboHits;
            comboCtrl.showTextFlag = true;
        }
        int currentComboHits = Diamond_core.GetCurrentComboHits();
        if (currentComboHits > 0)
        {
            if (currentComboHits > 1)
            {
                GameObject comboGameObject = (GameObject)Instantiate(ComboPrefab);
                ComboCtrl comboCtrl = comboGameObject.GetComponent<ComboCtrl>();
                comboCtrl.num = currentComboHits;
            }
            if (currentComboHits > 3)
            {
                SetSound("Sound4" + 3);
            }
            else
            {
                SetSound("Sound4" + currentComboHits);
            }
        }
    }

    /// <summary>
    /// Boss setup: reads the boss array, then builds the dust grid and the relic from it.
    /// </summary>
    void InitBossLevel()
    {
        if (isBossMode)
        {
            bossArray = Diamond_core.GetBossArray();
            InitDust();
            InitRelic();
        }
    }

    /// <summary>
    /// Sets up the side display: boss mode hides the line gauge and switches the spiral to boss
    /// style, monster mode only hides the gauge, and other modes set the gauge to the current
    /// level.
    /// </summary>
    void CtrlSpiral()
    {
        if (isBossMode)
        {
            MenuSystem.transform.FindChild("GameUI").FindChild("Line").renderer.enabled = false;
            MenuSystem.transform.FindChild("GameUI").FindChild("Spiral").GetComponent<SpiralCtrl>().SetBoss();
        }
        else if (isMonsterMode)
        {
            MenuSystem.transform.FindChild("GameUI").FindChild("Line").renderer.enabled = false;
        }
        else
        {
            MenuSystem.transform.FindChild("GameUI").FindChild("Line").GetComponent<LineCtrl>().SetLine(GlobalLevel);
        }
    }

    /// <summary>
    /// Marks now as the start of the idle period that TimerHint measures.
    /// </summary>
    void InitTimer()
    {
        firstTime = Time.time;
    }

    /// <summary>
    /// Asks the core for a hint after more than hintTime seconds without activity; frames where
    /// Update returns early do not advance secondTime.
    /// </summary>
    void TimerHint()
    { 
        secondTime = Time.time;
        period = secondTime - firstTime;
        // With firstTime at 10.0 and now 15.1, the period 5.1 exceeds 5, so a hint is requested
        // and the countdown restarts from 15.1.
        if (period > hintTime)
        {
            Diamond_core.SetHint();
            firstTime = secondTime;
        }
    }

    /// <summary>
    /// Reapplies the dust texture of a cell from its dust shape bits for the current level.
    /// </summary>
    void UpdateDust(int i,int j)
    {
        DustCtrl dustCtrl = DustGameObject[i, j].GetComponent<DustCtrl>();
        dustCtrl.levelIndex = GlobalLevel;
        dustCtrl.SetTexture(bossArray[i, j] & DiamondCore.GETDUSTSHAPE);
    }

    /// <summary>
    /// Updates one dust cell from the boss flags. Emptied dust is redrawn once and tagged; falling
    /// dust spawns a burst at transformTemp, so the caller sets it first; new dust re-enables the
    /// cell and removes the empty tag.
    /// </summary>
    void BossLevel(int i, int j)
    {
        //已经消灭灰尘则，初始化数据  
        if ((bossArray[i, j] & DiamondCore.GETDUSTSHAPE) == DiamondCore.EMPTYDUST)
        {
            if (!DustGameObject[i, j].CompareTag(DustEmptyTag))
            {
                UpdateDust(i, j);
                DustGameObject[i, j].tag = DustEmptyTag;
            }
        }
        // WITHDUSTFALL refreshes the texture on every call where the flag is set, unlike the
        // tag-guarded empty case.
        if ((bossArray[i, j] & DiamondCore.WITHDUSTFALL) == DiamondCore.WITHDUSTFALL)
        {
            Instantiate(FallSoilBossPrefab, transformTemp.position, Quaternion.identity);
            //初始化落地土
            UpdateDust(i, j);
        }
        if ((bossArray[i, j] & DiamondCore.WITHNEWDUST) == DiamondCore.WITHNEWDUST)
        {
            DustGameObject[i, j].transform.GetComponent<DustCtrl>().SetEnable(true);
            DustGameObject[i, j].tag = Untagged;
            UpdateDust(i, j);
        }
    }

    /// <summary>
    /// Moves the selection marker to the cell the core reports and swings the insect on it. The
    /// core sends line*10+column for a selection and -1 to clear it; other negative values change
    /// nothing.
    /// </summary>
    void RotateDiamond()
    {
        int RotateLinceAndColumn = Diamond_core.GetRotateLineAndColumn();
        if (RotateLinceAndColumn >= 0)
        {
            int lineIndex = RotateLinceAndColumn / 10;
            int columnIndex = RotateLinceAndColumn % 10;
            transformTemp = Diamond_M[lineIndex, columnIndex].transform;
            // The marker is created once and then reused by re-parenting it to the selected tile.
            if (!MouseGameObject)
            {
                MouseGameObject = (GameObject)Instantiate(MousePrefab, transformTemp.position, Quaternion.identity);
                MouseGameObject.transform.parent = transformTemp;
            }
            else
            {
                MouseGameObject.transform.position = transformTemp.position;
                MouseGameObject.transform.parent = transformTemp;
                MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = true;
            }
            //旋转增加昆虫摇摆动画
            if ((m[lineIndex, columnIndex] & DiamondCore.WITHMONSTER) == DiamondCore.WITHMONSTER)
            {
                // A selected insect plays its looping animation.
                transformTemp.GetComponentInChildren<DiamondEffectCtrl>().PlayInsectAniamtionLoop();
            }
            //恢复玩家以前选择的昆虫
            if (RotateNumGlobe != -1)
            {
                // If a selection is already stored, its insect resumes and the store is emptied
                // without recording the new cell; otherwise the new cell is stored.
                lineIndex = RotateNumGlobe / 10;
                columnIndex = RotateNumGlobe % 10; 
                if ((m[lineIndex, columnIndex] & DiamondCore.WITHMONSTER) == DiamondCore.WITHMONSTER)
                {
                    Diamond_M[lineIndex, columnIndex].GetComponentInChildren<DiamondEffectCtrl>().ResumeAnimation();
                }
                RotateNumGlobe = -1;
            }
            else
            {
                RotateNumGlobe = RotateLinceAndColumn;
            }
        }
        else if (RotateLinceAndColumn == -1)
        {
            // Clearing the selection hides the marker and resumes any stored insect.
            if (MouseGameObject)
            {
                MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = false;
            }
            if (RotateNumGlobe != -1)
            {
                int lineIndex = RotateNumGlobe / 10;
                int columnIndex = RotateNumGlobe % 10;
                if ((m[lineIndex, columnIndex] & DiamondCore.WITHMONSTER) == DiamondCore.WITHMONSTER)
                {
                    Diamond_M[lineIndex, columnIndex].GetComponentInChildren<DiamondEffectCtrl>().ResumeAnimation();
                }
                RotateNumGlobe = -1;
            }
        }
    }

    /// <summary>
    /// Places the hint wave on the flagged cell at hintDepth, only when no wave exists, so at most
    /// one shows.
    /// </summary>
    void Hint(int i, int j)
    {
        if ((m[i, j] & DiamondCore.WITHHINT) == DiamondCore.WITHHINT && !WaveGameObject)
        {
            WaveGameObject = (GameObject)Instantiate(HintPrefab, new Vector3(j * 4, -i * 4, hintDepth), quaternion);
            WaveGameObject.transform.parent = transform;
        }
    }


    /// <summary>
    /// Replaces a tile with a new object from another prefab, keeping its Number. The new object
    /// starts at the origin, so the caller positions it; Unity destroys the old one at the end of
    /// the frame.
    /// </summary>
    GameObject GenGameObject(GameObject DiamondObject, GameObject OldGameobject)
    {
        ulong number = OldGameobject.GetComponent<bejeweled_attribute>().Number;
        Destroy(OldGameobject);
        GameObject NewObject = (GameObject)Instantiate(DiamondObject, Vector3.zero, Quaternion.identity);
        NewObject.GetComponent<bejeweled_attribute>().Number = number;
        NewObject.transform.parent = transform;
        return NewObject;
    }

    /// <summary>
    /// Sends the tile toward its shrink centre, whose line and column are unpacked from bit fields
    /// of the cell; centre (3, 5) gives target (20, -12, 0).
    /// </summary>
    void ShrinkMember(int i, int j)
    {
        int centerLine = (int)((m[i, j] & DiamondCore.GETSHRINKCENTERLINE) >> DiamondCore.SHRINKCENTERLINEMOVE) ;
        int centerColumn = (int)((m[i, j] & DiamondCore.GETSHRINKCENTERCOLUMN) >> DiamondCore.SHRINKCENTERCOLUMNMOVE) ;
        Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarger(new Vector3(centerColumn * 4, -centerLine * 4, 0));
    }

    /// <summary>
    /// Plays the spiral gauge animation and seven smoke clouds at fixed points around the board,
    /// all parented to the board.
    /// </summary>
    void SpiralAnimation()
    {
        MenuSystem.transform.FindChild("GameUI").FindChild("Spiral").GetComponent<SpiralCtrl>().PlaySpiral();
        GameObject SpiralSmog1 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-5f, -12f, 0f), Quaternion.identity);
        GameObject SpiralSmog2 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(33f, -12f, 0f), Quaternion.identity);
        GameObject SpiralSmog3 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-10f, 0, 0), Quaternion.identity);
        GameObject SpiralSmog4 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-5f, 0, 0), Quaternion.identity);
        GameObject SpiralSmog5 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(8f, 0, 0), Quaternion.identity);
        GameObject SpiralSmog6 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(22f, 0, 0), Quaternion.identity);
        GameObject SpiralSmog7 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(35f, 0, 0), Quaternion.identity);
        SpiralSmog1.transform.parent = transform;
        SpiralSmog2.transform.parent = transform;
        SpiralSmog3.transform.parent = transform;
        SpiralSmog4.transform.parent = transform;
        SpiralSmog5.transform.parent = transform;
        SpiralSmog6.transform.parent = transform;
        SpiralSmog7.transform.parent = transform;
    }

    /// <summary>
    /// Spawns temporary tiles for the lines from the core's beginNewSoilLine down, starting them
    /// from the top of the board and moving them up by the same number of lines. The first such
    /// line sets MoveSpeed. Their shapes and effects come from the top lines of the pre-change
    /// array in m.
    /// </summary>
    void NewRiseDiamond()
    {
        SpiralAnimation();
        soilRisePosition = -1;
        haveEffectDiamondShow = true;
        for (int y = 0; y < lineNum; y++)
        {
            if (y >= Diamond_core.beginNewSoilLine)
            {
                if (soilRisePosition == -1)
                {
                    // Fewer rising lines means a slower rise: 3 lines give 0.04 * 3 = 0.12.
                    MoveSpeed = 0.04f * (lineNum - y);
                    soilRisePosition = y;
                }
                for (int x = 0; x < columnNum; x++)
                {
                    // An object still present from an earlier rise is destroyed before its slot is
                    // reused.
                    if (RiseGameObjectTemp[y - soilRisePosition, x])//如果已经被创建则销毁
                    {
                        Destroy(RiseGameObjectTemp[y - soilRisePosition, x]);
                    }
                    RiseGameObjectTemp[y - soilRisePosition, x] = (GameObject)Instantiate(DiamondAndSoilPrefab,
                        new Vector3(x * 4, -(y - soilRisePosition) * 4, 0), Quaternion.identity);//创建升起破碎钻石
                    transformTemp = RiseGameObjectTemp[y - soilRisePosition, x].transform;
                    // transformTemp and diamondShape are set for the temporary tile because
                    // SetDiamond and ChangeToEffectDiamond read them.
                    diamondShape = m[y - soilRisePosition, x] & DiamondCore.GETSHAPE;
                    SetDiamond(RiseGameObjectTemp[y - soilRisePosition, x], y - soilRisePosition, x);//钻石形状和外观和颜色设定
                    ChangeToEffectDiamond(RiseGameObjectTemp[y - soilRisePosition, x], y - soilRisePosition, x);
                    RiseGameObjectTemp[y - soilRisePosition, x].GetComponent<bejeweled_attribute>().Speed = MoveSpeed;
                    RiseGameObjectTemp[y - soilRisePosition, x].GetComponent<bejeweled_attribute>().isRiseGameObject = true;
                    // Row 5 of the example starts at y 0 and targets y (8 - 5) * 4 = 12, so each
                    // tile rises 12 units.
                    RiseGameObjectTemp[y - soilRisePosition, x].GetComponent<bejeweled_attribute>().AddTarger(new Vector3(x * 4, (lineNum - y) * 4, 0));//计算运动轨迹
                }
            }
        }
    }

    //返回一个是否与初始土接触
    bool RiseSoil()
    {
        // Rotates every column once per rising line: the top object moves to the bottom and is
        // parked below the board. Returns true in every case, and Effect stores the result in
        // SlowForRise.
        int number = lineNum;
        for (int y = soilRisePosition; y < lineNum; y++)
        {
            for (int x = 0; x < columnNum; x++)
            {
                Cogradient(lineNum - 1, x, false);
                ClearEffect(lineNum - 1, x, 0);
                Diamond_M[lineNum - 1, x].transform.position = new Vector3(x * 4, -number * 4, 0);
            }
            number++;
        }
        return true;
    }

    void Cogradient(int y, int x, bool fall)
    {
        if (fall)//如果是掉落
        {
            GameObject swapDiamond = Diamond_M[y, x];
            for (int i = y; i > 0; i--)
            {
                Diamond_M[i, x] = Diamond_M[i - 1, x];
            }
            Diamond_M[0, x] = swapDiamond;//底线钻石改变

        }
        else//如果是升起
        {
            GameObject swapDiamond = Diamond_M[0, x];//顶线钻石改变
            for (int i = 0; i < y; i++)
            {
                Diamond_M[i, x] = Diamond_M[i + 1, x];
            }
            Diamond_M[y, x] = swapDiamond;
        }
    }

    /// <summary>
    /// Returns the first tile, in line order, whose centre lies within 1 unit of the point, or null
    /// if none does.
    /// </summary>
    GameObject FindObject(Vector3 Postion)
    {
        for (int y = 0; y < lineNum; y++)
        {
            for (int x = 0; x < columnNum; x++)
            {
                Vector3 postionValue = Diamond_M[y, x].transform.position - Postion;
                // The distance to the origin of the difference is just its length.
                if (Vector3.Distance(postionValue, Vector3.zero) < 1)
                {
                    return Diamond_M[y, x];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Prints each line of m as hexadecimal cell values separated by two spaces.
    /// </summary>
    void OutArray()
    {
        for (int x = 0; x < lineNum; x++)
        {
            string lineString = string.Empty;
            for (int y = 0; y < columnNum; y++)
            {
                lineString = lineString + "  " + m[x, y].ToString("x");
            }
            print(lineString);
        }
    }

    /// <summary>
    /// Turns taps and swipes into cell coordinates for the core. A press sends the pressed cell,
    /// and a release sends either the cell under the pointer or, for a drag longer than one cell,
    /// the neighbour of the pressed cell along the dominant axis.
    /// </summary>
    void TouchPlay()
    {
         if (Input.GetMouseButtonDown(0))
        {
            // Only presses inside x -2 to 30 and y -30 to 2 count: the board area with a half-cell
            // margin.
            StartPos = camera.ScreenToWorldPoint(Input.mousePosition);
            if (StartPos.x < -2 || StartPos.x > 30 ||
                StartPos.y > 2 || StartPos.y < -30) //保证触屏不发生在底框
                return;
            // A press replays the marker sound, or stops it when sound is off, and restarts the
            // hint countdown.
            if (MouseGameObject)
            {
                if (ButtonCtrl.SoundState)
                {
                    MouseGameObject.GetComponent<AudioSource>().Play();
                }
                else
                {
                    MouseGameObject.GetComponent<AudioSource>().Stop();
                }
                firstTime = secondTime;
            }
            int myWide = 4;
            int x = (int)StartPos.x + 2;
            int y = (int)(-StartPos.y) + 2;
            Diamond_core.AcceptPosition(Mathf.Abs(y) / myWide,//Core中是y，x
                                        Mathf.Abs(x) / myWide);
            haveTouchStart = true;
        }
        // Runs only after an accepted press; a release exactly at the press point sends nothing
        // and leaves haveTouchStart set.
        if (haveTouchStart && Input.GetMouseButtonUp(0))
        {
            EndPos = camera.ScreenToWorldPoint(Input.mousePosition);
            if (StartPos == EndPos)
                return;
            int myWide = 4;
            int x = (int)EndPos.x + 2;
            int y = (int)(-EndPos.y) + 2;
            float x_diffrence = EndPos.x - StartPos.x;
            float y_diffrence = EndPos.y - StartPos.y;
            // A drag of more than 4 units moves the end cell one step from the start cell: right
            // and down add 4, left and up subtract 4.
            if (x_diffrence > myWide)//如果出现滑动交换
            {
                x = (int)StartPos.x + 2 + myWide;
            }
            else if (-x_diffrence > myWide)
            {
                x = (int)StartPos.x + 2 - myWide;
            }
            if (y_diffrence > myWide)
            {
                y = (int)(-StartPos.y) + 2 - myWide;
            }
            else if (-y_diffrence > myWide)
            {
                y = (int)(-StartPos.y) + 2 + myWide;
            }
            if (Mathf.Abs(x_diffrence) >= Mathf.Abs(y_diffrence))
            {
                y = (int)(-StartPos.y) + 2;
            }
            else
            {
                x = (int)StartPos.x + 2;
            }
            Diamond_core.AcceptPosition(Mathf.Abs(y) / myWide,
                                        Mathf.Abs(x) / myWide);
            haveTouchStart = false;
        }
    }

    /// <summary>
    /// Builds the 64 tiles from scratch, destroying any earlier ones, then sets each shape, initial
    /// soil, board parent and a one-bit Number.
    /// </summary>
    void InitDiamond()
    {
        int myNumber = 0;
        for (int y = 0; y < lineNum; y++)
        {
            for (int x = 0; x < columnNum; x++)
            {
                if (Diamond_M[y, x])
                {
                    Destroy(Diamond_M[y, x]);
                }
                Diamond_M[y, x] = (GameObject)Instantiate(DiamondAndSoilPrefab,
                    new Vector3(x * 4, -y * 4, 0), quaternion);
                Diamond_M[y, x].tag = Untagged;
                //初始化钻石形状和外观
                SetDiamond(Diamond_M[y, x], y, x);
                //初始化土
                Diamond_M[y, x].GetComponent<DiamondAndSoilCtrl>().InitSoil1();
                Diamond_M[y, x].transform.parent = transform;
                // Cell (y, x) gets bit y*8+x, so (2, 3) gets 1 << 19; the 64 bits fit a ulong
                // exactly.
                Diamond_M[y, x].GetComponent<bejeweled_attribute>().Number = (ulong)1 << myNumber;
                myNumber++;
            }
        }
    }

    /// <summary>
    /// Creates a dust object behind each cell at z 0.5, textured from its dust shape for the
    /// current level.
    /// </summary>
    void InitDust()
    {
        DustGameObject = new GameObject[lineNum, columnNum];
        for(int y = 0; y < lineNum; y++)
        {
            for(int x = 0; x < columnNum; x++)
            {
                DustGameObject[y,x] = (GameObject)Instantiate(DustPrefab,
                            new Vector3(x * 4, -y * 4, 0.5f), quaternion);
                DustGameObject[y, x].transform.parent = transform;
                DustCtrl dustCtrl = DustGameObject[y, x].GetComponent<DustCtrl>();
                dustCtrl.levelIndex = GlobalLevel;
                dustCtrl.SetTexture(bossArray[y, x] & DiamondCore.GETDUSTSHAPE);
            }
        }
    }

    /// <summary>
    /// Finds the relic's bounding box in the boss array and places one relic object at its centre,
    /// sized at 320 pixels per cell.
    /// </summary>
    void InitRelic()
    {
        int minx = 0;
        int maxx = 0;
        int miny = 0;
        int maxy = 0;
        int x;
        int y;
        bool foundRelic = false;
        // The scan is line by line, so the minimum comes from the first flagged cell found and the
        // maximum from the last one.
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j < lineNum; j++)
            {
                if ((bossArray[i, j] & DiamondCore.WITHRELIC) == DiamondCore.WITHRELIC)
                {
                    if (!foundRelic)
                    {
                        minx = j;
                        miny = i;
                        foundRelic = true;
                    }
                    maxx = j;
                    maxy = i;
                }
            }
        }
        x = (maxx + minx) / 2;
        y = (maxy + miny) / 2;
        RelicGameObjcet = (GameObject)Instantiate(RelicPrefab, new Vector3(x * 4, -y * 4, 1), quaternion);
        RelicCtrl relicCtrl = RelicGameObjcet.GetComponent<RelicCtrl>();
        relicCtrl.levelIndex = GlobalLevel;
        RelicWide = maxx - minx + 1;
        RelicHeight = maxy - miny + 1;
        relicCtrl.SetTexture(320 * RelicWide, 320 * RelicHeight);
    }

    /// <summary>
    /// Applies the cell's shape from m and the current level to a tile's texture; the grid position
    /// passed in selects which cell of m is read.
    /// </summary>
    void SetDiamond(GameObject DiamondTemp, int i, int j)
    {
        DiamondAndSoilCtrl diamondAndSoilCtrl = DiamondTemp.GetComponent<DiamondAndSoilCtrl>();
        diamondAndSoilCtrl.levelIndex = GlobalLevel;
        diamondAndSoilCtrl.SetTexture(m[i, j] & DiamondCore.GETSHAPE);
    }

    /// <summary>
    /// Runs the clear-all sweep the core asks for: one row explosion per frame from the bottom up,
    /// then every tile blanked with a cross burst. Refills made afterwards use clearSoilFlag and
    /// MoveSpeed 0.16.
    /// </summary>
    void CheckForClear()
    {
        // The request is acknowledged at once, so it starts the sweep only once.
        if (Diamond_core.GetIsSuperEnergyClearAll())
        {
            clearFlag = true;
            clearSoilFlag = true;
            clearLine = 0;
            MoveSpeed = 0.16f;
            Diamond_core.SetIsSuperEnergyClearAllFalse();
            ClearMouseAndHint();
        }
        if (clearFlag)
        {
            // Frame 1 explodes at y -(8 - 1) * 4 = -28, the bottom line, and frame 8 at y 0, the
            // top line.
            if (clearLine < lineNum)
            {
                clearLine++;
                //假爆炸焕发激情
                Instantiate(ShapedstonesExplodePrefab[4], new Vector3(0, -(lineNum - clearLine) * 4, 0), quaternion);
            }
            // On the frame the last row explodes, all tiles are blanked together.
            if (clearLine == lineNum)
            {
                for (int y = 0; y < lineNum; y++)
                {
                    for (int x = 0; x < columnNum; x++)
                    {
                        Diamond_M[y, x].GetComponent<DiamondAndSoilCtrl>().SetAll(0);
                        Instantiate(CrossgemExplodePrefab[3], new Vector3(4 * x, -4 * y, 0), Quaternion.identity);
                    }
                }
                // Moving past lineNum stops both branches from running again.
                clearLine = lineNum + 1;
            }
        }
    }

    /// <summary>
    /// Runs the shuffle the core asks for: a sound, then ReLoadAllDiamond for moveTime + lineNum =
    /// 18 frames, then a fresh snapshot and a rebuild of every tile, with the tool buttons
    /// re-enabled.
    /// </summary>
    void CheckForReLoad()
    {
        if (Diamond_core.GetShuffle())
        {
            SetSound("Sound16");
            reLoadFlag = true;
            ClearMouseAndHint();
        }
        if (reLoadFlag)
        {
            if (rotateCount < moveTime + lineNum)
            {
                ReLoadAllDiamond();
            }
            else
            {
                //更新数组
                UpdateDiamondArray();
                // Rebuilding replaces every tile, so rotations and positions left by the animation
                // do not carry over.
                InitDiamond();
                rotateCount = 0;
                reLoadFlag = false;
                BroadcastMessage("EnableToolButton");
            }
        }
    }

    /// <summary>
    /// Hides the selection marker, removes the hint wave and restarts the hint countdown.
    /// </summary>
    void ClearMouseAndHint()
    {
        if (MouseGameObject)
            MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = false;
        if(WaveGameObject)
            WaveGameObject.GetComponent<WaveCtrl>().KillMe();
        firstTime = secondTime;
    }

    /// <summary>
    /// Advances the shuffle animation by one frame. Plain tiles below shape 9 that carry no monster
    /// slide out, turn half a turn and return. Even lines move left and odd lines right, and after
    /// 18 frames each tile is back in its own column.
    /// </summary>
    void ReLoadAllDiamond()
    {
        rotateCount++;
        for (int y = 0; y < lineNum; y++)
        {
            for (int x = 0; x < columnNum; x++)
            {
                // Shapes 9 and up and monster cells stay still during the shuffle.
                if ((m[y, x] & DiamondCore.GETSHAPE) < 9 && (m[y, x] & DiamondCore.WITHMONSTER) != DiamondCore.WITHMONSTER)
                {
                    if (y % 2 == 0)
                    {
                        //离开指定位置
                        if (x - rotateCount < 0)
                        {
                            // Even line, column 2: frames 1 and 2 slide it to columns 1 and 0.
                            // Frames 3 to 12 turn it 18 degrees each. Frame 13 moves it to (8 + 10
                            // + 2 - 13) * 4 = 28, column 7. Frame 18 reaches (8 + 10 + 2 - 18) * 4
                            // = 8, its own column.
                            if (x < rotateCount - moveTime)
                            {
                                Diamond_M[y, x].GetComponent<bejeweled_attribute>().AddTarger(new Vector3((columnNum + moveTime + x - rotateCount) * 4, -y * 4, 0));
                                Diamond_M[y, x].transform.rotation = quaternion;
                            }
                            else
                            {
                                // Ten steps of 180/moveTime degrees make a half turn about a
                                // vertical axis through x 14.
                                Diamond_M[y, x].transform.RotateAround(new Vector3(columnCenter, -x * 4, 0), Vector3.up, 180f / moveTime);
                            }
                        }
                        else
                        {
                            Diamond_M[y, x].GetComponent<bejeweled_attribute>().AddTarger(new Vector3((x - rotateCount) * 4, -y * 4, 0));
                        }
                    }
                    else
                    {
                        if (x + rotateCount >= columnNum)
                        {
                            // Odd line, column 5: it turns on frames 3 to 12, reappears at column
                            // 0 on frame 13 and ends at column 5 on frame 18.
                            if (x >= columnNum - (rotateCount - moveTime))
                            {
                                Diamond_M[y, x].transform.rotation = quaternion;
                                Diamond_M[y, x].GetComponent<bejeweled_attribute>().AddTarger(new Vector3((-(columnNum + moveTime) + x + rotateCount) * 4, -y * 4, 0));
                            }
                            else
                            {
                                Diamond_M[y, x].transform.RotateAround(new Vector3(columnCenter, -x * 4, 0), Vector3.up, -180f / moveTime);
                            }
                        }
                        else
                        {
                            Diamond_M[y, x].GetComponent<bejeweled_attribute>().AddTarger(new Vector3((x + rotateCount) * 4, -y * 4, 0));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Slides the game UI out to x 80 and the menu panel to x -80, keeping their y, and pauses the
    /// game.
    /// </summary>
    void Back()
    {
        MenuSystem.transform.FindChild("GameUI").GetComponent<AnimationControl>().AddTarger(new Vector3(80 ,MenuSystem.transform.FindChild("GameUI").GetComponent<AnimationControl>().transform.localPosition.y ,0));
        MenuSystem.transform.FindChild("MenuGB").GetComponent<AnimationControl>().AddTarger(new Vector3(-80 ,MenuSystem.transform.FindChild("MenuGB").GetComponent<AnimationControl>().transform.localPosition.y ,0));
        pausegame = true;
    }
    /// <summary>
    /// Enlarges the relic to 150 pixels per cell, starts its animation and moves it in front of the
    /// board centre.
    /// </summary>
    void StartRelicAnimation()
    {
        RelicCtrl relicCtrl = RelicGameObjcet.GetComponent<RelicCtrl>();
        relicCtrl.SetTexture(150 * RelicWide, 150 * RelicHeight);//放大小
        relicCtrl.PlayAnimation();//播放动画
        relicCtrl.canBeKill = true;//自杀为真
        RelicGameObjcet.transform.position = new Vector3(columnCenter, lineCenter, fireDepth - 1);//再移动到面前
    }

    /// <summary>
    /// Raises the stored MaxLevel to the stage after the one in the "Level" and "chip" keys,
    /// encoded as level*10+chip; the Level and chip keys themselves are not changed.
    /// </summary>
    void AdditionLevel()
    {
        int Temp_Level = PlayerPrefs.GetInt("Level", 1);
        int Temp_Chip = PlayerPrefs.GetInt("chip", 1);
        Temp_Chip++;
        if (Temp_Chip > BossChip)
        {
            Temp_Level++;
            Temp_Chip = 1;
        }
        // Level 2, chip 8 becomes level 3, chip 1, which is stored as 31; level 2, chip 3 becomes
        // 24.
        Temp_Level = Temp_Level * 10 + Temp_Chip;
        int MaxLevel = PlayerPrefs.GetInt("MaxLevel", 11);
        // The stored value only grows: if 31 is already saved, 24 leaves it unchanged.
        PlayerPrefs.SetInt("MaxLevel", Temp_Level > MaxLevel ? Temp_Level : MaxLevel);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows the reward panel when any reward tier is unclaimed, otherwise leaves at once through
    /// Back.
    /// </summary>
    void CreateReward()
    {
        if (isReward())
        {
            GameObject rewardGameObject = (GameObject)Instantiate(RewardPrefab);
            rewardGameObject.transform.position = new Vector3(-50, -50, -5);
            rewardGameObject.GetComponent<ObjectMove>().AddTarger(new Vector3(12, -12, -5));
            // The OK button calls Reward_OK by name on this component; Reward_OK finds the panel
            // again by the name "Rewards".
            rewardGameObject.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = this;
            rewardGameObject.GetComponentInChildren<UIButton>().methodToInvoke = "Reward_OK";
            rewardGameObject.name = "Rewards";
        }
        else
        {
            Back();
        }
    }
    /// <summary>
    /// Loads scene "GUI_1" after a challenge game and "levelSelect" otherwise.
    /// </summary>
    public void AnimationFinish()
    {
        if (PlayerPrefs.GetInt("ChallengeMode", 0) > 0)
            Application.LoadLevel("GUI_1");
        else
            Application.LoadLevel("levelSelect");
    }
    /// <summary>
    /// Removes the reward panel and leaves the board.
    /// </summary>
    public void Reward_OK()
    {
        Destroy(GameObject.Find("Rewards"));
        Back();
    }
    /// <summary>
    /// Shows the game-over panel moving to (11, -7).
    /// </summary>
    void GameOver()
    {
        GameObject GameOvergameObject = (GameObject)Instantiate(GameOverPrefab);
        GameOvergameObject.GetComponent<ObjectMove>().AddTarger(new Vector3(11, -7, fireDepth - 1));
    }
    //保存数据
    void Interlude(int isSuccess)
    {
        // Saves stage statistics. Some keys are overwritten with this stage's value (ComboHits,
        // AddCoin, GameGrade, GameUseTime, Monster, TotalMonster). Others are added to a total
        // (FullExplosion, gem counts, ItemUse, TotalKill, ItemUser) or kept as a maximum
        // (BastDepth, records, MaxCombo, BestSkill).
        PlayerPrefs.SetInt("ComboHits", Diamond_core.GetComboHits());
        PlayerPrefs.SetInt("FullExplosion", Diamond_core.GetAdd90TimeNum() + PlayerPrefs.GetInt("FullExplosion"));
        PlayerPrefs.SetInt("AddCoin", Diamond_core.GetAddCoin());
        PlayerPrefs.SetInt("GameGrade", Diamond_core.GetGameGrade());
        PlayerPrefs.SetInt("FlameGem", PlayerPrefs.GetInt("FlameGem") + Diamond_core.makeFireNum);
        PlayerPrefs.SetInt("StarGem", PlayerPrefs.GetInt("StarGem") + Diamond_core.makeThunderNum);
        PlayerPrefs.SetInt("EnergyGem", PlayerPrefs.GetInt("EnergyGem") + Diamond_core.makeSuperEnergyNum);

        PlayerPrefs.SetInt("BastDepth", Mathf.Max(Diamond_core.GetDepth(), PlayerPrefs.GetInt("BastDepth")));
            // Challenge records are kept per LevelMode: 1 and 2 have their own keys, and other
            // modes update none.
            if(PlayerPrefs.GetInt("ChallengeMode") == 1)
            {
                switch(PlayerPrefs.GetInt("LevelMode"))
                {
                    case 1:
                        PlayerPrefs.SetInt("CurrentRecord1", Mathf.Max(PlayerPrefs.GetInt("CurrentRecord1"), Diamond_core.GetMarkChallenge()));
                        break;
                    case 2:
                        PlayerPrefs.SetInt("CurrentRecord2", Mathf.Max(PlayerPrefs.GetInt("CurrentRecord2"), Diamond_core.GetMarkChallenge()));
                        break;
                }
            }
            PlayerPrefs.SetInt("BastRecord", Mathf.Max(Diamond_core.GetMarkChallenge(), PlayerPrefs.GetInt("BastRecord")));
        PlayerPrefs.SetInt("MaxCombo", Mathf.Max(Diamond_core.GetComboHits(), PlayerPrefs.GetInt("MaxCombo")));
        PlayerPrefs.SetInt("ItemUse", Diamond_core.GetUseToolNum() + PlayerPrefs.GetInt("ItemUse"));

        PlayerPrefs.SetInt("AddCoin", Diamond_core.GetAddCoin());
        PlayerPrefs.SetInt("GameUseTime", (int)Diamond_core.GetGameUseTime());
        PlayerPrefs.SetInt("Monster", Diamond_core.GetKillMonsterNum());
        PlayerPrefs.SetInt("TotalMonster", Diamond_core.GetTotalMonsterNum());

        PlayerPrefs.SetInt("BestSkill", Mathf.Max(PlayerPrefs.GetInt("BestSkill"), Diamond_core.GetKillMonsterNum()));
        PlayerPrefs.SetInt("TotalKill", PlayerPrefs.GetInt("TotalKill") + Diamond_core.GetKillMonsterNum());

        int[] Rewardarray = Diamond_core.GetRewardsArray();//记录当前奖励
        // Writes the 10 reward counters from the core.
        for (int i = 0; i < BaseLevel + 1; i++)
        {
            PlayerPrefs.SetInt("Rewards" + i, Rewardarray[i]);
        }
        //前一关刷双倍宝石则减1
        int DoubleCoinNum = PlayerPrefs.GetInt("DoubleCoin");
        // A pending double-coin bonus is used up by one stage end.
        if (DoubleCoinNum > 0)
        {
            PlayerPrefs.SetInt("DoubleCoin", DoubleCoinNum - 1);
        }
        // 1 for a completed stage and 0 otherwise, as passed by the caller.
        PlayerPrefs.SetInt("StageBouns", isSuccess);
        int[] equipUse = Diamond_core.useToolNumArray;
        int useTotalEquip = 0;
        // Per-tool use counts for this stage go to "EquipUser0" onward; useTotalEquip only sums
        // them locally.
        for (int i = 0; i < DiamondCore.TOOLNUM; i++)
        {
            useTotalEquip += equipUse[i];
            PlayerPrefs.SetInt("EquipUser"+i,equipUse[i]);
        }
        PlayerPrefs.SetInt("ItemUser", PlayerPrefs.GetInt("ItemUser") + Diamond_core.GetUseToolNum());
        BroadcastMessage("DisableButton");
    }

    /// <summary>
    /// Plays the named child of the "Sound" object when sound is on and stops it when sound is off,
    /// so switching sound off silences a clip that is already playing.
    /// </summary>
    void SetSound(string soundName)
    {
        if (ButtonCtrl.SoundState)
        {
            GameObject.Find("Sound").transform.FindChild(soundName).GetComponent<AudioSource>().Play();
        }
        else
        {
            GameObject.Find("Sound").transform.FindChild(soundName).GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Acts on the core's game state each frame. In play it updates time and expression. SUCCESS
    /// saves with 0 and shows the stage dialog. PLAYFINISH saves with 1, raises MaxLevel and shows
    /// the success dialog, but in boss mode only after the relic animation. Setting GameState stops
    /// later frames.
    /// </summary>
    void ShowSystemInfo()
    {
        switch (Diamond_core.GetGameState())
        {
            case ((int)DiamondCore.GameState.GameIng)://游戏中
                ShowTime();
                ShowExpression();
                break;
            case ((int)DiamondCore.GameState.SUCCESS)://显示成功
                GuideFinish();
                SetSound("Sound18");
                ShowExpression();
                GameState = true;
                // Interlude runs before the per-level records because "GameGrade" + level copies
                // the "GameGrade" value that Interlude has just stored.
                Interlude(0);
                DestroyBackgroundMuisc();
                Instantiate(StageDialog);
                if (!isChallengeMode)
                {
                    // Level 3, chip 5 gives key suffix 35, as in "GameTime35".
                    int TempLevel = GlobalLevel * 10 + Chip;
                    // The best time keeps the minimum, and a missing key counts as 0xfffffff so
                    // that the first result wins.
                    PlayerPrefs.SetInt("GameTime" + TempLevel, Mathf.Min((int)Diamond_core.GetGameUseTime(), PlayerPrefs.GetInt("GameTime" + TempLevel, 0xfffffff)));
                    PlayerPrefs.SetInt("MaxCombo" + TempLevel, Mathf.Max(Diamond_core.GetComboHits(), PlayerPrefs.GetInt("MaxCombo" + TempLevel)));
                    PlayerPrefs.SetInt("GameGrade" + TempLevel, Mathf.Max(PlayerPrefs.GetInt("GameGrade"), PlayerPrefs.GetInt("GameGrade" + TempLevel)));
                }
                break;
            case ((int)DiamondCore.GameState.PLAYFINISH)://游戏成功
                GuideFinish();
                ShowExpression();
                // RelicAnimationFinish is static; ShowSystemInfo only reads it and clears it, and
                // the early return skips SetScore on that frame.
                if (RelicAnimationFinish)//播放完动画
                {
                    AdditionLevel();
                    GameState = true;
                    SetSound("Sound17");
                    RelicAnimationFinish = false;
                    Instantiate(SuccessDialog[language]);
                    return;
                }
                else
                {
                    if (isBossMode)
                    {
                        // The first boss PLAYFINISH frame saves, starts the relic animation and
                        // removes the music; later frames wait for RelicAnimationFinish.
                        if (!RelicAnimationPlaying)//播放动画
                        {
                            Interlude(1);
                            StartRelicAnimation();
                            RelicAnimationPlaying = true;
                            DestroyBackgroundMuisc();
                            int TempLevel = GlobalLevel * 10 + Chip;
                            PlayerPrefs.SetInt("GameTime" + TempLevel, Mathf.Min((int)Diamond_core.GetGameUseTime(), PlayerPrefs.GetInt("GameTime" + TempLevel, 0xfffffff)));
                            PlayerPrefs.SetInt("MaxCombo" + TempLevel, Mathf.Max(Diamond_core.GetComboHits(), PlayerPrefs.GetInt("MaxCombo" + TempLevel)));
                            PlayerPrefs.SetInt("GameGrade" + TempLevel, Mathf.Max(PlayerPrefs.GetInt("GameGrade"), PlayerPrefs.GetInt("GameGrade" + TempLevel)));
                        }
                    }
                    else
                    {
                        // Non-boss finish is handled in one frame, and challenge games skip the
                        // per-level records.
                        GameState = true;
                        SetSound("Sound17");
                        AdditionLevel();
                        Interlude(1);
                        DestroyBackgroundMuisc();
                        if (!isChallengeMode)
                        {
                            int TempLevel = GlobalLevel * 10 + Chip;
                            PlayerPrefs.SetInt("GameTime" + TempLevel, Mathf.Min((int)Diamond_core.GetGameUseTime(), PlayerPrefs.GetInt("GameTime" + TempLevel, 0xfffffff)));
                            PlayerPrefs.SetInt("MaxCombo" + TempLevel, Mathf.Max(Diamond_core.GetComboHits(), PlayerPrefs.GetInt("MaxCombo" + TempLevel)));
                            PlayerPrefs.SetInt("GameGrade" + TempLevel, Mathf.Max(PlayerPrefs.GetInt("GameGrade"), PlayerPrefs.GetInt("GameGrade" + TempLevel)));
                        }
                        Instantiate(SuccessDialog[language]);
                    }
                }
                break;
            default:
                break;
        }
        // Runs in every state except the boss completion frame.
        SetScore();
    }

    /// <summary>
    /// Pushes changed totals to prefs, ScoreControl and the target bar. Each value is compared with
    /// its cached copy, so unchanged values cost no UI work. The bar offset is 1 - value / target:
    /// 12 of 40 monsters gives 0.7.
    /// </summary>
    void SetScore()
    {
        // Coins are tracked in every mode.
        if (Coin != Diamond_core.GetTotalCoinMark())
        {
            Coin = Diamond_core.GetTotalCoinMark();
            PlayerPrefs.SetInt("Coin", Coin);
            ScoreControl.GlobeScore = Coin;
        }
        // A monster challenge shows the kill count without a total. The next monster branch then
        // finds MosterNum already current and skips, so the "/total" text is not written.
        if (isChallengeMode && isMonsterMode && MosterNum != Diamond_core.GetKillMonsterNum())
        {
            MosterNum = Diamond_core.GetKillMonsterNum();
            Vector2 uv = new Vector2(1 - MosterNum / SuccessMosterNum, 0f);
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("blackground").renderer.material.mainTextureOffset = uv;
            string MosterNumtext = StringTable.InsectTargetTip[language] + MosterNum;
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("Text").GetComponent<TextMesh>().text = MosterNumtext;
        }
        if (isChallengeMode && ChallengeScore != Diamond_core.GetMarkChallenge())
        {
            ChallengeScore = Diamond_core.GetMarkChallenge();
            PlayerPrefs.SetInt("GameScore", ChallengeScore);
            ScoreControl.GlobeScore = ChallengeScore;
        }
        // Monster stages outside challenge show kills as "n/total", for example "12/40".
        if (isMonsterMode && MosterNum != Diamond_core.GetKillMonsterNum())
        {
            MosterNum = Diamond_core.GetKillMonsterNum();
            Vector2 uv = new Vector2(1 - MosterNum / SuccessMosterNum, 0f);
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("blackground").renderer.material.mainTextureOffset = uv;
            string MosterNumtext = StringTable.InsectTargetTip[language] + MosterNum + "/" + SuccessMosterNum;
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("Text").GetComponent<TextMesh>().text = MosterNumtext;
        }
        // Normal and challenge depth stages report depth; with a target of 50 and depth 20 the bar
        // offset is 0.6.
        if (!isBossMode && !isMonsterMode && Depht != Diamond_core.GetDepth())
        {
            Depht = Diamond_core.GetDepth();
            PlayerPrefs.SetInt("GameDepth", Depht);
            ScoreControl.GlobeScore = Depht;
            Vector2 uv = new Vector2(1 - Depht / SuccessDepth, 0f);
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("blackground").renderer.material.mainTextureOffset = uv;
        }
    }

    /// <summary>
    /// Destroys the scene's background music object by its clone name, chosen from the saved "chip"
    /// key and the core's monster mode.
    /// </summary>
    void DestroyBackgroundMuisc()
    {
        // Reads the chip from prefs rather than the Chip field, which Initialize sets to 1 in
        // challenge mode.
        if (PlayerPrefs.GetInt("chip", 1) == BossChip)
        {
            Destroy(GameObject.Find("BossBackground(Clone)"));
        }
        else
        {
            if (Diamond_core.isMonsterMode)
            {
                Destroy(GameObject.Find("InsectBackground(Clone)"));
            }
            else
            {
                Destroy(GameObject.Find("NormalBackground(Clone)"));
            }
        }
    }

    /// <summary>
    /// Saves statistics with the stage marked as not completed.
    /// </summary>
    void SaveData()
    {
        Interlude(0);
    }

    /// <summary>
    /// Updates the time display from the core. It shows add-time popups with their sounds, then
    /// refreshes the bar, digits and battery when the clamped time changes. Normal modes warn at 5
    /// and 30, and monster mode marks the first time the gauge is full.
    /// </summary>
    void ShowTime()
    {
        long time = Diamond_core.GetGameTime();
        int addTimeStatus = Diamond_core.GetAddTimeStatus();
        // Only the score bonus and the 90-unit bonus have popups; other statuses show nothing.
        switch (addTimeStatus)
        {
            case (int)DiamondCore.AddTimeStatus.CALCULATE_SCORE_ADD_TIME:
                GameObject PlusTiemGameObject = (GameObject)Instantiate(TimePrefab);
                PlusTiemGameObject.GetComponent<PlusTimeCtrl>().TimeState = addTimeStatus;
                SetSound("Sound06");
                break;
            case (int)DiamondCore.AddTimeStatus.SPECIAL_PROPS_ADD_90:
                GameObject AddTimeNinetyGameObject = (GameObject)Instantiate(TimePrefab);
                AddTimeNinetyGameObject.GetComponent<PlusTimeCtrl>().TimeState = addTimeStatus;
                SetSound("Sound07");
                break;
        }
        // Negative times are shown as 0.
        if (time < 0)
        {
            time = 0;
        }
        // Work is done only when the time changes, so each threshold sound plays once on arrival.
        if (Pretime != time)
        {
            // With initGameTime 90 and time 45, the bar gets 0.5 and the digits 50.
            float timePercent = (float)time / Tool.initGameTime;
            MenuSystem.GetComponentInChildren<TimebarControl>().SetTimePercent((float)time / Tool.initGameTime);
            MenuSystem.GetComponentInChildren<DigitTimeControl>().SetTimePercent(timePercent * 100);
            MenuSystem.GetComponentInChildren<Battery>().SetPercent(timePercent);
            //不显示怪物模式下其他的所有
            if (!isMonsterMode)
            {
                // The warning object is created once at 5, and in boss mode it is offset by (0.5,
                // -0.5).
                if (time == 5f)
                {
                    SetSound("Sound19");
                    if (!haveCreateLittleTimeGameObject)
                    {
                        LittleTimeGameObject = (GameObject)Instantiate(LittleTimePrefab, new Vector3(0, 0, fireDepth - 1), quaternion);
                        LittleTimeGameObject.transform.parent = transform;
                        if (isBossMode)
                        {
                            LittleTimeGameObject.transform.Translate(0.5f, -0.5f, 0);
                        }
                        haveCreateLittleTimeGameObject = true;
                    }
                }
                else if (time == 30f)
                {
                    SetSound("Sound20");
                }
                // Once time rises above 5 again, for example after a bonus, the warning is removed
                // and can be created again.
                if (time > 5f && haveCreateLittleTimeGameObject)
                {
                    haveCreateLittleTimeGameObject = false;
                    Destroy(LittleTimeGameObject);
                }

            }
            else if (time >= Tool.initGameTime && firstFullTime)
            {
                // Monster guide step 5 gets no finger; the full-power effect shows in every case,
                // and firstFullTime is set again by BigBoom.
                if (Diamond_core.monsterGuide != 5)
                {
                    Instantiate(FingerPrefab);
                }
                Instantiate(FullPowerPrefab);
                firstFullTime = false;
            }
            Pretime = time;
        }
    }

    /// <summary>
    /// Passes the core's expression and word changes to the menu's Expression component when the
    /// core flags them.
    /// </summary>
    void ShowExpression()
    {
        Expression expression = MenuSystem.GetComponentInChildren<Expression>();
        if (Diamond_core.GetIsChangeExpression())
        {
            expression.ChangeExpression(Diamond_core.GetExpression());
        }
        if (Diamond_core.GetIsChangeWord())
        {
            expression.ChangeWord(Diamond_core.GetWord());
        }
    }

    /// <summary>
    /// Reads settings and progress from PlayerPrefs and picks the mode. It then builds the core
    /// with the reward counters, reward flags, coins, level and chip, tool counts and tool slots.
    /// Afterwards it sets up the target text, side gauge and scores. Later setup in Start depends
    /// on the core made here.
    /// </summary>
    void Initialize()
    {
        // Each value passed is the lowest claimed tier of a reward group plus 1: the smaller of
        // flags 3 and 4, and the smallest of flags 0 to 2.
        int rewards_Flag1 = Mathf.Min(PlayerPrefs.GetInt("Rewards_Flag3"), PlayerPrefs.GetInt("Rewards_Flag4")) + 1;
        int rewards_Flag2 = Mathf.Min(PlayerPrefs.GetInt("Rewards_Flag0"), PlayerPrefs.GetInt("Rewards_Flag1"));
        rewards_Flag2 = Mathf.Min(rewards_Flag2, PlayerPrefs.GetInt("Rewards_Flag2")) + 1;
        language = PlayerPrefs.GetInt("Language");
        GlobalLevel = PlayerPrefs.GetInt("Level", 1);
        Chip = PlayerPrefs.GetInt("chip", 1);
        // Challenge mode forces level 1, chip 1, so it is never a boss stage; otherwise chip 8
        // selects boss mode.
        if (PlayerPrefs.GetInt("ChallengeMode") > 0)
        {
            isChallengeMode = true;
            GlobalLevel = 1;
            Chip = 1;
        }
        else if(Chip == BossChip)
        {
            isBossMode = true;
            MenuSystem.GetComponentInChildren<Expression>().enabled = false;
        }
        // Reads the counters "Rewards0" to "Rewards9", missing ones as 0.
        for (int i = 0; i < (int)BaseLevel + 1; i++)//10个装备
        {
            rewardsArray[i] = PlayerPrefs.GetInt("Rewards" + i, 0);
        }
        //前一关刷双倍宝石，本关显示
        int DoubleCoinNum = PlayerPrefs.GetInt("DoubleCoin");
        // The double-coin badge shows while a bonus is pending from an earlier stage.
        if (DoubleCoinNum > 0)
        {
            MenuSystem.transform.FindChild("MenuGB").FindChild("DoubleCoin").renderer.enabled = true;
        }
        else
        {
            MenuSystem.transform.FindChild("MenuGB").FindChild("DoubleCoin").renderer.enabled = false;
        }
        //get tool coins
        int[] toolCoin = new int[]{PlayerPrefs.GetInt("MagicalJewel"),
            PlayerPrefs.GetInt("JumpExchange"),
            PlayerPrefs.GetInt("AddTime"),
            PlayerPrefs.GetInt("DoubleCoin"),
            PlayerPrefs.GetInt("UpgradeGroundCollapse"),
            PlayerPrefs.GetInt("UpgradeSilverCoinGem"),
            PlayerPrefs.GetInt("UpgradeElectronicGem"),
            PlayerPrefs.GetInt("UpgradeMysteriousGem"),
            PlayerPrefs.GetInt("SmeltGoldMine"),
            PlayerPrefs.GetInt("ExtractDiamondMine"),
            PlayerPrefs.GetInt("StudyFossil"),
            PlayerPrefs.GetInt("InfiniteSkill")};
        // Two tool slots by default, and a third once both reward counters 5 and 6 are above 0.
        int existToolNum = 2;
        if (PlayerPrefs.GetInt("Rewards5") > 0 && PlayerPrefs.GetInt("Rewards6") > 0)
        {
            existToolNum++;
        }

        if (isChallengeMode)
        {
            // LevelMode 2 passes -2 for level and chip, and every other challenge mode passes -1.
            if (PlayerPrefs.GetInt("LevelMode") == 2)
            {
                Diamond_core = new DiamondCore(rewardsArray, rewards_Flag2, rewards_Flag1, PlayerPrefs.GetInt("Coin", 0), -2, -2, toolCoin , existToolNum);
            }
            else
            {
                Diamond_core = new DiamondCore(rewardsArray, rewards_Flag2, rewards_Flag1, PlayerPrefs.GetInt("Coin", 0), -1, -1, toolCoin, existToolNum);
            }
        }
        else
        {
            Diamond_core = new DiamondCore(rewardsArray, rewards_Flag2, rewards_Flag1, PlayerPrefs.GetInt("Coin", 0), GlobalLevel, Chip, toolCoin, existToolNum);
        }
        // Monster mode is decided by the core, not by the settings read here.
        isMonsterMode = Diamond_core.isMonsterMode;

        ButtonCtrl.GetDiamond_core();
        SuccessDepth = Diamond_core.GetSuccessDepth();
        SuccessMosterNum = Diamond_core.GetTotalMonsterNum();
        SetTargetWord();
        CtrlSpiral();
        pausegame = false;
        // The -1 cache values make this first call write every score.
        SetScore();

        // A one-time time adjustment from prefs is applied and then reset to 0, so it affects only
        // this game.
        Diamond_core.SetGameTimeTest(PlayerPrefs.GetInt("DebugAddTime"));
        PlayerPrefs.SetInt("DebugAddTime", 0);
    }

    /// <summary>
    /// Sets the target picture and text by mode, checked in this order: boss, monster challenge,
    /// challenge, monster, normal. It also hides both depth scores on the spiral.
    /// </summary>
    void SetTargetWord()
    {
        if (isMonsterMode)
        {
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").GetComponent<TargetCtrl>().SetTargetPic(true);
        }
        else
        {
            MenuSystem.transform.FindChild("MenuGB").FindChild("Target").GetComponent<TargetCtrl>().SetTargetPic(false);
        }
        string text = string.Empty;
        // Boss text comes from the level table at GlobalLevel - 1, so level 1 uses entry 0.
        if (isBossMode)
        {
            text = StringTable.GameLevelTip[language, GlobalLevel-1];
        }
        else if (isChallengeMode && isMonsterMode)
        {
            text = StringTable.InsectTargetTip[language]+"0";
        }
        else if (isChallengeMode)
        {
            text = StringTable.BestDepthTip[language] + PlayerPrefs.GetInt("BastDepth") + "M";
        }
        else if (isMonsterMode)
        {
            text = StringTable.InsectTargetTip[language] + "0/" + SuccessMosterNum;
        }
        else
        {
            text = StringTable.TargetTip[language] + SuccessDepth + "M";
        }
        MenuSystem.transform.FindChild("MenuGB").FindChild("Target").FindChild("Text").GetComponent<TextMesh>().text = text;
        MenuSystem.transform.FindChild("GameUI").FindChild("Spiral").FindChild("DepthLeft").GetComponent<ScoreControl>().HideDepthScore();
        MenuSystem.transform.FindChild("GameUI").FindChild("Spiral").FindChild("DepthRight").GetComponent<ScoreControl>().HideDepthScore();
    }

    /// <summary>
    /// True when any of the 10 reward counters has reached a tier its saved flag has not yet
    /// claimed. Thresholds come from RewardsSystem.Rewards_Array[i, 0..3]: with thresholds 10, 50,
    /// 100 and 200, a counter of 60 is in tier 2, and a flag of 1 makes this true.
    /// </summary>
    bool isReward()
    {
        int Current,Flag;
        int[,] rewardArray = RewardsSystem.Rewards_Array;
        for (int i = 0; i < (int)BaseLevel + 1; i++)
        {
            Current = PlayerPrefs.GetInt("Rewards" + i, 0);
            Flag = PlayerPrefs.GetInt("Rewards_Flag" + i, 0);
            // A counter below the first threshold is in no tier and never triggers a reward.
            if (Current >= rewardArray[i,0] && Current < rewardArray[i,1])
            {
                if (Flag < 1)
                    return true;
            }
            else if (Current >= rewardArray[i,1] && Current < rewardArray[i,2])
            {
                if (Flag < 2)
                    return true;
            }
            else if (Current >= rewardArray[i,2] && Current < rewardArray[i,3])
            {
                if (Flag < 3)
                    return true;
            }
            else if (Current >= rewardArray[i,3])
            {
                if (Flag < 4)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Runs the guide lights, dialogs, arrows and fingers for the core's dig, monster and boss
    /// guide steps. It only runs during a guide, and it creates the spotlights on its first call.
    /// Each guide change removes the old dialog, arrow and finger and spawns the ones for the new
    /// step.
    /// </summary>
    void GuideEffect()
    {
        if (!Diamond_core.isGuideing)
            return;
        // The second spotlight exists only in the dig guide, so only dig steps may move it.
        if (firstGuideEffect)
        {
            firstGuideEffect = false;
            mySpotLight = (GameObject)Instantiate(SpotLightPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            if (Diamond_core.digGuide >= 0)
            {
                mySpotLight2 = (GameObject)Instantiate(SpotLightPrefab, new Vector3(0, 10, 0), Quaternion.identity);
            }
            DirectionalLight = GameObject.Find("Directional light").GetComponent<Light>();
            guideButtonFlag = new bool[6];
            for (int i = 0; i < guideButtonFlag.Length; i++)
            {
                guideButtonFlag[i] = false;
            }
        }
        // The guide steps are read once per frame.
        int digGuide = Diamond_core.digGuide;
        int monsterGuide = Diamond_core.monsterGuide;
        int bossGuide = Diamond_core.bossGuide;
        // Dig steps 2, 3 and 7 light the board fully; other dig steps except 5 and 6 darken it.
        // The intensity checks keep the spotlight from being moved on every frame.
        if (digGuide >= 0 && digGuide != 5 && digGuide != 6)
        {
            if (digGuide == 2 || digGuide == 7 || digGuide == 3)
            {
                if (DirectionalLight.intensity == 0)
                {
                    SetDirectionLightIntensity(1f);
                }
            }
            else
            {
                if (DirectionalLight.intensity == 1)
                {
                    SetDirectionLightIntensity(0f);
                }
            }
        }
        if (monsterGuide >= 0)
        {
            // Monster step 12 ends the guide visuals: full light, and the dialog and finger
            // removed.
            if (monsterGuide == 12)
            {
                SetDirectionLightIntensity(1f);
                if (guideDialog != null)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().KillMe();
                }
                if (fingerGuide != null)
                {
                    fingerGuide.GetComponent<FingerCtrl>().KillMe();
                }
            }
            else if (monsterGuide == 4 || monsterGuide == 5 || monsterGuide == 10 || monsterGuide == 9)
            {
                if (DirectionalLight.intensity == 0)
                {
                    SetDirectionLightIntensity(1f);
                }
            }
            else
            {
                if (DirectionalLight.intensity == 1)
                {
                    SetDirectionLightIntensity(0f);
                }
            }
        }
        // Boss step 2 relights the board and re-enables all tools; this runs on every frame the
        // step is active.
        if (bossGuide == 2)
        {
            SetDirectionLightIntensity(1f);
            EnableToolButtonGuide();
        }
        // On a step change the old visuals are removed before the new ones are spawned, so at most
        // one dialog, arrow and finger exist at a time.
        if (Diamond_core.GetIsChangeGuide())
        {
            if (guideDialog != null)
            {
                guideDialog.GetComponent<GuideDialogCtrl>().KillMe();
            }
            if (arrow != null)
            {
                arrow.GetComponent<ArrowCtrl>().KillMe();
            }
            if (fingerGuide != null)
            {
                fingerGuide.GetComponent<FingerCtrl>().KillMe();
            }
            // The dig guide takes priority over the monster guide, and the monster guide over the
            // boss guide.
            if (digGuide != -1)
            {
                if (digGuide == 0)
                {
                    // Dialog positions and spotlight targets are fixed per step in world units.
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(12, -3, -2), Quaternion.identity);
                    SetDirectionLight(12, -12);
                }
                else if (digGuide == 1)
                {
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(18, -8, -2), Quaternion.identity);
                    SetDirectionLight(2, -8);
                    SetDirectionLight2(2, -16);
                }
                else if (digGuide == 4)
                {
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-3, -0, -2), Quaternion.identity);
                } 
                else if (digGuide == 5)
                {
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-7, -3, -2), Quaternion.identity);
                }
                else if (digGuide == 6)
                {
                    // Once the player has clicked, dig step 6 shows dialog 8 instead and keeps the
                    // other tools enabled.
                    if (Diamond_core.GetHasClickGuide())
                    {
                        guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[8 + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-9, -1, -2), Quaternion.identity);
                    }
                    else
                    {
                        DisableToolButtonGuide();
                        guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-9, -1, -2), Quaternion.identity);
                        fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(-9, -10, -2), Quaternion.identity);
                        EnableOneButtonGuide(4);
                        SetDirectionLight(-8, -10);
                    }
                }
                else if (digGuide == 7)
                {
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-2, -27, -2), Quaternion.identity);
                    // Moving a spotlight up 100 units takes it out of view.
                    mySpotLight.transform.Translate(new Vector3(0, 100, 0));
                    EnableToolButtonGuide();
                    SetDirectionLightIntensity(1f);
                }
                else
                {
                    // Dig steps 2 and 3 share the default dialog position; step 2 also hides the
                    // second spotlight.
                    if (digGuide == 2)
                    {
                        mySpotLight2.transform.Translate(new Vector3(0, 100, 0));
                    }
                    guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(14, -4, -2), Quaternion.identity);
                }
            }
            else if (monsterGuide != -1)
            {
                // Monster steps place the dialog by step; steps with no fixed place go near the
                // first arrow cell from the core.
                if (monsterGuide == 0)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(15, -11, -2), Quaternion.identity);
                    SetDirectionLight(16, -20);
                }
                else if (monsterGuide == 1)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(4, -20, -2), Quaternion.identity);
                    SetDirectionLight(20, -24);
                }
                else if (monsterGuide == 2)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(22, -14, -2), Quaternion.identity);

                }
                else if (monsterGuide == 3 || monsterGuide == 5 || monsterGuide == 7)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(10, -6, -2), Quaternion.identity);
                    SetDirectionLight(-4, -6);
                }
                else if (monsterGuide == 4 || monsterGuide == 10)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(14, -10, -2), Quaternion.identity);
                    SetDirectionLight(14, -10);
                }
                else if (monsterGuide == 11)
                {
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(14, -10, -2), Quaternion.identity);
                    fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(32, -10, -2), Quaternion.identity);
                    fingerGuide.transform.Rotate(new Vector3(0,0,90));
                    SetDirectionLight(34, -10);
                    BroadcastMessage("SetTool",2);
                    DisableToolButtonGuide();
                    EnableOneButtonGuide(2);
                }
                else
                {
                    // The dialog goes 6 units left and 5 units up from the arrow cell, whose world
                    // position is (column*4, -line*4).
                    guideDialog = (GameObject)Instantiate(MonsterGuideArrayPrefab[monsterGuide + MonsterGuideArrayPrefab.Length / 2 * language], new Vector3(Diamond_core.columnArrow1 * 4 - 6, -Diamond_core.lineArrow1 * 4 + 5, -2), Quaternion.identity);
                    SetDirectionLight(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4);
                }
                if (monsterGuide == 7)
                {
                    DisableToolButtonGuide();
                    fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(-5, -4, -2), Quaternion.identity);
                }
            }
            else if (bossGuide >= 0 && bossGuide < 2)
            {
                // Only boss steps 0 and 1 have dialogs; step 2 is handled above.
                guideDialog = (GameObject)Instantiate(BossGuideArrayPrefab[bossGuide + BossGuideArrayPrefab.Length / 2 * language], new Vector3(14, -9, -2), Quaternion.identity);
                SetDirectionLight(16, -4);
            }
            // Arrows need both arrow lines set. Cells on one line get a horizontal arrow at the
            // first cell; otherwise it is turned 90 degrees and placed 4 units lower, between the
            // two lines.
            if (Diamond_core.lineArrow1 >= 0 && Diamond_core.lineArrow2 >= 0)
            {
                if (Diamond_core.lineArrow1 == Diamond_core.lineArrow2)
                {
                    arrow = (GameObject)Instantiate(ArrowPrefab, new Vector3(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4, -2), Quaternion.identity);
                }
                else
                {
                    arrow = (GameObject)Instantiate(ArrowPrefab, new Vector3(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4 - 4, -2), Quaternion.identity);
                    arrow.transform.Rotate(new Vector3(0, 0, 90));
                }
            }
            //文字停留时间
            if (digGuide > 0)
            {
                // Dialog timing per dig step: steps 3 and 7 are short. Step 2 also moves its
                // dialog, relights the board and enables the tools.
                if (digGuide == 3 || digGuide == 7)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().shortTime = true;
                }
                else
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().shortTime = false;
                }
                // digGuide > 0 here, so dig step 0 keeps the prefab's default timing and move.
                if (digGuide == 2)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().move = true;
                    SetDirectionLightIntensity(1f);
                    mySpotLight.transform.Translate(new Vector3(0, 100, 0));
                    EnableToolButtonGuide();
                }
                else
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().move = false;
                }
                // Dig steps 4 and 5 limit the player to one tool button (5 or 3) with a finger and
                // a spotlight, until the core reports a click.
                if (digGuide == 4)
                {
                    DisableToolButtonGuide();
                    if(!Diamond_core.GetHasClickGuide())
                    {
                        EnableOneButtonGuide(5);
                        fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(-13, -7, -2), Quaternion.identity);
                        SetDirectionLight(-13, -8);
                    }
                }
                else if (digGuide == 5)
                {
                    DisableToolButtonGuide();
                    if(!Diamond_core.GetHasClickGuide())
                    {
                        EnableOneButtonGuide(3);
                        fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(-17, -10, -2), Quaternion.identity);
                        SetDirectionLight(-18, -10);
                    }
                }
            }
            else if (monsterGuide > 0)
            {
                // Monster step 0 never reaches this branch; of the steps that do, 2, 7 and 11 use
                // long timing and the others short timing.
                if (monsterGuide == 0 || monsterGuide == 2 || monsterGuide == 11 || monsterGuide == 7)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().shortTime = false;
                }
                else
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().shortTime = true;
                }
                if (monsterGuide == 4)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().move = true;
                    SetDirectionLightIntensity(1f);
                    EnableToolButtonGuide();
                }
            }
            else if (bossGuide > 0)
            {
                if (bossGuide == 0)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().shortTime = false;
                }
                else if (bossGuide == 1)
                {
                    guideDialog.GetComponent<GuideDialogCtrl>().kill4Second = true;
                }
            }
        }
        // Offers to replay the guide: a dialog slides down, all buttons are disabled and the game
        // pauses until ReplayGuide runs.
        if (Diamond_core.GetIsShowGuideAgain())
        {
            GameObject dialog = (GameObject)Instantiate(DialogPrefab);
            dialog.transform.localPosition = new Vector3(8, 5, -5);
            dialog.GetComponent<Dialog>().Target = new Vector3(8, 5, -5);
            // The dialog starts at y 5 and moves to y -12.
            dialog.GetComponent<ObjectMove>().AddTarger(new Vector3(8, -12, -5));
            if (Diamond_core.digGuide > 0)
            {
                dialog.GetComponent<Dialog>().Text = StringTable.digGuideAgain[language, 0];
            }
            else if (Diamond_core.monsterGuide > 1)
            {
                dialog.GetComponent<Dialog>().Text = StringTable.monsterGuideAgain[language, 0];
            }
            // Cancel calls ReplayGuide on this object.
            dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            dialog.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            dialog.GetComponent<Dialog>().Metoth_Cancel = "ReplayGuide";
            dialog.transform.localScale = new Vector3(5, 5, 1);
            BroadcastMessage("DisableButton");
            pausegame = true;
        }
        // The guide finger is replaced at the first arrow cell and the spotlight moves there.
        if (Diamond_core.GetShowGuideFinger())
        {
            if (fingerGuide != null)
            {
                fingerGuide.GetComponent<FingerCtrl>().KillMe();
            }
            fingerGuide = (GameObject)Instantiate(FingerGuidePrefab, new Vector3(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4, -2), Quaternion.identity);
            SetDirectionLight(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4);
        }
        if (Diamond_core.GetHiddenGuideArrow())
        {
            if (arrow != null)
            {
                arrow.GetComponent<ArrowCtrl>().KillMe();
            }
        }
        // Replaces the finger and dialog with the current dig step's dialog at (-4, -27), relights
        // the board and enables the tools.
        if (Diamond_core.GetChangeGuideWord())
        {
            if (fingerGuide != null)
            {
                fingerGuide.GetComponent<FingerCtrl>().KillMe();
            }
            if (guideDialog != null)
            {
                guideDialog.GetComponent<GuideDialogCtrl>().KillMe();
                // The new dialog is spawned only when an old one existed; otherwise only the
                // finger is removed.
                guideDialog = (GameObject)Instantiate(DigGuideArrayPrefab[digGuide + DigGuideArrayPrefab.Length / 2 * language], new Vector3(-4, -27, -2), Quaternion.identity);
            }
            SetDirectionLightIntensity(1f);
            EnableToolButtonGuide();
        }
        // Redraws the arrow with the same rules as on a step change and moves the spotlight to the
        // first arrow cell.
        if (Diamond_core.GetShowGuideArrow())
        {
            if (arrow != null)
            {
                arrow.GetComponent<ArrowCtrl>().KillMe();
            }
            if (fingerGuide != null)
            {
                fingerGuide.GetComponent<FingerCtrl>().KillMe();
            }
            if (Diamond_core.lineArrow1 >= 0 && Diamond_core.lineArrow2 >= 0)
            {
                if (Diamond_core.lineArrow1 == Diamond_core.lineArrow2)
                {
                    arrow = (GameObject)Instantiate(ArrowPrefab, new Vector3(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4, -2), Quaternion.identity);
                }
                else
                {
                    arrow = (GameObject)Instantiate(ArrowPrefab, new Vector3(Diamond_core.columnArrow1 * 4, -Diamond_core.lineArrow1 * 4 - 4, -2), Quaternion.identity);
                    arrow.transform.Rotate(new Vector3(0, 0, 90));
                }
                SetDirectionLight(Diamond_core.columnArrow1*4, -Diamond_core.lineArrow1*4);
            }
        }
    }
    /// <summary>
    /// Points the spotlight at (x, y) in front of the board and darkens the main light; dig step 4
    /// gets range 100, every other step 50.
    /// </summary>
    void SetDirectionLight(int x, int y)
    {
        mySpotLight.transform.position = new Vector3(x, y, -3);
        mySpotLight.GetComponentInChildren<Light>().spotAngle = 160;
        SetDirectionLightIntensity(0f);
        if (Diamond_core.digGuide == 4)
        {
            mySpotLight.GetComponentInChildren<Light>().range = 100;
        }
        else
        {
            mySpotLight.GetComponentInChildren<Light>().range = 50;
        }
    }
    /// <summary>
    /// Second spotlight: narrower at 120 degrees and brighter at intensity 2; it does not change
    /// the main light.
    /// </summary>
    void SetDirectionLight2(int x, int y)
    {
        mySpotLight2.transform.position = new Vector3(x, y, -3);
        mySpotLight2.GetComponentInChildren<Light>().spotAngle = 120;
        mySpotLight2.GetComponentInChildren<Light>().intensity = 2;
    }
    /// <summary>
    /// Intensity 1 moves the spotlight 100 units up, out of view. Because Translate is relative,
    /// each call with 1 moves it further. The status texts become opaque at 1 and 80% transparent
    /// otherwise.
    /// </summary>
    void SetDirectionLightIntensity(float intensity)
    {
        if (intensity == 1)
            mySpotLight.transform.Translate(new Vector3(0, 100, 0));
        DirectionalLight.intensity = intensity;
        if (intensity == 1)
        {
            // All texts before the last are yellow, and entry 7 is red.
            for (int i = 0; i < TextArray.Length - 1; i++)
            {
                TextArray[i].renderer.material.color = new Color(1, 1, 0, 1);
            }
            TextArray[7].renderer.material.color = new Color(1, 0, 0, 1);
        }
        else
        {
            for (int i = 0; i < TextArray.Length - 1; i++)
            {
                TextArray[i].renderer.material.color = new Color(1, 1, 0, 0.2f);
            }
            TextArray[7].renderer.material.color = new Color(1, 0, 0, 0.2f);
        }
    }
    /// <summary>
    /// Cancel handler of the replay dialog: re-enables the buttons and unpauses.
    /// </summary>
    void ReplayGuide()
    {
        BroadcastMessage("EnableButton");
        pausegame = false;
    }
    /// <summary>
    /// Shows or hides the banner ad through the Android plugin when the core flags it; both flags
    /// may act in one frame, in that order.
    /// </summary>
    void ShowAd()
    {
        if(Diamond_core.GetIsShowAd())
        {
            AndroidPlugin.ShowHideAdBanner(true,true);
        }
        if(Diamond_core.GetIsHiddenAd())
        {
            AndroidPlugin.ShowHideAdBanner(false,true);
        }
    }
    /// <summary>
    /// Enables every tool button and marks all six guide flags true.
    /// </summary>
    void EnableToolButtonGuide()
    {
        BroadcastMessage("EnableToolButton");
        for (int i = 0; i < guideButtonFlag.Length; i++)
        {
            guideButtonFlag[i] = true;
        }
    }
    /// <summary>
    /// Disables every tool button and marks all six guide flags false.
    /// </summary>
    void DisableToolButtonGuide()
    {
        BroadcastMessage("DisableToolButton");
        for (int i = 0; i < guideButtonFlag.Length; i++)
        {
            guideButtonFlag[i] = false;
        }
    }
    /// <summary>
    /// Enables one tool button; index must be below 6 to fit guideButtonFlag.
    /// </summary>
    void EnableOneButtonGuide(int index)
    {
        BroadcastMessage("EnableOneButton", index);
        guideButtonFlag[index] = true;
    }
    /// <summary>
    /// Removes any guide dialog, arrow and finger when the stage ends during a guide.
    /// </summary>
    void GuideFinish()
    {
        if (Diamond_core.isGuideing)
        {
            if (guideDialog != null)
            {
                guideDialog.GetComponent<GuideDialogCtrl>().KillMe();
            }
            if (arrow != null)
            {
                arrow.GetComponent<ArrowCtrl>().KillMe();
            }
            if (fingerGuide != null)
            {
                fingerGuide.GetComponent<FingerCtrl>().KillMe();
            }
        }
    }
}
