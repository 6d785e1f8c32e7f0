// The host's part: reads typed lines, turns them into input for the next frame or into the menu's
// button calls, runs frames until the game settles and prints what a screen would show.
using System;
using UnityEngine;

var scene = Scene.Build();
scene.Settle();
Console.WriteLine(scene.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    try
    {
        switch (w[0])
        {
            case "up": Input.PressKey(KeyCode.UpArrow); break;
            case "left": Input.PressKey(KeyCode.LeftArrow); break;
            case "right": Input.PressKey(KeyCode.RightArrow); break;
            case "space": Input.PressKey(KeyCode.Space); break;
            case "ctrl": Input.PressKey(KeyCode.LeftControl); break;
            case "drag":
                Input.AddTouch(new Touch { phase = TouchPhase.Moved, position = new Vector2(0, float.Parse(w[2])), deltaPosition = new Vector2(float.Parse(w[1]), 0) });
                break;
            case "lang": scene.Lang.IncFlag(); break;
            case "sfx": scene.Lang.IncSFX(); break;
            case "hints": scene.Lang.IncHint(); break;
            case "music": scene.Lang.IncMusic(); break;
            case "musicmenu": scene.Lang.IncMusicMenu(); break;
            case "smile": scene.Human.CmdCreateSmile(int.Parse(w[1])); break;
            case "wait": scene.Run(int.Parse(w[1])); break;
            default: Console.WriteLine("commands: up left right space ctrl | drag DX Y | lang sfx hints music musicmenu | smile N | wait N"); continue;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("usage: drag DX Y, smile N, wait N");
        continue;
    }
    if (w[0] != "wait") scene.Settle();
    Console.WriteLine(scene.Show());
}
