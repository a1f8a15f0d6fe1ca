using UnityEngine;

/*单位的子弹*/ 
public class Shot : MonoBehaviour
{
    public int teamnumber;
    public float time;
    public float time_exit = 10;
    public float attack = 2;
    public float speed = 10; //子弹速度
    public Vector3 destination;
    public bool movingstatus = false;



    // Start is called before the first frame update
    void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;

        // Lifetime limit: a shot that never reaches its target is removed after time_exit seconds,
        // 10 by default.
        if (time >= time_exit)
        {
            Destroy(gameObject);
        }


        if (movingstatus)
        {
            // Moves in 2D only, and the conversion back to Vector3 drops z to 0, so a destination with
            // nonzero z is never matched exactly.
            transform.position = Vector2.MoveTowards(gameObject.transform.position, destination, speed * Time.deltaTime);
        }

        // Exact equality works because MoveTowards lands exactly on the target on the final step.
        if (gameObject.transform.position == destination)//移动到目的地消失
        {
            movingstatus = false;
            Destroy(gameObject);
        }

    }

    public void SetTeam(int team)
    {
        teamnumber = team;
    }

    public void SetDestination(Vector3 vector)
    { destination = vector;
        movingstatus = true;
    }
    public void SetAttack(float attack_)
    {
        attack = attack_;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.name);
        if (collision.GetComponent<Unit>() != null)
        {
            Debug.Log("获取了触发器");
            Unit unit = collision.GetComponent<Unit>();
            // Hits only units of a different team; same-team units are passed through.
            if (unit.GetTeam() != teamnumber)
            {

                unit.Hitted(attack);
                Destroy(gameObject);
            }
            
        }
    }
}
