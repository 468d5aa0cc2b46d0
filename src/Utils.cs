/*
 * Static helpers for movement and screen effects. Bezier evaluates a quadratic curve, ParabolaMove
 * tweens a transform along an arc with DOTween, CameraShake shakes the main camera, and
 * SplashScreen takes a splash effect from the pool and starts it. They share no state.
 */
using DG.Tweening;
using UnityEngine;

public class Utils
{ 
    /// <summary>
    /// 二次贝塞尔曲线
    /// </summary>
    public static Vector2 Bezier(float t, Vector2 a, Vector2 b, Vector2 c)
    {
        // Interpolates twice: for t = 0.5, a (0,0), b (1,2), c (2,0) gives ab (0.5,1), bc (1.5,1)
        // and a result of (1,1). Vector2.Lerp clamps t, so values outside 0..1 return a or c.
        var ab_lerp = Vector2.Lerp(a, b, t);
        var bc_lerp = Vector2.Lerp(b, c, t);
        return Vector2.Lerp(ab_lerp, bc_lerp, t);
    }

    /// <summary>
    /// 抛物线移动
    /// </summary>
    public static void ParabolaMove(Transform _objTrans, Vector3 _startPos, float _minDis, float _maxDis, float _moveDuration)
    {
        //出生位置
        _objTrans.position = _startPos;
        //出生随机X轴（左右偏移）
        float _x = Random.Range(_minDis, _maxDis);
        // The int overload of Random.Range excludes its max, so it returns -1 or 0, and the offset
        // is flipped left half the time.
        _x = Random.Range(-1, 1) < 0 ? -_x : _x;
        //结束位置
        Vector3 _endPos = _startPos;
        _endPos.x += _x;
        // The end point's z is forced to -1, whatever the start z is.
        _endPos.z = -1;
        //抛物线中点位置（较高位置的点）
        Vector3 _middlePos = (_startPos + _endPos) / 2;
        // The arc height is half the start to end distance: start (0,0,0), offset 2, end (2,0,-1),
        // distance about 2.236, so the middle point is (1, about 1.118, -0.5).
        float _middlePosOffset = Vector3.Distance(_startPos, _endPos) / 2;
        _middlePos.y += _middlePosOffset;
        // The path starts at the position set above and passes through the raised middle point on
        // a CatmullRom curve, with OutQuad easing that slows toward the end.
        _objTrans.DOPath(new Vector3[] { _objTrans.position, _middlePos, _endPos }, _moveDuration, PathType.CatmullRom).SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// 相机震动
    /// </summary>
    public static void CameraShake()
    {
        // Shakes for 0.1 seconds with strength 0.1, vibrato 10 and randomness 90, without
        // snapping, fading out. Camera.main must find a camera tagged MainCamera.
        Camera.main.transform.DOShakePosition(0.1f, 0.1f, 10, 90, false, true);
    }

    /// <summary>
    /// 闪屏
    /// </summary>
    public static void SplashScreen()
    {
        // Reads the prefab from GameConf, takes an object for it from PoolManager and needs a
        // SplashScreenEft component on it before InitSplashScreen can run.
        SplashScreenEft _splashScreenEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.splashScreenEft).GetComponent<SplashScreenEft>();
        _splashScreenEft.InitSplashScreen();
    }
}
