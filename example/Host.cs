/*
 * Drives the game from text commands read on standard input. Main loads the saved preferences and
 * builds the host, which resets the engine, registers the scenes and reports Android. It then
 * loads the first scene, echoes and runs each line until the game quits or input ends, and saves.
 * Commands that only call scripts go through Engine.Run, which then performs any scene load they
 * asked for. The wait, drag and key commands set the input and advance frames with Engine.Step.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: does the engine's part for the game as the phone player would. It loads the
/// scenes, runs the frames (30 a second) and hands in taps, drags, physics contacts and keys, one
/// command a line.
/// </summary>
public class Host
{
    /// <summary>
    /// Each frame the host steps covers a thirtieth of a second of real time; Engine.Step
    /// multiplies it by Time.timeScale, so with a time scale of 0 frames still run but game time
    /// stands still.
    /// </summary>
    const float Frame = 1 / 30f;

    public Host()
    {
        // Reset comes first because it also clears the scene list; registering before it would
        // leave no scene to load.
        Engine.Reset();
        Scenes.Register();
        Application.platform = RuntimePlatform.Android;
    }

    public void Start(int scene)
    {
        // LoadLevel only records the index; Run then calls LoadPending, so the scene is built and
        // woken before Start returns rather than at the end of the next frame.
        Engine.Run(() => Application.LoadLevel(scene));
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Execute(string line)
    {
        string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "":
                break;
            case "tap":
                // The method name goes to every component of each object that is active when the
                // command starts, whatever the method's access; the list is taken first, so
                // objects made during the calls are not reached.
                Engine.Run(() => Engine.Objects.Where(g => g.activeInHierarchy).ToList().ForEach(g => g.SendMessage(word[1])));
                break;
            case "wait":
                // Seconds become whole frames: wait 1 gives 1 / (1/30) = 30 frames and wait 0.5
                // gives 15; the loop stops early once the game quits.
                for (int i = (int)Math.Round(Number(word[1]) / Frame); i > 0 && !Engine.quit; i--)
                {
                    Engine.Step(Frame);
                }
                break;
            case "drag":
                Vector3 from = new Vector3(Number(word[1]), Number(word[2])), to = new Vector3(Number(word[3]), Number(word[4]));
                // A drag is six frames: a press at from, four steps at 1/5 to 4/5 of the way, then
                // a release at to; from (0, 0) to (5, 0) the pointer passes x = 1, 2, 3 and 4.
                Pointer(from, true, false);
                for (int i = 1; i <= 4; i++)
                {
                    Pointer(from + (to - from) * (i / 5f), false, false);
                }
                Pointer(to, false, true);
                break;
            case "hit":
                Hit(word[1]);
                break;
            case "key":
                Engine.SetInput(Input.mousePosition, false, false, (KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
                Engine.Step(Frame);
                break;
            case "show":
                Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
                Engine.Objects.Where(g => g.transform.parent == null).ToList().ForEach(g => Show(g, ""));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return !Engine.quit;
    }

    /// <summary>One frame with the pointer at a world point, pressed or released in it.</summary>
    public void Pointer(Vector3 position, bool down, bool up)
    {
        // Step clears the press and release flags at the end of the frame but keeps the position,
        // so a press or release is seen in one frame only.
        Engine.SetInput(position, down, up, KeyCode.None);
        Engine.Step(Frame);
    }

    /// <summary>The newest moving ball enters the scene's collider with that tag.</summary>
    void Hit(string tag)
    {
        GameObject ball = Engine.Objects.LastOrDefault(g => g.activeInHierarchy && g.GetComponent<balltrigger>() != null
            && ((Vector3)g.GetComponent<Rigidbody2D>().velocity).magnitude > 0);
        GameObject target = Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag && g.GetComponent<Collider2D>() != null);
        if (ball == null || target == null)
        {
            Console.WriteLine(ball == null ? "no ball in flight" : "no collider tagged " + tag);
            return;
        }
        // No physics runs here, so a contact exists only when this command sends OnTriggerEnter2D
        // with the target's collider; Run then performs any scene load the handler asked for.
        Engine.Run(() => ball.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>()));
    }

    static void Show(GameObject g, string indent)
    {
        if (!g.activeInHierarchy)
        {
            return;
        }
        Transform t = g.transform;
        string line = indent + g.name;
        // Only values that differ from the default are printed; Vector3 equality allows 1e-5, so
        // tiny drift reads as unchanged.
        line += t.position == Vector3.zero ? "" : "  position " + t.position;
        line += t.eulerAngles == Vector3.zero ? "" : "  rotation " + t.eulerAngles;
        line += t.localScale == Vector3.one ? "" : "  scale " + t.localScale;
        tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
        line += text == null ? "" : "  text \"" + text.text + "\"";
        tk2dSlicedSprite sprite = g.GetComponent<tk2dSlicedSprite>();
        line += sprite == null ? "" : "  sprite " + sprite.spriteName;
        tk2dSpriteAnimator animator = g.GetComponent<tk2dSpriteAnimator>();
        line += animator == null || animator.clipName == null ? "" : "  animation " + animator.clipName;
        BoxCollider collider = g.GetComponent<BoxCollider>();
        line += collider == null || collider.enabled ? "" : "  collider off";
        Rigidbody2D body = g.GetComponent<Rigidbody2D>();
        line += body == null || ((Vector3)body.velocity).magnitude == 0 ? "" : "  velocity " + body.velocity;
        Console.WriteLine(line);
        // Children are found by scanning every object, so they print in creation order.
        foreach (GameObject child in Engine.Objects.Where(c => c.transform.parent == t))
        {
            Show(child, indent + "  ");
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// dotnet run --project example [scene]: PlayerPrefs are kept in the file that PLAYERPREFS names,
    /// by default playerprefs.txt in the working folder.
    /// </summary>
    static void Main(string[] args)
    {
        // Preferences are loaded before the first scene so its scripts see saved values; a missing
        // file leaves them empty.
        PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
        Host host = new Host();
        host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            host.Execute(line);
        }
        PlayerPrefs.Save();
    }
}
