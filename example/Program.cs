// Plays the level: each line of standard input is a frame count and the input held for those frames,
// e.g. "50 Horizontal=1", "1 Space", "10 Fire1". After each line, what a player would see.
using System;
using UnityEngine;

var level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
    level.Play(line);
    // Invariant culture keeps a dot as the decimal point on any locale.
    Console.WriteLine(FormattableString.Invariant($"t={Engine.time:0.00}"));
    foreach (var seen in Engine.Render()) Console.WriteLine("  " + seen);
}
