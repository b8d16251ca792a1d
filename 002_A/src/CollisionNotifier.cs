/*
 * Relays physics trigger and collision events from this object to another GameObject by
 * SendMessage, passing the Collider or Collision along. Trigger messages use the configured method
 * names, or the standard callback name when a name is empty.
 */
using UnityEngine;

public class CollisionNotifier : MonoBehaviour {
    /// <summary>
    /// When unset or destroyed, Unity's bool check fails and every handler does nothing.
    /// </summary>
    public GameObject noticeTarger;
    public string enterTriggerMethod;
    public string exitTriggerMethod;

    void OnTriggerEnter(Collider other)
    {
        if (noticeTarger)
        {
            // DontRequireReceiver means a target with no matching method is silently ignored.
            noticeTarger.SendMessage(string.IsNullOrEmpty(enterTriggerMethod) ? "OnTriggerEnter" : enterTriggerMethod,other, SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (noticeTarger)
        {
            noticeTarger.SendMessage(string.IsNullOrEmpty(exitTriggerMethod) ? "OnTriggerExit" : exitTriggerMethod, other, SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (noticeTarger)
        {
            // Collision messages always use fixed names, unlike the configurable trigger ones.
            noticeTarger.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnCollisionExit(Collision collision)
    {
        if (noticeTarger)
        {
            noticeTarger.SendMessage("OnCollisionExit", collision, SendMessageOptions.DontRequireReceiver);
        }
    }
}
