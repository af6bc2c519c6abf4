// The start: builds the ball's scene with the skill_id given, runs one frame per line of standard
// input and prints a line of state per frame. A line names the keys held by Unity's names (space,
// j, o, p) and the axes as h=NUMBER v=NUMBER; an empty line is a frame with nothing held.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

var ball = scene.build(args.Length > 0 ? int.Parse(args[0]) : 0);
var mover = ball.GetComponent<phys_move>();
var trail = GameObject.Find("trailz");
string line;
for (int frame = 0; (line = Console.ReadLine()) != null; frame++)
{
  var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
  float axis(string name) => float.Parse(words.FirstOrDefault(w => w.StartsWith(name + "="))?.Substring(2) ?? "0", CultureInfo.InvariantCulture);
  Input.set(axis("h"), axis("v"), words.Where(w => !w.Contains('=')).ToArray());
  Engine.frame();

  var clone = GameObject.Find("prefab_doublon(Clone)");
  var bomb = GameObject.Find("prefab_bombe(Clone)");
  int loose = GameObject.FindGameObjectsWithTag("breakable").Count(piece => piece.GetComponent<Rigidbody>() != null);
  Console.WriteLine($"frame {frame}: ball {ball.transform.position} velocity {ball.GetComponent<Rigidbody>().velocity}"
    + $" {(mover.is_airtime ? "airborne" : "grounded")} turbo {mover.turbo_value}"
    + $" ribbon {trail.GetComponent<LineRenderer>().positionCount} points {trail.transform.Cast<Transform>().Count()} colliders"
    + $" clone {(clone == null ? "none" : clone.transform.position.ToString())}"
    + $" bomb {(bomb == null ? "none" : bomb.transform.position.ToString())} loose pieces {loose}");
}
