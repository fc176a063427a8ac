/*
 * Holds a body's linear velocity and acceleration as SSPoints plus scalar angular values, and
 * zeroes them all for pooled reuse.
 */
using UnityEngine;

public class SSPhysicsAnimation : IResetableObject {
	public SSPoint linearVelocity;
	public SSPoint linearAcceleration;
	
	public float angularVelocity;
	public float angularAcceleration;
	
	public SSPhysicsAnimation() {			
		// The points are created once; ResetSelf zeroes them in place.
		linearVelocity = new SSPoint();
		linearAcceleration = new SSPoint();
	}

    #region IResetableObject implementation
    public void ResetSelf()
    {
        linearVelocity.ResetSelf();
        linearAcceleration.ResetSelf();
        angularVelocity = 0.0f;
        angularAcceleration = 0.0f;
    }
    #endregion
}
