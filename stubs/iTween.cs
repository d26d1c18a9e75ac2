// Stand-in for the iTween tweening plug-in: ValueTo tweens a number from "from" to "to" over "time"
// seconds, sending each value to the target's scripts through their "onupdate" method every frame;
// the last value is "to" exactly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from, to, time, elapsed;
    string onupdate;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.onupdate = (string)args["onupdate"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed >= time;
        float value = done ? to : from + (to - from) * elapsed / time;
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            if (script != this) Engine.Call(script, onupdate, value);
        if (done) Destroy(this);
    }
}
