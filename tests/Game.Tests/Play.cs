/*
 * Test helpers that build the party scene from a seed, run it for a number of seconds at 30 frames
 * per second, list its guests and read what a guest wears, reading named fields through
 * reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Drives the party scene as the engine would.
static class Play
{
    public static GameManager Party(int seed)
    {
        // global:: is needed because inside this class the simple name Party would mean this
        // method, not the class.
        global::Party.Build(seed);
        return GameManager.Instance;
    }

    public static void Seconds(float seconds)
    {
        // The frame count is seconds times 30, rounded, so 10.2 s runs 306 frames and 0.2 s runs
        // 6.
        for (int i = 0; i < Math.Round(seconds * 30); i++)
        {
            Engine.Frame(1f / 30);
        }
    }

    public static List<NpcManager> Guests(GameManager game)
    {
        // VIPs are added first, so index 0 is the first VIP when there is one.
        List<NpcManager> guests = new List<NpcManager>();
        foreach (GameObject guest in game.vipList)
        {
            guests.Add(guest.GetComponent<NpcManager>());
        }
        foreach (GameObject guest in game.peopleList)
        {
            guests.Add(guest.GetComponent<NpcManager>());
        }
        return guests;
    }

    // The material a piece shows: a body slot for the guest's gender, or the piece's own object.
    public static Material Worn(NpcManager npc, string piece)
    {
        bool male = npc.gender == NpcManager.Gender.Male;
        Material[] slots = npc.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
        switch (piece)
        {
            // Wrist, belt and shoes sit on different slots by gender: a male wears them on slots
            // 2, 1 and 3, a female on 1, 5 and 2.
            case "Base": return slots[0];
            case "Hair": return slots[4];
            case "Wrist": return slots[male ? 2 : 1];
            case "Belt": return slots[male ? 1 : 5];
            case "Shoes": return slots[male ? 3 : 2];
        }
        GameObject worn = (GameObject)Field(npc, piece.ToLower() + "Object");
        return worn.activeSelf ? worn.GetComponent<MeshRenderer>().sharedMaterial : null;
    }

    // The guest records the piece's colour and shows its material.
    public static void AssertWears(NpcManager npc, string piece, Material material)
    {
        Assert.Equal(material.name, Field(npc, piece.ToLower() + "Color").ToString());
        Assert.Same(material, Worn(npc, piece));
    }

    public static object Field(object owner, string name)
    {
        // Reads a public instance field by name; a misspelt name makes GetField return null and
        // GetValue then throws.
        return owner.GetType().GetField(name).GetValue(owner);
    }
}
