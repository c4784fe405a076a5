// Stand-in for iTween: a small working tween, a MonoBehaviour on the target. ValueTo (onupdate each frame), MoveTo,
// ScaleTo, RotateTo, ShakePosition; keys case-insensitive; time or speed; islocal; oncomplete(+target) by SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeInOutExpo, easeOutBack, spring, punch }

    string kind;
    Hashtable args;
    float duration, elapsed, delay;
    Vector3 from, to;
    EaseType ease = EaseType.easeOutExpo;
    bool local;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

    // A new tween of a kind replaces the running one of that kind on the target.
    static void Launch(GameObject target, Hashtable args, string kind)
    {
        foreach (var old in target.GetComponents<iTween>().Where(t => t.kind == kind)) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween.Setup();
    }

    float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Setup()
    {
        local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args["easetype"] is EaseType e) ease = e;
        delay = Number("delay", 0);
        Vector3 current = kind == "scale" ? transform.localScale
            : kind == "rotate" ? (local ? transform.localEulerAngles : transform.eulerAngles)
            : local ? transform.localPosition : transform.position;
        string whole = kind == "scale" ? "scale" : kind == "rotate" ? "rotation" : "position";
        from = kind == "value" ? new Vector3(Number("from", 0), 0, 0) : current;
        to = kind == "value" ? new Vector3(Number("to", 0), 0, 0)
            : kind == "shake" ? Vector3.zero
            : args[whole] is Vector3 v ? v
            : new Vector3(Number("x", current.x), Number("y", current.y), Number("z", current.z));
        duration = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number("speed", 1) : Number("time", 1);
        if (kind == "shake") to = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
    }

    static float Ease(EaseType e, float t)
    {
        switch (e)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeOutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
            // easeInOutQuad, easeInOutExpo, spring and punch all fall through to this easeOutExpo
            // curve, unlike iTween, which gives each of them its own curve.
            default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        Apply(t);
        if (t < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string method)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method, args["oncompleteparams"]);
    }

    void Apply(float t)
    {
        var value = Vector3.Lerp(from, to, Ease(ease, t));
        switch (kind)
        {
            case "value":
                if (args["onupdate"] is string method) (args["onupdatetarget"] as GameObject ?? gameObject).SendMessage(method, value.x);
                break;
            case "scale": transform.localScale = value; break;
            case "rotate": if (local) transform.localEulerAngles = value; else transform.rotation = Quaternion.Euler(value); break;
            case "shake":
                var offset = t >= 1 ? Vector3.zero : new Vector3(Shake(to.x, t), Shake(to.y, t), Shake(to.z, t));
                if (local) transform.localPosition = from + offset; else transform.position = from + offset;
                break;
            default: if (local) transform.localPosition = value; else transform.position = value; break;
        }
    }

    static float Shake(float amount, float t) { return UnityEngine.Random.Range(-amount, amount) * (1 - t); }
}
