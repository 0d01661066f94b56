/*
 * Builds an editor scene root named __MapEditor with two child containers, one for block objects
 * and one for map objects, and stores references to both in the new component. The four CamArea
 * floats are public values that this code does not touch.
 */
using UnityEditor;
using UnityEngine;

public class MapEditorObject : MonoBehaviour
{
    public GameObject BlockObjectListRoot;
    public GameObject MapObjectListRoot;

    public float CamArea_Left;
    public float CamArea_Right;
    public float CamArea_Top;
    public float CamArea_Bottom;

    
    public static void CreateMapEditorObject()
    {
        GameObject   go = new GameObject("__MapEditor");
        MapEditorObject mapEditor = go.AddComponent<MapEditorObject>();

        GameObject   goBlockList = new GameObject("__BlockObjectList");
        goBlockList.transform.SetParent(go.transform);

        GameObject   goMapObjectList = new GameObject("__MapObjectList");
        goMapObjectList.transform.SetParent(go.transform);

        mapEditor.BlockObjectListRoot = goBlockList;
        mapEditor.MapObjectListRoot = goMapObjectList;
    }
}
