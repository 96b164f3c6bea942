using UnityEngine;
using DG.Tweening;

/// <summary>
/// http://dotween.demigiant.com/documentation.php
///
/// Full API reference:
/// http://dotween.demigiant.com/documentation/Class/DG.Tweening.Sequence/
/// </summary>
public class Sequences : MonoBehaviour {
    public Transform target;

    /// <summary>
    /// Duration() is read before the Insert, so it is 2 seconds: move and rotate share the first
    /// second, and scale takes the second. Four yoyo loops play forward and back twice, 8 seconds
    /// in all, ending at the start state.
    /// </summary>
    void Start() {
        // Sequences function the same as tweens - you can pause them, control them, etc.
        // The main difference is the ability to nest tweens, playing them in a
        // specific order, at the same time, etc

        Sequence mySequence = DOTween.Sequence();

        // Move along the y axis
        mySequence.Append(target.DOMoveY(2f, 1));

        // What if we want to do something else at the same time?
        // Use the [Join] method to make a tween start together with the LAST appended tween,
        // instead of playing after it
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));

        // What if we want to do something else after the previous two tweens?
        // The [Append] method will make the tween play AFTER the previous ones
        mySequence.Append(target.DOScaleY(0.2f, 1));

        // Use [Insert] to make a tween play at a certain time during the sequence,
        // here lasting as long as the sequence built so far
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());

        // Finally, you can [SetLoops] on a sequence
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
