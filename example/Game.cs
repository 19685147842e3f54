// The Unity editor's part and no more: lays out the game's scene and the prefabs that the scripts
// look up, and plays the user's actions, one a line from standard input.
using System;
using TMPro;
using UnityEngine;

public static class Game {
    /// <summary>
    /// Holds every script; Act and the tests find components on it, so Layout must run before
    /// either.
    /// </summary>
    public static GameObject scripts;

    public static void Main() {
        Layout();
        // Reads to the end of input; a line with an unknown word, a missing word or a word that is
        // not a number is reported on standard error and skipped.
        for (string line; (line = Console.ReadLine()) != null;) {
            try {
                string shown = Act(line);
                if (shown != null) Console.WriteLine(shown);
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
                Console.Error.WriteLine("not an action: " + line);
            }
        }
    }

    public static void Layout() {
        // Emptying the static scene first lets Layout run again, as each test does, without
        // objects from an earlier layout.
        Engine.Reset();
        new GameObject("Food");
        new GameObject("HCells");
        new GameObject("CCells");
        new GameObject("CellAmount").AddComponent<TextMeshProUGUI>();
        var field = new GameObject("InputField");
        field.AddComponent<TMP_InputField>();
        // 36 / 540 gives 1/15 unit a pixel in the stub camera, so the 1920 x 1080 screen spans x
        // -64..64 and y -36..36 around the origin.
        new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 36f;

        // Buttons enable GetTextInput, ClearScript and the spawns.
        scripts = new GameObject("Scripts");
        scripts.AddComponent<FoodSpawn>().food = Prefab("Food", "Food");
        scripts.AddComponent<WriteInfo>();
        var input = scripts.AddComponent<GetTextInput>();
        input.scriptHolder = scripts;
        input.field = field;
        // The engine skips disabled behaviours, so these scripts do nothing until Act enables
        // them.
        input.enabled = false;
        scripts.AddComponent<ClearScript>().enabled = false;
        var green = scripts.AddComponent<GreenCellSpawn>();
        green.cell = Prefab("GreenCell", "HCell");
        green.cell.AddComponent<HerbCell>().cell = green.cell;
        green.HCells = GameObject.Find("HCells");
        green.enabled = false;
        var red = scripts.AddComponent<RedCellSpawn>();
        red.cell = Prefab("RedCell", "CCell");
        red.cell.AddComponent<CarnCell>().cell = red.cell;
        red.CCells = GameObject.Find("CCells");
        red.enabled = false;
    }

    // An object outside the scene; a cell is a body.
    private static GameObject Prefab(string name, string tag) {
        var prefab = new GameObject(name) { tag = tag };
        // The constructor adds every object to the scene; taking the prefab out keeps it from
        // Find, from the frame's updates and from contacts.
        Engine.scene.Remove(prefab);
        prefab.AddComponent<CircleCollider2D>();
        // Contacts need a Rigidbody2D on one side, so food never touches food.
        if (tag != "Food") prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    // Plays one action; after "run" returns the counter's text.
    public static string Act(string line) {
        // An empty or blank line leaves no words, so words[0] throws the IndexOutOfRangeException
        // that Main reports.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Other actions play one frame so that an enabled script or a press takes effect; "run"
        // sets its own count, and zero or less plays none.
        int frames = 1;
        switch (words[0]) {
            case "food":
                // The trimmed line starts with "food": "food 7" leaves "7", and a bare "food"
                // leaves an empty text.
                GameObject.Find("InputField").GetComponent<TMP_InputField>().text = line.Trim().Substring(4).Trim();
                scripts.GetComponent<GetTextInput>().enabled = true;
                break;
            case "green":
                scripts.GetComponent<GreenCellSpawn>().enabled = true;
                Input.PressMouse(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "red":
                scripts.GetComponent<RedCellSpawn>().enabled = true;
                Input.PressMouse(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "clear":
                scripts.GetComponent<ClearScript>().enabled = true;
                break;
            case "run":
                frames = int.Parse(words[1]);
                break;
            default:
                throw new FormatException();
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
        return words[0] == "run" ? GameObject.Find("CellAmount").GetComponent<TextMeshProUGUI>().text : null;
    }
}
