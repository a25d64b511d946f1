// The start: builds the scene, then reads standard input one step a line (see README), runs the
// frames and prints one status line after each step.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var game = new scene();
Console.WriteLine(game.status());
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "hit" || words[0] == "leave")
    {
        var name = line.Trim().Substring(words[0].Length).Trim();
        if (!game.hit(name, words[0] == "hit"))
        {
            Console.WriteLine($"no active {name} in the scene");
            continue;
        }
    }
    else if (hold(words, out int count))
    {
        game.frames(count);
    }
    else
    {
        Console.WriteLine($"cannot read: {line}");
        continue;
    }
    Console.WriteLine(game.status());
}

// Holds the keys, touch or mouse press of one step; count is how many frames it lasts.
static bool hold(string[] words, out int count)
{
    Input.Release();
    bool pointer = words[0] == "touch" || words[0] == "mouse";
    int at = pointer ? 3 : 1;
    count = 1;
    if (words.Length > at + 1 || (words.Length == at + 1 && !int.TryParse(words[at], out count)) || count < 1)
    {
        return false;
    }
    if (pointer)
    {
        if (words.Length < 3 || !float.TryParse(words[1], out float x) || !float.TryParse(words[2], out float y))
        {
            return false;
        }
        if (words[0] == "touch")
        {
            Input.touches.Add(new Vector2(x, y));
        }
        else
        {
            Input.mouseButton = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }
        return true;
    }
    foreach (char letter in words[0] == "." ? "" : words[0])
    {
        if (!char.IsLetter(letter) || !Enum.TryParse(letter.ToString(), true, out KeyCode key))
        {
            return false;
        }
        Input.keys.Add(key);
    }
    return true;
}
