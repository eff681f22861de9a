/*
 * Runs fighters in the headless player loop and checks hit rules: a stun drains only its own
 * side's health, a stunned enemy stops attacking, a hitbox without a SpriteRenderer still hurts
 * without errors, an enemy ignores its own side's kick, and each listed hero's panel buttons move,
 * jump, attack and fire skill1. Each scenario starts from PlayerLoop.Reset or Game.Fresh.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FighterTests
{
    [Fact]
    public void StunnedFighterOfEachSideLosesItsOwnSidesHealth()
    {
        PlayerLoop.Reset();
        // A maximum of 10 gives the exact starting value that the asserts compare against.
        new GameObject("HealthPla").AddComponent<HealthPla>().mauMax = 10;
        new GameObject("HealthEne").AddComponent<HealthEne>().mauMax = 10;
        // Zero gravity keeps each fighter at y 1, level with the hitboxes placed there.
        Game.Place(typeof(Zooro), -10, 1).GetComponent<Rigidbody2D>().gravityScale = 0;
        Game.Place(typeof(ArlongEn), 10, 1).GetComponent<Rigidbody2D>().gravityScale = 0;
        PlayerLoop.Run(0.1f);
        Game.Thing("danh1", -10, 1);
        PlayerLoop.Run(0.3f);
        Assert.True(HealthPla.Mau < 10);
        Assert.Equal(10, HealthEne.Mau);

        // The player's stun must be over before pla is read, or the equality at the end would
        // fail.
        PlayerLoop.Run(1);
        float pla = HealthPla.Mau;
        Game.Thing("danh", 10, 1);
        PlayerLoop.Run(0.3f);
        Assert.True(HealthEne.Mau < 10);
        Assert.Equal(pla, HealthPla.Mau);

        // Stunned with its target in reach, it stops attacking until the stun ends.
        PlayerLoop.Reset();
        Game.Place(typeof(Zooro), 7, 1).GetComponent<Rigidbody2D>().gravityScale = 0;
        var arlong = Game.Place(typeof(ArlongEn), 10, 1).GetComponent<ArlongEn>();
        arlong.GetComponent<Rigidbody2D>().gravityScale = 0;
        PlayerLoop.Run(1);
        // The enemy must already be attacking for the later false to show that the stun stopped
        // it.
        Assert.True(arlong.att);
        Game.Thing("danh", arlong.transform.position.x, 1);
        PlayerLoop.Run(0.1f);
        Assert.True(arlong.hurt);
        Assert.False(arlong.att);

        // A hitbox without a SpriteRenderer hurts as any other, and throws nothing.
        PlayerLoop.Reset();
        var marc = Game.Place(typeof(MarcP), 0, 1).GetComponent<MarcP>();
        marc.GetComponent<Rigidbody2D>().gravityScale = 0;
        PlayerLoop.Run(0.1f);
        Game.Thing("danh1", marc.transform.position.x, 1, sprite: false);
        PlayerLoop.Run(0.1f);
        Assert.True(marc.hurt);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void EnemyIsHurtByThePlayersKickNotByItsOwnSides()
    {
        PlayerLoop.Reset();
        Game.Thing("pla", -10, 1);
        var enemy = Game.Place(typeof(Enemy), 0, 1).GetComponent<Enemy>();
        enemy.GetComponent<Rigidbody2D>().gravityScale = 0;
        PlayerLoop.Run(0.1f);
        GameObject kik1 = Game.Thing("kik1", enemy.transform.position.x, 1);
        PlayerLoop.Run(0.1f);
        Assert.False(enemy.hurt);

        // The kik1 box is removed first so the next hit is the only overlap left.
        Object.Destroy(kik1);
        Game.Thing("kik", enemy.transform.position.x, 1);
        PlayerLoop.Run(0.1f);
        Assert.True(enemy.hurt && enemy.die);
    }

    // The panels of the four heroes that were missing drive them through the start's fight.
    [Theory]
    [InlineData("Arlong")]
    [InlineData("Laaw")]
    [InlineData("MrTwo")]
    [InlineData("Peronaa")]
    public void PanelButtonsDriveTheirHero(string name)
    {
        Game.Fresh();
        // FindIndex is zero-based and pick counts from 1; an unknown name gives pick 0.
        int k = Prefabs.Heroes.FindIndex(t => t.Name == name) + 1;
        Game.Do("pick " + k, "fight", "wait 5");
        MonoBehaviour hero = Program.Find(Prefabs.Game.GetType(name));
        string Lit() => Program.Status().Split(" | ").First(p => p.StartsWith("buttons"));
        // All three buttons are lit after the five-second wait.
        Assert.Equal("buttons b1 b2 b3", Lit());

        float x = hero.transform.position.x;
        Game.Do("right", "wait 0.5", "stop");
        Assert.True(hero.transform.position.x > x + 1);
        float y = hero.transform.position.y;
        Game.Do("jump");
        Assert.True(hero.transform.position.y > y);
        // The waits let the hero land, since skills need ground.
        Game.Do("wait 2", "attack");
        Assert.True(hero.GetComponent<Animator>().GetBool("att"));
        Game.Do("wait 1", "skill1");
        Assert.True((bool)hero.GetType().GetField("sk1").GetValue(hero));
        // Skill1 resets t1, so b1 goes dark until its cooldown passes within two seconds.
        Assert.Equal("buttons b2 b3", Lit());
        Game.Do("wait 2");
        Assert.Equal("buttons b1 b2 b3", Lit());
    }
}
