// Small working replacement for LeanTween, written from its callers: alpha and scale move a value
// linearly, from where it stands when the tween starts on the next frame to the target, over the
// given time, as the engine stand-in runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    class Tween
    {
        public float time, elapsed;
        public Func<Action<float>> start;
        public Action<float> move;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    static LeanTween() => Engine.frameEnd += Update;

    /// <summary>Moves the alpha of the Image on rectTransform's object.</summary>
    public static void alpha(RectTransform rectTransform, float to, float time)
    {
        var image = rectTransform.gameObject.GetComponent<Image>();
        Add(time, () =>
        {
            float from = image.color.a;
            return part => image.color.a = from + (to - from) * part;
        });
    }

    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        var transform = gameObject.transform;
        Add(time, () =>
        {
            var from = transform.localScale;
            return part => transform.localScale = new Vector3(from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
        });
    }

    static void Add(float time, Func<Action<float>> start) => tweens.Add(new Tween { time = time, start = start });

    static void Update()
    {
        foreach (var tween in tweens.ToList())
        {
            tween.move ??= tween.start();
            tween.elapsed += Time.deltaTime;
            tween.move(Math.Min(tween.elapsed / tween.time, 1));
            if (tween.elapsed >= tween.time) tweens.Remove(tween);
        }
    }
}
