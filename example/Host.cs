// The example: does the engine's part for the game's scripts. It builds the menu scene (build index 0)
// and the level scenes (1 to 4), reads one frame a line from standard input (tap X Y [X Y ...], coin,
// wait S) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    static int Index;
    public static List<GameObject> Scene = new List<GameObject>();

    /// <summary>
    /// Prints the menu's first frame, then one line per input line, plus the next scene's first
    /// frame whenever a frame asks for a load. It stops at the end of input.
    /// </summary>
    static void Main()
    {
        Console.Write(Load(0));
        for (string line; (line = Console.ReadLine()) != null;)
            Console.Write(Step(line));
    }

    /// <summary>Builds scene `index` in place of the current one, and returns its first frame: after Start and Update.</summary>
    public static string Load(int index)
    {
        // Old objects are marked destroyed before the list is replaced. They then leave the
        // screen, get no more messages, and their waiting coroutines are not resumed.
        foreach (var o in Scene) Object.Destroy(o);
        Scene = new List<GameObject>();
        Index = index;
        if (index == 0)
        {
            var menu = Add("MenuScripts").AddComponent<MenuScript>();
            menu.applicationName = Text("Title", "Driving Game", 250, 400, 300, 50);
            menu.BtnPickupJump = Element<GUITexture>("PickupJump", 40, 200, 160, 100);
            menu.BtnPickupDesert = Element<GUITexture>("PickupDesert", 230, 200, 160, 100);
            menu.Btn4x4Jump = Element<GUITexture>("4x4Jump", 420, 200, 160, 100);
            menu.Btn4x4Desert = Element<GUITexture>("4x4Desert", 610, 200, 160, 100);
            // The three lock images are parented to this object, so hiding it hides them all,
            // since activeInHierarchy checks the parent chain.
            menu.lockContainer = Add("Locks");
            var locks = menu.gameObject.AddComponent<LockImageActivator>();
            locks.LockPickupDesert = Element<GUITexture>("LockPickupDesert", 290, 230, 40, 40, menu.lockContainer);
            locks.Lock4x4Jump = Element<GUITexture>("Lock4x4Jump", 480, 230, 40, 40, menu.lockContainer);
            locks.Lock4x4Desert = Element<GUITexture>("Lock4x4Desert", 670, 230, 40, 40, menu.lockContainer);
            menu.LoadingText = Text("Loading", "Loading...", 300, 100, 200, 40);
            menu.moneyTextureOfyouMustHave = Element<GUITexture>("YouMustHaveCoin", 300, 40, 40, 40);
            menu.youMustHaveText = Text("YouMustHave", "", 345, 40, 100, 40);
            // The loading text and the price hint begin hidden; the tests show them appearing
            // after a tap.
            foreach (var hidden in new Component[] { menu.LoadingText, menu.moneyTextureOfyouMustHave, menu.youMustHaveText })
                hidden.gameObject.SetActive(false);
            menu.moneyThatIHave = Text("Money", "", 620, 430, 160, 40);
            menu.gameObject.AddComponent<MoneyVariableMenu>().myMoneyText = menu.moneyThatIHave;
        }
        else
        {
            // One money text is shared by all five coins. It is added first, so it is listed
            // before them.
            var money = Text("Money", "", 620, 430, 160, 40);
            for (int i = 0; i < 5; i++)
                Element<GUITexture>("Coin", 100 + 120 * i, 200, 40, 40).gameObject.AddComponent<MoneyScript>().myMoneyText = money;
            var back = Text("Menu", "Menu", 20, 430, 100, 40);
            back.gameObject.AddComponent<ReturnFromGameBtn>().BtnMenu = back;
        }
        // Touches are cleared between Start and Update. Without that, the new scene's first Update
        // would see the tap that asked for this scene as a fresh tap.
        Send("Start");
        Input.touches = new Touch[0];
        Send("Update");
        // Only the menu's first line carries the screen size, for example " screen 800x480 full".
        return Show(index == 0 ? $" screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full" : "")}" : "");
    }

    /// <summary>One frame of input: taps that begin, the car through the next coin, or time that passes.</summary>
    public static string Step(string line)
    {
        // Empty entries are dropped, so extra spaces don't matter. An empty line leaves the
        // command null and just runs a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        // Clearing the touches every step makes a tap last exactly one frame.
        Input.touches = new Touch[0];
        if (command == "tap")
            Input.touches = Enumerable.Range(0, words.Length / 2).Select(i => new Touch
            {
                position = new Vector2(Number(words[2 * i + 1]), Number(words[2 * i + 2])),
                phase = TouchPhase.Began
            }).ToArray();
        else if (command == "coin")
            Scene.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<MoneyScript>() != null)?.SendMessage("OnTriggerEnter", new Collider());
        else if (command == "wait")
            Time.time += Number(words[1]);
        return Frame();
    }

    /// <summary>Update on the shown objects, the coroutines whose time has come, the screen, and the scene asked for.</summary>
    public static string Frame()
    {
        // The screen is taken before any load, so the line shows the old scene as this frame left
        // it, for example with "Loading" shown.
        Send("Update");
        MonoBehaviour.ResumeCoroutines();
        var screen = Show("");
        if (Application.loadingLevel is int next)
        {
            // The request is cleared before Load. A load asked for during the new scene's first
            // Start or Update stays set for the next frame.
            Application.loadingLevel = null;
            screen += Load(next);
        }
        return screen;
    }

    /// <summary>
    /// Lists the shown objects with a GUI element in creation order. Text elements add their text
    /// in quotes, for example Money "120".
    /// </summary>
    static string Show(string screen) => $"scene {Index}{screen}: " + string.Join(", ", Scene
        .Where(o => o.activeInHierarchy && o.GetComponent<GUIElement>() != null)
        .Select(o => o.guiText == null ? o.name : $"{o.name} \"{o.guiText.text}\"")) + "\n";

    static void Send(string message)
    {
        // The list of shown objects is copied first, so objects added during this pass wait for
        // the next Send.
        foreach (var o in Scene.Where(o => o.activeInHierarchy).ToList())
            o.SendMessage(message);
    }

    /// <summary>
    /// The invariant culture makes "2.9" parse with a dot in any locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Add(string name)
    {
        var o = new GameObject(name);
        Scene.Add(o);
        return o;
    }

    /// <summary>
    /// A null parent means top level. pixelRect uses a bottom-left origin in pixels.
    /// </summary>
    static T Element<T>(string name, float x, float y, float width, float height, GameObject parent = null) where T : GUIElement, new()
    {
        var o = Add(name);
        o.parent = parent;
        var element = o.AddComponent<T>();
        element.pixelRect = new Rect(x, y, width, height);
        return element;
    }

    static GUIText Text(string name, string text, float x, float y, float width, float height)
    {
        var element = Element<GUIText>(name, x, y, width, height);
        element.text = text;
        return element;
    }
}
