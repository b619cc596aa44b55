/*
 * Drives the game from the console: it builds the scene, runs one frame so the behaviours start,
 * prints where each crystal sits on screen, then reads commands until input ends or the game
 * quits. Each recognised command advances the engine by whole frames and prints the screen again.
 * A click or Escape works by setting Input just before a frame, because Engine.RunFrame clears
 * button and key at the end of every frame.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Runs the scene's frames, takes typed commands as mouse and keyboard
/// and prints what the screen would show.
/// </summary>
public static class Program
{
    static bool quit;

    public static void Main()
    {
        // Parsing typed numbers and printing them then use '.' as the decimal separator whatever
        // the machine's locale, so "click 412.5 300" always parses.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Escape ends in Application.Quit, which raises quitting; the flag stops both the read
        // loop and a Wait still running.
        Application.quitting += () => quit = true;
        GameScene.Build();
        Engine.RunFrame();

        GameObject[] crystals = Find<Create_Crystals>("CrystalControl").crystal_list;
        for (int i = 0; i < crystals.Length; i++)
            Console.WriteLine("crystal " + i + " at " + OnScreen(crystals[i].transform.position));
        Show(crystals);

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
            {
                Wait(seconds);
            }
            else if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out float x) &&
                     float.TryParse(words[2], out float y))
            {
                Click(x, y);
            }
            else if (words.Length == 1 && words[0] == "esc")
            {
                Input.keyDown = KeyCode.Escape;
                Engine.RunFrame();
            }
            else
            {
                Console.WriteLine("commands: wait S | click X Y | esc");
                continue;
            }
            Show(crystals);
        }
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames of Engine.Step: wait 3.1 runs 155 frames, and anything under 0.01
        // s runs none.
        for (int frame = (int)Math.Round(seconds / Engine.Step); frame > 0 && !quit; frame--)
            Engine.RunFrame();
    }

    // One frame for the pointer to follow the mouse to screen pixel (x, y), then button 0 is down for one.
    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Engine.RunFrame();
        // The press is set only after the pointer has moved, so it lands where the pointer now is;
        // RunFrame clears it after one frame.
        Input.mouseButtonDown = 0;
        Engine.RunFrame();
    }

    public static T Find<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    static string OnScreen(Vector3 position)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(position);
        // With the camera 10 up, orthographicSize 1 and 600 pixels of height, a world unit is 300
        // pixels about (400, 300): a crystal at x 0.75, z 0 prints (625, 300).
        return "(" + pixel.x.ToString("0") + ", " + pixel.y.ToString("0") + ")";
    }

    // The screen: score, time bar, game-over text, pointer, and each crystal that doesn't look idle.
    static void Show(GameObject[] crystals)
    {
        ColliderScript pointer = Find<ColliderScript>("MousePointer");
        // IndexOf gives -1 when the pointer touches nothing or touches something that is not a
        // crystal, and then the hit's name or "nothing" is printed instead.
        int touched = Array.IndexOf(crystals, pointer.hit);
        Console.WriteLine(Find<UnityEngine.UI.Text>("LevelTimer").text + " | bar " +
                          Find<RectTransform>("TimeBar").sizeDelta.x.ToString("0") +
                          (Find<UnityEngine.UI.Text>("GameOver").enabled ? " | GAME OVER" : "") +
                          " | pointer " + OnScreen(pointer.transform.position) + " touched " +
                          (touched >= 0 ? "crystal " + touched : pointer.hit ? pointer.hit.name : "nothing"));
        for (int i = 0; i < crystals.Length; i++)
        {
            string look = crystals[i].GetComponent<MeshRenderer>().materials[0].name;
            Light light = crystals[i].GetComponent<Light>();
            // A crystal counts as idle only with the prefab's "idle" material and 0.25 light, so a
            // change in either prints it.
            if (look != "idle" || light.intensity != 0.25f)
                Console.WriteLine("  crystal " + i + ": " + look + ", light (" + light.color.r + ", " +
                                  light.color.g + ", " + light.color.b + ") x " + light.intensity);
        }
    }
}
