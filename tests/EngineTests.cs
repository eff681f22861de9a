/*
 * Tests single game scripts on objects built by hand, advancing time with PlayerLoop.Run and
 * checking what each script has done after a given number of seconds. Every test starts from
 * PlayerLoop.Reset, directly or through Game.Fresh, so no object, coroutine, pending destroy or
 * error from an earlier test is carried over. The last test instead opens the menu twice on one
 * prefs file to check what was saved between the two runs.
 */
using UnityEngine;
using Xunit;

// The jobs that rest on the engine stand-in, through the scripts' own code.
public class EngineTests
{
    /// <summary>
    /// The shot sits at (0, 1) with a trigger box and gravity off, so it stays where each test
    /// places its targets; script T is added last, so its Awake and Start run on the next frame
    /// with the body already present.
    /// </summary>
    static GameObject Shot<T>(string tag) where T : Component, new()
    {
        GameObject shot = Game.Thing(tag, 0, 1);
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        shot.AddComponent<T>();
        return shot;
    }

    [Theory]
    [InlineData("pla", "ene", false)]
    [InlineData("ene", "pla", true)]
    public void ShotIsDestroyedOnTouchingTheOtherSideOnly(string own, string other, bool enemyShot)
    {
        PlayerLoop.Reset();
        GameObject shot = enemyShot ? Shot<DieEne>("danh1") : Shot<DiePla>("danh");
        foreach (string tag in new[] { own, "ground", "wall" })
        {
            // Only the shot's own side gets a solid collider (tag != own is false for it); ground
            // and wall are triggers.
            GameObject thing = Game.Thing(tag, 0, 1, tag != own);
            PlayerLoop.Run(0.1f);
            Assert.True(shot != null, "destroyed by " + tag);
            // Each thing is destroyed and a further tenth of a second is run before the next is
            // made, so at most one thing overlaps the shot at a time.
            Object.Destroy(thing);
            PlayerLoop.Run(0.1f);
        }
        Game.Thing(other, 0, 1);
        PlayerLoop.Run(0.1f);
        Assert.True(shot == null);
    }

    [Fact]
    public void VooIsRemovedNSecondsAfterATouch()
    {
        PlayerLoop.Reset();
        GameObject shot = Shot<Voo>("danh");
        shot.GetComponent<Voo>().n = 1;
        PlayerLoop.Run(0.5f);
        Game.Thing("ene", 0, 1);
        // With n = 1 and the touch at 0.5 s, the shot must still exist 0.9 s later and be gone 1.1
        // s later, which puts its removal about one second after the touch.
        PlayerLoop.Run(0.9f);
        Assert.True(shot != null);
        PlayerLoop.Run(0.2f);
        Assert.True(shot == null);
    }

    [Fact]
    public void TuHuyTuTaoSpawnsNoAfterTAndIsGone()
    {
        PlayerLoop.Reset();
        var no = new GameObject("No");
        no.MakePrefab();
        var maker = new GameObject("maker").AddComponent<TuHuyTuTao>();
        maker.t = 1;
        maker.No = no;
        maker.transform.position = new Vector3(2, 3, 0);
        // With t = 1, no clone exists after 0.9 s; after 1.1 s the clone stands at the maker's (2,
        // 3) and the maker itself has been destroyed.
        PlayerLoop.Run(0.9f);
        Assert.Null(GameObject.Find("No(Clone)"));
        PlayerLoop.Run(0.2f);
        Assert.Equal(new Vector3(2, 3, 0).ToString(), GameObject.Find("No(Clone)").transform.position.ToString());
        Assert.True(maker == null);
    }

    [Fact]
    public void RoiLandLaunchesAfterDeAndIsRemovedAfterDie()
    {
        PlayerLoop.Reset();
        var go = new GameObject("rock");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        var rock = go.AddComponent<RoiLand>();
        (rock.speed, rock.jump, rock.de, rock.die) = (3, 4, 0.5f, 1);
        // With de = 0.5, the x velocity is still 0 at 0.4 s and is (speed, jump) = (3, 4) at 0.6
        // s; die = 1 must have removed the rock by 1.1 s, so die is counted from the start rather
        // than from the launch.
        PlayerLoop.Run(0.4f);
        Assert.Equal(0, go.GetComponent<Rigidbody2D>().velocity.x);
        PlayerLoop.Run(0.2f);
        Assert.Equal(new Vector2(3, 4).ToString(), go.GetComponent<Rigidbody2D>().velocity.ToString());
        PlayerLoop.Run(0.5f);
        Assert.True(go == null);
    }

    [Fact]
    public void FiDaoDekenTurnsTowardItsTarget()
    {
        PlayerLoop.Reset();
        Game.Thing("ene", 0, 10);
        var go = new GameObject("blade");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        var blade = go.AddComponent<FiDaoDeken>();
        (blade.n, blade.speed, blade.chet) = (1, 5, 5);
        // After 2.1 s, the velocity divided by speed 5 must lie within 0.2 of the unit vector
        // toward the target at (0, 10) on each axis, and gravity must still be off.
        PlayerLoop.Run(2.1f);
        Vector2 v = go.GetComponent<Rigidbody2D>().velocity, to = (Vector2)(new Vector3(0, 10, 0) - go.transform.position);
        Assert.InRange(Mathf.Abs(v.x / 5 - to.normalized.x), 0, 0.2f);
        Assert.InRange(Mathf.Abs(v.y / 5 - to.normalized.y), 0, 0.2f);
        Assert.Equal(0, go.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void FightersCeFindsTheGroundAfterFallingAndTheJumpLeavesIt()
    {
        PlayerLoop.Reset();
        new GameObject("HealthPla").AddComponent<HealthPla>().mauMax = 10;
        Game.Thing("ground", 0, -0.5f, false).transform.localScale = new Vector3(30, 1, 1);
        // Thing sets only the tag, so the ground's layer is set here afterwards.
        GameObject.Find("ground").layer = Prefabs.GroundLayer;
        var hero = Game.Place(typeof(Zooro), 0, 4).GetComponent<Zooro>();
        // Dropped from y 4, the hero is still in the air at 0.3 s, is grounded by 1.8 s, and is
        // off the ground again 0.2 s after JuMp.
        PlayerLoop.Run(0.3f);
        Assert.False(hero.ground);
        PlayerLoop.Run(1.5f);
        Assert.True(hero.ground);
        hero.JuMp();
        PlayerLoop.Run(0.2f);
        Assert.False(hero.ground);
    }

    [Fact]
    public void GolddWrites100000OnAFirstRunAndShowsTheSavedGoldOnTheNext()
    {
        // An empty prefs file shows 100000; after Gold is set to 1234, a tenth of a second runs
        // and the game reopens on the same file.
        Game.Fresh();
        Assert.Contains("gold=\"100000 K\"", Program.Status());
        Goldd.Gold = 1234;
        Program.Run(0.1f);
        string file = PlayerPrefs.path;
        PlayerLoop.Reset();
        // Gold is zeroed before reopening, so a shown 1234 can only have been read from the file,
        // not kept in the static.
        Goldd.Gold = 0;
        // Setting path makes the PlayerPrefs stub reread the file.
        PlayerPrefs.path = file;
        Program.Open();
        Assert.Contains("gold=\"1234 K\"", Program.Status());
    }
}
