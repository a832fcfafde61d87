// Stand-in for iTween, the tweening library the scripts call; it is not the library. MoveTo,
// MoveFrom and ScaleFrom move a transform in a straight line over "time" seconds of frames; keys
// that only shape the curve (easetype) are ignored. A new tween of the same kind on an object
// first finishes the one running there, so every tween ends exactly on its target.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInBack,
    }

    bool scale;
    bool done;
    float time;
    float elapsed;
    Vector3 from;
    Vector3 to;
    Hashtable args;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false, false);
    public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, false, true);
    public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, true, true);

    static void Launch(GameObject target, Hashtable args, bool scale, bool reverse)
    {
        foreach (iTween running in target.components.OfType<iTween>().Where(t => t.scale == scale && !t.done).ToList())
        {
            running.Finish();
        }
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.args = args;
        tween.time = Convert.ToSingle(args["time"]);
        Vector3 now = tween.Value, given = (Vector3)args[scale ? "scale" : "position"];
        tween.from = reverse ? given : now;
        tween.to = reverse ? now : given;
        tween.Value = tween.from;
    }

    Vector3 Value
    {
        get => scale ? transform.localScale : transform.position;
        set
        {
            if (scale)
            {
                transform.localScale = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            Finish();
        }
        else
        {
            Value = Vector3.Lerp(from, to, elapsed / time);
        }
    }

    void Finish()
    {
        done = true;
        Value = to;
        Destroy(this);
        if (args["oncomplete"] is string method)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.components.OfType<MonoBehaviour>().ToList().ForEach(b => Host.Send(b, method));
        }
    }
}
