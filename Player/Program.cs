// The player: plays the Unity engine's part for the game's scripts. It lays out each scene's
// objects with their scripts' fields wired, runs frames, and turns the commands read from standard
// input into taps, keys, contacts and physics.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps no state of its own: the loaded objects live in SceneManager.objects, which Build fills
/// after each load and which every command reads or changes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Reads commands one line at a time until input ends or a script sets Application.quitting,
    /// and hands each line's words to Command; a failing line prints an error and the loop goes on.
    /// </summary>
    public static void Main()
    {
        // The hook must be in place before the first frame, since Frame calls build as soon as a
        // pending load takes effect.
        SceneManager.build = Build;
        // LoadScene only marks Start as pending, so the Step below runs an empty first frame, lays
        // out Start at its end, and then runs Start's first frame.
        SceneManager.LoadScene("Start");
        Step();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator, so "wait  1" still gives two words, and a
            // blank line gives none.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line whose first word starts with # is skipped, so an input line can hold a note.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                // Methods called through reflection come back wrapped in
                // TargetInvocationException, so the inner message is the one the script threw;
                // Find's own ArgumentException has no inner exception and prints as it is.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        // The loop also ends when input runs out, and then nothing is printed; "quit" appears only
        // when a script asked to quit.
        if (Application.quitting)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>Runs one frame, and the first frame of any scene it loaded.</summary>
    static void Step()
    {
        // Frame returns true when a load took effect at its end, so the loop runs the new scene's
        // first frame too, and keeps going while each first frame loads yet another scene.
        while (SceneManager.Frame())
        {
        }
    }

    /// <summary>
    /// Each command that changes the game ends with one Step, so the next frame's scripts see its
    /// effect; show, wait, a missing button and an unknown command return before that Step.
    /// </summary>
    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                // Searches every object, on or off, in the order Build added them, and takes the
                // first script with a public parameterless method of that name; "tap Start_Action"
                // calls Start_Action on the first script that has it, and later scripts with the
                // same method are not called.
                MonoBehaviour script = SceneManager.objects.SelectMany(o => o.components).OfType<MonoBehaviour>()
                    .FirstOrDefault(s => s.GetType().GetMethod(words[1], Type.EmptyTypes) != null);
                if (script == null)
                {
                    Console.WriteLine("no button " + words[1]);
                    return;
                }
                script.GetType().GetMethod(words[1], Type.EmptyTypes).Invoke(script, null);
                break;
            case "key":
                // Parsing ignores case, so "escape" gives KeyCode.Escape; Frame clears keyDown at
                // the end of the Step's first frame, so only that frame's Updates see the key.
                Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
                break;
            case "wait":
                // Seconds become a rounded count of 0.02 s frames: "wait 0.4" runs 20 Steps and
                // "wait 90.8" runs 4540. The count ignores Time.timeScale, so frames still run
                // while game time moves slower or not at all.
                for (int frames = (int)Math.Round(Number(words[1]) / 0.02); frames > 0 && !Application.quitting; frames--)
                {
                    Step();
                }
                // No extra Step here, since the wait already ran its frames.
                return;
            case "enter":
            case "exit":
                // The other side of the contact is a fresh object with a Collider, named by the
                // third word; it does not join SceneManager.objects, so it gets no frames and show
                // does not list it.
                Collider other = new GameObject(words[2]).AddComponent<Collider>();
                // "enter DownTrigger Road" sends OnTriggerEnter, with a collider named Road, to
                // the scripts of the DownTrigger object.
                Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other);
                break;
            case "velocity":
                Find(words[1]).GetComponent<Rigidbody>().velocity = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "show":
                // Printing runs no frame, so two shows in a row print the same state.
                Show();
                return;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        Step();
    }

    static float Number(string word)
    {
        // InvariantCulture keeps "." as the decimal point on any machine, so "0.4" always reads as
        // four tenths.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        // A null from GameObject.Find becomes an ArgumentException whose message Main prints, so a
        // wrong name costs one error line and the run goes on.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>
    /// Prints one line per object in layout order, switched off ones included; since Build adds
    /// Menu or Level first, the "scene" line is always followed by that object's line.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.sceneName);
        foreach (GameObject o in SceneManager.objects)
        {
            string line = o.name + (o.activeSelf ? " on" : " off");
            foreach (Component component in o.components)
            {
                if (component is Text text) line += " text=\"" + text.text + "\"";
                if (component is Image image) line += " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture);
                if (component is Button button) line += " interactable=" + button.interactable;
                if (component is Rigidbody body) line += " velocity=" + body.velocity;
                // Only the Animator bools that are true are listed, comma-joined; with none,
                // "anim=" stands empty before the next field.
                if (component is Animator animator) line += " anim=" + string.Join(",", animator.bools.Where(b => b.Value).Select(b => b.Key));
            }
            // Rotation prints as a quaternion in x, y, z, w order, so an unturned object shows (0,
            // 0, 0, 1).
            Console.WriteLine(line + " position=" + o.transform.position + " rotation=" + o.transform.rotation);
        }
    }

    /// <summary>
    /// Objects made here join SceneManager.objects, which is what gives them Awake, Start and
    /// Update and puts them in show's list; the order of these calls is the order scripts run and
    /// lines print.
    /// </summary>
    static GameObject Add(string name, bool on = true)
    {
        GameObject o = new GameObject(name);
        // An object added switched off is skipped by the frame loop, Awake included, until a
        // script switches it on.
        o.SetActive(on);
        SceneManager.objects.Add(o);
        return o;
    }

    /// <summary>
    /// The object is always switched on; the caller keeps the component, not the object.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return Add(name).AddComponent<T>();
    }

    static GameObject[] Boards()
    {
        // All three start off; each caller hands the one array to every script that needs the
        // boards.
        return new[] { Add("Board0", false), Add("Board1", false), Add("Board2", false) };
    }

    /// <summary>Lays out the scene's objects as the scene file would.</summary>
    static void Build(string scene)
    {
        // Frame calls Build only after clearing the old objects and pending invokes, so the layout
        // always starts from an empty scene.
        Console.WriteLine("scene " + scene);
        // This object holds the scene's main scripts and is named Level in Game and Menu
        // elsewhere; a scene name not in the switch gets this object and nothing more.
        GameObject menu = Add(scene == "Game" ? "Level" : "Menu");
        switch (scene)
        {
            case "Start":
                // Scripts on one object run in the order added, so each scene's Init_ script gets
                // Awake, Start and Update before its UserActions_ script.
                menu.AddComponent<Init_Start>();
                menu.AddComponent<UserActions_Start>();
                break;
            case "SelectBoard":
                BuildSelectBoard(menu);
                break;
            case "SelectLevel":
                BuildSelectLevel(menu);
                break;
            case "Game":
                BuildGame(menu);
                break;
            case "Tutorial":
                BuildTutorial(menu);
                break;
        }
    }

    static void BuildSelectBoard(GameObject menu)
    {
        GameObject[] boards = Boards();
        Text score = Add<Text>("Score");
        Text prize = Add<Text>("Prize");
        // Buy and Loading start off, while Play starts on.
        GameObject buy = Add("Buy", false);
        GameObject play = Add("Play");
        GameObject loading = Add("Loading", false);
        Image progressBar = Add<Image>("ProgressBar");

        Init_SelectBoard init = menu.AddComponent<Init_SelectBoard>();
        init.howerboards = boards;
        init.textScore = score;

        // Both scripts get the same boards array and Score Text, so each sees the changes the
        // other makes.
        UserActions_SelectBoard actions = menu.AddComponent<UserActions_SelectBoard>();
        actions.howerboards = boards;
        actions.textScore = score;
        actions.textPrize = prize;
        actions.buttonBuy = buy;
        actions.buttonPlay = play;
        actions.canvasLoading = loading;
        actions.progressBar = progressBar;
    }

    static void BuildSelectLevel(GameObject menu)
    {
        // Range(1, 10) gives Level1 to Level10, so levels[0] is Level1, the one button left
        // interactable.
        Button[] levels = Enumerable.Range(1, 10).Select(n => Add<Button>("Level" + n)).ToArray();
        foreach (Button level in levels.Skip(1))
        {
            level.interactable = false;
        }
        GameObject loading = Add("Loading", false);
        Image progressBar = Add<Image>("ProgressBar");

        // Both scripts get the same levels array.
        menu.AddComponent<Init_SelectLevel>().buttonsLevels = levels;

        UserActions_SelectLevel actions = menu.AddComponent<UserActions_SelectLevel>();
        actions.buttonsLevels = levels;
        actions.canvasLoading = loading;
        actions.progressBar = progressBar;
    }

    /// <summary>
    /// Level's scripts come first in the list, so each frame Init_Game, UserActions_Game and
    /// FailController update before the Character's controller, then HeadTrigger and
    /// DownTriggerScript.
    /// </summary>
    static void BuildGame(GameObject level)
    {
        // CharacterColliderController, on Character, switches Rider off and Ragdoll on after a
        // hard impact, which is why Ragdoll starts off.
        GameObject character = Add("Character");
        character.AddComponent<Animator>();
        Rigidbody body = character.AddComponent<Rigidbody>();
        GameObject rider = Add("Rider");
        GameObject ragdoll = Add("Ragdoll", false);
        GameObject sedan = Add("Sedan");
        GameObject howerboardCOM = Add("HowerboardCOM");
        GameObject[] boards = Boards();
        HeadTrigger head = Add<HeadTrigger>("Head");
        Add<DownTriggerScript>("DownTrigger");
        Text score = Add<Text>("Score");
        Text scoreNeed = Add<Text>("ScoreNeed");
        GameObject mainCanvas = Add("MainCanvas");
        GameObject loseCanvas = Add("LoseCanvas", false);
        GameObject pauseCanvas = Add("PauseCanvas", false);
        GameObject successCanvas = Add("SuccessCanvas", false);
        GameObject gas = Add("Gas");
        GameObject forward = Add("Forward");

        // HeadTrigger, the controller and FailController all get the same Rider and Ragdoll
        // objects.
        head.gameObject_Character = rider;
        head.gameObject_CharacterRagdoll = ragdoll;

        CharacterColliderController controller = character.AddComponent<CharacterColliderController>();
        controller.gameObject_Sedan = sedan;
        controller.gameObject_Character = rider;
        controller.gameObject_CharacterRagdoll = ragdoll;
        controller.gameObject_HowerboardCOM = howerboardCOM;
        // The controller, Init_Game and FailController share one Rigidbody and one Score Text.
        controller.rigidbody_Character = body;
        controller.text_Score = score;

        Init_Game init = level.AddComponent<Init_Game>();
        init.character_GameObject = character;
        init.boardObjects = boards;
        init.score_Text = score;
        init.scoreNeed_Text = scoreNeed;

        UserActions_Game actions = level.AddComponent<UserActions_Game>();
        actions.canvasPause = pauseCanvas;
        actions.canvasSuccess = successCanvas;

        FailController fail = level.AddComponent<FailController>();
        fail.gameObject_Character1 = character;
        fail.gameObject_Character = rider;
        fail.gameObject_CharacterRagdoll = ragdoll;
        fail.rigidbody_Character1 = body;
        fail.textScore = score;
        fail.buttonGas = gas;
        fail.buttonForward = forward;
        fail.mainCanvas = mainCanvas;
        fail.loseCanvas = loseCanvas;
    }

    /// <summary>
    /// Of the three tutorial canvases only Tutorial1 starts on, and here the ground sensor is
    /// DownTrigger_Tutorial, not DownTriggerScript.
    /// </summary>
    static void BuildTutorial(GameObject menu)
    {
        GameObject character = Add("Character");
        Rigidbody body = character.AddComponent<Rigidbody>();
        GameObject rider = Add("Rider");
        GameObject ragdoll = Add("Ragdoll", false);
        GameObject sedan = Add("Sedan");
        GameObject howerboard = Add("Howerboard");
        GameObject howerboardCOM = Add("HowerboardCOM");
        GameObject frontCollider = Add("FrontCollider");
        GameObject backCollider = Add("BackCollider");
        GameObject tutorial1 = Add("Tutorial1");
        GameObject tutorial2 = Add("Tutorial2", false);
        GameObject tutorialFinish = Add("TutorialFinish", false);

        UserActions_Tutorial actions = menu.AddComponent<UserActions_Tutorial>();
        actions.canvasTutorial1 = tutorial1;
        actions.canvasTutorial2 = tutorial2;
        actions.canvasTutorialFinish = tutorialFinish;
        actions.ragd = ragdoll;

        TutorialController controller = character.AddComponent<TutorialController>();
        controller.gameObject_Sedan = sedan;
        controller.gameObject_Character = rider;
        controller.gameObject_Howerboard = howerboard;
        controller.gameObject_CharacterRagdoll = ragdoll;
        controller.gameObject_FrontCollider = frontCollider;
        controller.gameObject_BackCollider = backCollider;
        controller.gameObject_HowerboardCOM = howerboardCOM;
        controller.rigidbody_Character = body;

        DownTrigger_Tutorial downTrigger = Add<DownTrigger_Tutorial>("DownTrigger");
        downTrigger.ragd = ragdoll;
        downTrigger.character = character;
        downTrigger.canvasTutorial_1 = tutorial1;
        downTrigger.canvasTutorial_2 = tutorial2;
        downTrigger.canvasTutorialFinish = tutorialFinish;
        // The objects made in these assignments are added after DownTrigger, so they follow it in
        // show's list; they carry no components, so show prints only their state, position and
        // rotation.
        downTrigger.centerTrigger = Add("CenterTrigger");
        downTrigger.buttonGas = Add("Gas");
        downTrigger.buttonBrake = Add("Brake");
        downTrigger.buttonLeft = Add("Left");
        downTrigger.buttonRight = Add("Right");
        downTrigger.buttonForwardFlip = Add("ForwardFlip");
        downTrigger.buttonBackFlip = Add("BackFlip");
        downTrigger.buttonLeftRotation = Add("LeftRotation");
        downTrigger.buttonRightRotation = Add("RightRotation");
    }
}
