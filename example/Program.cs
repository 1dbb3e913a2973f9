// The host's part of the account app, as Unity would do it: builds the account scene the way Unity
// loads one, runs the frame loop on the engine stand-in in real time, types and presses what it
// reads, and prints what the screen shows. Usage: dotnet run --project example <backend base address>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Objects made by Add go under this one unless another parent is given, so switching it on or
    /// off reaches the whole scene.
    /// </summary>
    static readonly GameObject root = new GameObject("AccountScene");
    /// <summary>
    /// All three maps are keyed by window label: windows tells which window is open, while fields
    /// and buttons tell what a typed line can set or press there.
    /// </summary>
    static readonly Dictionary<string, MenuWindow> windows = new Dictionary<string, MenuWindow>();
    static readonly Dictionary<string, Dictionary<string, InputField>> fields = new Dictionary<string, Dictionary<string, InputField>>();
    static readonly Dictionary<string, Dictionary<string, Action>> buttons = new Dictionary<string, Dictionary<string, Action>>();

    static GameObject Add(string name, GameObject parent = null)
    {
        var added = new GameObject(name);
        added.transform.parent = (parent ?? root).transform;
        return added;
    }

    /// <summary>
    /// Windows start inactive and are entered in all three maps, even a window that never gets a
    /// field, so a lookup by the shown label never misses.
    /// </summary>
    static T Window<T>(string label) where T : MenuWindow
    {
        var window = Add(label).AddComponent<T>();
        window.label = label;
        window.gameObject.AddComponent<Animator>();
        window.gameObject.SetActive(false);
        windows[label] = window;
        fields[label] = new Dictionary<string, InputField>();
        buttons[label] = new Dictionary<string, Action>();
        return window;
    }

    /// <summary>
    /// The field becomes a child of the window and is registered under name, so a typed line 'name
    /// value' sets it.
    /// </summary>
    static TypedInputField Field(string window, string name, bool forceLower = false)
    {
        var field = fields[window][name] = Add(name, windows[window].gameObject).AddComponent<InputField>();
        return new TypedInputField { fieldName = name, field = field, forceLower = forceLower };
    }

    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("uso: dotnet run --project example <endereço base do backend>");
            return 1;
        }
        // AddComponent wakes scripts at once on an active object, so root stays off while the
        // scene is wired and no Awake or OnEnable sees an unset field.
        root.SetActive(false);
        var warnings = Add("WarningManager").AddComponent<WarningManager>();
        warnings.warningBoxAnimation = Add("WarningBox", warnings.gameObject).AddComponent<Animator>();
        warnings.warningTextBox = Add("WarningText", warnings.warningBoxAnimation.gameObject).AddComponent<Text>();
        // Hidden at first; the loop reads the box being active as a warning on screen.
        warnings.warningBoxAnimation.gameObject.SetActive(false);
        var menu = Add("Menu").AddComponent<OnlineMenuController>();
        menu.startLabel = "Login";
        menu.loggedStart = "Profile";

        var login = Window<LoginMenuWindow>("Login");
        var register = Window<RegisterMenuWindow>("Register");
        var profile = Window<DefaultMenuWindow>("Profile");
        var update = Window<UpdateMenuWindow>("Update");
        var connection = Add("Connectivity").AddComponent<ConnectivityInterfaceManager>();
        connection.FTPAdress = args[0];
        connection.accessFields = new List<TypedInputField> { Field("Login", "email", true), Field("Login", "password") };
        connection.registerFields = new List<TypedInputField> { Field("Register", "name"), Field("Register", "email", true), Field("Register", "password") };
        connection.modifyFields = new List<TypedInputField> { Field("Update", "name") };

        var remember = fields["Login"]["email"].gameObject.AddComponent<RememberInputField>();
        remember.input = fields["Login"]["email"];
        remember.toggle = Add("remember", login.gameObject).AddComponent<Toggle>();
        var clear = register.gameObject.AddComponent<ClearFields>();
        clear.fields = fields["Register"].Values.ToList();
        var profileTexts = new[] { "name", "email" }.Select(info =>
        {
            var text = Add(info, profile.gameObject).AddComponent<Text>();
            text.gameObject.AddComponent<GetFromUserProfile>().profileInfo = info;
            return text;
        }).ToList();

        buttons["Login"]["login"] = () => login.ChangeWindowIfSuceeded("Profile");
        buttons["Login"]["remember"] = () =>
        {
            remember.toggle.isOn = !remember.toggle.isOn;
            remember.SavePreferences();
            Console.WriteLine($"[lembrar] {(remember.toggle.isOn ? "sim" : "não")}");
        };
        // The cast makes the compiler bind to MenuWindow's declaration, which differs from calling
        // it on login only if LoginMenuWindow hides the method rather than overriding it.
        buttons["Login"]["register"] = () => ((MenuWindow)login).ChangeWindowIfSuceeded("Register");
        buttons["Register"]["send"] = () => register.ChangeWindowIfSuceeded("Login");
        buttons["Register"]["clear"] = clear.Clear;
        buttons["Register"]["back"] = () => ((MenuWindow)register).ChangeWindowIfSuceeded("Login");
        buttons["Profile"]["edit"] = () => profile.ChangeWindowIfSuceeded("Update");
        buttons["Update"]["save"] = () => update.ChangeWindowIfSuceeded("Profile");
        buttons["Update"]["back"] = () => ((MenuWindow)update).ChangeWindowIfSuceeded("Profile");
        // Scripts on objects now active in the hierarchy get Awake then OnEnable, but not those
        // inside the still inactive windows; Start waits for the first Step.
        root.SetActive(true);

        var lines = new ConcurrentQueue<string>();
        bool inputEnded = false;
        // Reading on its own thread keeps frames running while no line has come; inputEnded turns
        // true when input closes, and IsBackground lets the process end during a pending read.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
                lines.Enqueue(line);
            inputEnded = true;
        }) { IsBackground = true }.Start();

        string shownWindow = null, shownWarning = null;
        var shownTexts = new Dictionary<Text, string>();
        var clock = Stopwatch.StartNew();
        double last = 0;
        // Ends after two frames in a row with input closed, no queued line and no coroutine
        // running, including the warnings' coroutines.
        for (int idleFrames = 0; idleFrames < 2;)
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.Step((float)(now - last));
            last = now;

            var open = windows.Values.Where(w => w.gameObject.activeSelf).ToList();
            if (open.Count == 1 && open[0].label != shownWindow)
                Console.WriteLine($"[janela] {shownWindow = open[0].label}");
            var warningShown = warnings.warningBoxAnimation.gameObject.activeSelf ? warnings.warningTextBox.text : null;
            if (warningShown != null && warningShown != shownWarning)
                Console.WriteLine($"[aviso] {warningShown}");
            // Cleared while the box is hidden, so the same text shown again later is printed
            // again.
            shownWarning = warningShown;
            foreach (var text in profileTexts)
            {
                // A hidden text is forgotten, so reopening the profile prints its value again even
                // if it is unchanged.
                if (!text.gameObject.activeInHierarchy)
                    shownTexts.Remove(text);
                else if (!shownTexts.TryGetValue(text, out var shown) || shown != text.text)
                    Console.WriteLine($"[perfil] {text.name}: {shownTexts[text] = text.text}");
            }

            // Coroutines of the WarningManager do not hold back input, so a command can be typed
            // while a warning is up; those of any other script do.
            bool working = EngineLoop.busy.Any(script => !(script is WarningManager));
            // This counts every busy script, so the program does not stop while a warning's
            // coroutine still runs.
            idleFrames = inputEnded && lines.IsEmpty && !EngineLoop.busy.Any() ? idleFrames + 1 : 0;
            // At most one line is taken per frame; a line waits in the queue while work is under
            // way or while not exactly one window is open, and past this point shownWindow names
            // that window.
            if (working || open.Count != 1 || !lines.TryDequeue(out var typed))
                continue;
            // Splits at the first space only: 'name Ana Maria' sets name to 'Ana Maria', while
            // 'login' is one word and is looked up as a button; a blank line prints nothing.
            var words = typed.Trim().Split(' ', 2);
            // A field name with no value falls through to the buttons and then to the help line.
            if (words.Length == 2 && fields[shownWindow].TryGetValue(words[0], out var field))
                field.text = words[1];
            else if (buttons[shownWindow].TryGetValue(words[0], out var button))
                button();
            else if (words[0] != string.Empty)
                Console.WriteLine($"[?] nesta janela: campos {string.Join(", ", fields[shownWindow].Keys)}; botões {string.Join(", ", buttons[shownWindow].Keys)}");
        }
        return 0;
    }
}
