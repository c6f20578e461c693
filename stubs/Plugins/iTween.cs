// Stand-in for the iTween asset: move, fade and scale tweens run by an iTween component on the target each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeInQuint,
        easeOutBack,
        easeInBack,
    }

    enum Kind
    {
        Move,
        Fade,
        Scale,
    }

    Kind kind;
    Hashtable args;
    float time;
    float delay;
    EaseType easeType;
    float elapsed;
    bool started;
    Vector3 from;
    Vector3 to;
    List<Action<float>> alphaSetters = new List<Action<float>>();
    List<float> fromAlphas = new List<float>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Moves the named axes ("x", "y", "z") of the local position.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        FadeTo(target, Hash("alpha", alpha, "time", time));
    }

    /// <summary>
    /// Fades the alpha ("alpha" or "amount") of the sprites, texts and materials in the target's hierarchy.
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Fade, args);
    }

    /// <summary>
    /// Sets the scale to the given one and tweens it back to the current scale.
    /// </summary>
    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        iTween tween = Launch(target, Kind.Scale, Hash("time", time));
        tween.to = target.transform.localScale;
        tween.from = scale;
        target.transform.localScale = scale;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.Dispose();
    }

    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new tween replaces a running one of the same kind, as iTween's conflict check does.
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.kind == kind)
                running.Dispose();
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        return tween;
    }

    void Dispose()
    {
        enabled = false;
        Destroy(this);
    }

    /// <summary>
    /// Takes the start values when the delay is over, as the position may be set after the call.
    /// </summary>
    void TweenStart()
    {
        started = true;
        if (kind == Kind.Move)
        {
            from = to = transform.localPosition;
            if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
        }
        else if (kind == Kind.Fade)
        {
            to.x = Convert.ToSingle(args.Contains("alpha") ? args["alpha"] : args["amount"]);
            foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
                AddAlpha(sprite.color.a, a => { Color c = sprite.color; c.a = a; sprite.color = c; });
            foreach (TextMesh text in GetComponentsInChildren<TextMesh>())
                AddAlpha(text.color.a, a => { Color c = text.color; c.a = a; text.color = c; });
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
            {
                if (!(renderer is SpriteRenderer) && renderer.material != null)
                    AddAlpha(renderer.material.color.a, a => { Color c = renderer.material.color; c.a = a; renderer.material.color = c; });
            }
        }
    }

    void AddAlpha(float alpha, Action<float> setter)
    {
        fromAlphas.Add(alpha);
        alphaSetters.Add(setter);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!started)
            TweenStart();

        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        float eased = Ease(t);
        if (kind == Kind.Fade)
        {
            for (int i = 0; i < alphaSetters.Count; i++)
                alphaSetters[i](fromAlphas[i] + (to.x - fromAlphas[i]) * eased);
        }
        else
        {
            Vector3 value = from + (to - from) * eased;
            if (kind == Kind.Move)
                transform.localPosition = value;
            else
                transform.localScale = value;
        }

        if (t >= 1f)
        {
            Dispose();
            if (args.Contains("oncomplete"))
            {
                GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
                target.SendMessage((string)args["oncomplete"]);
            }
        }
    }

    /// <summary>
    /// Robert Penner's curves as iTween uses them, from 0 to 1 (the Back curves overshoot).
    /// </summary>
    float Ease(float t)
    {
        const float s = 1.70158f;
        switch (easeType)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInQuint:
                return t * t * t * t * t;
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInBack:
                return t * t * ((s + 1f) * t - s);
        }
        return t;
    }
}
