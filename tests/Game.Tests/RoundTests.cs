using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class RoundTests
{
    static readonly string[] layers = { "Hair", "Glasses", "Face", "Neck", "Pin", "Wrist", "Belt", "Shoes" };

    [Fact]
    public void SetupKeepsActiveSpawnsAndDressesGuestsAndPhotos()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);

        Assert.Equal(8, game.spawnParent.childCount);
        Assert.Equal(3, game.vipList.Count);
        Assert.Equal(5, game.peopleList.Count);
        foreach (GameObject vip in game.vipList)
        {
            Assert.DoesNotContain(vip, game.peopleList);
        }
        bool shoes = false;
        foreach (NpcManager guest in Play.Guests(game))
        {
            Assert.InRange(guest.activePieces.Count, game.minProps, game.maxProps - 1);
            Assert.Empty(guest.unactivePieces);
            foreach (string piece in guest.activePieces)
            {
                Material worn = Play.Worn(guest, piece);
                Assert.Contains(worn, game.colorMaterials);
                Play.AssertWears(guest, piece, worn);
            }
            shoes |= guest.activePieces.Contains("Shoes");
        }
        // The shoes piece is drawn with this seed, and dressed like the others
        Assert.True(shoes);

        List<NpcManager.Gender> genders = new List<NpcManager.Gender>();
        for (int n = 1; n <= 3; n++)
        {
            NpcManager vip = game.vipList[n - 1].GetComponent<NpcManager>();
            genders.Add(vip.gender);
            Assert.StartsWith("photo_" + vip.gender + "_Sil", Play.Photo(game, n, "Silhouette").sprite.name);
            foreach (string layer in layers)
            {
                Assert.Equal("photo_" + vip.gender + "_" + layer, Play.Photo(game, n, layer).sprite.name);
                Color expected = vip.activePieces.Contains(layer) ? Play.Colour(game, Play.Worn(vip, layer).name) : Color.clear;
                Assert.Equal(expected, Play.Photo(game, n, layer).color);
            }
        }
        Assert.Contains(NpcManager.Gender.Male, genders);
        Assert.Contains(NpcManager.Gender.Female, genders);
    }

    [Fact]
    public void TwoOfThreeBouncersAreDestroyed()
    {
        GameManager game = Play.Party(1);
        List<GameObject> bouncers = new List<GameObject>(game.boucerList);
        Engine.Frame(1f / 30);

        Assert.Equal(2, bouncers.FindAll(b => b == null).Count);
        Assert.Single(game.boucerList);
        Assert.True(game.boucerList[0] != null);
    }

    [Fact]
    public void OneWeaponSpawnIsEnabledInEachOfThreeCategories()
    {
        GameManager game = Play.Party(1);
        Engine.Frame(1f / 30);

        List<GameObject>[] categories = { game.knifeSpawns, game.syringerSpawns, game.billardSpawns, game.pencilSpawns, game.katanaSpawns, game.bananaSpawns };
        List<int> enabled = new List<int>();
        foreach (List<GameObject> spawns in categories)
        {
            enabled.Add(spawns.FindAll(s => s.activeSelf).Count);
        }
        Assert.Equal(3, enabled.FindAll(n => n == 1).Count);
        Assert.Equal(3, enabled.FindAll(n => n == 0).Count);
    }

    [Fact]
    public void IntroLocksControlsForTwoSecondsWhileTheFadeClears()
    {
        GameManager game = Play.Party(1);
        PlayerController player = PlayerController.Instance;
        Play.Seconds(1);

        Assert.False(player.canLook || player.canMove || player.canCrouch || player.canZoom);
        Assert.Equal(0, game.timeValue);
        Assert.Equal(0.9, game.fade.color.a, 3);

        Play.Seconds(1.5f);
        Assert.True(player.canLook && player.canMove && player.canCrouch && player.canZoom);
        Assert.InRange(game.timeValue, 0.4, 0.6);
        Assert.Equal(0.75, game.fade.color.a, 3);
    }

    [Fact]
    public void PhasesAlternateWithEyeMusicDanceAndFlash()
    {
        GameManager game = Play.Party(1);
        AudioManager audio = AudioManager.Instance;
        PlayerController.Instance.isDancing = true;

        Play.Seconds(10.2f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);
        Assert.Same(game.eyeClosed, game.eyeImage.sprite);
        Assert.Same(audio.Loud, AudioMixerSnapshot.current);
        Assert.True(game.lightFlash);
        Assert.All(Play.Guests(game), g => Assert.StartsWith("Dance_", g.GetComponent<Animator>().state));

        PlayerController.Instance.inBathroom = true;
        Play.Seconds(10.1f);
        Assert.Equal(GameManager.GameMode.Calm, game.gameMode);
        Assert.Same(game.eyeOpen, game.eyeImage.sprite);
        Assert.Same(audio.ChillBathroom, AudioMixerSnapshot.current);
        Assert.False(game.lightFlash);
        Assert.Equal(game.ambientOn, RenderSettings.ambientLight);
        Assert.All(Play.Guests(game), g => Assert.StartsWith("Idle_", g.GetComponent<Animator>().state));

        Play.Seconds(10.1f);
        Assert.Same(audio.LoudBathroom, AudioMixerSnapshot.current);
        PlayerController.Instance.inBathroom = false;
        Play.Seconds(10.1f);
        Assert.Same(audio.Chill, AudioMixerSnapshot.current);
    }

    [Fact]
    public void LightFlashesEveryLightTimerInLoudAndIsOnInCalm()
    {
        GameManager game = Play.Party(1);
        PlayerController.Instance.isDancing = true;
        Play.Seconds(10.1f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);

        // Frames between changes of the ambient light, and the colours it takes
        List<int> frames = new List<int>();
        List<Color> colours = new List<Color>();
        Color last = RenderSettings.ambientLight;
        for (int frame = 0; frame < 90; frame++)
        {
            Engine.Frame(1f / 30);
            if (!RenderSettings.ambientLight.Equals(last))
            {
                last = RenderSettings.ambientLight;
                frames.Add(frame);
                colours.Add(last);
            }
        }
        Assert.True(colours.Count >= 4);
        for (int i = 0; i < colours.Count; i++)
        {
            Assert.Equal(colours[0].Equals(game.ambientOff) == (i % 2 == 0) ? game.ambientOff : game.ambientOn, colours[i]);
        }
        Assert.Contains(game.ambientOn, colours);
        for (int i = 1; i < frames.Count; i++)
        {
            Assert.InRange(frames[i] - frames[i - 1], 15, 17);
        }

        Play.Seconds(10);
        Assert.Equal(GameManager.GameMode.Calm, game.gameMode);
        Play.Seconds(1);
        Assert.Equal(game.ambientOn, RenderSettings.ambientLight);
    }
}
