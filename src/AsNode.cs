/*
 * Grid cell with x and y, a type, f, g and h float values, and a father link to another node.
 */
using UnityEngine;

public class AsNode 
{
    public int x;
    public int y;

    public float f;
    public float g;
    public float h;

    public AsNode father;


    public E_Node_Type type;

    public AsNode(int x,int y,E_Node_Type type)
    {
        this.x = x;
        this.y = y;
        this.type = type;
    }
}
