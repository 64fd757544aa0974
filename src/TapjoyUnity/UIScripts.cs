/*
 * UIButtonEffect pulses its object's scale up to 5% larger in a ping-pong loop while it is
 * enabled, using the scale captured in Awake, and restores that scale when disabled.
 * TapjoyCallbacksSample overrides the user-id callback to return an empty string.
 */
using UnityEngine;
using TapjoyUnity;

public class UIButtonEffect : MonoBehaviour
{
    public iTween.EaseType easetype = iTween.EaseType.easeOutExpo;
    private Vector3 origScale = Vector3.zero;
    void Awake()
    {
        origScale = transform.localScale;
    }
    void OnEnable()
    {
        // Each swing takes GS.ScaleSpeed seconds, and z scale is left as it is.
        iTween.ScaleTo(gameObject, iTween.Hash("x", origScale.x * 1.05f, "y", origScale.y * 1.05f, "islocal", true, "time", GS.ScaleSpeed, "easetype", easetype, "looptype", iTween.LoopType.pingPong));
    }
    void OnDisable()
    {
        transform.localScale = origScale;
    }
}

namespace TapjoyUnity
{
    /// <summary>
    /// Implements the TapjoyRuntimeCallbacks class to handle callbacks in the C# layer.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        #region Virtual Currency Callbacks

        public override string GetFyberUserId()
        {
			return string.Empty;
        }

        #endregion
    }
}
