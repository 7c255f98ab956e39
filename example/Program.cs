// The start: does the Unity engine's part for the scripts in src/. It builds the scenes in code, runs frames
// on typed input (`right N`, `left N`, `wait N`, `click`) and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Name of the loaded scene; Screen prints only this for any scene but GameScenes.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Every object of the current scene in creation order, which is also the order in which Start,
    /// FixedUpdate, Update and the trigger checks reach them.
    /// </summary>
    public static readonly List<GameObject> objects = new List<GameObject>();
    public static GameObject player, overlay, sign, wayBack, wayOn;
    public static GameObject[] stage;
    /// <summary>
    /// Objects that have already had Start; cleared with the scene so each new object gets Start
    /// before its first call.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();

    public static void Main()
    {
        Load("TitleScenes");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Only "right" and "left" move; "wait", "click" and any other word give axis 0.
            float axis = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
            // The optional count repeats the frame and defaults to one, and a click is held down
            // on every one of those frames; "right 3" runs three frames at axis 1. A count that is
            // not a number makes int.Parse throw.
            for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) Frame(axis, words[0] == "click");
            // One screen line per input line, printed after all of its frames.
            Console.WriteLine(Screen());
        }
    }

    // Builds a scene the way Unity's loader would, private [SerializeField] fields set by reflection.
    public static void Load(string name)
    {
        scene = name;
        // Clearing the objects, the Start marks and the running routines together drops everything
        // of the old scene, so no old coroutine keeps stepping after a load.
        objects.Clear();
        started.Clear();
        MonoBehaviour.running.Clear();
        // Every scene name except GameScenes, ClearScenes included, is built as one object
        // carrying LoadSeane.
        if (name != "GameScenes")
        {
            Make().AddComponent<LoadSeane>();
            return;
        }
        player = Make();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        // The player is the only object with a Rigidbody2D, so it is the only one Frame moves and
        // tests against triggers.
        Set(player.AddComponent<PlayerContoller>(), "walkSpade", 5f);
        overlay = Make();
        // The overlay starts fully transparent; its AntenController is handed to both exits below.
        overlay.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        AntenController fade = overlay.AddComponent<AntenController>();
        sign = Make();
        sign.AddComponent<SpriteRenderer>();
        stage = new GameObject[6];
        for (int i = 0; i < 6; i++) (stage[i] = Make()).AddComponent<SpriteRenderer>();
        // stage[1] starts inactive, so Call skips it, Start included, until something activates
        // it.
        stage[1].SetActive(false);
        Set(stage[1].AddComponent<RozueruController>(), "span", 360f);
        wayBack = Trigger(-20);
        IhenControler back = wayBack.AddComponent<IhenControler>();
        // Nine sprites named "0" to "8", one per counter value.
        Set(back, "exitNum", Enumerable.Range(0, 9).Select(i => new Sprite { name = i.ToString() }).ToArray());
        Set(back, "exitNumber", sign);
        back.stage = stage;
        back.targetTransparency = fade;
        back.targetObject = overlay;
        wayOn = Trigger(20);
        TeleportControler on = wayOn.AddComponent<TeleportControler>();
        Set(on, "tereportfalse", wayBack);
        on.targetTransparency = fade;
        // A bare collider at x=35 with no script, so crossing it sends OnTriggerEnter2D only to
        // the player's side.
        Trigger(35);
    }

    static GameObject Make()
    {
        GameObject o = new GameObject();
        objects.Add(o);
        return o;
    }

    static GameObject Trigger(float x)
    {
        GameObject o = Make();
        o.AddComponent<Collider2D>();
        o.transform.position = new Vector3(x, 0, 0);
        return o;
    }

    /// <summary>
    /// GetField returns null when no private instance field has that name, so a misspelt field
    /// makes SetValue throw NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// A snapshot: objects switched on or off during a pass are still visited or skipped as they
    /// were when the pass began.
    /// </summary>
    static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();

    // Calls the method on every active object, after Start once before its first frame.
    static void Call(string method)
    {
        foreach (GameObject o in Active())
        {
            // HashSet.Add is true only the first time, so Start runs once, right before the
            // object's first FixedUpdate, even for an object activated later.
            if (started.Add(o)) o.SendMessage("Start");
            o.SendMessage(method);
        }
    }

    /// <summary>
    /// One frame, in this order: input, FixedUpdate, movement and trigger crossings, Update, one
    /// step of each coroutine, then any pending scene load.
    /// </summary>
    public static void Frame(float axis, bool click)
    {
        Input.horizontal = axis;
        Input.leftButtonDown = click;
        // A fixed 0.02 s step, so 50 frames make one second of game time.
        Time.deltaTime = 0.02f;
        Call("FixedUpdate");
        foreach (GameObject body in Active().Where(o => o.GetComponent<Rigidbody2D>() != null))
        {
            float from = body.transform.position.x;
            // Only x moves; a velocity.x of 5 advances 0.1 per frame.
            body.transform.position.x += body.GetComponent<Rigidbody2D>().velocity.x * Time.deltaTime;
            foreach (GameObject trigger in Active().Where(o => o.GetComponent<Collider2D>() != null))
            {
                float x = trigger.transform.position.x;
                // A trigger fires when the body's side of its x changes. Math.Sign counts landing
                // exactly on x as a side of its own, so that fires on arrival and again on
                // leaving. from keeps the pre-move x, so after a handler moves the body the
                // remaining triggers are judged against the new position.
                if (Math.Sign(from - x) == Math.Sign(body.transform.position.x - x)) continue;
                // The player carries no Collider2D, so GetComponent gives null here and the
                // trigger's handler receives null.
                trigger.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
                body.SendMessage("OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
            }
        }
        Call("Update");
        // Each routine advances one step per frame whatever it yields; finished ones are removed.
        MonoBehaviour.running.RemoveAll(routine => !routine.MoveNext());
        string next = SceneManager.sceneToLoad;
        // Cleared before Load so the new scene starts with no load pending; the load thus waits
        // until the frame's Update and coroutines are done.
        SceneManager.sceneToLoad = null;
        if (next != null) Load(next);
    }

    public static string Screen()
    {
        if (scene != "GameScenes") return scene;
        SpriteRenderer look = player.GetComponent<SpriteRenderer>();
        Color shine = stage[1].GetComponent<SpriteRenderer>().color;
        // First stage index whose renderer has a non-zero sortingOrder or flipY, the same rule the
        // tests use; -1 prints none.
        int odd = Array.FindIndex(stage, s => s.GetComponent<SpriteRenderer>().sortingOrder != 0 || s.GetComponent<SpriteRenderer>().flipY);
        return $"{scene} x={player.transform.position.x:0.00} facing={(look.flipX ? "left" : "right")}" +
            $" Run={player.GetComponent<Animator>().GetBool("Run")} exit={IhenControler.exit}" +
            $" sign={sign.GetComponent<SpriteRenderer>().sprite?.name} odd={(odd < 0 ? "none" : $"stage[{odd}]")}" +
            $" alpha={overlay.GetComponent<SpriteRenderer>().color.a:0.00} wayOn={wayOn.activeSelf}" +
            $" stage1={stage[1].activeSelf} color=({shine.r:0.00},{shine.g:0.00},{shine.b:0.00})";
    }
}
