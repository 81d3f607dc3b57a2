// The host's part of the engine for a console: runs the frames in real time, reads the keys and
// draws both lanes as one line of text.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadSceneAsync(0);
        Console.WriteLine("Enter plays, Escape quits. Up arrow: Fire1 (upper lane), Down arrow: Fire2 (lower lane).");
        Stopwatch reloj = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            // The console tells no key release: a key counts as held for the frame it is read in.
            Input.held.Clear();
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.Escape)
                {
                    Console.WriteLine();
                    return;
                }
                if (key == ConsoleKey.Enter && Scenes.menu != null)
                {
                    Scenes.menu.PlayGame();
                }
                if (key == ConsoleKey.UpArrow)
                {
                    Input.held.Add("Fire1");
                }
                if (key == ConsoleKey.DownArrow)
                {
                    Input.held.Add("Fire2");
                }
            }
            double now = reloj.Elapsed.TotalSeconds;
            Engine.Frame((float)(now - last));
            last = now;
            if (Base.INSTANCE != null)
            {
                Draw(Base.INSTANCE);
            }
            Thread.Sleep(16);
        }
    }

    static void Draw(Base juez)
    {
        TimeGoodPulse pulse = juez.GetComponent<TimeGoodPulse>();
        AudioClip clip = juez.GetComponent<AudioSource>().played.LastOrDefault();
        string line = "\r" + Lane(1) + "  " + Lane(-1) + "  puntos " + juez.puntosTexto.text
            + "  panel " + juez.panel.color.a.ToString("0.00") + "  " + juez.backGroundRender.sprite.name
            + "  " + (pulse.gameObject.activeSelf ? pulse.imageRender.sprite.name : "")
            + "  " + (clip != null ? clip.name : "");
        Console.Write(line.PadRight(110));
    }

    /// <summary>
    /// The lane at height y from x -1 to 4, four columns a unit: | is the trigger's column, o a note.
    /// </summary>
    static string Lane(float y)
    {
        char[] cells = new string('-', 21).ToCharArray();
        cells[4] = '|';
        foreach (GameObject gameObject in Engine.objects)
        {
            Vector3 position = gameObject.transform.position;
            int column = (int)Math.Round((position.x + 1) * 4);
            if (gameObject.GetComponent<Nota>() != null && position.y == y && column >= 0 && column < cells.Length)
            {
                cells[column] = 'o';
            }
        }
        return "[" + new string(cells) + "]";
    }
}
