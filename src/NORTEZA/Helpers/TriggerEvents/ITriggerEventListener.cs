/*
 * Receives the enter and exit of a trigger collider on behalf of another object.
 */
using UnityEngine;

namespace NORTEZA.Helpers.TriggerEvents
{
    public interface ITriggerEventListener
    {
        void OnTriggerEventEnter(Collider col);
        void OnTriggerEventExit(Collider col);
    }
}
