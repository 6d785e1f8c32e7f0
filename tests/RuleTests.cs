using UnityEngine;
using Xunit;
using Ability = NetworkCharacter.Ability;

public class RuleTests : Play
{
    // Bot1 takes six blows from the human; the count of kills tells how its rolls went.
    int KillsOnBot1(params Ability[] abilities)
    {
        S = Scene.Build();
        S.Characters.Models[0]._Ability = abilities;
        S.Run(10);
        for (int i = 0; i < 6; i++) Bot1.MyChar.HitMe(Human);
        return Human.kill;
    }

    // The human runs into the wall (0,2)-(0,3) with WallsJump: through it or dead.
    (int, int) WallJump()
    {
        S = Scene.Build();
        S.Characters.Models[1]._Ability = new[] { Ability.RandgeAttack, Ability.WallsJump };
        S.Settle();
        Press(KeyCode.UpArrow, KeyCode.UpArrow);
        Input.PressKey(KeyCode.UpArrow);
        S.Run(60);
        return (Human.dies, At(Hero).Item2);
    }

    [Fact]
    public void Seeded_rolls_come_out_the_same_on_the_same_board()
    {
        int dodge = KillsOnBot1(Ability.AwayFromSwing);
        Random.Range(0, 100);
        Assert.Equal(dodge, KillsOnBot1(Ability.AwayFromSwing));
        Assert.Equal(0, KillsOnBot1(Ability.BlockSwing));
        Assert.Equal(6, KillsOnBot1());
        var jump = WallJump();
        Random.Range(0, 100);
        Assert.Equal(jump, WallJump());
    }

    [Fact]
    public void SetDo_turns_toward_each_next_cube_from_every_facing()
    {
        S.Run(1);
        var way = new[] { S.Cube(1, 1), S.Cube(1, 2), S.Cube(2, 2), S.Cube(2, 1), S.Cube(1, 1) };
        string Do() => new string(Hero.SetDo(way)).TrimEnd('\0');
        Assert.Equal("GRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("LGRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("RRGRGRGRG", Do());
        Hero.Rotate("right");
        Assert.Equal("RGRGRGRG", Do());
        Assert.Equal("G", new string(Hero.SetDo(new[] { S.Cube(1, 1), S.Cube(0, 1), null, S.Cube(0, 0) })).TrimEnd('\0'));
    }

    [Fact]
    public void CalcMyWay_goes_round_a_shown_wall_and_gives_null_with_no_way()
    {
        S.Run(1);
        var m = S.Manager;
        Assert.Equal(5, m.CalcMyWay(new Vector3(0, 1, 4), S.Cube(0, 0)).Length);
        m.DrawWall(S.Cube(0, 2), S.Cube(0, 3));
        var way = m.CalcMyWay(new Vector3(0, 1, 4), S.Cube(0, 0));
        Assert.Equal(7, way.Length);
        Assert.Same(S.Cube(0, 0), way[0]);
        Assert.Same(S.Cube(0, 4), way[6]);
        Assert.Null(m.CalcMyWay(new Vector3(9, 1, 9), S.Cube(0, 0)));
    }
}
