/*
 * Places the fighter types one at a time, each in a fresh game, and runs each for ten steps of
 * play to check that it moves, attacks or uses a skill without any script throwing. Heroes and net
 * hosts also get the panel's presses. Allies are picked beside hero 1 and face a spawned ArlongEn,
 * and the remaining types are spawned into hero 1's fight. The net joins are only counted, and the
 * final count checks that no type was left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SweepTests
{
    static readonly string[] Presses = { "right", "wait 1", "left", "wait 1", "stop", "jump", "wait 1", "attack", "wait 1",
                                         "skill1", "wait 2", "skill2", "wait 2", "skill3", "wait 2" };

    // Runs a fighter for about ten seconds; true when it moved, attacked or used a skill.
    static bool Acts(Func<MonoBehaviour> fighter, bool pressed)
    {
        MonoBehaviour f = fighter();
        Vector3 from = f.transform.position;
        bool acted = false;
        void Look()
        {
            // When the lookup finds nothing, the last instance found is kept and read again.
            f = fighter() ?? f;
            Animator a = f.GetComponent<Animator>();
            // The x threshold is 0.1 from the starting position; because of |=, a single sign of
            // action in any step makes the result true.
            acted |= Math.Abs(f.transform.position.x - from.x) > 0.1f || a.GetBool("att") ||
                     a.GetBool("skil1") || a.GetBool("skil2") || a.GetBool("skil3");
        }
        for (int i = 0; i < 100; i++)
        {
            // The panel's buttons, one every half second.
            if (pressed && i % 5 == 0 && i / 5 < Presses.Length) Program.Command(Presses[i / 5]);
            Look();
            Program.Run(0.1f);
        }
        return acted;
    }

    [Fact]
    public void EveryFighterActsInAFightWithoutThrowing()
    {
        var failed = new List<string>();
        var placed = new HashSet<string>();
        void Check(string name, Func<MonoBehaviour> fighter, bool pressed = false)
        {
            placed.Add(name);
            if (fighter() == null) { failed.Add(name + ": not placed"); return; }
            bool acted = Acts(fighter, pressed);
            if (!acted) failed.Add(name + ": never acts");
            // Game.Fresh clears PlayerLoop.errors through Reset, so each fighter is charged only
            // with the errors of its own run, each listed once.
            failed.AddRange(PlayerLoop.errors.Distinct().Select(e => name + ": " + e));
        }
        MonoBehaviour Of(Type t) => Program.Find(t);

        List<Type> heroes = Prefabs.Heroes, allies = Prefabs.Allies;
        for (int k = 1; k <= heroes.Count; k++)
        {
            Game.Fresh();
            Game.Do("pick " + k, "fight", "wait 3");
            Check(heroes[k - 1].Name, () => Of(heroes[k - 1]), true);
        }
        for (int n = 1; n <= allies.Count; n++)
        {
            Game.Fresh();
            Game.Do("pick 1 " + n, "fight", "wait 1", "spawn ArlongEn");
            Check(allies[n - 1].Name, () => Of(allies[n - 1]));
        }
        // Enemy-side types that serve as a net pair's join are left out here and marked placed in
        // the net loop instead.
        foreach (Type enemy in Prefabs.Fighters.Where(Prefabs.EnemySide).Where(t => !Prefabs.Net.Values.Any(p => p.join == t.Name)))
        {
            Game.Fresh();
            Game.Do("pick 1", "fight", "wait 1", "spawn " + enemy.Name);
            Check(enemy.Name, () => Of(enemy));
        }
        foreach (string hero in Prefabs.Net.Keys)
        {
            Game.Fresh();
            Game.Do("net " + hero);
            var pair = Prefabs.Net[hero];
            Check(pair.host, () => Of(Prefabs.Game.GetType(pair.host)), true);
            placed.Add(pair.join);
        }
        // The rest, the player's minion Plaayer, is spawned beside the hero against the marines.
        foreach (Type other in Prefabs.Fighters.Where(t => !placed.Contains(t.Name)).ToList())
        {
            Game.Fresh();
            Game.Do("pick 1", "fight", "wait 1", "spawn " + other.Name);
            Check(other.Name, () => Of(other));
        }
        // placed is a set of names, so its size is checked against the number of fighter types to
        // catch any type that no group placed.
        Assert.Equal(Prefabs.Fighters.Count(), placed.Count);
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
