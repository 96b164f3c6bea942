/*
 * Tests, as a Component extension, whether a component is a T.
 */
using UnityEngine;

namespace DG.Tweening{
  public static class DOTweenAnimationExtensions
  {
    public static bool IsSameOrSubclassOf<T>(this Component t)
    {
      return t is T;
    }
  }
}
