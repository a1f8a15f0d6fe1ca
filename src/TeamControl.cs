/*
 * Sets the team number on every listed unit's Unit component and moves the Ally object to a given
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamControl : MonoBehaviour
{
    public List<GameObject> units;
    public GameObject Ally;
    public void SetTeam(int i)
    {
        foreach (GameObject g in units)
        {
            g.GetComponent<Unit>().SetTeam(i);
        }
    }

    public void SetAlly(Vector3 vector)
    {
        Ally.transform.position = vector;
    }
}
