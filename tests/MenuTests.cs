/*
 * Covers the language, sound and hint settings of S.Lang, the camera drag, the frame-time overlay
 * and MeshContainer. Each setting steps through indexed sprite arrays and saves its index in
 * PlayerPrefs. Texts read as a key plus a language code. Saved values are applied again when
 * Scene.Build makes a new scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void Language_cycles_swaps_images_saves_and_relabels()
    {
        S.Run(1);
        // IncFlag moves from language 0 to 1. It swaps the flag and both hint images to their
        // index-1 sprites and saves 1 under flag.
        S.Lang.IncFlag();
        Assert.Equal(1, S.Lang.ActiveLang);
        Assert.Same(S.Lang.flags[1], Tagged<Image>("flag").sprite);
        Assert.Same(S.Lang.hint[1], S.Fields.hint1.GetComponent<Image>().sprite);
        Assert.Same(S.Lang.hint2[1], S.Fields.hint2.GetComponent<Image>().sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("flag"));
        Assert.Equal("NewGame ru", S.Fields.newgame.text);
        Assert.Equal("controleingame ru", S.Fields.controleingame.text);
        Assert.Equal("aboutgameT ru", S.Fields.aboutgame.text);
        Assert.Equal("thanksT ru", S.Fields.thanks.text);
        // A second IncFlag wraps back to 0, so the labels end in en again.
        S.Lang.IncFlag();
        Assert.Equal("NewGame en", S.Fields.newgame.text);
    }

    [Fact]
    public void Saved_language_is_applied_at_load()
    {
        S.Run(1);
        Assert.Equal("FindGame en", S.Fields.findgame.text);
        Assert.Same(S.Lang.flags[0], S.Fields.startflag.sprite);
        // Once IncFlag has saved 1, a freshly built scene starts in ru.
        S.Lang.IncFlag();
        S = Scene.Build();
        S.Run(1);
        Assert.Equal("FindGame ru", S.Fields.findgame.text);
        Assert.Equal("MusicOffTextMenu ru", S.Fields.musicsetmenu.text);
        Assert.Equal("thanksT ru", S.Fields.thanks.text);
        Assert.Same(S.Lang.flags[1], S.Fields.startflag.sprite);
        Assert.Same(S.Lang.hint2[1], S.Fields.hint2.GetComponent<Image>().sprite);
    }

    [Fact]
    public void Sound_and_hint_settings_cycle_and_game_sounds_follow_sfx()
    {
        // Each Inc call steps its option to index 1 and saves it under the matching key.
        S.Lang.IncHint();
        S.Lang.IncMusic();
        Assert.Same(S.Lang.hints[1], Tagged<Image>("hints").sprite);
        Assert.Same(S.Lang.music[1], Tagged<Image>("music_vol").sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("hints"));
        Assert.Equal(1, PlayerPrefs.GetInt("music_vol"));
        S.Settle();
        Press(KeyCode.UpArrow);
        // With sfx at 0 a step is silent. After IncSFX sets 1 the step plays the steps clip, and
        // one more IncSFX wraps back to 0.
        Assert.False(Hero.audioSource.isPlaying);
        S.Lang.IncSFX();
        Assert.Same(S.Lang.sfx[1], Tagged<Image>("sfx_vol").sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("sfx_vol"));
        Press(KeyCode.UpArrow);
        Assert.True(Hero.audioSource.isPlaying);
        Assert.Equal("steps", Hero.audioSource.clip.name);
        S.Lang.IncSFX();
        Assert.Equal(0, PlayerPrefs.GetInt("sfx_vol"));
    }

    [Fact]
    public void Menu_music_plays_at_one_and_stops_otherwise()
    {
        S.Run(1);
        var music = Camera.main.GetComponent<AudioSource>();
        // Only value 1 plays the menu music. The next IncMusicMenu wraps to 0 and stops it.
        S.Lang.IncMusicMenu();
        Assert.True(music.isPlaying);
        Assert.Same(S.Lang.musicmenu[1], Tagged<Image>("music_vol_menu").sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("music_vol_menu"));
        S.Lang.IncMusicMenu();
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("music_vol_menu"));
    }

    [Fact]
    public void Camera_drag_turns_the_rig_by_a_fifth_of_dx_opposite_in_the_upper_half()
    {
        // A drag of 50 at y = 100 turns the rig by 50 / 5 = 10 degrees. A drag of 75 at y = 1000
        // turns it by −75 / 5 = −15, leaving −5, which eulerAngles reports as 355.
        Input.AddTouch(new Touch { phase = TouchPhase.Moved, position = new Vector2(0, 100), deltaPosition = new Vector2(50, 0) });
        S.Run(1);
        Assert.Equal(10f, S.Rig.rotation.eulerAngles.y, 3);
        Input.AddTouch(new Touch { phase = TouchPhase.Moved, position = new Vector2(0, 1000), deltaPosition = new Vector2(75, 0) });
        S.Run(1);
        Assert.Equal(355f, S.Rig.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void Overlay_shows_the_smoothed_frame_time_only_while_netLog_is_set()
    {
        // After 100 frames the smoothed frame time is 20.0 ms, which is 1000 / 20 = 50 fps. With
        // netLog off nothing is drawn.
        S.Run(100);
        Assert.Equal("20.0 ms (50 fps)", Assert.Single(GUI.drawn));
        S.Manager.netLog = false;
        S.Run(1);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void MeshContainer_edits_reach_the_mesh_only_through_Update()
    {
        var mesh = new Mesh { vertices = new[] { Vector3.zero }, normals = new[] { Vector3.up } };
        var container = new MeshContainer(mesh);
        // Edits to the container's arrays leave the mesh unchanged until Update writes them back.
        container.vertices[0] = Vector3.one;
        container.normals[0] = Vector3.right;
        Assert.Equal(0f, mesh.vertices[0].x);
        container.Update();
        Assert.Equal(1f, mesh.vertices[0].x);
        Assert.Equal(1f, mesh.normals[0].x);
    }
}
