/*
 * Sets up and runs one round in which three NPCs picked at random from a crowd are the player's
 * targets, then scores the round. Start builds the crowd from spawn points, removes two bouncers,
 * enables weapon spawns and locks the player's controls for a two-second intro. At the same time
 * AssignCoroutine finishes the crowd over about 1.5 seconds and fills the three target photos from
 * vipList. Update alternates Calm and Loud phases on timers, moves the detection meter, flashes
 * the ambient light and ends the round when detection fills. KillNpc, GameOver and GameExit share
 * gameMode, the kill counters and the NPC lists, and other classes reach them through the static
 * Instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Backing field of the singleton. It holds the first GameManager whose Awake ran; any later
    /// copy destroys its own GameObject and leaves this untouched.
    /// </summary>
    private static GameManager _instance;
    public static GameManager Instance { get { return _instance; } }

    /// <summary>
    /// Round phases. Update flips between Calm and Loud when their timers run out. Only
    /// GameOverCoroutine sets Over, and this class has no path back out of it, so Over freezes
    /// detection and the phase logic until the scene reloads.
    /// </summary>
    public enum GameMode
    {
        Calm,
        Loud,
        Over
    }

    /// <summary>
    /// Read each frame by Update to pick the phase branch, and by KillNpc, where any kill while
    /// Calm ends the game.
    /// </summary>
    public GameMode gameMode;

    /// <summary>
    /// The direct children of this transform are the spawn points. Each one that survives selection
    /// must hold an NPC with an NpcManager as its child 0, because AssignCoroutine reads
    /// GetChild(0) without checking.
    /// </summary>
    public Transform spawnParent;
    /// <summary>
    /// Starts as every spawn child; AssignCoroutine moves activeSpawns of them out, destroys the
    /// rest and empties it again.
    /// </summary>
    [HideInInspector]
    public List<GameObject> unactiveSpawnPoits = new List<GameObject>();
    /// <summary>
    /// Number of spawn points that keep their NPC. It must not exceed the child count of
    /// spawnParent, or the random pick draws from an empty list and the index throws. It must also
    /// be at least vipCount, so there are enough points to draw the VIPs from.
    /// </summary>
    public int activeSpawns;
    /// <summary>
    /// Working list between the selection steps: filled with the surviving spawn points, shrunk as
    /// VIPs are drawn, then emptied once the rest become ordinary people.
    /// </summary>
    [HideInInspector]
    public List<GameObject> activeSpawnPoints = new List<GameObject>();
    /// <summary>
    /// How many surviving NPCs become VIPs. AssignCoroutine and KillNpc index vipList at 0, 1 and
    /// 2, so values under three break the target photos and the kill check.
    /// </summary>
    public int vipCount;
    /// <summary>
    /// NPC objects, not spawn points. Entries are appended, so vipList[0], [1] and [2] are the
    /// first three VIPs drawn only when the list starts empty; those three drive target photos 1 to
    /// 3 and the VIP checks in KillNpc.
    /// </summary>
    public List<GameObject> vipList;
    /// <summary>
    /// Every non-VIP surviving NPC. Along with vipList it is the set told to dance, stop dancing,
    /// face the player and follow the player.
    /// </summary>
    public List<GameObject> peopleList;

    /// <summary>
    /// Kill slots filled in call order by KillNpc, whoever the NPC is. The first null slot takes
    /// the next kill, so a slot assigned in the Inspector is skipped.
    /// </summary>
    public GameObject victim1;
    public GameObject victim2;
    public GameObject victim3;

    /// <summary>
    /// Palette for accessories. ChangeRandomColor draws an index into this list for every piece, so
    /// it must not be empty.
    /// </summary>
    [Space(10)]
    public List<Material> colorMaterials;
    /// <summary>
    /// Range for how many accessory pieces each NPC gets. Unity's integer Random.Range excludes the
    /// upper bound, so an NPC gets between minProps and maxProps minus one pieces, or exactly
    /// minProps when the two are equal.
    /// </summary>
    public int minProps;
    public int maxProps;

    public TextMeshPro targetDescription;
    public GameObject gameOverText;
    /// <summary>
    /// Full-screen overlay. Its alpha fades down during the intro and is pushed to opaque at game
    /// over.
    /// </summary>
    public Image fade;

    /// <summary>
    /// Length in seconds of each Calm phase. Update counts currentCalmTimer down from this and
    /// refills it when it switches to Loud.
    /// </summary>
    public float calmTimer = 10;
    public float currentCalmTimer;
    /// <summary>
    /// Length in seconds of each Loud phase, counted down in currentLoudTimer the same way. With
    /// the default 10 and detection rising at 5 per second, a player who stands still through a
    /// whole Loud phase from an empty meter reaches the 50 limit right at its end.
    /// </summary>
    public float loudTimer = 10;
    public float currentLoudTimer;

    /// <summary>
    /// Set by KillNpc when the NPC killed during a non-Calm phase is vipList[0], [1] or [2]
    /// respectively.
    /// </summary>
    public bool target1Killed;
    public bool target2Killed;
    public bool target3Killed;
    public GameObject exitLogo_ui;
    /// <summary>
    /// Target icons. KillNpc swaps each one to targetKilled and hides its first child, taking them
    /// in kill order and not by which VIP died.
    /// </summary>
    public Image target1_ui;
    public Image target2_ui;
    public Image target3_ui;
    public Sprite targetAlive;
    public Sprite targetKilled;

    /// <summary>
    /// The slider mirrors detection. Its value is only written while detection is still moving, so
    /// it keeps the last written number once the meter stops.
    /// </summary>
    public Slider detectionBar;
    public Image fill;
    public Color calmColor;
    public Color loudColor;
    public Color overColor;
    /// <summary>
    /// Suspicion meter. Calm drains it at 1.5 per second. Loud drains it at 8 per second while the
    /// player dances and otherwise raises it at 5 per second once gameStarted is set. A value of 50
    /// or more in a Loud frame where the player is not dancing calls GameOver.
    /// </summary>
    public float detection;

    /// <summary>
    /// Nine layered images form target photo 1. ParseTarget_1 sets their sprites by the target's
    /// gender and tints the piece layers the target owns; the silhouette layer is never tinted.
    /// </summary>
    [Space(10)]
    public Image photo_1_Silhouette;
    public Image photo_1_Hair;
    public Image photo_1_Glasses;
    public Image photo_1_Face;
    public Image photo_1_Neck;
    public Image photo_1_Pin;
    public Image photo_1_Wrist;
    public Image photo_1_Belt;
    public Image photo_1_Shoes;

    [Space(10)]
    public Image photo_2_Silhouette;
    public Image photo_2_Hair;
    public Image photo_2_Glasses;
    public Image photo_2_Face;
    public Image photo_2_Neck;
    public Image photo_2_Pin;
    public Image photo_2_Wrist;
    public Image photo_2_Belt;
    public Image photo_2_Shoes;

    [Space(10)]
    public Image photo_3_Silhouette;
    public Image photo_3_Hair;
    public Image photo_3_Glasses;
    public Image photo_3_Face;
    public Image photo_3_Neck;
    public Image photo_3_Pin;
    public Image photo_3_Wrist;
    public Image photo_3_Belt;
    public Image photo_3_Shoes;

    [Space(10)]
    public Sprite photo_Male_Silhouette;
    public Sprite photo_Female_Silhoette;

    public Sprite photo_Male_Hair;
    public Sprite photo_Female_Hair;

    public Sprite photo_Male_Glasses;
    public Sprite photo_Female_Glasses;

    public Sprite photo_Male_Face;
    public Sprite photo_Female_Face;

    public Sprite photo_Male_Neck;
    public Sprite photo_Female_Neck;

    public Sprite photo_Male_Pin;
    public Sprite photo_Female_Pin;

    public Sprite photo_Male_Wrist;
    public Sprite photo_Female_Wrist;

    public Sprite photo_Male_Belt;
    public Sprite photo_Female_Belt;

    public Sprite photo_Male_Shoes;
    public Sprite photo_Female_Shoes;

    /// <summary>
    /// Used for the Orange and Violet colour values in the photo tints. Red, Green, Blue, Yellow
    /// and Cyan use Unity's built-in Color constants instead.
    /// </summary>
    public Color colorOrange;
    public Color colorViolet;

    /// <summary>
    /// True from the start of the intro until the fade image's alpha reaches zero. While set,
    /// Update lowers that alpha by a tenth per second, so a fully opaque overlay clears in about
    /// ten seconds.
    /// </summary>
    private bool fading;

    /// <summary>
    /// How many distinct weapon categories get one spawn enabled at Start. Categories are drawn
    /// without repetition from the six names, so values above six run out of categories and throw.
    /// </summary>
    public int differentWeapons = 3;
    /// <summary>
    /// One list of candidate spawn objects per category. Only the lists of drawn categories are
    /// used, and each of those must be non-empty because its index is drawn from its own Count.
    /// </summary>
    public List<GameObject> knifeSpawns;
    public List<GameObject> syringerSpawns;
    public List<GameObject> billardSpawns;
    public List<GameObject> pencilSpawns;
    public List<GameObject> katanaSpawns;
    public List<GameObject> bananaSpawns;
    /// <summary>
    /// Category names that GenerateWeapons matches in its switch. Drawn names are removed, so after
    /// Start only the categories not chosen remain here.
    /// </summary>
    private List<string> weaponCategories = new List<string> { "knife", "syringer", "billard", "pencil", "katana", "banana" };

    /// <summary>
    /// Set to true after the third kill slot is filled; this class only writes it.
    /// </summary>
    public bool canEnd;
    /// <summary>
    /// Seconds of play, counted by Update only while timeRunning is true, that is from the end of
    /// the two-second intro until GameExit. GameExitCoroutine turns it into the rating and the
    /// clock text.
    /// </summary>
    public float timeValue;
    /// <summary>
    /// VIP kills during non-Calm phases. The rating switch covers values 0 to 3.
    /// </summary>
    public int targetsKilled;
    /// <summary>
    /// Every call to KillNpc adds one, VIP or not. The fourth call ends the game.
    /// </summary>
    public int peopleKilled;
    public string ratingValue = "";
    public TextMeshProUGUI timeText;
    public TextMeshProUGUI targetsText;
    public TextMeshProUGUI ratingText;
    public GameObject exitResultObj;
    /// <summary>
    /// Gates the round clock. StartGameCoroutine sets it after the intro and GameExitCoroutine
    /// clears it.
    /// </summary>
    private bool timeRunning;

    /// <summary>
    /// Candidate bouncers. ClearBouncers destroys two of them at Start, so it needs at least two
    /// entries, and the first pick only looks at the first two.
    /// </summary>
    public List<GameObject> boucerList;

    /// <summary>
    /// Until this is true, Loud phases never raise detection, though dancing still lowers it.
    /// </summary>
    public bool gameStarted;

    /// <summary>
    /// While true, Update alternates the scene's ambient light every lightTimer seconds. Loud turns
    /// it on; the switch back to Calm and GameOverCoroutine turn it off and restore ambientOn.
    /// </summary>
    public bool lightFlash;
    public float lightTimer;
    public float currentLightTimer;

    /// <summary>
    /// Which of the two ambient colours the flash showed last. Each flip inverts it first and then
    /// applies the matching colour. It is not reset when flashing stops, so the next Loud phase
    /// resumes from whatever state was left.
    /// </summary>
    private bool ambientColorOn = true;
    /// <summary>
    /// The Inspector value is replaced in Start by the scene's current ambient light, so every
    /// restore returns the scene to the lighting it began with.
    /// </summary>
    [ColorUsage(true, true)]
    public Color ambientOn;
    /// <summary>
    /// The colour shown on the off beats of the flash.
    /// </summary>
    [ColorUsage(true, true)]
    public Color ambientOff;

    // Ojos
    public Image eyeImage;
    /// <summary>
    /// Eye icon states: Calm and Over show eyeOpen, Loud shows eyeClosed.
    /// </summary>
    public Sprite eyeClosed;
    public Sprite eyeOpen;

    private void Awake()
    {
        // The first instance to wake keeps the slot. Any other copy, such as one from a reloaded
        // scene while an earlier one still exists, destroys its whole GameObject.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Generate population
        PopulateSpawnPoints();

        // Destroy 2 bouncers
        ClearBouncers();

        // Generate objects to kill people
        GenerateWeapons();

        // All three countdowns start full. Only currentLightTimer keeps counting between phases,
        // because its timer is reset after each flip and not when flashing stops.
        currentCalmTimer = calmTimer;
        currentLoudTimer = loudTimer;
        currentLightTimer = lightTimer;
        // Captured after PopulateSpawnPoints, ClearBouncers and GenerateWeapons, none of which
        // touch lighting, so it is the scene's lighting before any flash.
        ambientOn = RenderSettings.ambientLight;

        // StartCoroutine runs the intro up to its first yield at once, so the controls are locked
        // and fading is set before the first Update of this object.
        StartCoroutine(StartGameCoroutine());
    }

    /// <summary>
    /// Holds the player still for two seconds, then unlocks look, move, crouch and zoom and starts
    /// the round clock. The fade started here keeps running on its own in Update for about ten
    /// seconds.
    /// </summary>
    private IEnumerator StartGameCoroutine()
    {
        PlayerController.Instance.canLook = false;
        PlayerController.Instance.canMove = false;
        PlayerController.Instance.canCrouch = false;
        PlayerController.Instance.canZoom = false;

        fading = true;

        yield return new WaitForSeconds(2);

        // Re-enables all four controls together. GameExitCoroutine turns off the same four, so a
        // new control flag must be added to both places.
        PlayerController.Instance.canLook = true;
        PlayerController.Instance.canMove = true;
        PlayerController.Instance.canCrouch = true;
        PlayerController.Instance.canZoom = true;
        timeRunning = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame in order: quit check, round clock, intro fade, then the branch for the
        // current phase, and last the light flash, which runs in any phase while lightFlash is
        // set.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (timeRunning)
        {
            // Time.deltaTime is the length of the last frame, so the sum is wall time in seconds
            // while the clock runs.
            timeValue += Time.deltaTime;
        }

        if (fading)
        {
            Color c = fade.color;
            // The new alpha is built from the current one, so a fade image that starts at alpha 1
            // reaches zero in about ten seconds, for example 1 minus 0.1 per second.
            float a = fade.color.a - Time.deltaTime / 10;
            c = new Color(c.r, c.g, c.b, a);
            fade.color = c;
            // Stops once alpha is at or below zero. The last step can land slightly under zero,
            // which draws the same as fully clear.
            if (c.a <= 0)
            {
                fading = false;
            }
        }

        if (gameMode == GameMode.Calm)
        {
            // The bar colour is written every frame of the phase, so Calm, Loud and Over colours
            // take effect on the first frame of each.
            fill.color = calmColor;

            // Descender barra de detecion
            if (detection > 0)
            {
                // The check runs before the subtraction, so detection can end a little below zero,
                // for example 0.01 minus one frame's 0.025. The bar is then left showing that last
                // small negative value.
                detection -= Time.deltaTime * 1.5f;
                detectionBar.value = detection;
            }

            // Temporizador calmado
            if (currentCalmTimer > 0)
            {
                // Counts down in seconds. The switch happens on the first frame the timer is at or
                // below zero, not on the frame it crosses.
                currentCalmTimer -= Time.deltaTime;
            }
            else
            {
                // Entering Loud: close the eye, start the light flash, switch to loud music and
                // make every NPC dance. The calm timer is then refilled for the next Calm phase.
                gameMode = GameMode.Loud;// Cambiar de estado

                // Cambiar ojo
                eyeImage.sprite = eyeClosed;

                // Encender flash de luz
                lightFlash = true;

                // Musica nervios
                if (PlayerController.Instance.inBathroom)
                {
                    // The bathroom variant is chosen from the player's location at the moment of
                    // switching only, not afterwards.
                    AudioManager.Instance.Start_LoudBathroom();
                }
                else
                {
                    AudioManager.Instance.Start_Loud();
                }

                // Bailar
                foreach (GameObject npcObj in peopleList)
                {
                    // GetComponent is called on every NPC without a check, so every object in
                    // peopleList and vipList must carry an NpcManager.
                    npcObj.GetComponent<NpcManager>().NpcDance(true);
                }

                // VIPs dance too, so during Loud a dancing VIP looks no different from the rest of
                // the crowd.
                foreach (GameObject npcObj in vipList)
                {
                    npcObj.GetComponent<NpcManager>().NpcDance(true);
                }

                currentCalmTimer = calmTimer;
            }
        }
        else if (gameMode == GameMode.Loud)
        {
            fill.color = loudColor;

            // While dancing, detection drains fast at 8 per second; three seconds of dancing
            // removes 24 points.
            if (PlayerController.Instance.isDancing)
            {
                if (detection > 0)
                {
                    detection -= Time.deltaTime * 8f;
                    detectionBar.value = detection;
                }
            }
            else
            {
                // Detection only climbs while under 50. With gameStarted set it rises 5 per
                // second, so an empty meter reaches 50 after 10 seconds of not dancing. Before
                // gameStarted it stays put but the bar is still refreshed.
                if (detection < 50)
                {
                    if (gameStarted)
                    {
                        detection += Time.deltaTime * 5f;
                    }
                    detectionBar.value = detection;
                }
                else
                {
                    // GameOverCoroutine sets gameMode to Over before its first yield, so on the
                    // next frame this branch no longer runs and GameOver is not started again.
                    GameOver(null);
                }
            }

            // Temporizador tenso
            if (currentLoudTimer > 0)
            {
                currentLoudTimer -= Time.deltaTime;
            }
            else
            {
                // Leaving Loud reverses every change made on entry: the eye opens, the flash
                // stops, the ambient light returns to the captured scene colour, calm music starts
                // and all NPCs stop dancing.
                gameMode = GameMode.Calm;
                eyeImage.sprite = eyeOpen;
                // Apagar flash de luz
                lightFlash = false;

                // Apagar ligthing
                RenderSettings.ambientLight = ambientOn;

                // Musica calmada
                if (PlayerController.Instance.inBathroom)
                {
                    AudioManager.Instance.Start_ChillBathroom();
                }
                else
                {
                    AudioManager.Instance.Start_Chill();
                }

                // Parar de bailar
                foreach (GameObject npcObj in peopleList)
                {
                    npcObj.GetComponent<NpcManager>().NpcDance(false);
                }

                foreach (GameObject npcObj in vipList)
                {
                    npcObj.GetComponent<NpcManager>().NpcDance(false);
                }

                // Refilled only here, so each Loud phase lasts the full loudTimer. Detection is
                // not reset between phases.
                currentLoudTimer = loudTimer;
            }
        }

        if (lightFlash)
        {
            // Toggles once per lightTimer seconds. With lightTimer 0.25 the ambient light changes
            // colour four times a second while flashing.
            if (currentLightTimer > 0)
            {
                currentLightTimer -= Time.deltaTime;
            }
            else
            {
                // The flag is inverted first, so the first flip after start, with the flag true,
                // switches to ambientOff.
                ambientColorOn = !ambientColorOn;

                if (ambientColorOn)
                {
                    RenderSettings.ambientLight = ambientOn;
                }
                else
                {
                    RenderSettings.ambientLight = ambientOff;
                }

                currentLightTimer = lightTimer;
            }
        }
    }

    /// <summary>
    /// Collects the spawn points, then starts the coroutine that selects them. The coroutine's
    /// first stage, choosing and destroying spawn points, runs at once inside Start; VIPs, people
    /// and photos follow at half-second steps.
    /// </summary>
    private void PopulateSpawnPoints()
    {
        // Enumerating a Transform yields only its direct children, so nested objects are not spawn
        // points.
        foreach (Transform spawn in spawnParent)
        {
            unactiveSpawnPoits.Add(spawn.gameObject);
        }

        StartCoroutine(AssignCoroutine());
    }

    /// <summary>
    /// Removes two bouncers. The first comes from index 0 or 1, since the integer range excludes 2;
    /// the second comes from whatever remains. For example, with [A, B, C, D], a first pick of 1
    /// removes B, leaving [A, C, D], and a second pick of 2 removes D, leaving [A, C].
    /// </summary>
    private void ClearBouncers()
    {
        int first = Random.Range(0, 2);
        Destroy(boucerList[first].gameObject);
        // The entry is removed right after Destroy so the second draw cannot pick the same object
        // again.
        boucerList.RemoveAt(first);

        int second = Random.Range(0, boucerList.Count);
        Destroy(boucerList[second].gameObject);
        boucerList.RemoveAt(second);
    }

    /// <summary>
    /// Draws differentWeapons distinct categories. For each one it enables one random spawn object
    /// from that category's list; objects not picked keep whatever active state they already had.
    /// </summary>
    private void GenerateWeapons()
    {
        for (int i = 0; i < differentWeapons; i++)
        {
            // The index is drawn from the shrinking list, so every category can be drawn at most
            // once per round.
            int rnd = Random.Range(0, weaponCategories.Count);
            string category = weaponCategories[rnd];
            Debug.Log(category);

            switch (category)
            {
                case "knife":
                    knifeSpawns[Random.Range(0, knifeSpawns.Count)].gameObject.SetActive(true);
                    break;
                case "syringer":
                    syringerSpawns[Random.Range(0, syringerSpawns.Count)].gameObject.SetActive(true);
                    break;
                case "billard":
                    billardSpawns[Random.Range(0, billardSpawns.Count)].gameObject.SetActive(true);
                    break;
                case "pencil":
                    pencilSpawns[Random.Range(0, pencilSpawns.Count)].gameObject.SetActive(true);
                    break;
                case "katana":
                    katanaSpawns[Random.Range(0, katanaSpawns.Count)].gameObject.SetActive(true);
                    break;
                case "banana":
                    bananaSpawns[Random.Range(0, bananaSpawns.Count)].gameObject.SetActive(true);
                    break;
            }

            // Removes by the drawn index after the switch, which is why the index is kept in rnd
            // and not looked up again.
            weaponCategories.RemoveAt(rnd);
        }
    }

    /// <summary>
    /// Builds the crowd in four stages separated by half-second waits: keep activeSpawns random
    /// spawn points and destroy the rest, draw vipCount VIPs, make the remaining NPCs ordinary
    /// people, and finally fill the three target photos. Anything that reads vipList or peopleList,
    /// such as Update's dance calls, sees them still filling during the first 1.5 seconds.
    /// </summary>
    private IEnumerator AssignCoroutine()
    {
        for (int i = 0; i < activeSpawns; i++)
        {
            // Drawing from the shrinking list means no spawn point is kept twice. Remove by
            // reference then takes it out of the candidates.
            int rnd = Random.Range(0, unactiveSpawnPoits.Count);

            GameObject spawn = unactiveSpawnPoits[rnd];

            activeSpawnPoints.Add(spawn);
            unactiveSpawnPoits.Remove(spawn);
        }

        // Every spawn point not kept is destroyed together with its NPC, so the crowd size equals
        // activeSpawns.
        foreach (GameObject spawn in unactiveSpawnPoits)
        {
            Destroy(spawn);
        }
        unactiveSpawnPoits.Clear();
        /////////////////////////////////////////////////////////////

        yield return new WaitForSeconds(.5f);
        // Unity destroys objects at the end of the frame, and this wait comes after the Destroy
        // calls, so the next stage runs after they are gone.
        Debug.Log("Spawns discriminated");
        /////////////////////////////////////////////////////////////
        for (int i = 0; i < vipCount; i++)
        {
            // A VIP's spawn point is removed after it is drawn, so the same NPC is never drawn
            // twice and what is left is exactly the ordinary crowd.
            int rnd = Random.Range(0, activeSpawnPoints.Count);

            GameObject vip = activeSpawnPoints[rnd];

            vipList.Add(vip.transform.GetChild(0).gameObject);
            // Props are assigned at selection time, VIPs first and then people, so every NPC gets
            // exactly one GenerateProps call.
            GenerateProps(vip.transform.GetChild(0).gameObject.GetComponent<NpcManager>());

            activeSpawnPoints.Remove(vip);
        }

        yield return new WaitForSeconds(.5f);
        Debug.Log("VIPs selected");
        /////////////////////////////////////////////////////////////
        foreach (GameObject spawn in activeSpawnPoints)
        {
            // Only child 0 of each remaining spawn point becomes a person.
            peopleList.Add(spawn.transform.GetChild(0).gameObject);
            GenerateProps(spawn.transform.GetChild(0).gameObject.GetComponent<NpcManager>());
        }
        // Emptied because every surviving spawn point now lives on as an entry in vipList or
        // peopleList.
        activeSpawnPoints.Clear();

        yield return new WaitForSeconds(.5f);
        Debug.Log("People selected");
        /////////////////////////////////////////////////////////////

        ParseTarget_1(vipList[0].GetComponent<NpcManager>());
        // Each photo reads the NPC's has-piece flags and colours, which GenerateProps set earlier
        // in this coroutine, so these calls must stay after both selection stages.
        ParseTarget_2(vipList[1].GetComponent<NpcManager>());
        ParseTarget_3(vipList[2].GetComponent<NpcManager>());
    }

    /// <summary>
    /// Gives an NPC a random number of accessory pieces, each with a random colour. Names move from
    /// unactivePieces to activePieces one by one. For example, with minProps 2 and maxProps 5 the
    /// NPC gets 2, 3 or 4 pieces.
    /// </summary>
    private void GenerateProps(NpcManager npc)
    {
        int rnd = Random.Range(minProps, maxProps);

        for (int i = 0; i < rnd; i++)
        {
            // Drawing from the shrinking list and then removing the drawn name means a piece is
            // never given twice. The count must not exceed the number of names, or the draw hits
            // an empty list.
            int random = Random.Range(0, npc.unactivePieces.Count);
            npc.activePieces.Add(npc.unactivePieces[random]);
            // The name is read before RemoveAt, because after removal the same index points to a
            // different piece.
            ChangeRandomColor(npc, npc.unactivePieces[random]);
            npc.unactivePieces.RemoveAt(random);
        }

        // Pieces not chosen are discarded, so unactivePieces ends empty and the NPC never receives
        // them later.
        npc.unactivePieces.Clear();
    }

    /// <summary>
    /// Applies one piece to an NPC: marks it owned and hands the chosen material and its palette
    /// index to the matching NpcManager change method with a male flag. Glasses, Face, Neck and Pin
    /// also switch on their object here; Hair, Wrist, Belt and Shoes do not.
    /// </summary>
    private void ChangeRandomColor(NpcManager npc, string pieceName)
    {
        // One index serves both the material and the number passed along, so both always refer to
        // the same palette entry.
        int randomColor = Random.Range(0, colorMaterials.Count);
        bool male = true;

        // Any gender value other than Male counts as not male, matching the male-or-else split in
        // the ParseTarget methods.
        if (npc.gender == NpcManager.Gender.Male)
        {
            male = true;
        }
        else
        {
            male = false;
        }
        // The eight names below are those of NpcManager.unactivePieces. Any other piece name would
        // be counted as active but get no colour or flag.
        switch (pieceName)
        {
            case "Hair":
                npc.hasHair = true;
                npc.ChangeHair(colorMaterials[randomColor], randomColor, male);
                break;
            case "Glasses":
                npc.hasGlasses = true;
                npc.glassesObject.SetActive(true);
                npc.ChangeGlasses(colorMaterials[randomColor], randomColor, male);
                break;
            case "Face":
                npc.hasFace = true;
                npc.faceObject.SetActive(true);
                npc.ChangeFace(colorMaterials[randomColor], randomColor, male);
                break;
            case "Neck":
                npc.hasNeck = true;
                npc.neckObject.SetActive(true);
                npc.ChangeNeck(colorMaterials[randomColor], randomColor, male);
                break;
            case "Pin":
                npc.hasPin = true;
                npc.pinObject.SetActive(true);
                npc.ChangePin(colorMaterials[randomColor], randomColor, male);
                break;
            case "Wrist":
                npc.hasWrist = true;
                npc.ChangeWrist(colorMaterials[randomColor], randomColor, male);
                break;
            case "Belt":
                npc.hasBelt = true;
                npc.ChangeBelt(colorMaterials[randomColor], randomColor, male);
                break;
            case "Shoes":
                npc.hasShoes = true;
                npc.ChangeShoes(colorMaterials[randomColor], randomColor, male);
                break;
        }
    }
    /// <summary>
    /// Registers a kill made by the player. Death runs first. The fourth kill of any kind ends the
    /// game. The first three fill victim slots 1 to 3 in order and mark the matching target icon,
    /// and the third also shows the exit logo and sets canEnd. A kill while Calm then ends the
    /// game, while a kill in any other phase, Over included, is checked against the three VIPs.
    /// </summary>
    public void KillNpc(GameObject npcObj)
    {
        // Matar npc seleccionado
        npcObj.gameObject.GetComponent<NpcManager>().Death();

        // Contar la cantidad de gente muerta
        peopleKilled++;
        // The counter counts every call, VIPs included. For example, killing two VIPs and one
        // bystander leaves peopleKilled at 3, and one more kill of anyone ends the game.
        if (peopleKilled > 3)
        {
            // Si has matado mas de 3 personas (exceptuando vips) pierdes
            GameOver(npcObj.GetComponent<NpcManager>());
        }
        else
        {
            // Si es tu primera muerte deseleccionar el target 1
            if (victim1 == null)
            {
                // The icon marked is chosen by kill order, so killing only bystanders still marks
                // target icons one by one.
                victim1 = npcObj;

                // Cambiar foto de sillueta a calavera
                target1_ui.sprite = targetKilled;
                // Hides the icon's first child to swap the photo for the killed sprite. The icon
                // must therefore have at least one child.
                target1_ui.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (victim2 == null)
            {
                victim2 = npcObj;

                // Cambiar foto de sillueta a calavera
                target2_ui.sprite = targetKilled;
                target2_ui.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                victim3 = npcObj;

                // Cambiar foto de sillueta a calavera
                target3_ui.sprite = targetKilled;
                target3_ui.transform.GetChild(0).gameObject.SetActive(false);

                // Activar logo de salida
                exitLogo_ui.SetActive(true);

                // Llamar al final del juego
                EndGame();
            }

            // The slot and icon updates above have already run, so a Calm-phase kill still marks
            // an icon before the game-over sequence starts.
            if (gameMode == GameMode.Calm)
            {
                GameOver(npcObj.GetComponent<NpcManager>());
            }
            else
            {
                // The three checks are separate ifs against fixed list positions. A VIP killed in
                // a second call, if that is possible, would set its flag again and add to
                // targetsKilled again.
                if (npcObj == vipList[0])
                {
                    Debug.Log("VIP 1 KILLED");
                    target1Killed = true;
                    targetsKilled++;
                }
                if (npcObj == vipList[1])
                {
                    Debug.Log("VIP 2 KILLED");
                    target2Killed = true;
                    targetsKilled++;
                }
                if (npcObj == vipList[2])
                {
                    Debug.Log("VIP 3 KILLED");
                    target3Killed = true;
                    targetsKilled++;
                }
            }
        }
    }
    /// <summary>
    /// Fills target photo 1 from one NPC. It chooses male or female sprites for all nine layers,
    /// then tints each owned piece's layer by that piece's colour. Layers for pieces the NPC lacks
    /// keep whatever colour the Image already had, and a colour value outside the seven cases also
    /// leaves the tint unchanged.
    /// </summary>
    private void ParseTarget_1(NpcManager npc)
    {
        // Silueta
        if (npc.gender == NpcManager.Gender.Male)
        {
            // All nine sprites are set even for pieces the NPC lacks, so the photo's layer stack
            // is the same shape for every target.
            photo_1_Silhouette.sprite = photo_Male_Silhouette;
            photo_1_Hair.sprite = photo_Male_Hair;
            photo_1_Glasses.sprite = photo_Male_Glasses;
            photo_1_Face.sprite = photo_Male_Face;
            photo_1_Neck.sprite = photo_Male_Neck;
            photo_1_Pin.sprite = photo_Male_Pin;
            photo_1_Wrist.sprite = photo_Male_Wrist;
            photo_1_Belt.sprite = photo_Male_Belt;
            photo_1_Shoes.sprite = photo_Male_Shoes;

            // Only owned pieces get a tint. For example, an NPC with red hair and no glasses shows
            // a red hair layer and leaves the glasses layer at its existing Image colour.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_1_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_1_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_1_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        // Orange has no Color constant in Unity, so it comes from the Inspector
                        // field. Violet below is handled the same way.
                        photo_1_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_1_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_1_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_1_Hair.color = colorViolet;
                        break;
                }
            }

            // Each piece uses its own colour enum from NpcManager, but every switch maps the seven
            // names to the same seven tints.
            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_1_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_1_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_1_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_1_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_1_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_1_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_1_Glasses.color = colorViolet;
                        break;
                }
            }

            // Face and the later layers follow the same pattern as hair and glasses: a has-piece
            // flag gates a seven-way colour switch.
            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_1_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_1_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_1_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_1_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_1_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_1_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_1_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_1_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_1_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_1_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_1_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_1_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_1_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_1_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_1_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_1_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_1_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_1_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_1_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_1_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_1_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_1_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_1_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_1_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_1_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_1_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_1_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_1_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_1_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_1_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_1_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_1_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_1_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_1_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_1_Belt.color = colorViolet;
                        break;
                }
            }

            // Shoes is the last of the eight pieces, matching the eight names handled in
            // ChangeRandomColor.
            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_1_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_1_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_1_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_1_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_1_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_1_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_1_Shoes.color = colorViolet;
                        break;
                }
            }
        }
        else
        {
            // The female branch is the male branch with the other sprite set; the colour logic is
            // line for line the same. Any change to one branch must be mirrored in the other and
            // in the other two photos.
            photo_1_Silhouette.sprite = photo_Female_Silhoette;
            photo_1_Hair.sprite = photo_Female_Hair;
            photo_1_Glasses.sprite = photo_Female_Glasses;
            photo_1_Face.sprite = photo_Female_Face;
            photo_1_Neck.sprite = photo_Female_Neck;
            photo_1_Pin.sprite = photo_Female_Pin;
            photo_1_Wrist.sprite = photo_Female_Wrist;
            photo_1_Belt.sprite = photo_Female_Belt;
            photo_1_Shoes.sprite = photo_Female_Shoes;

            // Same gated tints as the male branch, written to the same photo 1 layers.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_1_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_1_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_1_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        photo_1_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_1_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_1_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_1_Hair.color = colorViolet;
                        break;
                }
            }

            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_1_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_1_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_1_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_1_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_1_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_1_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_1_Glasses.color = colorViolet;
                        break;
                }
            }

            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_1_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_1_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_1_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_1_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_1_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_1_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_1_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_1_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_1_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_1_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_1_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_1_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_1_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_1_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_1_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_1_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_1_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_1_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_1_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_1_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_1_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_1_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_1_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_1_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_1_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_1_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_1_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_1_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_1_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_1_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_1_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_1_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_1_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_1_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_1_Belt.color = colorViolet;
                        break;
                }
            }

            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_1_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_1_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_1_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_1_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_1_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_1_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_1_Shoes.color = colorViolet;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Same procedure as ParseTarget_1 but writes to the photo_2 layers. It is called with
    /// vipList[1].
    /// </summary>
    private void ParseTarget_2(NpcManager npc)
    {
        // Silueta
        if (npc.gender == NpcManager.Gender.Male)
        {
            // Sprite choice depends only on gender, exactly as in photo 1.
            photo_2_Silhouette.sprite = photo_Male_Silhouette;
            photo_2_Hair.sprite = photo_Male_Hair;
            photo_2_Glasses.sprite = photo_Male_Glasses;
            photo_2_Face.sprite = photo_Male_Face;
            photo_2_Neck.sprite = photo_Male_Neck;
            photo_2_Pin.sprite = photo_Male_Pin;
            photo_2_Wrist.sprite = photo_Male_Wrist;
            photo_2_Belt.sprite = photo_Male_Belt;
            photo_2_Shoes.sprite = photo_Male_Shoes;

            // Tints are applied only for owned pieces; unowned layers keep their current Image
            // colour.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_2_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_2_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_2_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        photo_2_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_2_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_2_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_2_Hair.color = colorViolet;
                        break;
                }
            }

            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_2_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_2_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_2_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_2_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_2_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_2_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_2_Glasses.color = colorViolet;
                        break;
                }
            }

            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_2_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_2_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_2_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_2_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_2_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_2_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_2_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_2_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_2_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_2_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_2_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_2_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_2_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_2_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_2_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_2_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_2_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_2_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_2_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_2_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_2_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_2_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_2_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_2_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_2_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_2_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_2_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_2_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_2_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_2_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_2_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_2_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_2_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_2_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_2_Belt.color = colorViolet;
                        break;
                }
            }

            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_2_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_2_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_2_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_2_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_2_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_2_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_2_Shoes.color = colorViolet;
                        break;
                }
            }
        }
        else
        {
            // Female sprites for photo 2; the tint switches below match the male branch.
            photo_2_Silhouette.sprite = photo_Female_Silhoette;
            photo_2_Hair.sprite = photo_Female_Hair;
            photo_2_Glasses.sprite = photo_Female_Glasses;
            photo_2_Face.sprite = photo_Female_Face;
            photo_2_Neck.sprite = photo_Female_Neck;
            photo_2_Pin.sprite = photo_Female_Pin;
            photo_2_Wrist.sprite = photo_Female_Wrist;
            photo_2_Belt.sprite = photo_Female_Belt;
            photo_2_Shoes.sprite = photo_Female_Shoes;

            // Same hair tint mapping as every other photo.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_2_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_2_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_2_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        photo_2_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_2_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_2_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_2_Hair.color = colorViolet;
                        break;
                }
            }

            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_2_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_2_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_2_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_2_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_2_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_2_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_2_Glasses.color = colorViolet;
                        break;
                }
            }

            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_2_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_2_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_2_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_2_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_2_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_2_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_2_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_2_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_2_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_2_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_2_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_2_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_2_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_2_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_2_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_2_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_2_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_2_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_2_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_2_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_2_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_2_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_2_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_2_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_2_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_2_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_2_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_2_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_2_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_2_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_2_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_2_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_2_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_2_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_2_Belt.color = colorViolet;
                        break;
                }
            }

            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_2_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_2_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_2_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_2_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_2_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_2_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_2_Shoes.color = colorViolet;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Same procedure as ParseTarget_1 but writes to the photo_3 layers. It is called with
    /// vipList[2].
    /// </summary>
    private void ParseTarget_3(NpcManager npc)
    {
        // Silueta
        if (npc.gender == NpcManager.Gender.Male)
        {
            // Sprite choice depends only on gender, exactly as in photo 1.
            photo_3_Silhouette.sprite = photo_Male_Silhouette;
            photo_3_Hair.sprite = photo_Male_Hair;
            photo_3_Glasses.sprite = photo_Male_Glasses;
            photo_3_Face.sprite = photo_Male_Face;
            photo_3_Neck.sprite = photo_Male_Neck;
            photo_3_Pin.sprite = photo_Male_Pin;
            photo_3_Wrist.sprite = photo_Male_Wrist;
            photo_3_Belt.sprite = photo_Male_Belt;
            photo_3_Shoes.sprite = photo_Male_Shoes;

            // Tints are applied only for owned pieces; unowned layers keep their current Image
            // colour.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_3_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_3_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_3_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        photo_3_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_3_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_3_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_3_Hair.color = colorViolet;
                        break;
                }
            }

            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_3_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_3_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_3_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_3_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_3_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_3_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_3_Glasses.color = colorViolet;
                        break;
                }
            }

            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_3_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_3_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_3_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_3_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_3_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_3_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_3_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_3_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_3_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_3_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_3_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_3_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_3_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_3_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_3_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_3_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_3_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_3_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_3_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_3_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_3_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_3_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_3_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_3_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_3_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_3_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_3_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_3_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_3_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_3_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_3_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_3_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_3_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_3_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_3_Belt.color = colorViolet;
                        break;
                }
            }

            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_3_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_3_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_3_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_3_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_3_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_3_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_3_Shoes.color = colorViolet;
                        break;
                }
            }
        }
        else
        {
            // Female sprites for photo 3; the tint switches below match the male branch.
            photo_3_Silhouette.sprite = photo_Female_Silhoette;
            photo_3_Hair.sprite = photo_Female_Hair;
            photo_3_Glasses.sprite = photo_Female_Glasses;
            photo_3_Face.sprite = photo_Female_Face;
            photo_3_Neck.sprite = photo_Female_Neck;
            photo_3_Pin.sprite = photo_Female_Pin;
            photo_3_Wrist.sprite = photo_Female_Wrist;
            photo_3_Belt.sprite = photo_Female_Belt;
            photo_3_Shoes.sprite = photo_Female_Shoes;

            // Same hair tint mapping as every other photo.
            if (npc.hasHair)
            {
                switch (npc.hairColor)
                {
                    case NpcManager.HairColor.Red:
                        photo_3_Hair.color = Color.red;
                        break;
                    case NpcManager.HairColor.Green:
                        photo_3_Hair.color = Color.green;
                        break;
                    case NpcManager.HairColor.Blue:
                        photo_3_Hair.color = Color.blue;
                        break;
                    case NpcManager.HairColor.Orange:
                        photo_3_Hair.color = colorOrange;
                        break;
                    case NpcManager.HairColor.Yellow:
                        photo_3_Hair.color = Color.yellow;
                        break;
                    case NpcManager.HairColor.Cyan:
                        photo_3_Hair.color = Color.cyan;
                        break;
                    case NpcManager.HairColor.Violet:
                        photo_3_Hair.color = colorViolet;
                        break;
                }
            }

            if (npc.hasGlasses)
            {
                switch (npc.glassesColor)
                {
                    case NpcManager.GlassesColor.Red:
                        photo_3_Glasses.color = Color.red;
                        break;
                    case NpcManager.GlassesColor.Green:
                        photo_3_Glasses.color = Color.green;
                        break;
                    case NpcManager.GlassesColor.Blue:
                        photo_3_Glasses.color = Color.blue;
                        break;
                    case NpcManager.GlassesColor.Orange:
                        photo_3_Glasses.color = colorOrange;
                        break;
                    case NpcManager.GlassesColor.Yellow:
                        photo_3_Glasses.color = Color.yellow;
                        break;
                    case NpcManager.GlassesColor.Cyan:
                        photo_3_Glasses.color = Color.cyan;
                        break;
                    case NpcManager.GlassesColor.Violet:
                        photo_3_Glasses.color = colorViolet;
                        break;
                }
            }

            if (npc.hasFace)
            {
                switch (npc.faceColor)
                {
                    case NpcManager.FaceColor.Red:
                        photo_3_Face.color = Color.red;
                        break;
                    case NpcManager.FaceColor.Green:
                        photo_3_Face.color = Color.green;
                        break;
                    case NpcManager.FaceColor.Blue:
                        photo_3_Face.color = Color.blue;
                        break;
                    case NpcManager.FaceColor.Orange:
                        photo_3_Face.color = colorOrange;
                        break;
                    case NpcManager.FaceColor.Yellow:
                        photo_3_Face.color = Color.yellow;
                        break;
                    case NpcManager.FaceColor.Cyan:
                        photo_3_Face.color = Color.cyan;
                        break;
                    case NpcManager.FaceColor.Violet:
                        photo_3_Face.color = colorViolet;
                        break;
                }
            }

            if (npc.hasNeck)
            {
                switch (npc.neckColor)
                {
                    case NpcManager.NeckColor.Red:
                        photo_3_Neck.color = Color.red;
                        break;
                    case NpcManager.NeckColor.Green:
                        photo_3_Neck.color = Color.green;
                        break;
                    case NpcManager.NeckColor.Blue:
                        photo_3_Neck.color = Color.blue;
                        break;
                    case NpcManager.NeckColor.Orange:
                        photo_3_Neck.color = colorOrange;
                        break;
                    case NpcManager.NeckColor.Yellow:
                        photo_3_Neck.color = Color.yellow;
                        break;
                    case NpcManager.NeckColor.Cyan:
                        photo_3_Neck.color = Color.cyan;
                        break;
                    case NpcManager.NeckColor.Violet:
                        photo_3_Neck.color = colorViolet;
                        break;
                }
            }

            if (npc.hasPin)
            {
                switch (npc.pinColor)
                {
                    case NpcManager.PinColor.Red:
                        photo_3_Pin.color = Color.red;
                        break;
                    case NpcManager.PinColor.Green:
                        photo_3_Pin.color = Color.green;
                        break;
                    case NpcManager.PinColor.Blue:
                        photo_3_Pin.color = Color.blue;
                        break;
                    case NpcManager.PinColor.Orange:
                        photo_3_Pin.color = colorOrange;
                        break;
                    case NpcManager.PinColor.Yellow:
                        photo_3_Pin.color = Color.yellow;
                        break;
                    case NpcManager.PinColor.Cyan:
                        photo_3_Pin.color = Color.cyan;
                        break;
                    case NpcManager.PinColor.Violet:
                        photo_3_Pin.color = colorViolet;
                        break;
                }
            }

            if (npc.hasWrist)
            {
                switch (npc.wristColor)
                {
                    case NpcManager.WristColor.Red:
                        photo_3_Wrist.color = Color.red;
                        break;
                    case NpcManager.WristColor.Green:
                        photo_3_Wrist.color = Color.green;
                        break;
                    case NpcManager.WristColor.Blue:
                        photo_3_Wrist.color = Color.blue;
                        break;
                    case NpcManager.WristColor.Orange:
                        photo_3_Wrist.color = colorOrange;
                        break;
                    case NpcManager.WristColor.Yellow:
                        photo_3_Wrist.color = Color.yellow;
                        break;
                    case NpcManager.WristColor.Cyan:
                        photo_3_Wrist.color = Color.cyan;
                        break;
                    case NpcManager.WristColor.Violet:
                        photo_3_Wrist.color = colorViolet;
                        break;
                }
            }

            if (npc.hasBelt)
            {
                switch (npc.beltColor)
                {
                    case NpcManager.BeltColor.Red:
                        photo_3_Belt.color = Color.red;
                        break;
                    case NpcManager.BeltColor.Green:
                        photo_3_Belt.color = Color.green;
                        break;
                    case NpcManager.BeltColor.Blue:
                        photo_3_Belt.color = Color.blue;
                        break;
                    case NpcManager.BeltColor.Orange:
                        photo_3_Belt.color = colorOrange;
                        break;
                    case NpcManager.BeltColor.Yellow:
                        photo_3_Belt.color = Color.yellow;
                        break;
                    case NpcManager.BeltColor.Cyan:
                        photo_3_Belt.color = Color.cyan;
                        break;
                    case NpcManager.BeltColor.Violet:
                        photo_3_Belt.color = colorViolet;
                        break;
                }
            }

            if (npc.hasShoes)
            {
                switch (npc.shoesColor)
                {
                    case NpcManager.ShoesColor.Red:
                        photo_3_Shoes.color = Color.red;
                        break;
                    case NpcManager.ShoesColor.Green:
                        photo_3_Shoes.color = Color.green;
                        break;
                    case NpcManager.ShoesColor.Blue:
                        photo_3_Shoes.color = Color.blue;
                        break;
                    case NpcManager.ShoesColor.Orange:
                        photo_3_Shoes.color = colorOrange;
                        break;
                    case NpcManager.ShoesColor.Yellow:
                        photo_3_Shoes.color = Color.yellow;
                        break;
                    case NpcManager.ShoesColor.Cyan:
                        photo_3_Shoes.color = Color.cyan;
                        break;
                    case NpcManager.ShoesColor.Violet:
                        photo_3_Shoes.color = colorViolet;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Starts the game-over sequence. Both branches pass the argument's value on unchanged. A null
    /// argument, as from the detection limit in Update, means no NPC is spared from turning toward
    /// and following the player.
    /// </summary>
    public void GameOver(NpcManager lastNpc)
    {
        if (lastNpc != null)
        {
            StartCoroutine(GameOverCoroutine(lastNpc));
        }
        else
        {
            StartCoroutine(GameOverCoroutine(null));
        }
    }

    /// <summary>
    /// Plays the eight-second game-over sequence, then reloads build scene 1. Everything before the
    /// first yield runs at once inside the caller's frame: lighting restore, bar colour, switching
    /// to Over, the eye and the audio. The crowd then turns to face the player, starts following
    /// after two seconds, the screen blacks out two seconds later, and the text shows two seconds
    /// before the reload.
    /// </summary>
    private IEnumerator GameOverCoroutine(NpcManager lastNpc)
    {
        // Apagar flash de luz
        RenderSettings.ambientLight = ambientOn;
        // Stopping the flash and restoring ambientOn leaves the lighting as at scene start even if
        // game over hits on an off beat of the flash.
        lightFlash = false;

        Debug.Log("GAME OVER");
        fill.color = overColor;

        // Setting Over before any yield means Update stops both the phase timers and the detection
        // checks from the next frame on.
        gameMode = GameMode.Over;
        eyeImage.sprite = eyeOpen;

        // Parar audio
        AudioManager.Instance.Mute_All();
        // Mutes everything first, then plays the stop sound, so only that sound is heard.
        AudioManager.Instance.Play_Stop();

        // Excepto el Matado Inocente
        foreach (GameObject npcObj in peopleList)
        {
            // The killed NPC is compared by GameObject. Because it is skipped in both lists, it
            // stays in its death state while everyone else faces the player.
            if (lastNpc != null)
            {
                if (npcObj != lastNpc.gameObject)
                {
                    npcObj.GetComponent<NpcManager>().SetAnimation("Facing");
                }
            }
            else
            {
                npcObj.GetComponent<NpcManager>().SetAnimation("Facing");
            }
        }

        // VIPs follow the same rule as ordinary people, including a VIP whose killing caused the
        // game over.
        foreach (GameObject npcObj in vipList)
        {
            if (lastNpc != null)
            {
                if (npcObj != lastNpc.gameObject)
                {
                    npcObj.GetComponent<NpcManager>().SetAnimation("Facing");
                }
            }
            else
            {
                npcObj.GetComponent<NpcManager>().SetAnimation("Facing");
            }
        }

        // The two-second pause lets the facing animation play before the NPCs start to move.
        yield return new WaitForSeconds(2f);

        // Same exclusion rule as the facing pass, so the killed NPC never starts following.
        foreach (GameObject npcObj in peopleList)
        {
            if (lastNpc != null)
            {
                if (npcObj != lastNpc.gameObject)
                {
                    npcObj.GetComponent<NpcManager>().FollowPlayer();
                }
            }
            else
            {
                npcObj.GetComponent<NpcManager>().FollowPlayer();
            }
        }

        foreach (GameObject npcObj in vipList)
        {
            if (lastNpc != null)
            {
                if (npcObj != lastNpc.gameObject)
                {
                    npcObj.GetComponent<NpcManager>().FollowPlayer();
                }
            }
            else
            {
                npcObj.GetComponent<NpcManager>().FollowPlayer();
            }
        }

        yield return new WaitForSeconds(2f);

        Color tempColor = fade.color;
        // Unity colour channels are floats, and anything at 1 or above draws fully opaque. If the
        // intro fade is still running, its loss of a tenth per second leaves this value far above
        // 1.
        tempColor.a = 100;
        fade.color = tempColor;

        yield return new WaitForSeconds(2f);

        // Shown only after the screen is dark, two seconds before the reload.
        gameOverText.SetActive(true);

        yield return new WaitForSeconds(2f);

        // Loads by build index, not by name, so the scene order in the build settings decides
        // which scene appears.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Only sets canEnd; it changes no other state and does not start the exit.
    /// </summary>
    public void EndGame()
    {
        canEnd = true;
    }

    /// <summary>
    /// Starts the results sequence. Unlike the game-over path, it leaves gameMode as it is, so the
    /// phase timers and detection keep running in Update while the results panel is shown.
    /// </summary>
    public void GameExit()
    {
        StartCoroutine(GameExitCoroutine());
    }

    /// <summary>
    /// Stops the round clock, locks the player, shows the results panel, works out the rating and
    /// clock text, then waits at least three seconds and for any key before loading build scene 0.
    /// </summary>
    private IEnumerator GameExitCoroutine()
    {
        // Pausar tiempo
        timeRunning = false;

        // Parar controles
        PlayerController.Instance.canLook = false;
        // These match the four controls unlocked at the end of the intro.
        PlayerController.Instance.canMove = false;
        PlayerController.Instance.canCrouch = false;
        PlayerController.Instance.canZoom = false;

        exitResultObj.SetActive(true);

        // Comprobar Ratio
        string ratio = "Z";

        // The rating depends on VIP kills alone, with time deciding only among three kills. For
        // example, 3 kills in 250 seconds gives S, while 2 kills gives B however fast. A count
        // outside 0 to 3 keeps the starting value "Z".
        switch (targetsKilled)
        {
            case 0:
                ratio = "F";
                break;
            case 1:
                ratio = "C";
                break;
            case 2:
                ratio = "B";
                break;
            case 3:
                // Limits are in seconds: under 180 gives S+, under 300 gives S, and anything
                // slower gives A.
                if (timeValue < 180)
                {
                    // Menor que 3:00
                    ratio = "S+";
                }
                else if (timeValue < 300)
                {
                    // Menor que 5:00
                    ratio = "S";
                }
                else
                {
                    ratio = "A";
                }
                break;
        }

        // Parsear el tiempo
        float time = timeValue;

        // Under one hour the text is minutes and seconds; both inner branches build the same
        // string. For example, 250.7 seconds gives 4 minutes and 250 mod 60 = 10 seconds, so
        // "04:10".
        if (Mathf.FloorToInt(time / 3600) == 0)
        {
            if (Mathf.FloorToInt((time / 60) % 60) == 0)
            {
                timeText.text = (Mathf.FloorToInt((time / 60) % 60).ToString("00") + ":" + ((int)time % 60).ToString("00"));
            }
            else
            {
                timeText.text = (Mathf.FloorToInt((time / 60) % 60).ToString("00") + ":" + ((int)time % 60).ToString("00"));
            }
        }
        else
        {
            // From one hour on, hours are added in front. For example, 3725 seconds gives
            // "01:02:05". Minutes wrap at 60 because hours now carry the overflow.
            timeText.text = (Mathf.FloorToInt(time / 3600).ToString("00") + ":" + Mathf.FloorToInt((time / 60) % 60).ToString("00") + ":" + ((int)time % 60).ToString("00"));
        }

        // Shows the VIP kill count against the fixed total, for example "2/3".
        targetsText.text = targetsKilled + "/3";
        ratingText.text = ratio;

        // The fixed wait comes before the key check, so a key already held when the panel opens
        // cannot skip it in under three seconds.
        yield return new WaitForSeconds(3);

        // Input.anyKey is true while any key or mouse button is held, so holding any input after
        // the three seconds continues.
        yield return new WaitUntil(() => Input.anyKey);

        // Loads build index 0, a different scene from the one loaded after game over.
        SceneManager.LoadScene(0);
    }
}
