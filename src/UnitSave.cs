/*
 * Plain-class singleton created on the first Instance access; its money and position fields live
 * until the application ends.
 */
using UnityEngine;
public class UnitSave{
    private static UnitSave instance;
    public static UnitSave Instance{
        get{
            if (instance == null) instance = new UnitSave();
            return instance;
        }
    }
    public int Money;
    public bool bool_UnityPosition_in;
    public Vector3 UnityPosition;
}
