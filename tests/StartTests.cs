/*
 * Drives the start program as a player would, through Program.Command strings, and checks the
 * Program.Status text, the objects that can be found and the saved prefs. Each test opens on
 * Game.Fresh, with an empty or given prefs file and a fixed random seed. Game.Do fails the test
 * whenever a command returns any reply, so a refused fight must still reply nothing. The last test
 * calls Program.Command directly instead, to read the replies that bad input gets.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs of the start program, typed as a user would.
public class StartTests
{
    [Fact]
    public void MenuShowsTheSavedGoldAndWanted()
    {
        // The saved text uses the key=value lines that the PlayerPrefs stub reads, giving the menu
        // 500 gold and 70 wanted.
        Game.Fresh("goldd=500\nwantedd=70\n");
        Assert.Contains("scene Menu", Program.Status());
        Assert.Contains("gold=\"500 K\" wanted=\"70\"", Program.Status());
    }

    [Fact]
    public void FightIsRefusedUntilAHeroIsPickedThenSpawnsHeroHelpersAndPanelAndSpawnLandsInsideTheWalls()
    {
        Game.Fresh();
        Game.Do("fight");
        Assert.Contains("scene Menu", Program.Status());
        Game.Do("pick 2 3 4", "fight", "wait 0.3");
        Assert.Contains("scene Fight | hero Sanjii", Program.Status());
        Assert.NotNull(Game.Find<BugyPla>());
        Assert.NotNull(Game.Find<CrocodiPl>());
        // The fight's control panel is absent at 0.3 s and appears by 2.3 s.
        Assert.Null(Game.Find<Control3>());
        Game.Do("wait 2");
        Assert.NotNull(Game.Find<Control3>());

        // With the marines gone, the helpers and a spawned Plaayer wait for a target.
        Game.Do("spawn Plaayer");
        foreach (MonoBehaviour marine in new MonoBehaviour[] { Game.Find<HaiQuan>(), Game.Find<HqBan>() })
            Game.Thing("danh", marine.transform.position.x, marine.transform.position.y);
        Game.Do("wait 1");
        Assert.Null(Game.Find<HqBan>());
        Assert.Empty(PlayerLoop.errors);

        // The hero against the right wall: the spawned fighter lands on its left, on the ground.
        Game.Find<Sanjii>().transform.position = new Vector3(14.5f, 0.9f, 0);
        // The hero is moved to x 14.5, by the right wall, and the spawned ArlongEn must still land
        // with x between -15 and 15 and y between 0.8 and 1.
        Game.Do("spawn ArlongEn", "wait 1");
        Vector3 at = Game.Find<ArlongEn>().transform.position;
        Assert.InRange(at.x, -15f, 15f);
        Assert.InRange(at.y, 0.8f, 1f);
    }

    [Fact]
    public void AMarineStunnedToDeathPaysAndSaveAddsItToWhatShopAndMenuShowAfterThePlayersDeath()
    {
        Game.Fresh();
        Game.Do("pick 1", "fight", "wait 3");
        HaiQuan marine = Game.Find<HaiQuan>();
        Game.Thing("danh", marine.transform.position.x, marine.transform.position.y);
        Game.Do("wait 1");
        Assert.True(marine == null);
        Assert.Equal(5, Kiemvang.va);
        Assert.Equal(3, Kiemvang.wan);
        // Once the marine is gone, the counters must read 5 and 3, and the status must show 40
        // gold and a score of 30.
        Assert.Contains("gold=\" 40 K\" score=\"Score: 30\"", Program.Status());

        // The hero, held by a grip over the whole arena, dies; its panel goes, the exit panel comes.
        Game.Do("save");
        // The giu1 trigger, scaled 40 by 20 around the origin, covers the arena wherever the hero
        // is.
        Game.Thing("giu1", 0, 0).transform.localScale = new Vector3(40, 20, 1);
        Game.Do("wait 5.5");
        Assert.True(HealthPla.Mau <= 0);
        Assert.Null(Game.Find<Control2>());
        // The exit panel is not up right after the death and appears within 2 more seconds.
        Assert.DoesNotContain("exit panel shown", Program.Status());
        Game.Do("wait 2");
        Assert.Contains("exit panel shown", Program.Status());
        Game.Do("buy");
        Assert.Contains("scene Shop | ", Program.Status());
        // The shop shows 100040, which is the fresh start's 100000 plus the 40 that save added;
        // back in the menu, wanted shows the score of 30.
        Assert.Contains("gold=\"100040 K\"", Program.Status());
        Game.Do("back");
        Assert.Contains("gold=\"100040 K\" wanted=\"30\"", Program.Status());
    }

    [Fact]
    public void BoardSignsInReportsTheSavedWantedScoreAndShowsIt()
    {
        Game.Fresh("wantedd=987654\n");
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the line that ShowLeaderboardUI prints; the finally
        // restores Console.Out, so a failing command cannot leave later tests writing into the
        // StringWriter.
        Console.SetOut(output);
        try { Game.Do("board"); }
        finally { Console.SetOut(console); }
        Assert.True(Social.localUser.authenticated);
        // 987654 comes from the saved wantedd, reported as the best score for this board while
        // signed in.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: local user 987654", output.ToString());
    }

    [Fact]
    public void TheAdIsSpawnedOnceAndQuitRemovesIt()
    {
        Game.Fresh();
        QCfull ad = Game.Find<QCfull>();
        Assert.NotNull(ad);
        Game.Do("buy", "back");
        // After going to the shop and back, the same ad object is still there and no second one
        // has been spawned.
        Assert.Same(ad, Game.Find<QCfull>());
        Game.Do("quit");
        Assert.True(ad == null);
    }

    [Fact]
    public void DeleteEmptiesTheSavedHeroChoice()
    {
        Game.Fresh();
        // pick 1 1 1 stores pla1 and delete removes it, so fight is refused again and the game
        // stays on the menu.
        Game.Do("pick 1 1 1", "delete");
        Assert.False(PlayerPrefs.HasKey("pla1"));
        Game.Do("fight");
        Assert.Contains("scene Menu", Program.Status());
    }

    [Fact]
    public void InNetTheHostsPanelMovesItsHeroThroughTheRpcAndTheJoinsPanelIsOff()
    {
        Game.Fresh();
        Game.Do("net Luffy", "wait 0.5");
        LufyHost host = Game.Find<LufyHost>();
        float x = host.transform.position.x;
        Game.Do("left", "wait 0.5");
        // Half a second of left must move the host more than 1 unit to the left and set its
        // animator's speed above 0.
        Assert.True(host.transform.position.x < x - 1);
        Assert.True(host.GetComponent<Animator>().GetFloat("speed") > 0);
        Assert.NotNull(Game.Find<DK1>());
        Assert.Null(Game.Find<DK1_1>());

        // The host's own animator follows its attack too.
        Game.Fresh();
        // A second Game.Fresh starts a new net game with Sanji to check the attack flag on the
        // host's animator.
        Game.Do("net Sanji", "wait 0.5", "attack");
        Assert.True(Game.Find<SanjiH>().GetComponent<Animator>().GetBool("att"));
    }

    [Fact]
    public void AnUnknownCommandOrNameIsAnsweredAndChangesNothing()
    {
        Game.Fresh();
        string before = Program.Status();
        Assert.Equal("unknown command: dance", Program.Command("dance"));
        Assert.Equal("no enemy-side fighter named Zooro", Program.Command("spawn Zooro"));
        Assert.StartsWith("pick takes", Program.Command("pick 99"));
        // The status taken before the three refused commands must be unchanged after them.
        Assert.Equal(before, Program.Status());
    }
}
