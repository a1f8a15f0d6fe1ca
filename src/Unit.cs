/*
 * Interface with an integer team getter and setter, a float damage method and a GameObject
 * report-target setter.
 */
using UnityEngine;

public interface Unit
{
    void SetTeam(int i);
    int GetTeam();

    void Hitted(float attack_damage);

    void SetDeathReportTarget(GameObject ReportTarget);

}
