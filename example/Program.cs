/*
 * Main hands scene building to SceneBuilder.Build, loads index 0 and reads lines until input ends
 * or quitRequested is set. Each line becomes a frame count, held keys and buttons, a mouse
 * position and at most one hover and one click, and the hover and click run only inside the first
 * of its frames. Screen then scans the active objects for one summary line. The field hovered
 * keeps the last hovered object across lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: starts at scene 0, runs a frame for each line of input (or N frames for a
// last word xN) with the keys, Fire1, mouse=X,Y, hover=NAME and click=OBJECT.METHOD that it names, and
// prints what the screen shows after each line
public static class Program
{
    static GameObject hovered;

    public static void Main()
    {
        Engine.BuildScene = SceneBuilder.Build;
        Engine.Load(0);
        // This is the centre of the stub camera's 800 by 600 screen, so ScreenToWorldPoint starts
        // out at the camera's own position.
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            // For "W D x50", frames becomes 50 and words keeps W and D. A lone "x" or "xyz" stays
            // a word, and "x0" runs no frame but still prints.
            if (words.Count > 0 && words[^1].StartsWith("x") && int.TryParse(words[^1].Substring(1), out int n))
            {
                frames = n;
                words.RemoveAt(words.Count - 1);
            }
            var keys = new List<KeyCode>();
            string hover = null, click = null;
            foreach (string word in words)
            {
                string[] pair = word.Split('=', 2);
                // Key names are matched first and ignore case, so "w" holds W. A word that is
                // neither a key nor a known pair, such as Fire1, is skipped here.
                if (Enum.TryParse(word, true, out KeyCode key)) keys.Add(key);
                else if (pair[0] == "mouse")
                {
                    string[] xy = pair[1].Split(',');
                    Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0f);
                }
                else if (pair[0] == "hover") hover = pair[1];
                else if (pair[0] == "click") click = pair[1];
            }
            for (int i = 0; i < frames && !Engine.quitRequested; i++)
            {
                // Hold gets the same set on each frame, so GetKeyDown is true only in the first
                // frame of a line, and not even then if the previous line held the key too.
                Input.Hold(keys, words.Contains("Fire1") ? new[] { "Fire1" } : new string[0]);
                // Hover and click run after Start and before FixedUpdate of the first frame only,
                // so a click fires once however many frames are asked for.
                Engine.Frame(i > 0 ? null : () => { if (hover != null) Hover(hover); if (click != null) Click(click); });
            }
            Console.WriteLine(Screen());
        }
    }

    // The UI object of that name under the pointer gets pointer-enter, the one before pointer-exit
    static void Hover(string name)
    {
        GameObject target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IPointerEnterHandler>()
            .Select(h => ((Component)h).gameObject).FirstOrDefault(o => o.name == name);
        // Hovering the same name again sends nothing. A name matching no handler exits the old
        // target and leaves none hovered.
        if (target == hovered) return;
        hovered?.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
        hovered = target;
        target?.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
    }

    // A button: the method of that name on the object's scripts
    static void Click(string button)
    {
        int dot = button.LastIndexOf('.');
        GameObject target = GameObject.Find(button.Substring(0, dot));
        // Every script on that object with a public parameterless method of that name is called,
        // static ones too. If Find returns null, no script matches.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.gameObject == target))
            script.GetType().GetMethod(button.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, Type.EmptyTypes)
                ?.Invoke(script, null);
    }

    static string Screen()
    {
        var shown = new List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            SpriteRenderer look = player.GetComponent<SpriteRenderer>();
            shown.Add($"player ({player.transform.position.x:0.00}, {player.transform.position.y:0.00}) {look.sprite?.name}{(look.flipX ? " flipped" : "")}");
            shown.Add("enemies " + UnityEngine.Object.FindObjectsOfType<combatManager>().Length);
        }
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>()) shown.Add($"{slider.name} {slider.value:0.#}");
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            shown.Add($"{text.name} \"{text.text?.TrimEnd('\n').Replace("\n", " / ").Replace("\t\t", " ")}\"");
        foreach (PauseMenu pause in UnityEngine.Object.FindObjectsOfType<PauseMenu>()) shown.Add(pause.menu.activeSelf ? "paused" : "not paused");
        foreach (InventoryMenu inventory in UnityEngine.Object.FindObjectsOfType<InventoryMenu>())
        {
            Transform slots = inventory.transform.Find("Menu Holder/2x3");
            shown.Add(!slots.gameObject.activeInHierarchy ? "inventory closed" : "inventory: " + string.Join(", ",
                Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i)).Select(s => $"{s.name} {s.GetComponent<Image>().sprite?.name}")));
        }
        return string.Join(" | ", shown);
    }
}
