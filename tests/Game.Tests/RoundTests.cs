/*
 * Tests the round run by GameManager, from setup through the calm and loud phases, detection,
 * kills and both endings, by building the party with seed 1 and stepping whole seconds or single
 * frames. The timings checked fit a 10 s calm phase from the start, then a 15 s loud phase,
 * alternating, a clock that starts near 2 s after the intro, and detection ending the game at 50.
 * Tests steer the round between steps by setting the player's isDancing or inBathroom, or by
 * writing game fields directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    [Fact]
    public void SetupKeepsActiveSpawnsAndDressesGuestsAndPhotos()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);

        // Seed 1 gives eight spawns, split into three VIPs and five other guests with no overlap.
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
            // The piece count lies from minProps to maxProps minus one, so the maximum is
            // exclusive, and every drawn piece is worn, flagged and has its colour recorded.
            Assert.InRange(guest.activePieces.Count, game.minProps, game.maxProps - 1);
            Assert.Empty(guest.unactivePieces);
            foreach (string piece in guest.activePieces)
            {
                Material worn = Play.Worn(guest, piece);
                Assert.Contains(worn, game.colorMaterials);
                Assert.True((bool)Play.Field(guest, "has" + piece), piece);
                Play.AssertWears(guest, piece, worn);
            }
            shoes |= guest.activePieces.Contains("Shoes");
        }
        // The shoes piece is drawn with this seed, and dressed like the others
        Assert.True(shoes);

        List<NpcManager.Gender> genders = new List<NpcManager.Gender>();
        // Each VIP n has a photo whose silhouette and layer images carry the VIP's gender in the
        // sprite name; a layer the VIP wears is tinted with the worn colour, compared by
        // lower-case name, and any other layer is clear.
        for (int n = 1; n <= 3; n++)
        {
            NpcManager vip = game.vipList[n - 1].GetComponent<NpcManager>();
            genders.Add(vip.gender);
            Assert.StartsWith("photo_" + vip.gender + "_Sil", Program.Photo(game, n, "Silhouette").sprite.name);
            foreach (string layer in Program.layers)
            {
                Image photo = Program.Photo(game, n, layer);
                Assert.Equal("photo_" + vip.gender + "_" + layer, photo.sprite.name);
                if (vip.activePieces.Contains(layer))
                {
                    Assert.Equal(Play.Worn(vip, layer).name.ToLower(), Program.ColourName(game, photo.color));
                }
                else
                {
                    Assert.Equal(Color.clear, photo.color);
                }
            }
        }
        // Both hold for seed 1, whose three VIPs include both genders.
        Assert.Contains(NpcManager.Gender.Male, genders);
        Assert.Contains(NpcManager.Gender.Female, genders);
    }

    [Fact]
    public void TwoOfThreeBouncersAreDestroyed()
    {
        GameManager game = Play.Party(1);
        // The list is copied before the first frame so the destroyed bouncers can still be counted
        // after the game's list drops them.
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

        // Of six spawn lists, after one frame exactly three have one active spawn and the other
        // three have none.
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
        // One second in, every control is locked, the clock is at zero and the fade is at 0.9
        // alpha.
        Play.Seconds(1);

        Assert.False(player.canLook || player.canMove || player.canCrouch || player.canZoom);
        Assert.Equal(0, game.timeValue);
        Assert.Equal(0.9, game.fade.color.a, 3);

        // At 2.5 s the controls are back and the clock reads about 0.5, so it starts near the 2 s
        // mark.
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
        // Dancing keeps detection from rising, so the game does not end during the loud phase.
        PlayerController.Instance.isDancing = true;

        // At 10.2 s the round is loud: eye closed, loud snapshot, flashing light and every guest
        // dancing.
        Play.Seconds(10.2f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);
        Assert.Same(game.eyeClosed, game.eyeImage.sprite);
        Assert.Same(audio.Loud, AudioMixerSnapshot.current);
        Assert.True(game.lightFlash);
        Assert.All(Play.Guests(game), g => Assert.StartsWith("Dance_", g.GetComponent<Animator>().state));

        // In the bathroom when loud ends at 25 s, calm takes the bathroom chill snapshot; the next
        // loud phase at 35 s takes the loud bathroom one, and leaving before calm returns at 50 s
        // gives plain chill.
        PlayerController.Instance.inBathroom = true;
        Play.Seconds(15.1f);
        Assert.Equal(GameManager.GameMode.Calm, game.gameMode);
        Assert.Same(game.eyeOpen, game.eyeImage.sprite);
        Assert.Same(audio.ChillBathroom, AudioMixerSnapshot.current);
        Assert.False(game.lightFlash);
        Assert.Equal(game.ambientOn, RenderSettings.ambientLight);
        Assert.All(Play.Guests(game), g => Assert.StartsWith("Idle_", g.GetComponent<Animator>().state));

        Play.Seconds(10.1f);
        Assert.Same(audio.LoudBathroom, AudioMixerSnapshot.current);
        PlayerController.Instance.inBathroom = false;
        Play.Seconds(15.1f);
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
        // 90 frames are 3 s of the loud light.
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
            // The expected colour alternates from whichever came first: if the first change was to
            // ambientOff, even changes are off and odd ones on, otherwise the reverse.
            Assert.Equal(colours[0].Equals(game.ambientOff) == (i % 2 == 0) ? game.ambientOff : game.ambientOn, colours[i]);
        }
        Assert.Contains(game.ambientOn, colours);
        for (int i = 1; i < frames.Count; i++)
        {
            // Changes come 15 to 17 frames apart, about half a second at 30 frames per second.
            Assert.InRange(frames[i] - frames[i - 1], 15, 17);
        }

        // 10.1 + 3 + 12 = 25.1 s, just past the end of loud at 25 s; a second into calm the light
        // is steadily on.
        Play.Seconds(12);
        Assert.Equal(GameManager.GameMode.Calm, game.gameMode);
        Play.Seconds(1);
        Assert.Equal(game.ambientOn, RenderSettings.ambientLight);
    }

    [Fact]
    public void DetectionDrainsInCalmRisesWhenStillInLoudAndEndsTheGameAtFifty()
    {
        GameManager game = Play.Party(1);
        PlayerController player = PlayerController.Instance;
        Play.Seconds(1);
        // Set at 1 s, detection falls 1.5 in the next second of calm to 28.5, and the bar shows
        // the same value.
        game.detection = 30;
        Play.Seconds(1);
        Assert.Equal(28.5, game.detection, 2);
        Assert.Equal(game.detection, game.detectionBar.value);

        Play.Seconds(8.2f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);
        // In loud, standing still raises it 5 per second (10 to 15), dancing lowers it 8 per
        // second (15 to 7), and with gameStarted false it does not change.
        game.detection = 10;
        Play.Seconds(1);
        Assert.Equal(15, game.detection, 2);
        player.isDancing = true;
        Play.Seconds(1);
        Assert.Equal(7, game.detection, 2);
        player.isDancing = false;
        game.gameStarted = false;
        Play.Seconds(1);
        Assert.Equal(7, game.detection, 2);

        // Standing still from an empty bar: caught 10 s into the first loud phase, before it ends
        game = Play.Party(1);
        // From an empty bar when loud starts at 10 s, 5 per second reaches 50 at 20 s, between the
        // two checks.
        Play.Seconds(19.7f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);
        Play.Seconds(0.6f);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);
        // The game stays over past the 25 s phase change, with audio muted and every guest in the
        // Facing state.
        Play.Seconds(5.5f);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);
        Assert.Same(AudioManager.Instance.MuteAll, AudioMixerSnapshot.current);
        Assert.All(Play.Guests(game), g => Assert.Equal("Facing", g.GetComponent<Animator>().state));
    }

    [Fact]
    public void LoudKillsMarkTargetsInOrderAndTheFourthEndsTheGame()
    {
        GameManager game = Play.Party(1);
        PlayerController.Instance.isDancing = true;
        Play.Seconds(10.2f);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);

        // The target UI slots fill in kill order: each kill, target or not, turns the next slot's
        // image to targetKilled, but only a VIP kill sets that slot's killed flag and adds to
        // targetsKilled.
        game.KillNpc(game.vipList[0]);
        Assert.False(game.vipList[0].GetComponent<Animator>().enabled);
        Assert.Same(game.targetKilled, game.target1_ui.sprite);
        Assert.False(game.target1_ui.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(game.target1Killed);

        game.KillNpc(game.peopleList[0]);
        Assert.Same(game.targetKilled, game.target2_ui.sprite);
        Assert.False(game.target2Killed);
        Assert.Equal(1, game.targetsKilled);
        Assert.False(game.exitLogo_ui.activeSelf);

        game.KillNpc(game.vipList[2]);
        Assert.Same(game.targetKilled, game.target3_ui.sprite);
        Assert.True(game.target3Killed);
        Assert.Equal(2, game.targetsKilled);
        // After two target kills the exit logo shows and canEnd is set, while the round stays
        // loud.
        Assert.True(game.exitLogo_ui.activeSelf);
        Assert.True(game.canEnd);
        Assert.Equal(GameManager.GameMode.Loud, game.gameMode);

        // peopleKilled counts every kill, so this fourth kill ends the game.
        game.KillNpc(game.peopleList[1]);
        Assert.Equal(4, game.peopleKilled);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);
    }

    [Fact]
    public void CalmKillOfATargetEndsTheGameWithoutCountingIt()
    {
        GameManager game = Play.Party(1);
        Play.Seconds(2);

        // In calm at 2 s, killing a VIP still marks the first slot but sets no flag and no count,
        // and ends the game at once.
        game.KillNpc(game.vipList[0]);
        Assert.Same(game.targetKilled, game.target1_ui.sprite);
        Assert.False(game.target1Killed);
        Assert.Equal(0, game.targetsKilled);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);
    }

    [Fact]
    public void GameOverTurnsTheCrowdFadesOutAndAsksForSceneOne()
    {
        GameManager game = Play.Party(1);
        AudioManager audio = AudioManager.Instance;
        Play.Seconds(2);
        NpcManager killed = game.peopleList[0].GetComponent<NpcManager>();
        List<NpcManager> others = Play.Guests(game);
        others.Remove(killed);

        // A kill in calm ends the game at once: flashing stops with the ambient light on, the fill
        // takes overColor, the eye opens, audio mutes with the disc stop sound, and every other
        // guest turns to Facing.
        game.KillNpc(killed.gameObject);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);
        Assert.False(game.lightFlash);
        Assert.Equal(game.ambientOn, RenderSettings.ambientLight);
        Assert.Equal(game.overColor, game.fill.color);
        Assert.Same(game.eyeOpen, game.eyeImage.sprite);
        Assert.Same(audio.MuteAll, AudioMixerSnapshot.current);
        Assert.Contains(audio.discStop, audio.sfxSource.played);
        Assert.All(others, g => Assert.Equal("Facing", g.GetComponent<Animator>().state));
        Assert.NotEqual("Facing", killed.GetComponent<Animator>().state);

        // By 2.1 s after the kill the others follow the player and by 4.1 s the fade is full; the
        // game over text appears between 4.1 and 6.1 s, and scene 1 is asked for between 6.1 and
        // 8.1 s.
        Play.Seconds(2.1f);
        Assert.All(others, g => Assert.True(g.followPlayer));
        Assert.False(killed.followPlayer);
        Assert.Equal(GameManager.GameMode.Over, game.gameMode);

        Play.Seconds(2);
        Assert.True(game.fade.color.a >= 1);
        Assert.False(game.gameOverText.activeSelf);
        Play.Seconds(2);
        Assert.True(game.gameOverText.activeSelf);
        Assert.Equal(-1, SceneManager.requestedScene);
        Play.Seconds(2);
        Assert.Equal(1, SceneManager.requestedScene);
    }

    [Fact]
    public void ExitStopsTheClockShowsResultsAndAKeyAsksForSceneZero()
    {
        GameManager game = Play.Party(1);
        PlayerController player = PlayerController.Instance;
        player.isDancing = true;
        Play.Seconds(10.2f);
        foreach (GameObject vip in new List<GameObject>(game.vipList))
        {
            game.KillNpc(vip);
        }
        Assert.True(game.canEnd);

        // Exit at 10.2 s reads 00:08, since the clock started near 2 s and seconds are cut, not
        // rounded; three targets inside three minutes rate S+.
        game.GameExit();
        float time = game.timeValue;
        Assert.False(player.canLook || player.canMove || player.canCrouch || player.canZoom);
        Assert.True(game.exitResultObj.activeSelf);
        Assert.Equal("00:08", game.timeText.text);
        Assert.Equal("3/3", game.targetsText.text);
        Assert.Equal("S+", game.ratingText.text);

        // A Space pressed right after exit asks for no scene over the next 3 s, while the clock
        // stays frozen; a second press then asks for scene 0.
        Engine.PressKey(KeyCode.Space);
        Play.Seconds(3);
        Assert.Equal(time, game.timeValue);
        Assert.Equal(-1, SceneManager.requestedScene);
        Engine.PressKey(KeyCode.Space);
        Engine.Frame(1f / 30);
        Assert.Equal(0, SceneManager.requestedScene);
    }

    /// <summary>
    /// Rating follows targets and time: 0 targets F, 1 C, 2 B even past an hour, 3 under 180 s S+,
    /// under 300 s S, and at 300 s A. Time shows as mm:ss with seconds cut, or as hh:mm:ss from an
    /// hour up, so 3725 s is 1 h 2 min 5 s, 01:02:05.
    /// </summary>
    [Theory]
    [InlineData(0, 59.9f, "00:59", "F")]
    [InlineData(1, 125.7f, "02:05", "C")]
    [InlineData(2, 3725f, "01:02:05", "B")]
    [InlineData(3, 179.9f, "02:59", "S+")]
    [InlineData(3, 299.9f, "04:59", "S")]
    [InlineData(3, 300f, "05:00", "A")]
    public void RatingAndTimeText(int targets, float time, string text, string rating)
    {
        GameManager game = Play.Party(1);
        game.targetsKilled = targets;
        game.timeValue = time;

        game.GameExit();
        Assert.Equal(text, game.timeText.text);
        Assert.Equal(targets + "/3", game.targetsText.text);
        Assert.Equal(rating, game.ratingText.text);
    }

    [Fact]
    public void EscapeAsksToQuitInGameManagerAndInSceneScript()
    {
        GameManager game = Play.Party(1);
        // Each of GameManager and the scene script is left enabled alone, to show that either one
        // answers Escape by asking to quit.
        Party.sceneScript.enabled = false;
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame(1f / 30);
        Assert.True(Application.quitRequested);

        Application.quitRequested = false;
        game.enabled = false;
        Party.sceneScript.enabled = true;
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame(1f / 30);
        Assert.True(Application.quitRequested);
    }
}
