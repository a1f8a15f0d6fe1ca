/*
 * Spawns a team of unit copies as children around its own position. It then gives each unit the
 * team number, this object as its death report target, and a pathfinding target at the AllyPoint
 * child of a spawned ally flag. Each ReportDeath call lowers the live count. When the count
 * reaches zero, the team object is destroyed along with its child units and flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Team : MonoBehaviour,DeathReport
{
    [Range(1f, 10f)] public int unitnum = 1;
    public float radius = 1f;
    public GameObject unit;
    public Sprite unit_image; //便于Pointing显示敌人图片
    public List<GameObject> teamsunits = new List<GameObject>(); //目标族群 所产生的敌人
    public GameObject allyFlag;
    public int unitlive;
    public int teamnumber;

    // Start is called before the first frame update
    void Start()
    {
        // Counts down from unitnum, so a unit that reported its death twice would remove the team
        // early.
        unitlive = unitnum;
        InsTeam();

        GameObject allyflag = Instantiate(allyFlag, new Vector3(transform.position.x, transform.position.y, 0),new Quaternion(0f, 0f, 0f, 0f),transform);
        foreach (GameObject g in teamsunits)
        {
            g.GetComponent<Unit>().SetTeam(teamnumber);
            g.GetComponent<Unit>().SetDeathReportTarget(gameObject);
            Transform allyPoint = allyflag.transform.Find("AllyPoint");
            g.GetComponent<Pathfinding.AIDestinationSetter>().target = allyPoint;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void InsTeam()
    {
        // One unit sits at the centre, two sit side by side radius apart, and three or more sit
        // evenly on a circle of radius; e.g. 4 units at radius 1 sit at (+1,0), (0,+1), (-1,0) and
        // (0,-1) from the centre.
        if (unitnum == 1) { teamsunits.Add(Instantiate(unit, transform.position, new Quaternion(0f, 0f, 0f, 0f), transform)); }
        else if (unitnum == 2)
        {
            teamsunits.Add(Instantiate(unit, new Vector3(transform.position.x - radius / 2, transform.position.y, 0), new Quaternion(0f, 0f, 0f, 0f), transform));
            teamsunits.Add(Instantiate(unit, new Vector3(transform.position.x + radius / 2, transform.position.y, 0), new Quaternion(0f, 0f, 0f, 0f), transform));
        }
        else if (unitnum >= 3)
        {
            var vector3 = Vector3.zero;
            for (int i = 0; i < unitnum; i++)
            {
                vector3.x = (float)(transform.position.x + radius * System.Math.Cos(2 * System.Math.PI * i / unitnum));
                vector3.y = (float)(transform.position.y + radius * System.Math.Sin(2 * System.Math.PI * i / unitnum));
                vector3.z = 0f;
                teamsunits.Add(Instantiate(unit, vector3, new Quaternion(0f, 0f, 0f, 0f), transform));
            }
        }
    }


    public void ReportDeath()
    {
        unitlive--;
        if (unitlive <= 0)//全部死光  死亡
        {
            Destroy(gameObject);
        }
    }




}
