/*
 * Tests single-guest behaviour in a built party: idle and dance animation states, turning to face
 * the player, putting colour materials on body slots or accessory objects, the ragdoll on death,
 * and how spawn points place a guest. Each test builds the party from a seed through Play and then
 * drives frames; slot and colour checks go through Play.Worn and Play.AssertWears.
 */
using System;
using UnityEngine;
using Xunit;

public class GuestTests
{
    /// <summary>
    /// Returns the first guest of that gender, VIPs before the others, or null when no guest has
    /// it.
    /// </summary>
    static NpcManager Guest(GameManager game, NpcManager.Gender gender)
    {
        return Play.Guests(game).Find(g => g.gender == gender);
    }

    [Fact]
    public void GuestStartsIdleTogglesDanceOnF3AndTurnsToFollowThePlayer()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);
        NpcManager guest = Play.Guests(game)[0];
        Animator animator = guest.GetComponent<Animator>();

        // While alive, the guest is moved by its Animator and capsule, and each ragdoll body is
        // kinematic with its collider off.
        Assert.StartsWith("Idle_", animator.state);
        Assert.True(animator.enabled);
        Assert.True(guest.GetComponent<CapsuleCollider>().enabled);
        foreach (Rigidbody body in guest.GetComponentsInChildren<Rigidbody>())
        {
            Assert.True(body.isKinematic);
            Assert.False(body.GetComponent<Collider>().enabled);
        }

        // Each F3 press, read in the next frame, flips dancing and swaps the animator between
        // dance and idle states.
        Engine.PressKey(KeyCode.F3);
        Engine.Frame(1f / 30);
        Assert.True(guest.dancing);
        Assert.StartsWith("Dance_", animator.state);
        Engine.PressKey(KeyCode.F3);
        Engine.Frame(1f / 30);
        Assert.False(guest.dancing);
        Assert.StartsWith("Idle_", animator.state);

        Transform player = PlayerController.Instance.transform;
        // The player sits 3 right, 2 up and 4 back of the guest; the horizontal part (3, -4) has
        // length 5, so facing the player gives a forward of (0.6, 0, -0.8), with the height
        // difference dropped.
        player.position = guest.transform.position + new Vector3(3, 2, -4);
        guest.FollowPlayer();
        Engine.Frame(1f / 30);
        Vector3 forward = guest.transform.forward;
        Assert.Equal(0.6, forward.x, 3);
        Assert.Equal(0, forward.y, 3);
        Assert.Equal(-0.8, forward.z, 3);
    }

    [Fact]
    public void DressingCallsPutTheMaterialOnTheGendersSlotOrThePieceAndRecordTheColour()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);
        foreach (NpcManager.Gender gender in new[] { NpcManager.Gender.Male, NpcManager.Gender.Female })
        {
            NpcManager guest = Guest(game, gender);
            bool male = gender == NpcManager.Gender.Male;
            Material[] colours = game.colorMaterials.ToArray();
            // The accessory objects are switched on first, because Play.Worn reports null for an
            // inactive piece.
            guest.glassesObject.SetActive(true);
            guest.faceObject.SetActive(true);
            guest.neckObject.SetActive(true);
            guest.pinObject.SetActive(true);

            // Each call gets the material, its index in the colour list and whether the guest is
            // male, which picks the slot layout for body pieces.
            guest.ChangeBase(colours[6], 6, male);
            guest.ChangeHair(colours[1], 1, male);
            guest.ChangeGlasses(colours[2], 2, male);
            guest.ChangeFace(colours[3], 3, male);
            guest.ChangeNeck(colours[4], 4, male);
            guest.ChangePin(colours[5], 5, male);
            guest.ChangeWrist(colours[6], 6, male);
            guest.ChangeBelt(colours[0], 0, male);
            guest.ChangeShoes(colours[2], 2, male);

            // Base is checked only for its material; no base colour field is compared.
            Assert.Same(colours[6], Play.Worn(guest, "Base"));
            Play.AssertWears(guest, "Hair", colours[1]);
            Play.AssertWears(guest, "Glasses", colours[2]);
            Play.AssertWears(guest, "Face", colours[3]);
            Play.AssertWears(guest, "Neck", colours[4]);
            Play.AssertWears(guest, "Pin", colours[5]);
            Play.AssertWears(guest, "Wrist", colours[6]);
            Play.AssertWears(guest, "Belt", colours[0]);
            Play.AssertWears(guest, "Shoes", colours[2]);
        }
    }

    [Fact]
    public void DeathPushesTheRagdollAlongTheCameraAndDropsItsCollidersLater()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);
        NpcManager guest = Play.Guests(game)[0];
        PlayerController player = PlayerController.Instance;
        // With the camera turned 90 degrees about y its forward is along +x, so each body's force
        // should be killForce on x and nothing on z.
        player.mainCamera.transform.localEulerAngles = new Vector3(0, 90, 0);

        guest.Death();
        Assert.False(guest.GetComponent<Animator>().enabled);
        Assert.False(guest.GetComponent<CapsuleCollider>().enabled);
        Rigidbody[] bodies = guest.GetComponentsInChildren<Rigidbody>();
        Assert.NotEmpty(bodies);
        foreach (Rigidbody body in bodies)
        {
            Assert.False(body.isKinematic);
            Assert.True(body.GetComponent<Collider>().enabled);
            Assert.Equal(player.killForce, body.force.x, 3);
            Assert.Equal(0, body.force.z, 3);
        }

        // At 2.4 s the colliders are still on, and by 2.6 s every body is kinematic again with its
        // collider off.
        Play.Seconds(2.4f);
        Assert.True(bodies[0].GetComponent<Collider>().enabled);
        Play.Seconds(0.2f);
        foreach (Rigidbody body in bodies)
        {
            Assert.True(body.isKinematic);
            Assert.False(body.GetComponent<Collider>().enabled);
        }
    }

    [Fact]
    public void SpawnerPutsAMaleOrFemaleGuestTiltedUnderItAndHidesItsMesh()
    {
        bool male = false, female = false;
        // Three seeds are tried so that both genders turn up across the runs.
        for (int seed = 1; seed <= 3; seed++)
        {
            GameManager game = Play.Party(seed);
            Engine.Frame(1f / 30);
            foreach (Transform spawn in game.spawnParent)
            {
                NpcManager guest = spawn.GetChild(0).GetComponent<NpcManager>();
                // Each guest is the first child of its spawn, tilted -90 degrees about x, at the
                // spawn's position, and the spawn's own mesh is hidden.
                Assert.Equal(new Vector3(-90, 0, 0), guest.transform.localEulerAngles);
                Assert.Equal(spawn.position, guest.transform.position);
                Assert.False(spawn.GetComponent<MeshRenderer>().enabled);
                male |= guest.gender == NpcManager.Gender.Male;
                female |= guest.gender == NpcManager.Gender.Female;
            }
        }
        Assert.True(male && female);
    }
}
