/*
 * Extension methods that replace one world-position coordinate of a Transform, keeping the other
 * two, through a shared static Vector3 buffer.
 */
using UnityEngine;

/// <summary>
/// 拡張メソッド transformの座標を個別に設定する
/// </summary>
public static class TransformEx
{
    static Vector3 v;

    public static void SetPosX(this Transform transform, float x)
    {
        v.Set(x, transform.position.y, transform.position.z);
        transform.position = v;
    }

    public static void SetPosY(this Transform transform, float y)
    {
        v.Set(transform.position.x, y, transform.position.z);
        transform.position = v;
    }
}
