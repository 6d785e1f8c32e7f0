using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a fresh scene from example/, with nothing saved yet.</summary>
public abstract class Play : IDisposable
{
    protected Scene S;
    protected NetworkSpaceship Human => S.Human;
    protected NetworkSpaceship Bot1 => S.Ships[1];
    protected NetworkCharacter Hero => S.Human.MyChar;

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "klad-test-" + Guid.NewGuid() + ".txt");
        S = Scene.Build();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    // Keys as the player types them; each waits until it is the human's move again.
    protected void Press(params KeyCode[] keys)
    {
        foreach (var k in keys)
        {
            Input.PressKey(k);
            S.Settle();
        }
    }

    protected void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) S.Run(1);
    }

    protected static (int, int) At(NetworkCharacter c) =>
        ((int)Math.Round(c.transform.localPosition.x), (int)Math.Round(c.transform.localPosition.z));

    // The level as a designer would set it: ship i starts on cube (x, z) facing dir degrees.
    protected void Place(int ship, int x, int z, float dir)
    {
        var cube = S.Cube(x, z);
        cube.startdir = new Vector3(0, dir, 0);
        if (ship == 0) S.Manager.CubeRed = cube;
        if (ship == 1) S.Manager.CubeBlue = cube;
        if (ship == 2) S.Manager.CubeGreen = cube;
        if (ship == 3) S.Manager.CubePurpl = cube;
    }

    protected void NoTreasure() => UnityEngine.Object.Destroy(S.Klad);

    protected static T Tagged<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    protected WallBeh Wall(float x, float z) =>
        S.Plate.GetComponentsInChildren<WallBeh>().FirstOrDefault(w => w.transform.localPosition.x == x && w.transform.localPosition.z == z);
}
