/*
 * Covers players joining and leaving, how heroes are created and placed, and how turns pass by
 * steps or timer. It also covers queued action letters, network commands, smiles, settings, the
 * stat card and the end panel. Each player in S.Ships has its card colour from Scene.Colors at its
 * own index and its hero in MyChar. The human is index 0, and Bot1 moves after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void Joining_fills_a_slot_and_the_card_of_its_colour_and_leaving_removes_the_hero()
    {
        S.Run(1);
        Assert.Equal(S.Ships, NetworkGameManager.sShips);
        // Ships[2] is coloured Colors[2] and sits under AvaSlot3, one above its index, while its
        // name text comes from ava2.
        var ship = S.Ships[2];
        Assert.Equal(Scene.Colors[2], ship.GetComponent<Image>().color);
        Assert.Equal("AvaSlot3", ship.transform.parent.name);
        Assert.Same(GameObject.Find("ava2").transform.Find("name").GetComponent<Text>(), ship.avaname);
        Assert.Equal("Bot2", ship.avaname.text);
        var hero = ship.MyChar.gameObject;
        // Destroying the player leaves three in sShips and destroys its hero too, which then tests
        // false.
        Object.Destroy(ship.gameObject);
        S.Run(1);
        Assert.Equal(3, NetworkGameManager.sShips.Count);
        Assert.DoesNotContain(ship, NetworkGameManager.sShips);
        Assert.False(hero);
    }

    [Fact]
    public void Hero_is_created_above_its_start_cube_facing_startdir_and_falls_onto_it()
    {
        // Ships[2]'s hero appears one unit above its start (0, 6), at y 1.5 and facing 180
        // degrees, and ten frames later rests at 0.5. Ships[3] gets (h, v) = (1, 0) from the 90
        // degrees passed to Place.
        Place(3, 6, 6, 90);
        S.Run(1);
        var hero = S.Ships[2].MyChar;
        Assert.Equal("Miner", hero.CharacterName[0]);
        Assert.Equal(new[] { 0f, 1.5f, 6f }, new[] { hero.transform.localPosition.x, hero.transform.localPosition.y, hero.transform.localPosition.z });
        Assert.Equal(180f, hero.transform.rotation.eulerAngles.y);
        Assert.Equal((0f, -1f), (hero.h, hero.v));
        Assert.Equal((1f, 0f), (S.Ships[3].MyChar.h, S.Ships[3].MyChar.v));
        Assert.Equal(Scene.Colors[2], hero.GetComponentInChildren<Renderer>().materials[0].color);
        Assert.True(S.Cube(0, 6).IsHeroThere);
        S.Run(10);
        Assert.Equal(0.5f, hero.transform.localPosition.y, 3);
    }

    [Fact]
    public void Turns_go_round_with_steps_and_a_timer_that_passes_at_zero()
    {
        // SettingsChange gives 3 walls, 1 box, a 2-second timer and level 0. roundstart falls from
        // 2 to 1 over 50 frames and passes 0 within 60 more. It then hands the turn to Bot1,
        // zeroes the human's steps and resets to 30.
        Human.SettingsChange(3, 1, 2, 0);
        S.Settle();
        Assert.True(Human.IsMyMove);
        Assert.Equal(3, Human.step);
        Assert.Equal(2f, S.Manager.roundstart);
        S.Run(50);
        Assert.Equal(1f, S.Manager.roundstart);
        S.Run(60);
        Assert.False(Human.IsMyMove);
        Assert.True(Bot1.IsMyMove);
        Assert.Equal(30f, S.Manager.roundstart);
        Assert.Equal(0, Human.step);
    }

    [Fact]
    public void Command_queue_runs_in_order_skips_z_drops_moves_without_steps_and_p_passes()
    {
        S.Settle();
        // One frame drops the leading z and leaves rgl. Settling turns right, moves to (1, 0),
        // turns back to (0, 1) and spends one step, 3 to 2.
        Human.actions.AddRange("zrgl");
        S.Run(1);
        Assert.Equal("rgl", new string(Human.actions.ToArray()));
        S.Settle();
        Assert.Equal((1, 0), At(Hero));
        Assert.Equal((0f, 1f), (Hero.h, Hero.v));
        Assert.Equal(2, Human.step);

        // Bot1 has no steps, so its g is dropped within one frame and it stays on (6, 0).
        Bot1.actions.Add('g');
        S.Run(1);
        Assert.Empty(Bot1.actions);
        Assert.Equal((6, 0), At(Bot1.MyChar));

        // With selflife 1 the treasure box is gone after one frame. p marks the human ready to
        // pass, and the forblock buttons stay disabled until settling.
        S.Klad.GetComponent<box>().selflife = 1;
        Human.actions.AddRange("pg");
        S.Run(1);
        Assert.Empty(Human.actions);
        Assert.True(Human.IsReadyToPass);
        Assert.False(S.Klad);
        Assert.All(GameObject.FindGameObjectsWithTag("forblock"), b => Assert.False(b.GetComponent<Button>().interactable));
        S.Settle();
        Assert.All(GameObject.FindGameObjectsWithTag("forblock"), b => Assert.True(b.GetComponent<Button>().interactable));
    }

    [Fact]
    public void Keys_step_turn_fire_and_pass_on_the_players_turn()
    {
        S.Settle();
        // The hero ends on (1, 0) facing +x, so the shot along that row kills Bot1 on (6, 0)
        // without ending the turn.
        Press(KeyCode.RightArrow, KeyCode.UpArrow);
        Assert.Equal((1, 0), At(Hero));
        Assert.Equal((1f, 0f), (Hero.h, Hero.v));
        Press(KeyCode.LeftControl);
        Assert.Equal(1, Human.kill);
        Assert.Equal(1, Bot1.dies);
        Assert.True(Human.IsMyMove);
        Input.PressKey(KeyCode.Space);
        S.Run(3);
        Assert.False(Human.IsMyMove);
        Assert.True(Bot1.IsMyMove);
    }

    [Fact]
    public void Network_commands_reach_the_other_copies_only()
    {
        // With Bot1 not local, the human's command is not queued on its own copy, while Bot1's
        // copy queues both letters in order.
        Bot1.isLocalPlayer = false;
        Human.CmdInputCommand('g');
        Assert.Empty(Human.actions);
        Bot1.SendComand('g');
        Bot1.CmdInputCommand('l');
        Assert.Equal("gl", new string(Bot1.actions.ToArray()));
        Bot1.CmdActClear();
        Assert.Empty(Bot1.actions);
        Human.CmdSetReadyToPass();
        Human.CmdSetReadyToStart();
        Assert.True(Human.IsReadyToPass && Human.IsReadyToStart);
    }

    [Fact]
    public void Smile_replaces_the_earlier_one_and_ignores_a_bad_index()
    {
        S.Settle();
        // After three smiles and one with index −1, the hero carries a single smile showing
        // smiles[2].
        Human.CmdCreateSmile(1);
        Human.CmdCreateSmile(2);
        Human.CmdCreateSmile(3);
        Human.CmdCreateSmile(-1);
        S.Run(1);
        var smiles = Hero.GetComponentsInChildren<SpriteRenderer>();
        Assert.Same(S.Manager.smiles[2], Assert.Single(smiles).sprite);
        Assert.Equal("MySmile(Clone)", smiles[0].name);
    }

    [Fact]
    public void Settings_stat_card_and_end_panel()
    {
        S.Run(1);
        Human.SettingsChange(5, 2, 45, 1);
        Assert.Equal((5, 2, 45, 1), (Human._countwalls, Human._countbox, Human._timer, Human._numlevel));
        // The card shows You and three zeros in colour 0. RpcUpdateEndPanel shows MatchEnding with
        // the seconds left, and at 0 shows ReturnToLobby in the current language.
        var stat = Human.CreateStat();
        Assert.Same(Human, stat.ava);
        Assert.Equal(("You", "0", "0", "0"), (stat._nametoshow.text, stat._killtoshow.text, stat._deathtoshow.text, stat._scoretoshow.text));
        Assert.Equal(Scene.Colors[0], stat.transform.Find("AvaBack").GetComponent<Image>().color);
        Assert.Same(Hero.AvaIconColor, stat.transform.Find("AvaBack/AvaFront").GetComponent<Image>().sprite);
        var text = S.Manager.mCanvas.transform.Find("PanelFinish/Stat/timertoexit").GetComponent<Text>();
        Human.RpcUpdateEndPanel(5);
        Assert.Equal("MatchEnding en5", text.text);
        S.Lang.IncFlag();
        Human.RpcUpdateEndPanel(0);
        Assert.Equal("ReturnToLobby ru", text.text);
    }
}
