// Stand-in for the iTween plug-in: MoveTo moves an object's position over time, then sends its
// oncomplete message to the oncompletetarget (the object itself when none) with its
// oncompleteparams; ShakePosition shakes it by up to the given amounts and puts it back.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to, shake;
    float start, time = 1f;
    bool shaking;
    string oncomplete;
    GameObject target;
    object completeParams;

    public static void MoveTo(GameObject go, Vector3 position, float time)
    {
        Hashtable args = new Hashtable();
        args["position"] = position;
        args["time"] = time;
        MoveTo(go, args);
    }

    public static void MoveTo(GameObject go, Hashtable args)
    {
        iTween t = Launch(go, args);
        t.to = args.ContainsKey("position") ? (Vector3)args["position"] : t.from;
        if (args.ContainsKey("x")) t.to.x = System.Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) t.to.y = System.Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) t.to.z = System.Convert.ToSingle(args["z"]);
    }

    public static void ShakePosition(GameObject go, Hashtable args)
    {
        iTween t = Launch(go, args);
        t.shaking = true;
        t.to = t.from;
        t.shake = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
    }

    static float Number(Hashtable args, string key) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f; }

    static iTween Launch(GameObject go, Hashtable args)
    {
        iTween t = go.AddComponent<iTween>();
        t.from = go.transform.position;
        t.start = Time.time;
        if (args.ContainsKey("time")) t.time = Number(args, "time");
        t.oncomplete = args["oncomplete"] as string;
        t.target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : go;
        t.completeParams = args["oncompleteparams"];
        return t;
    }

    void Update()
    {
        float f = time > 0 ? Mathf.Clamp01((Time.time + Time.deltaTime - start) / time) : 1f;
        Vector3 offset = shaking && f < 1f ? new Vector3(Random.Range(-shake.x, shake.x), Random.Range(-shake.y, shake.y), Random.Range(-shake.z, shake.z)) : Vector3.zero;
        // Lerp over the raw time fraction makes the motion linear. iTween eases by default
        // (easeOutExpo when no easetype is given), and this stub reads no easetype.
        transform.position = Vector3.Lerp(from, to, f) + offset;
        if (f < 1f) return;
        Destroy(this);
        if (oncomplete != null && target != null) target.SendMessage(oncomplete, completeParams);
    }
}
