// iTween 的替身: 只有 GuangZhuActionEffect 调用的 Hash 与 MoveTo, 一个随帧循环推进的补间 (本地 y, 线性, 来回)。
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { pingPong }

    float from, to, time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localPosition.y;
        // Only y and time are read; easing and loop arguments are ignored, unlike iTween.
        tween.to = (float)args["y"];
        tween.time = (float)args["time"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = elapsed / time % 2;
        Vector3 pos = transform.localPosition;
        pos.y = from + (to - from) * (p > 1 ? 2 - p : p);
        transform.localPosition = pos;
    }
}
