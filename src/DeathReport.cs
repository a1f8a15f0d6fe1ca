/*
 * Interface requiring one parameterless method, ReportDeath, with no return value.
 */
using UnityEngine;

public interface DeathReport
{
    void ReportDeath();
}
