/*
 * Blends animation key values. Linear, Hermite and Bezier each evaluate one kind of curve, and
 * Interpolate picks one of them from the curve's Type. InterpolateKeyValue turns a frame time
 * between two keys into a ratio from 0 to 1. It then passes that ratio either to Interpolate or to
 * the value's own SsInterpolatable implementation.
 */
using System;
using UnityEngine;

// ---------------------------------------------------------------------

/// <summary>
/// 補完計算クラス
/// </summary>
public class SsInterpolation
{
    /// <summary>
    /// xに対する比率での補完計算(float型専用)
    /// </summary>
    /// <param name="cur">補完パラメータ(0.0f～1,0f)</param>
    /// <param name="start"> 開始値</param>
    /// <param name="end">終了値</param>
    /// <returns>補間結果</returns>
    public static float Linear(float cur, float start, float end)
    {
        // This is a plain lerp, and a cur outside 0..1 extrapolates; for example, cur 0.25 from 10
        // to 20 gives 12.5.
        return start + (end - start) * cur;
    }

    /// <summary>
    /// xに対する比率での補完計算(int型専用)
    /// </summary>
    /// <param name="cur">補完パラメータ(0.0f～1,0f)</param>
    /// <param name="istart"> 開始値</param>
    /// <param name="iend">終了値</param>
    /// <returns>補間結果</returns>
    public static int Linear(float cur, int istart, int iend)
    {
        var start = (float)istart;
        var end = (float)iend;
        // The cast truncates toward zero, so cur 0.25 from 0 to 3 gives 0.75 and returns 0.
        return (int)(start + (end - start) * cur);
    }

    /// <summary>
    /// A cubic Hermite curve whose tangents are fSParamV - fStartV and fEParamV - fEndV, evaluated
    /// at fTime. At 0.5 the four weights are 0.5, 0.5, 0.125 and -0.125, so start 0 and end 10,
    /// with each param equal to its end point, gives 5.
    /// </summary>
    public static float Hermite(float fTime, float fStartV, float fEndV, float fSParamV, float fEParamV)
    {
        var t = fTime;
        if (t > 1.0f) { t = 1.0f; }
        if (t < 0.0f) { t = 0.0f; }
        var t1 = fTime;
        var t2 = t1 * t1;
        var t3 = t2 * t1;
        var val = (2.0f * t3 - 3.0f * t2 + 1.0f) * fStartV
                    + (-2.0f * t3 + 3.0f * t2) * fEndV
                    + (t3 - 2.0f * t2 + t1) * (fSParamV - fStartV)
                    + (t3 - t2) * (fEParamV - fEndV);

        return val;
    }

    public static int Hermite(float fTime, int fStartV, int fEndV, float fSParamV, float fEParamV)
    {
        return (int)Hermite(fTime, (float)fStartV, (float)fEndV, fSParamV, fEParamV);
    }

    /// <summary>
    /// Finds by bisection the curve parameter whose time coordinate meets the target time, then
    /// evaluates the value curve at that parameter. Inner control points are stored as offsets, so
    /// they become fSParamT + fStartT and fEParamT + fEndT.
    /// </summary>
    public static float Bezier(float fTime, float fStartT, float fStartV, float fEndT, float fEndV, float fSParamT, float fSParamV, float fEParamT, float fEParamV)
    {
        var t = fTime;
        if (t > 1.0f) { t = 1.0f; }
        if (t < 0.0f) { t = 0.0f; }
        // This is the target time in key units; for example, fStartT 0, fEndT 10 and fTime 0.5
        // give 5.
        var t1 = (fEndT - fStartT) * fTime + fStartT;
        var val = fEndV;

        var _t = 0.5f;
        var _d = 0.5f;
        // The search takes eight halving steps from 0.5, with step sizes from 0.25 down to about
        // 0.002. It steps back on overshoot, so it relies on time rising along the curve.
        for (var i = 0; i < 8; ++i)
        {
            var u = 1.0f - _t;
            var uu = u * u;
            var uuu = uu * u;
            var result = uuu * fStartT + 3.0f * uu * _t * (fSParamT + fStartT) + 3.0f * u * _t * _t * (fEParamT + fEndT) + _t * _t * _t * fEndT;
            _d /= 2.0f;
            if (result > t1)
            {
                _t -= _d;
            }
            else
            {
                _t += _d;
            }
        }

        var _u = 1.0f - _t;
        var _uu = _u * _u;
        var _uuu = _uu * _u;
        val = _uuu * fStartV + 3.0f * _uu * _t * (fSParamV + fStartV) + 3.0f * _u * _t * _t * (fEParamV + fEndV) + _t * _t * _t * fEndV;
        return val;
    }

    // キー補間処理
    /// <param name="curve">補完用パラメータ</param>
    /// <param name="time">現在時間</param>
    /// <param name="startValue">開始値</param>
    /// <param name="endValue">終了値</param>
    /// <param name="startTime">開始時間</param>
    /// <param name="endTime">終了時間</param>
    /// <returns>補間結果</returns>
    public static float Interpolate<T>(SsCurveParams curve, float time, T startValue, T endValue, int startTime, int endTime)
    {
        // Values go through Convert.ToSingle, so T must be convertible to float.
        switch (curve.Type)
        {
            case SsInterpolationType.Linear:
                return SsInterpolation.Linear(time, Convert.ToSingle(startValue), Convert.ToSingle(endValue));
            case SsInterpolationType.Hermite:
                return SsInterpolation.Hermite(time, Convert.ToSingle(startValue), Convert.ToSingle(endValue), curve.StartV, curve.EndV);
            case SsInterpolationType.Bezier:
                return SsInterpolation.Bezier(time, startTime, Convert.ToSingle(startValue), endTime, Convert.ToSingle(endValue), curve.StartT, curve.StartV, curve.EndT, curve.EndV);
        }
        // Any other curve type holds the start value.
        return Convert.ToSingle(startValue);
    }

    public static int Interpolate(SsCurveParams curve, float time, int startValue, int endValue, int startTime, int endTime)
    {
        return (int)Interpolate<float>(curve, time, (float)startValue, (float)endValue, startTime, endTime);
    }

    public static object InterpolateKeyValue(SsKeyFrameInterface prevKey, SsKeyFrameInterface nextKey, int time)
    {
        // A key with no curve holds its value until the next key, as a step.
        if (prevKey.Curve.IsNone)
        {
            return prevKey.ObjectValue;
        }

        var startTime = prevKey.Time;
        var endTime = nextKey.Time;
        var time2 = (float)0;
        // Equal or reversed key times leave the ratio at 0, which avoids a division by zero and
        // yields the start value. Keys at 10 and 20 with time 15 give 0.5.
        if (startTime < endTime)
        {
            time2 = ((float)(time - startTime)) / ((float)(endTime - startTime));
        }
        // A value that implements SsInterpolatable blends itself. Any other value takes the
        // numeric path and comes back as a boxed float.
        var interpolatable = prevKey.ObjectValue as SsInterpolatable;
        if (interpolatable == null)
        {
            return SsInterpolation.Interpolate(prevKey.Curve, time2, prevKey.ObjectValue, nextKey.ObjectValue, startTime, endTime);
        }
        return interpolatable.GetInterpolated(prevKey.Curve, time2, (SsInterpolatable)prevKey.ObjectValue, (SsInterpolatable)nextKey.ObjectValue, startTime, endTime);
    }
}
