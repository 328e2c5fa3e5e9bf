/*
 * A UnityEvent that carries one int, declared as a concrete class.
 */
using UnityEngine.Events;

public class IntEvent : UnityEvent<int>
{
}
