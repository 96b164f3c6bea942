using UnityEngine;
using DG.Tweening;

/// <summary>
/// For a conceptual overview, please check out this page:
/// http://dotween.demigiant.com/documentation.php
///
/// Full API reference:
/// http://dotween.demigiant.com/documentation/Class/DG.Tweening.DOTween/
/// </summary>
public class Basics : MonoBehaviour {
    public Transform cubeA;
    public Transform cubeB;

    /// <summary>
    /// Each cube swings between its start position and start plus (-2, 2, 0), one second each way;
    /// a cube starting at the origin reaches (-2, 2, 0) and returns. Loop count -1 means it never
    /// stops on its own.
    /// </summary>
    void Start() {
        // Initialize DOTween: no recycling, safe mode on, log only errors
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // This cube moves by a relative offset (we're ADDING this vector, instead of "going to")
        // and loops forever
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);


        // This cube will do the same, except using DOTween's "To" method.
        // ********************************************************
        // (there is also DOTween.ToAlpha and DOTween.ToAxis,
        //  which operate on ColorAlphas and Axis)
        DOTween.To(() => cubeB.position,
                    x => cubeB.position = x,
                    new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // NOTE: In this scenario we have a reference to a transform, so DOMove would work too,
        // but DOTween.To also works for properties that don't have a "DO" version.
    }
}
