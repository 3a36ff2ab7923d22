using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The party scene as the scene file would hold it, built in code with blank placeholder art.
/// </summary>
public static class Party
{
    public static SceneScript sceneScript;
    public static GameObject floor;

    public static void Build(int seed)
    {
        Engine.Reset();
        Random.InitState(seed);
        RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.5f, 1);

        // Prefabs are not in the scene, so they sit under an inactive object
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject male = Guest("Male", NpcManager.Gender.Male, prefabs.transform);
        GameObject female = Guest("Female", NpcManager.Gender.Female, prefabs.transform);

        GameObject player = new GameObject("Player");
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.mainCamera = Child("Camera", player.transform).AddComponent<Camera>();
        controller.killForce = 500;

        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.Chill = Snapshot("Chill");
        audio.Loud = Snapshot("Loud");
        audio.ChillBathroom = Snapshot("ChillBathroom");
        audio.LoudBathroom = Snapshot("LoudBathroom");
        audio.MuteAll = Snapshot("MuteAll");
        audio.timeToChill = 1;
        audio.timeToLoud = 5;
        audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
        audio.discStop = new AudioClip { name = "discStop" };

        sceneScript = new GameObject("SceneScript").AddComponent<SceneScript>();
        sceneScript.Outdoor = Snapshot("Outdoor");

        floor = new GameObject("Floor");
        floor.AddComponent<MeshRenderer>().sharedMaterial = new Material("Floor");
        floor.AddComponent<FloorAnimation>();

        GameObject spawnParent = new GameObject("SpawnParent");
        for (int i = 0; i < 12; i++)
        {
            GameObject spawn = Child("Spawn " + i, spawnParent.transform);
            spawn.transform.position = new Vector3(i % 4 * 2, 0, i / 4 * 2);
            spawn.AddComponent<MeshRenderer>().sharedMaterial = new Material("Spawn");
            NpcSpawner spawner = spawn.AddComponent<NpcSpawner>();
            spawner.malePrefab = male;
            spawner.femalePrefab = female;
        }

        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.spawnParent = spawnParent.transform;
        game.activeSpawns = 8;
        game.vipCount = 3;
        game.minProps = 2;
        game.maxProps = 5;
        for (int i = 0; i < 3; i++)
        {
            game.boucerList.Add(new GameObject("Bouncer " + i));
        }
        game.differentWeapons = 3;
        game.knifeSpawns = Weapons("Knife");
        game.syringerSpawns = Weapons("Syringer");
        game.billardSpawns = Weapons("Billard");
        game.pencilSpawns = Weapons("Pencil");
        game.katanaSpawns = Weapons("Katana");
        game.bananaSpawns = Weapons("Banana");

        // Every photo layer and its sprites; the piece layers stay see-through until coloured
        GameObject canvas = new GameObject("Canvas");
        foreach (FieldInfo field in typeof(GameManager).GetFields())
        {
            if (field.FieldType == typeof(Image) && field.Name.StartsWith("photo_"))
            {
                Image layer = Child(field.Name, canvas.transform).AddComponent<Image>();
                if (!field.Name.EndsWith("Silhouette"))
                {
                    layer.color = Color.clear;
                }
                field.SetValue(game, layer);
            }
            else if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(game, new Sprite { name = field.Name });
            }
        }
        game.target1_ui = Target("Target 1", canvas.transform, game.targetAlive);
        game.target2_ui = Target("Target 2", canvas.transform, game.targetAlive);
        game.target3_ui = Target("Target 3", canvas.transform, game.targetAlive);
        game.exitLogo_ui = Hidden("ExitLogo", canvas.transform);
        game.gameOverText = Hidden("GameOverText", canvas.transform);
        game.exitResultObj = Hidden("ExitResult", canvas.transform);
        game.fade = Child("Fade", canvas.transform).AddComponent<Image>();
        game.fade.color = new Color(0, 0, 0, 1);
        game.detectionBar = Child("DetectionBar", canvas.transform).AddComponent<Slider>();
        game.fill = Child("Fill", game.detectionBar.transform).AddComponent<Image>();
        game.eyeImage = Child("Eye", canvas.transform).AddComponent<Image>();
        game.eyeImage.sprite = game.eyeOpen;
        game.timeText = Child("TimeText", game.exitResultObj.transform).AddComponent<TextMeshProUGUI>();
        game.targetsText = Child("TargetsText", game.exitResultObj.transform).AddComponent<TextMeshProUGUI>();
        game.ratingText = Child("RatingText", game.exitResultObj.transform).AddComponent<TextMeshProUGUI>();

        // Same order as the colour index of NpcManager's Change calls
        foreach (string colour in new[] { "Red", "Green", "Blue", "Orange", "Yellow", "Cyan", "Violet" })
        {
            game.colorMaterials.Add(new Material(colour));
        }
        game.calmColor = new Color(0, 1, 0, 1);
        game.loudColor = new Color(1, 0.5f, 0, 1);
        game.overColor = new Color(1, 0, 0, 1);
        game.colorOrange = new Color(1, 0.5f, 0, 1);
        game.colorViolet = new Color(0.5f, 0, 1, 1);
        game.ambientOn = RenderSettings.ambientLight;
        game.ambientOff = new Color(0.05f, 0.05f, 0.1f, 1);
        game.calmTimer = 10;
        game.loudTimer = 15;
        game.lightTimer = 0.5f;
        game.gameStarted = true;
    }

    static GameObject Guest(string name, NpcManager.Gender gender, Transform parent)
    {
        GameObject guest = Child(name, parent);
        NpcManager npc = guest.AddComponent<NpcManager>();
        npc.gender = gender;
        guest.AddComponent<Animator>();
        guest.AddComponent<CapsuleCollider>();

        Material[] slots = new Material[6];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = new Material("Body " + i);
        }
        Child("Body", guest.transform).AddComponent<SkinnedMeshRenderer>().materials = slots;

        npc.glassesObject = Piece("Glasses", guest.transform);
        npc.faceObject = Piece("Face", guest.transform);
        npc.neckObject = Piece("Neck", guest.transform);
        npc.pinObject = Piece("Pin", guest.transform);

        foreach (string bone in new[] { "Hips", "Spine", "Head" })
        {
            GameObject part = Child(bone, guest.transform);
            part.AddComponent<Rigidbody>();
            part.AddComponent<CapsuleCollider>();
        }
        return guest;
    }

    static GameObject Piece(string name, Transform parent)
    {
        GameObject piece = Hidden(name, parent);
        piece.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
        return piece;
    }

    static List<GameObject> Weapons(string name)
    {
        GameObject holder = new GameObject(name + " Spawns");
        return new List<GameObject> { Hidden(name + " 0", holder.transform), Hidden(name + " 1", holder.transform) };
    }

    static Image Target(string name, Transform parent, Sprite alive)
    {
        Image target = Child(name, parent).AddComponent<Image>();
        target.sprite = alive;
        Child("Silhouette", target.transform);
        return target;
    }

    static AudioMixerSnapshot Snapshot(string name)
    {
        return new AudioMixerSnapshot { name = name };
    }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject hidden = Child(name, parent);
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }
}
