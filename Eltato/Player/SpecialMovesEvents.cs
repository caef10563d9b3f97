/*
 * Re-raises each call to OnThrustAttackStop as an event for subscribers.
 */
using System;
using UnityEngine;

public class SpecialMovesEvents : MonoBehaviour
{
    public event Action OnThrustAttackStopEvent; 
    
    public void OnThrustAttackStop()
    {
        OnThrustAttackStopEvent?.Invoke();
    }
}
