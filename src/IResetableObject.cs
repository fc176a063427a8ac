/*
 * Contract for objects that can put themselves back to a reset state.
 */
using UnityEngine;

public interface IResetableObject {
    void ResetSelf();
}
