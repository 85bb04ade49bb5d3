// Stand-in for the SpriteStudio animation player: Script_SpriteStudio_PartsRoot, the script on the
// child "root" of an animation prefab, and the key and curve types that src/SsInterpolation.cs and
// src/SsKeyAttrDesc.cs compile against. A renderer is not rebuilt: every animation data holds two
// animations, anime_1 and anime_2, and a play lasts one second of game time. The first animation
// plays once when the player starts.
using UnityEngine;

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
    /// <summary>Called when a play ends; false: the animation's object goes.</summary>
    public delegate bool FunctionCallBackPlayEnd(GameObject objectControl);
    public FunctionCallBackPlayEnd FunctionPlayEnd;

    public int AnimationNo;
    public int FrameNoInitial;

    const int animationCount = 2;
    const float playSeconds = 1f;
    bool playing, started;
    int timesLeft;
    float endAt;

    void Start()
    {
        if (!started) AnimationPlay(AnimationNo, 1, FrameNoInitial, 1f);
    }

    /// <summary>Plays animation no, times times (0: until stopped).</summary>
    public bool AnimationPlay(int no, int times, int frameInitial, float rate)
    {
        if (no < 0 || no >= animationCount) return false;
        started = playing = true;
        AnimationNo = no;
        timesLeft = times;
        endAt = Time.time + playSeconds;
        return true;
    }

    public void AnimationStop()
    {
        started = true;
        playing = false;
    }

    /// <summary>The number of the animation named anime_N (N from 1), or -1.</summary>
    public int AnimationGetIndexNo(string name)
    {
        for (int i = 0; i < animationCount; i++)
            if (name == "anime_" + (i + 1)) return i;
        return -1;
    }

    public int GetAnimationTotalCount() { return animationCount; }

    void Update()
    {
        if (!playing || Time.time < endAt - 0.0001f) return;
        endAt += playSeconds;
        if (timesLeft == 0 || --timesLeft > 0) return;
        playing = false;
        GameObject animation = transform.parent != null ? transform.parent.gameObject : gameObject;
        if (FunctionPlayEnd != null && !FunctionPlayEnd(gameObject)) Destroy(animation);
    }
}

public enum SsInterpolationType { None, Linear, Hermite, Bezier }

public class SsCurveParams
{
    public SsInterpolationType Type;
    public float StartT, StartV, EndT, EndV;
    public bool IsNone { get { return Type == SsInterpolationType.None; } }
}

public interface SsInterpolatable
{
    SsInterpolatable GetInterpolated(SsCurveParams curve, float time, SsInterpolatable start, SsInterpolatable end, int startTime, int endTime);
}

public interface SsKeyFrameInterface
{
    SsCurveParams Curve { get; }
    object ObjectValue { get; }
    int Time { get; }
}

public enum SsKeyAttr { PosX, PosY, Angle, ScaleX, ScaleY, Trans, User, Sound }
public enum SsKeyValueType { Data, Param, Point, Palette, Color, Vertex, User, Sound }
public enum SsKeyCastType { Bool, Int, Float, Hex, Degree, Other }
