using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class NpcManager : MonoBehaviour
{

    public bool dancing;
    public bool followPlayer;

    public Gender gender;

    public enum Gender
    {
        Male,
        Female
    }
    [Space(10)]
    public List<string> unactivePieces = new List<string> { "Hair", "Glasses", "Face", "Neck", "Pin", "Wrist", "Belt", "Shoes" };
    public List<string> activePieces;

    //Choose hair color
    [Space(10)]
    public bool hasHair;
    [ConditionalHide("hasHair", true)]
    public HairColor hairColor;
    public enum HairColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }

    //Choose Glasses color
    [Space(10)]
    public bool hasGlasses;
    [ConditionalHide("hasGlasses", true)]
    public GlassesColor glassesColor;
    public enum GlassesColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    };

    //Choose Face color
    [Space(10)]
    public bool hasFace;
    [ConditionalHide("hasFace", true)]
    public FaceColor faceColor;
    public enum FaceColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }

    //Choose Neck color
    [Space(10)]
    public bool hasNeck;
    [ConditionalHide("hasNeck", true)]
    public NeckColor neckColor;
    public enum NeckColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }
    //Choose Pin color
    [Space(10)]
    public bool hasPin;
    [ConditionalHide("hasPin", true)]
    public PinColor pinColor;
    public enum PinColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }

    //Choose Wrist color
    [Space(10)]
    public bool hasWrist;
    [ConditionalHide("hasWrist", true)]
    public WristColor wristColor;
    public enum WristColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }

    //Choose Belt color
    [Space(10)]
    public bool hasBelt;
    [ConditionalHide("hasBelt", true)]
    public BeltColor beltColor;
    public enum BeltColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }
    //Choose Shoes color
    [Space(10)]
    public bool hasShoes;
    [ConditionalHide("hasShoes", true)]
    public ShoesColor shoesColor;
    public enum ShoesColor
    {
        None,
        Red,
        Blue,
        Green,
        Orange,
        Yellow,
        Cyan,
        Violet
    }

    [Space(10)]
    SkinnedMeshRenderer skinnedMeshRenderer;

    public GameObject glassesObject;
    public GameObject faceObject;
    public GameObject neckObject;
    public GameObject pinObject;
    

    Animator animator;
    CapsuleCollider baseCollider;

    Rigidbody[] ragdollBodies;
    Collider[] ragdollColliders;

    GameObject player;

    [Space(10)]

    [SerializeField]
    private List<string> danceList = new List<string>
    {
        "Dance_00",
        "Dance_01",
        "Dance_02",
        "Dance_03",
        "Dance_04",
        "Dance_05",
        "Dance_06",
        "Dance_07",
        "Dance_08",
        "Dance_09",
        "Dance_10",
        "Dance_11",
        "Dance_12",
        "Dance_13",
        "Dance_14",
        "Dance_15",
        "Dance_16",
        "Dance_17",
        "Dance_18",
    };
    [Space(10)]
    [SerializeField] private List<string> idleList = new List<string>
    {
        "Idle_00",
        "Idle_01",
        "Idle_02",
    };
    void Start()
    {
        animator = GetComponent<Animator>();
        baseCollider = this.GetComponent<CapsuleCollider>();

        ragdollBodies = GetComponentsInChildren<Rigidbody>();
        ragdollColliders = GetComponentsInChildren<Collider>();

        player = PlayerController.Instance.gameObject;
        
        ToggleRagdoll(false);
        
        NpcDance(false);
        SetAnimation(idleList[UnityEngine.Random.Range(0, idleList.Count)]);
    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F3))
        {
            dancing = !dancing;
            NpcDance(dancing);
        }
        if(followPlayer)
        {

            Vector3 LookatPlayer = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
            transform.LookAt(LookatPlayer);
        }
    }


    public void ChangeBase (Material mat, int colorIndex, bool male)
    {
        if (male) {

            SetSkinnedMat(0, mat);
        }else {
            SetSkinnedMat(0, mat); 
        } 
    }

    public void ChangeHair(Material mat, int colorIndex, bool male)
    {
        if (male) {

            SetSkinnedMat(4, mat);
        }else {
            SetSkinnedMat(4, mat); 
        }

        switch (colorIndex)
        { 
            default:
                break;
            case 0: 
                hairColor = NpcManager.HairColor.Red;
                break;
            case 1: 
                hairColor = NpcManager.HairColor.Green;
                break;
            case 2: 
                hairColor = NpcManager.HairColor.Blue;
                break;
            case 3: 
                hairColor = NpcManager.HairColor.Orange;
                break;
            case 4: 
                hairColor = NpcManager.HairColor.Yellow;
                break;
            case 5: 
                hairColor = NpcManager.HairColor.Cyan;
                break;
            case 6: 
                hairColor = NpcManager.HairColor.Violet;
                break;
        }
    }

    public void ChangeGlasses(Material mat, int colorIndex, bool male)
    {
        glassesObject.GetComponent<MeshRenderer>().material = mat;
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                glassesColor = NpcManager.GlassesColor.Red;
                break;
            case 1: 
                glassesColor = NpcManager.GlassesColor.Green;
                break;
            case 2: 
                glassesColor = NpcManager.GlassesColor.Blue;
                break;
            case 3: 
                glassesColor = NpcManager.GlassesColor.Orange;
                break;
            case 4: 
                glassesColor = NpcManager.GlassesColor.Yellow;
                break;
            case 5: 
                glassesColor = NpcManager.GlassesColor.Cyan;
                break;
            case 6: 
                glassesColor = NpcManager.GlassesColor.Violet;
                break;
        }
    }

    public void ChangeFace(Material mat, int colorIndex, bool male)
    {
        faceObject.GetComponent<MeshRenderer>().material = mat;
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                faceColor = NpcManager.FaceColor.Red;
                break;
            case 1: 
                faceColor = NpcManager.FaceColor.Green;
                break;
            case 2: 
                faceColor = NpcManager.FaceColor.Blue;
                break;
            case 3: 
                faceColor = NpcManager.FaceColor.Orange;
                break;
            case 4: 
                faceColor = NpcManager.FaceColor.Yellow;
                break;
            case 5: 
                faceColor = NpcManager.FaceColor.Cyan;
                break;
            case 6: 
                faceColor = NpcManager.FaceColor.Violet;
                break;
        }
    }

    public void ChangeNeck(Material mat, int colorIndex, bool male)
    {
        neckObject.GetComponent<MeshRenderer>().material = mat;
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                neckColor = NpcManager.NeckColor.Red;
                break;
            case 1: 
                neckColor = NpcManager.NeckColor.Green;
                break;
            case 2: 
                neckColor = NpcManager.NeckColor.Blue;
                break;
            case 3: 
                neckColor = NpcManager.NeckColor.Orange;
                break;
            case 4: 
                neckColor = NpcManager.NeckColor.Yellow;
                break;
            case 5: 
                neckColor = NpcManager.NeckColor.Cyan;
                break;
            case 6: 
                neckColor = NpcManager.NeckColor.Violet;
                break;
        }
    }

    public void ChangePin(Material mat, int colorIndex, bool male)
    {
        pinObject.GetComponent<MeshRenderer>().material = mat;
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                pinColor = NpcManager.PinColor.Red;
                break;
            case 1: 
                pinColor = NpcManager.PinColor.Green;
                break;
            case 2: 
                pinColor = NpcManager.PinColor.Blue;
                break;
            case 3: 
                pinColor = NpcManager.PinColor.Orange;
                break;
            case 4: 
                pinColor = NpcManager.PinColor.Yellow;
                break;
            case 5: 
                pinColor = NpcManager.PinColor.Cyan;
                break;
            case 6: 
                pinColor = NpcManager.PinColor.Violet;
                break;
        }
    }

    public void ChangeWrist(Material mat, int colorIndex, bool male)
    { 
        if (male) {
            SetSkinnedMat(2, mat);
        }else {
            SetSkinnedMat(1, mat); 
        } 

        switch (colorIndex)
        { 
            default:
                break;
            case 0: 
                wristColor = NpcManager.WristColor.Red;
                break;
            case 1: 
                wristColor = NpcManager.WristColor.Green;
                break;
            case 2: 
                wristColor = NpcManager.WristColor.Blue;
                break;
            case 3: 
                wristColor = NpcManager.WristColor.Orange;
                break;
            case 4: 
                wristColor = NpcManager.WristColor.Yellow;
                break;
            case 5: 
                wristColor = NpcManager.WristColor.Cyan;
                break;
            case 6: 
                wristColor = NpcManager.WristColor.Violet;
                break;
        }
    }

    public void ChangeBelt(Material mat, int colorIndex, bool male)
    {
        if (male) {
            SetSkinnedMat(1, mat);
        }else {
            SetSkinnedMat(5, mat); 
        }
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                beltColor = NpcManager.BeltColor.Red;
                break;
            case 1: 
                beltColor = NpcManager.BeltColor.Green;
                break;
            case 2: 
                beltColor = NpcManager.BeltColor.Blue;
                break;
            case 3: 
                beltColor = NpcManager.BeltColor.Orange;
                break;
            case 4: 
                beltColor = NpcManager.BeltColor.Yellow;
                break;
            case 5: 
                beltColor = NpcManager.BeltColor.Cyan;
                break;
            case 6: 
                beltColor = NpcManager.BeltColor.Violet;
                break;
        }
    }

    public void ChangeShoes(Material mat, int colorIndex, bool male)
    {
        if (male) {
            SetSkinnedMat(3, mat);
        }else {
            SetSkinnedMat(2, mat); 
        }
        switch (colorIndex)
        {
            default:
                break;
            case 0: 
                shoesColor = NpcManager.ShoesColor.Red;
                break;
            case 1: 
                shoesColor = NpcManager.ShoesColor.Green;
                break;
            case 2: 
                shoesColor = NpcManager.ShoesColor.Blue;
                break;
            case 3: 
                shoesColor = NpcManager.ShoesColor.Orange;
                break;
            case 4: 
                shoesColor = NpcManager.ShoesColor.Yellow;
                break;
            case 5: 
                shoesColor = NpcManager.ShoesColor.Cyan;
                break;
            case 6: 
                shoesColor = NpcManager.ShoesColor.Violet;
                break;
        }
    }


    void SetSkinnedMat (int Mat_Nr, Material Mat)
    { 
 
        SkinnedMeshRenderer rend = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        Material[] mats = rend.materials;
        mats[Mat_Nr] = Mat;
        rend.materials = mats; 
    }

    
    #region Ragdoll
    public void Death()
    {
        Debug.Log("DEATH");
        animator.enabled = false;
        ToggleRagdoll(true);

        foreach (Rigidbody ragdollBody in ragdollBodies)
        {
            ragdollBody.AddForce(PlayerController.Instance.mainCamera.transform.forward * PlayerController.Instance.killForce);
        }
            
        Invoke("DisableColliders", 2.5f);
        
    }
    void ToggleRagdoll(bool state)
    {
        foreach (Rigidbody ragdollBody in ragdollBodies)
        {
            ragdollBody.isKinematic = !state;
        }

        foreach (Collider ragdollCollider in ragdollColliders)
        {
            ragdollCollider.enabled = state;
        }

        animator.enabled = !state;
        baseCollider.enabled = !state;
    }

    void DisableColliders()
    {
        foreach (Rigidbody ragdollBody in ragdollBodies)
        {
            ragdollBody.isKinematic = true;
        }

        foreach (Collider ragdollCollider in ragdollColliders)
        {
            ragdollCollider.enabled = false;
        }
    }
    #endregion

    public void SetAnimation(string animationName) {
        
        animator.CrossFade(animationName, 0.2f);
    }

    public void StopAnimation() {
      
        animator.enabled = false;
    }

    public void NpcDance(bool value)
    {
        dancing = value;

        // If it's true
        if(dancing)
        {
            int index = UnityEngine.Random.Range(0, danceList.Count);
            SetAnimation(danceList[index]);
            // Sets dance animation

        }

        // Else sets a random idle animation
        else
        {
            int index = UnityEngine.Random.Range(0, idleList.Count);
            SetAnimation(idleList[index]);
        }
        
    }
    
    public void FollowPlayer()
    {
        followPlayer = true;
    }
}
