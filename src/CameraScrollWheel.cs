/*
 * Moves the camera with the Horizontal and Vertical input axes at movespeed units per second, and
 * clamps it to a widthwalk by highwalk rectangle centred on archor. The scroll wheel zooms the
 * Cinemachine virtual camera by changing its orthographic size within the min and max.
 */
using Cinemachine;
using UnityEngine;
//挂在摄像机上
public class CameraScrollWheel : MonoBehaviour
{
    //调试
    public bool if_debug;
    //挂载摄像机的cinemachine
    [SerializeField]
    private CinemachineVirtualCamera cinemachine;
    public GameObject archor;
    //滚轮靠近，调试相机的空间这样子可能会穿帮，不建议,也一定建议输入，可以用摄像机参数表示距离
    public float orthographicSize ;

    public float movespeed = 15, zoomAmount = 2;

    public Color walk_color = Color.blue;
    public float widthwalk = 100, highwalk = 100;
    public float minorthographicSize = 1f, maxorthographicSize = 20f;

    //相机位置
    private float xMin, xMax, yMin, yMax;
    void Start()
    {
        
        //获得初始摄像机正交大小
        orthographicSize = cinemachine.m_Lens.OrthographicSize;
        //取固定坐标值
        //范围
        xMax = archor.transform.position.x+widthwalk/2;
        // The bounds are computed once in Start, so moving archor later does not move them; for
        // example, archor at x 10 with widthwalk 100 gives x from -40 to 60.
        xMin = archor.transform.position.x - widthwalk / 2;
        yMax = archor.transform.position.y + highwalk / 2;
        yMin = archor.transform.position.y-highwalk/2;


    }

    // Update is called once per frame
    void Update()
    {
        //获取垂直平移和水平方向值，左右，而不是上下
        float h = Input.GetAxisRaw("Horizontal");
        //获取水平以及左右
        float v = Input.GetAxisRaw("Vertical");
        //新建一个vector，让它表示为角度和类型值
        Vector2 vector2 = new Vector2(h, v);


        Vector2 moveDir;

        //镜头移动
        moveDir = vector2.normalized;
        // Normalizing keeps diagonal movement at the same speed as straight movement.
        transform.position = transform.position + new Vector3(moveDir.x,moveDir.y,0)* movespeed * Time.deltaTime;
        //镜头边界
        
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), Mathf.Clamp(transform.position.y, yMin, yMax), transform.position.z);
        

        //镜头远近
        orthographicSize = orthographicSize + Input.mouseScrollDelta.y * zoomAmount;
        if (if_debug)
        {
            Debug.Log("滚轮信息" + Input.mouseScrollDelta.y);
        }
        // Each scroll unit changes the size by zoomAmount, and a positive delta enlarges it to
        // show more of the scene; the clamp keeps it within 1 to 20 by default.
        orthographicSize = Mathf.Clamp(orthographicSize, minorthographicSize, maxorthographicSize);
        // The value is written back to the lens every frame, even when it has not changed.
        cinemachine.m_Lens.OrthographicSize = orthographicSize;
        if (if_debug) { Debug.Log(cinemachine.m_Lens.OrthographicSize); }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = walk_color;
        // Editor outline of the area the camera may move within.
        Gizmos.DrawWireCube(archor.transform.position, new Vector3(widthwalk,highwalk,1));
    }
}
