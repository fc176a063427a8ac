/*
 * A mutable x/y pair that ResetSelf zeroes in place for reuse.
 */
using UnityEngine;

public class SSPoint : IResetableObject {
	public float x;
	public float y;
	
	public SSPoint() {
	}

    #region IResetableObject implementation
    public void ResetSelf()
    {
        x = 0.0f;
        y = 0.0f;
    }
    #endregion
}
