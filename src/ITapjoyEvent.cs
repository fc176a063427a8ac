/*
 * Callbacks for the result of sending a TapjoyEvent: success with an availability flag, or failure
 * with an error.
 */
using UnityEngine;

public interface ITapjoyEvent {

	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

}
