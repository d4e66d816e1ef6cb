using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game and reads one command a line until the input ends:
/// click NAME, press NAME, release NAME, look DX DY, wait SECONDS, move X Y Z, show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Prefs live in memory, so each run starts as a saved game with some cash for the gun shop.
        PlayerPrefs.SetInt("GameCash", 1000);
        Host.Start();
        Console.WriteLine("Commands: click NAME, press NAME, release NAME, look DX DY, wait SECONDS, move X Y Z, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            float[] numbers = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0);
            switch (words[0])
            {
                case "click":
                    if (!Host.Click(rest))
                    {
                        Console.WriteLine("No visible, interactable button " + rest);
                    }
                    break;
                case "press":
                case "release":
                    Host.Pointer(rest, words[0] == "press");
                    break;
                case "look" when numbers.Length == 2:
                    Host.Look(numbers[0], numbers[1]);
                    break;
                case "wait" when numbers.Length == 1:
                    Host.Wait(numbers[0]);
                    break;
                case "move" when numbers.Length == 3:
                    GameObject.FindWithTag("Player").transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
                    break;
                case "show":
                    Show();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>
    /// What a screen would show: visible texts, sprites, sliders and buttons, then the 3D world's objects.
    /// </summary>
    static void Show()
    {
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string shown = c switch
            {
                Text t when t.text != "" => $"text {t.name}: {t.text.Replace("\n", " ")}",
                Image i => $"image {i.name}: {(i.sprite ? i.sprite.name : "none")}",
                Slider s => $"slider {s.name}: {s.value:F2}",
                Button b => $"button {b.name}" + (b.interactable ? "" : " (not interactable)"),
                Transform t when !InCanvas(t) => $"object {t.name} at {t.position} facing {t.forward}" + Health(t),
                _ => null
            };
            if (shown != null && Host.Visible(c))
            {
                Console.WriteLine(shown);
            }
        }
    }

    static bool InCanvas(Transform t) => t && (t.GetComponent<Canvas>() || InCanvas(t.parent));

    static string Health(Transform t)
    {
        DamageManager damage = t.GetComponent<DamageManager>();
        return damage ? ", health " + Scenes.Field(typeof(DamageManager), "healthPoints").GetValue(damage) : "";
    }
}
