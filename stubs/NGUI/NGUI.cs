// Stand-in for the NGUI UI library: widgets (labels, sprites, sliders, inputs), buttons, panels,
// grids, scroll views, atlases, EventDelegate and the tweens, which move their values frame by frame
// and then fire their finish callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (callback != null) callback();
        else if (target) Engine.Invoke(target, methodName, null);
    }

    // A copy for an Instantiate: a target inside the copied objects becomes its copy.
    internal EventDelegate Copy(Dictionary<object, object> map)
    {
        if (target == null) return new EventDelegate(callback);
        return new EventDelegate(map.TryGetValue(target, out object t) ? (MonoBehaviour)t : target, methodName);
    }

    public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); list.Add(new EventDelegate(callback)); }
    public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList()) d.Execute();
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UISlider : MonoBehaviour
{
    float current;
    public float value { get { return current; } set { current = Mathf.Clamp01(value); } }

    /// <summary>The user drags the thumb to a percentage of the bar (the player's send).</summary>
    public void DragToPercent(int percent) { value = Mathf.Clamp01(percent / 100f); }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string text = "";
    public string value
    {
        get { return text; }
        set { text = value; if (label != null) label.text = value; }
    }
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    /// <summary>The player's typing: sets the value and runs onSubmit.</summary>
    public void Submit(string text)
    {
        value = text;
        EventDelegate.Execute(onSubmit);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool repositionNow;
    /// <summary>
    /// The flag is only cleared here, and the children are never laid out: NGUI's UIGrid
    /// repositions its children by the cell size when repositionNow is set, and then clears it.
    /// </summary>
    void Update() { repositionNow = false; }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// The body is empty, so nothing moves: NGUI's SetDragAmount places the view's content at the
    /// given relative drag amounts, and this stub ignores all three arguments.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor, started = -1;
    bool forward = true;

    void OnEnable() { started = -1; }

    void Update()
    {
        if (started < 0) started = Time.time;
        if (Time.time < started + delay) return;
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        factor += forward ? step : -step;
        bool finished = false;
        if (style == Style.Once && (factor >= 1f || factor <= 0f)) { factor = Mathf.Clamp01(factor); finished = true; }
        else if (style == Style.Loop && factor > 1f) factor -= 1f;
        else if (style == Style.PingPong && (factor > 1f || factor < 0f)) { factor = Mathf.Clamp01(factor); forward = !forward; }
        Sample(factor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float f);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // The tween is only looked up, so an object that lacks it leaves tween null and the next
        // line throws. NGUI's Begin adds the component when the object has none.
        T tween = go.GetComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.factor = 0;
        tween.forward = true;
        tween.started = -1;
        tween.enabled = true;
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value
    {
        get { UIWidget w = Own<UIWidget>(); UIPanel p = Own<UIPanel>(); return w != null ? w.alpha : p != null ? p.alpha : 1f; }
        set { UIWidget w = Own<UIWidget>(); if (w != null) w.alpha = value; UIPanel p = Own<UIPanel>(); if (p != null) p.alpha = value; }
    }
    T Own<T>() where T : Component { return gameObject.Existing<T>(); }
    protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        t.from = t.value;
        t.to = alpha;
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void Sample(float f)
    {
        UIWidget w = gameObject.Existing<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    /// <summary>The object that gets the events of a touch that hits no widget.</summary>
    public static GameObject fallThrough;
    public static MouseOrTouch currentTouch;

    /// <summary>A tap on empty screen: OnPress(true), then OnPress(false), to the fall-through object.</summary>
    public static void TapEmptyScreen(float x, float y)
    {
        if (fallThrough == null) return;
        currentTouch = new MouseOrTouch { pos = new Vector2(x, y), current = fallThrough };
        fallThrough.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (fallThrough != null) fallThrough.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
    }
}
