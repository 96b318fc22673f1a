// Does the engine's part: loads the scene "Main" and runs its frames at 60 a second. Each line of
// standard input is a count of frames, then the buttons and keys held during them ("thebutton", "C").
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.Register("Main", MainScene.Build);
SceneManager.LoadScene("Main");

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) { continue; }
    if (!int.TryParse(words[0], out var frames) || frames < 0 || words.Skip(1).Any(w => w != "thebutton" && w != "C"))
    {
        Console.Error.WriteLine($"can't read \"{line}\": give a count of frames, then thebutton or C");
        continue;
    }
    Input.Hold(words[1..]);
    for (var i = 0; i < frames; i++) { Engine.Frame(); }
}
