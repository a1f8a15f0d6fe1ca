/*
 * Enumeration of two values: Idle, which is 0, and Moving, 1.
 */
using UnityEngine;

public enum StateType_Move
{
    Idle,
    Moving
}
