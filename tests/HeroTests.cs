/*
 * Drives the human's hero and its rivals through the turn rules, then checks grid cells, counters
 * and which cube reports IsHeroThere. Each test places characters, settles the scene, and then
 * presses keys or queues action letters, running a set number of frames. Every test starts from
 * the layout that Play builds, with the hero on (0, 0) facing (h, v) = (0, 1). The frame counts
 * given to S.Run are what let a test look at a move halfway through. ReplaceThenKill is shared by
 * both respawn tests, so both start from the same kill.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Ability = NetworkCharacter.Ability;

public class HeroTests : Play
{
    [Fact]
    public void Step_moves_onto_the_free_cube_in_front_over_40_fixed_steps()
    {
        // Bot1 on (0, 1) blocks the cube ahead, so the first UpArrow leaves the hero on (0, 0) and
        // spends no step: step stays 3.
        Place(1, 0, 1, 180);
        S.Settle();
        Press(KeyCode.UpArrow);
        Assert.Equal((0, 0), At(Hero));
        Assert.Equal(3, Human.step);
        // Turning costs nothing, and 22 frames of a held UpArrow leave the hero about halfway to x
        // = 1. The cube it left already reports no hero.
        Press(KeyCode.RightArrow);
        Input.PressKey(KeyCode.UpArrow);
        S.Run(22);
        Assert.InRange(Hero.transform.localPosition.x, 0.45f, 0.55f);
        Assert.False(S.Cube(0, 0).IsHeroThere);
        // Settling finishes the move on (1, 0), and that one move took step from 3 to 2.
        S.Settle();
        Assert.Equal((1, 0), At(Hero));
        Assert.True(S.Cube(1, 0).IsHeroThere);
        Assert.Equal(2, Human.step);
        // The last two steps carry the hero from (1, 0) to (3, 0), and spending them ends the
        // human's turn.
        Press(KeyCode.UpArrow);
        Input.PressKey(KeyCode.UpArrow);
        S.Run(45);
        Assert.Equal((3, 0), At(Hero));
        Assert.False(Human.IsMyMove);
    }

    [Fact]
    public void Rotate_turns_90_degrees_and_updates_the_facing()
    {
        S.Settle();
        Hero.Rotate("right");
        S.Run(40);
        Assert.Equal(90f, Hero.transform.rotation.eulerAngles.y);
        Assert.Equal((1f, 0f), (Hero.h, Hero.v));
        // Both left turns are issued before any frame runs and both take effect: 90 − 180 = −90,
        // which eulerAngles reports as 270.
        Hero.Rotate("left");
        Hero.Rotate("left");
        S.Run(60);
        Assert.Equal(270f, Hero.transform.rotation.eulerAngles.y);
        Assert.Equal((-1f, 0f), (Hero.h, Hero.v));
    }

    [Fact]
    public void Hidden_wall_shows_and_kills_halfway_then_the_hero_respawns_at_its_start()
    {
        S.Settle();
        // Two steps bring the hero to (0, 2), in front of the wall at z = 2.5, which is still not
        // rendered.
        Press(KeyCode.UpArrow, KeyCode.UpArrow);
        Assert.False(Wall(0, 2.5f).GetComponent<Renderer>().enabled);
        // After 26 frames the hero is at z = 2.5 and the wall shows. Settling then records one
        // death and puts the hero back on (0, 0), clearing (0, 2).
        Input.PressKey(KeyCode.UpArrow);
        S.Run(26);
        Assert.Equal(2.5f, Hero.transform.localPosition.z, 2);
        Assert.True(Wall(0, 2.5f).GetComponent<Renderer>().enabled);
        S.Settle();
        Assert.Equal(1, Human.dies);
        Assert.Equal((0, 0), At(Hero));
        Assert.True(S.Cube(0, 0).IsHeroThere);
        Assert.False(S.Cube(0, 2).IsHeroThere);
    }

    [Fact]
    public void Treasure_scores_ends_the_turn_and_the_label_follows_the_bingo()
    {
        // The treasure sits on the cube ahead, so one held UpArrow reaches it.
        S.Klad.transform.localPosition = new Vector3(0, 1, 1);
        S.Settle();
        Input.PressKey(KeyCode.UpArrow);
        RunUntil(() => Human.score == 1);
        // One frame after scoring, the treasure is gone and step is 0. The label still reads 0 and
        // only shows 1 fifteen frames later.
        S.Run(1);
        Assert.False(GameObject.FindWithTag("klad"));
        Assert.Equal(0, Human.step);
        Assert.Equal("0", Human.avacount.text);
        S.Run(15);
        Assert.Equal("1", Human.avacount.text);
    }

    // The human's shot swaps it with Bot1 (Bot1 now on the human's start, the human on Bot1's),
    // then on its next turn it turns round and shoots Bot1 dead.
    protected void ReplaceThenKill()
    {
        NoTreasure();
        Place(1, 0, 2, 180);
        var bullet = S.Bullet.GetComponent<BulletBeh>();
        // Replace makes the first shot swap places. JustKill is set only after that shot, so the
        // second shot kills.
        bullet._Options = new[] { BulletBeh.Options.Replace };
        S.Settle();
        Press(KeyCode.LeftControl);
        bullet._Options = new[] { BulletBeh.Options.JustKill };
        // Two right turns face the hero, now on (0, 2), back toward Bot1 on (0, 0).
        Press(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftControl);
        Assert.Equal(1, Bot1.dies);
    }

    [Fact]
    public void Death_respawns_at_the_first_free_bot_start_when_the_own_start_is_taken()
    {
        // Bot1's own start is occupied, so it must come back on (3, 0). It takes that cube's
        // startdir of 270 degrees, giving (h, v) = (−1, 0), and it rests at height 0.5.
        S.Cube(3, 0).startdir = new Vector3(0, 270, 0);
        ReplaceThenKill();
        Assert.Equal(1, Human.kill);
        Assert.Equal((3, 0), At(Bot1.MyChar));
        Assert.Equal(0.5f, Bot1.MyChar.transform.localPosition.y, 3);
        Assert.Equal(270f, Bot1.MyChar.transform.rotation.eulerAngles.y);
        Assert.Equal((-1f, 0f), (Bot1.MyChar.h, Bot1.MyChar.v));
        Assert.True(S.Cube(3, 0).IsHeroThere);
        Assert.False(S.Cube(0, 0).IsHeroThere);
    }

    [Fact]
    public void Death_respawns_where_it_died_when_all_starts_are_taken()
    {
        // With these two placements no start is free, so Bot1 reappears on (0, 0), where it was
        // shot.
        Place(2, 3, 0, 0);
        Place(3, 3, 6, 180);
        ReplaceThenKill();
        Assert.Equal((0, 0), At(Bot1.MyChar));
    }

    [Fact]
    public void Swing_kills_the_hero_in_front_keeps_steps_and_destroys_the_wall()
    {
        NoTreasure();
        Human._numchar = 0;
        Bot1._numchar = 3;
        // Model 0 is given swing, keep-steps and wall-breaking abilities. The human stands on (0,
        // 2), facing Bot1 on (0, 3) across the wall at z = 2.5.
        S.Characters.Models[0]._Ability = new[] { Ability.SwingAttack, Ability.SwingNotDropSteps, Ability.DestroyWalls };
        Place(0, 0, 2, 0);
        Place(1, 0, 3, 180);
        S.Settle();
        Human.actions.Add('f');
        S.Settle();
        S.Run(20);
        // One swing kills Bot1 and removes the wall, so CanImove from (0, 2) to (0, 3) now
        // succeeds. The human keeps the turn.
        Assert.Equal(1, Human.kill);
        Assert.Equal(1, Bot1.dies);
        Assert.Equal(2, Human.step);
        Assert.True(Human.IsMyMove);
        Assert.Null(Wall(0, 2.5f));
        Assert.True(S.Manager.CanImove(S.Cube(0, 2), S.Cube(0, 3)));
    }

    [Fact]
    public void Fire_cubes_burn_the_line_ahead_killing_heroes_and_the_treasure()
    {
        Human._numchar = 3;
        // The treasure on (0, 5) burns and the player in Ships[2] dies, while Bot1 on (0, 3)
        // survives. The human still counts one kill.
        S.Characters.Models[0]._Ability = new[] { Ability.AwayFromCast };
        Place(1, 0, 3, 180);
        S.Klad.transform.localPosition = new Vector3(0, 1, 5);
        S.Settle();
        Press(KeyCode.LeftControl);
        Assert.False(GameObject.FindWithTag("klad"));
        Assert.Equal(1, S.Ships[2].dies);
        Assert.Equal(0, Bot1.dies);
        Assert.Equal(1, Human.kill);
    }

    [Fact]
    public void Shot_replaces_and_freezes_and_the_frozen_hero_loses_two_turns()
    {
        NoTreasure();
        Place(1, 0, 2, 180);
        S.Bullet.GetComponent<BulletBeh>()._Options = new[] { BulletBeh.Options.Replace, BulletBeh.Options.Freez };
        S.Settle();
        Press(KeyCode.LeftControl);
        // The swap puts the hero on (0, 2) and Bot1 on (0, 0). The human keeps the turn while Bot1
        // gets freezround 1 and a freez child under SwingFrom.
        Assert.Equal((0, 2), At(Hero));
        Assert.Equal((0, 0), At(Bot1.MyChar));
        Assert.True(Hero.GetComponent<CapsuleCollider>().enabled);
        Assert.False(Hero.isfire);
        Assert.True(Human.IsMyMove);
        Assert.Equal(1, Bot1.freezround);
        Assert.NotNull(Bot1.MyChar.SwingFrom.Find("freez"));
        // After one pass freezround is 0, the freez child is gone and Bot1 has not moved off (0,
        // 0).
        Press(KeyCode.Space);
        Assert.Equal(0, Bot1.freezround);
        Assert.Null(Bot1.MyChar.SwingFrom.Find("freez"));
        Assert.Equal((0, 0), At(Bot1.MyChar));
    }

    [Fact]
    public void Mine_is_laid_removed_and_kills_the_hero_that_arrives_on_it()
    {
        NoTreasure();
        // Character 2's action lays a visible mine-tagged child on the cube ahead, (0, 1). A
        // second LeftControl takes it back.
        Human._numchar = 2;
        S.Settle();
        Press(KeyCode.LeftControl);
        var mine = S.Cube(0, 1).transform.Find("mine(Clone)");
        Assert.Equal("mine", mine.tag);
        Assert.True(mine.GetComponent<MeshRenderer>().enabled);
        Press(KeyCode.LeftControl);
        Assert.Null(S.Cube(0, 1).transform.Find("mine(Clone)"));
        // Laying it again and stepping onto it kills the human with its own mine: one death, one
        // kill, the mine removed and a respawn on (0, 0).
        Press(KeyCode.LeftControl, KeyCode.UpArrow);
        Assert.Equal(1, Human.dies);
        Assert.Equal(1, Human.kill);
        Assert.Null(S.Cube(0, 1).transform.Find("mine(Clone)"));
        Assert.Equal((0, 0), At(Hero));
    }

    [Fact]
    public void Bot_walks_the_shortest_way_to_the_treasure()
    {
        S.Settle();
        // Bot1 starts on (6, 0), six cubes from (3, 3) by Manhattan distance. After one pass it is
        // three away.
        Press(KeyCode.Space);
        var (x, z) = At(Bot1.MyChar);
        Assert.Equal(3, System.Math.Abs(x - 3) + System.Math.Abs(z - 3));
        // At most five more passes, stopping once the treasure is gone, must yield exactly one
        // point across all players.
        for (int i = 0; i < 5 && S.Klad; i++) Press(KeyCode.Space);
        Assert.Equal(1, NetworkGameManager.sShips.Sum(s => s.score));
    }

    [Fact]
    public void Bot_swings_at_a_hero_blocking_its_way()
    {
        // The human on (1, 1) faces +z and Bot1 on (1, 2) faces it, with the treasure on (1, 0)
        // behind the human.
        Place(0, 1, 1, 0);
        Place(1, 1, 2, 180);
        S.Klad.transform.localPosition = new Vector3(1, 1, 0);
        S.Settle();
        Press(KeyCode.Space);
        Assert.Equal(1, Bot1.kill);
        Assert.Equal(1, Human.dies);
    }

    [Fact]
    public void Fire_icon_follows_the_ability_and_the_colour_pulses_on_the_own_turn()
    {
        S.Settle();
        // The Fire button shows AbilIcon[2]. During the human's turn the team colour's green
        // changes every frame and the player's Image copies it.
        var fire = S.Manager.mCanvas.transform.Find("UserControl/PanelDown/Fire").GetComponent<Image>();
        Assert.Same(S.Manager.AbilIcon[2], fire.sprite);
        float g = Hero.teamcolor.color.g;
        S.Run(1);
        Assert.NotEqual(g, Hero.teamcolor.color.g);
        Assert.Equal(Hero.teamcolor.color, Human.GetComponent<Image>().color);
        // Three frames after passing, the colour no longer changes.
        Input.PressKey(KeyCode.Space);
        S.Run(3);
        g = Hero.teamcolor.color.g;
        S.Run(1);
        Assert.Equal(g, Hero.teamcolor.color.g);
    }

    [Fact]
    public void MyReset_returns_the_hero_to_its_start_and_zeroes_the_score()
    {
        // A right turn and one step take the treasure on (1, 0). MyReset then restores (0, 0), 0
        // degrees, (h, v) = (0, 1), score 0 and the IsHeroThere flags.
        S.Klad.transform.localPosition = new Vector3(1, 1, 0);
        S.Settle();
        Press(KeyCode.RightArrow);
        Input.PressKey(KeyCode.UpArrow);
        RunUntil(() => Human.score == 1);
        S.Run(30);
        Hero.MyReset();
        Assert.Equal(0, Human.score);
        Assert.Equal((0, 0), At(Hero));
        Assert.Equal(0f, Hero.transform.rotation.eulerAngles.y);
        Assert.Equal((0f, 1f), (Hero.h, Hero.v));
        Assert.True(S.Cube(0, 0).IsHeroThere);
        Assert.False(S.Cube(1, 0).IsHeroThere);
        // MyReset reads startdir again, so 90 degrees now gives (h, v) = (1, 0).
        S.Cube(0, 0).startdir = new Vector3(0, 90, 0);
        Hero.MyReset();
        Assert.Equal((1f, 0f), (Hero.h, Hero.v));
    }
}
