using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the party scene, then reads standard input line by line. A
/// number plays that many seconds in frames of 1/30 s; a key name presses that key for one frame.
/// </summary>
public static class Program
{
    public static readonly string[] layers = { "Hair", "Glasses", "Face", "Neck", "Pin", "Wrist", "Belt", "Shoes" };

    public static void Main(string[] args)
    {
        Party.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while (Running() && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                for (int i = 0; i < Math.Round(seconds * 30) && Running(); i++)
                {
                    Engine.Frame(1f / 30);
                }
            }
            else if (Enum.TryParse(line, out KeyCode key))
            {
                Engine.PressKey(key);
                Engine.Frame(1f / 30);
            }
            else
            {
                Console.WriteLine("Unknown command: " + line);
            }
            Show();
        }
    }

    // Until the game asks to quit or to load another scene
    static bool Running()
    {
        return !Application.quitRequested && SceneManager.requestedScene < 0;
    }

    // What the screen would show
    static void Show()
    {
        GameManager game = GameManager.Instance;
        if (game == null)
        {
            return;
        }
        Console.WriteLine("[{0:0.00} s] {1}, detection {2:0.0}, eye {3}, fade {4:0.00}",
            game.timeValue, game.gameMode, game.detectionBar.value, game.eyeImage.sprite.name, game.fade.color.a);
        for (int n = 1; n <= 3; n++)
        {
            Image silhouette = Photo(game, n, "Silhouette");
            if (silhouette.sprite == null)
            {
                break;
            }
            List<string> worn = new List<string>();
            foreach (string layer in layers)
            {
                Color colour = Photo(game, n, layer).color;
                if (colour.a > 0)
                {
                    worn.Add(layer + " " + ColourName(game, colour));
                }
            }
            string gender = silhouette.sprite == game.photo_Male_Silhouette ? "male" : "female";
            Console.WriteLine("  photo {0}: {1}, {2}", n, gender, string.Join(", ", worn));
        }
        if (game.exitResultObj.activeSelf)
        {
            Console.WriteLine("  result: time {0}, targets {1}, rating {2}", game.timeText.text, game.targetsText.text, game.ratingText.text);
        }
        if (game.gameOverText.activeSelf)
        {
            Console.WriteLine("  GAME OVER");
        }
    }

    public static Image Photo(GameManager game, int n, string layer)
    {
        return (Image)typeof(GameManager).GetField("photo_" + n + "_" + layer).GetValue(game);
    }

    public static string ColourName(GameManager game, Color colour)
    {
        Color[] colours = { Color.red, Color.green, Color.blue, game.colorOrange, Color.yellow, Color.cyan, game.colorViolet };
        string[] names = { "red", "green", "blue", "orange", "yellow", "cyan", "violet" };
        int index = Array.IndexOf(colours, colour);
        return index < 0 ? "?" : names[index];
    }
}
