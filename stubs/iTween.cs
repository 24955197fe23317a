// Stand-in for iTween, the tween library: a small working replacement. Each tween is a component on
// its target, advanced each frame by Time.deltaTime over its time; at the end it sends oncomplete to
// oncompletetarget (the target by default).
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad }

    bool scale;
    Vector3 from, to;
    float time, elapsed;
    EaseType easetype;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void Init(GameObject target)
    {
    }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        ScaleFrom(target, Hash("scale", scale, "time", time));
    }

    /// <summary>Sets the given scale at once and brings it back to the object's own.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 own = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        Launch(target, args, true, target.transform.localScale, own);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, target.transform.position, (Vector3)args["position"]);
    }

    /// <summary>Moves by amount from where the object stands now.</summary>
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, false, target.transform.position, target.transform.position + (Vector3)args["amount"]);
    }

    /// <summary>Ends the target's tweens with no callback.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList())
        {
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Hashtable args, bool scale, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.from = from;
        tween.to = to;
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
        tween.easetype = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.oncomplete = (string)args["oncomplete"];
        tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = elapsed >= time - 1e-4f ? 1 : elapsed / time;
        Vector3 value = from + (to - from) * (easetype == EaseType.easeInQuad ? t * t : t);
        if (scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.position = value;
        }
        if (t == 1)
        {
            Destroy(this);
            if (oncomplete != null)
            {
                oncompletetarget.SendMessage(oncomplete);
            }
        }
    }
}
