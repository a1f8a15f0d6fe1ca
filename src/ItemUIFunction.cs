/*
 * Interface requiring one parameterless void method, usefunction.
 */
using UnityEngine;

public interface ItemUIFunction
{
    void usefunction();
}
