/*
 * Lets a type produce a T from itself through one method.
 */
using UnityEngine;

public interface ICloneToV2<T>
{
    T CloneToV2();
}
