/*
 * Enumeration with two values: Walk, which is 0, and Stop, 1.
 */
using UnityEngine;

public enum E_Node_Type
{
    Walk, 
    Stop, 
}
