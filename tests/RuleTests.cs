/*
 * Checks seed-dependent combat rolls, the turn-and-go command strings that SetDo builds from a
 * path, and CalcMyWay path finding on a freshly built scene. Each roll case rebuilds the board,
 * and an extra Random.Range draw shifts the shared random sequence so that later cases see
 * different rolls.
 */
using UnityEngine;
using Xunit;
using Ability = NetworkCharacter.Ability;

public class RuleTests : Play
{
    // Bot1 takes six blows from the human, on the start board or after the human's first step;
    // the count of kills tells how its rolls went.
    int KillsOnBot1(bool stepFirst, params Ability[] abilities)
    {
        // Each call rebuilds the board, so the only difference between calls is the abilities and
        // the position of the random sequence.
        S = Scene.Build();
        S.Characters.Models[0]._Ability = abilities;
        S.Settle();
        if (stepFirst) Press(KeyCode.UpArrow);
        for (int i = 0; i < 6; i++) Bot1.MyChar.HitMe(Human);
        return Human.kill;
    }

    [Fact]
    public void Seeded_rolls_come_out_the_same_on_the_same_board()
    {
        Assert.Equal(6, KillsOnBot1(false, Ability.AwayFromSwing));
        // Throws away one draw, so the next build meets the next rolls in the sequence.
        Random.Range(0, 100);
        Assert.Equal(3, KillsOnBot1(true, Ability.AwayFromSwing));
        Assert.Equal(0, KillsOnBot1(true, Ability.BlockSwing));
        Assert.Equal(6, KillsOnBot1(true));

        // WallsJump: on this board the roll lets the hero through the wall (0,2)-(0,3), and shows it.
        S = Scene.Build();
        S.Characters.Models[1]._Ability = new[] { Ability.RandgeAttack, Ability.WallsJump };
        S.Settle();
        Random.Range(0, 100);
        Press(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow);
        Assert.Equal((0, 3), At(Hero));
        Assert.Equal(0, Human.dies);
        Assert.True(Wall(0, 2.5f).GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void SetDo_turns_toward_each_next_cube_from_every_facing()
    {
        S.Run(1);
        var way = new[] { S.Cube(1, 1), S.Cube(1, 2), S.Cube(2, 2), S.Cube(2, 1), S.Cube(1, 1) };
        string Do() => new string(Hero.SetDo(way)).TrimEnd('\0');
        // Square loop from the start facing: go, turn right at each corner; each later right
        // rotation changes only the leading turns (L, RR, R) needed to face the first cube.
        Assert.Equal("GRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("LGRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("RRGRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("RGRGRGRG", Do());
        // The null entry ends the output after the first step; TrimEnd drops the unused '\0'
        // slots.
        Assert.Equal("G", new string(Hero.SetDo(new[] { S.Cube(1, 1), S.Cube(0, 1), null, S.Cube(0, 0) })).TrimEnd('\0'));
    }

    [Fact]
    public void CalcMyWay_goes_round_a_shown_wall_and_gives_null_with_no_way()
    {
        S.Run(1);
        var m = S.Manager;
        // Straight run (0,4) to (0,0) gives 5 cubes.
        Assert.Equal(5, m.CalcMyWay(new Vector3(0, 1, 4), S.Cube(0, 0)).Length);
        m.DrawWall(S.Cube(0, 2), S.Cube(0, 3));
        var way = m.CalcMyWay(new Vector3(0, 1, 4), S.Cube(0, 0));
        Assert.Equal(7, way.Length);
        // The way lists the target first and the start last.
        Assert.Same(S.Cube(0, 0), way[0]);
        Assert.Same(S.Cube(0, 4), way[6]);
        // A start off the board has no way.
        Assert.Null(m.CalcMyWay(new Vector3(9, 1, 9), S.Cube(0, 0)));
    }
}
