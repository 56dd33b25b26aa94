using System;
using UnityEngine;

/// <summary>
/// Tweens the object's local position to one of its positions, after a delay, then calls back.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] positions;
    public float time = 0.5f;

    public void MoveToPostion(int index)
    {
        MoveToPostion(index, false, 0f, null);
    }

    public void MoveToPostion(int index, bool instant, float delay)
    {
        MoveToPostion(index, instant, delay, null);
    }

    /// <summary>
    /// With instant set the object jumps there at once; otherwise it tweens over time.
    /// </summary>
    public void MoveToPostion(int index, bool instant, float delay, Action onComplete)
    {
        if (instant)
        {
            transform.localPosition = positions[index];
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        LeanTween.moveLocal(gameObject, positions[index], time).setDelay(delay).setOnComplete(onComplete);
    }
}
