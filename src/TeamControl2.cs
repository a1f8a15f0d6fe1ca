/*
 * Previews and, in debug mode, spawns a unit formation at this object's position. While if_debug
 * is on, each left mouse press in Update adds another set of unitnum unit copies to teamsunits,
 * unparented, in the same layout the gizmos draw. OnDrawGizmos draws a wire sphere of point_radius
 * at each slot so the formation can be seen in the editor.
 */
using System.Collections.Generic;
using UnityEngine;


/*virtual Team */
public class TeamControl2 : MonoBehaviour
{
    public List<GameObject> teamsunits = new List<GameObject>(); //目标族群
    [Range(1f, 10f)] public int unitnum = 1;
    public float radius = 1f;
    public bool if_debug;
    public float point_radius = 0.2f;
    public Color debug_color = Color.red;

    public GameObject unit;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (if_debug)//debug阶段
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Each press spawns again at the same slots, so repeated clicks stack copies on
                // top of each other and the list keeps growing.
                if (unitnum == 1) { teamsunits.Add(Instantiate(unit, transform.position, new Quaternion(0f, 0f, 0f, 0f))); }
                else if (unitnum == 2)
                {
                    teamsunits.Add(Instantiate(unit, new Vector3(transform.position.x - radius / 2, transform.position.y, 0), new Quaternion(0f, 0f, 0f, 0f)));
                    teamsunits.Add(Instantiate(unit, new Vector3(transform.position.x + radius / 2, transform.position.y, 0), new Quaternion(0f, 0f, 0f, 0f)));
                }
                else if (unitnum >= 3)
                {
                    var vector3 = Vector3.zero;
                    for (int i = 0; i < unitnum; i++)
                    {
                        // Slot i sits at angle 2πi/unitnum; e.g. unitnum 3 with radius 1 gives
                        // offsets (1,0), (-0.5,0.87) and (-0.5,-0.87).
                        vector3.x = (float)(transform.position.x + radius * System.Math.Cos(2 * System.Math.PI * i / unitnum));
                        vector3.y = (float)(transform.position.y + radius * System.Math.Sin(2 * System.Math.PI * i / unitnum));
                        vector3.z = 0f;
                        teamsunits.Add(Instantiate(unit, vector3, new Quaternion(0f, 0f, 0f, 0f)));
                    }
                }
            }


        }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = debug_color;
        if (unitnum == 1)
        {
            Gizmos.DrawWireSphere(transform.position, point_radius);
        }
        else if (unitnum == 2)
        {
            // The two slots lie radius/2 either side of the centre, so they are radius apart, and
            // their z is 0 rather than the object's z.
            Gizmos.DrawWireSphere(new Vector3(transform.position.x - radius / 2, transform.position.y, 0), point_radius);
            Gizmos.DrawWireSphere(new Vector3(transform.position.x + radius / 2, transform.position.y, 0), point_radius);

        }
        else if (unitnum >= 3)
        {
            var vector3 = Vector3.zero;
            for (int i = 0; i < unitnum; i++)
            {
                vector3.x = (float)(transform.position.x + radius * System.Math.Cos(2 * System.Math.PI * i / unitnum));
                vector3.y = (float)(transform.position.y + radius * System.Math.Sin(2 * System.Math.PI * i / unitnum));
                vector3.z = 0f;
                Gizmos.DrawWireSphere(vector3, point_radius);
            }
        }
    }

}
