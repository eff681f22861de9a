using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FighterTests
{
    [Fact]
    public void HeroStunnedByEnemyHitLowersHealthPla()
    {
        PlayerLoop.Reset();
        Random.InitState(1);
        new GameObject("bar").AddComponent<HealthPla>().mauMax = 10;
        var hero = new GameObject("Zooro");
        hero.AddComponent<Rigidbody2D>().gravityScale = 0;
        hero.AddComponent<Animator>();
        hero.AddComponent<AudioSource>();
        hero.AddComponent<BoxCollider2D>();
        var zooro = hero.AddComponent<Zooro>();
        zooro.ce = new GameObject("ce").transform;
        zooro.hu1 = 1;
        var hit = new GameObject("hit") { tag = "danh1" };
        hit.AddComponent<BoxCollider2D>().isTrigger = true;
        hit.AddComponent<SpriteRenderer>();

        PlayerLoop.Run(0.5f);

        Assert.True(zooro.hurt1);
        Assert.InRange(HealthPla.Mau, 9.4f, 9.6f);
    }
}
