// The host's part: loads the Title scene and reads commands, one a line, until the input ends.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes.Register has to come first, since it is what gives Host the Title and Main builders
    /// that LoadScene names.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Title");
        Host.Frame();
        Console.WriteLine("commands: tap NAME, press NAME, slide VALUE, wait SECONDS, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting at most once keeps the rest of the line as one argument: "tap Key" gives
            // ["tap", "Key"], while a bare "tap" gives one word, so words[1] throws
            // IndexOutOfRangeException and the catch below reports it.
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                // Commands that act on the game break out to the half-second run below; wait,
                // show, blank and unknown lines continue and skip it.
                switch (words[0])
                {
                    case "tap": Host.Tap(words[1]); break;
                    case "press": if (!Host.Click(words[1])) Console.WriteLine(words[1] + " cannot be pressed now"); break;
                    // slide sets the first Slider found; with none, [0] throws
                    // IndexOutOfRangeException, and a value that is not a number throws
                    // FormatException.
                    case "slide": UnityEngine.Object.FindObjectsOfType<Slider>()[0].value = float.Parse(words[1]); break;
                    case "wait": Host.Run(float.Parse(words[1])); continue;
                    case "show": Show(); continue;
                    case "": continue;
                    default: Console.WriteLine("unknown command: " + line); continue;
                }
                // A person's next tap comes a moment later.
                Host.Run(0.5f);
            }
            catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
            {
                // Only these three exception types become a message; any other leaves the loop and
                // ends Main.
                Console.WriteLine("cannot " + line + " now");
            }
        }
    }

    /// <summary>Prints the active texts and buttons, where the player is, the inventory and the achieved progress.</summary>
    private static void Show()
    {
        Console.WriteLine("texts: " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t.Length > 0)));
        Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name)));
        // Only Main has the tagged GameController object, so on the Title screen the position and
        // tappable lines are skipped.
        if (GameObject.FindGameObjectWithTag("GameController") != null)
        {
            Settings settings = GameManager.Settings;
            Console.WriteLine("at: " + settings.Point + " facing " + (Direction)settings.Direction + ", "
                + (EventManager.instance.CurrentSpot == null ? "room view" : "spot " + EventManager.instance.CurrentSpot.name));
            // Scenes.Tappable adds a BoxCollider to each tappable, so this lists what the pointer
            // can hit.
            Console.WriteLine("tappable: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<BoxCollider>().Select(b => b.name)));
        }
        Console.WriteLine("inventory: " + string.Join(", ", CsvManager.GetCsv<ItemCsv>().Masters.Select(i => i.Name)));
        Console.WriteLine("achieved: " + string.Join(" ", CsvManager.GetCsv<ProgressCsv>().GetAchievedProgress().Select(p => p.Id)));
    }
}
