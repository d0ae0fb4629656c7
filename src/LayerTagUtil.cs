/*
 * Holds layer and tag name constants, and recursively applies one layer or tag to a GameObject and
 * all of its descendants.
 */
using UnityEngine;

public class LayerTagUtil
{
    public const string LAYER_PLAYER = "Player";
    public const string LAYER_UI = "UI";

    public const string TAG_PLAYER = "Player";
    public const string TAG_UI = "UI";

    //Canvas的Tag
    public const string TAG_CANVAS_TIPS = "CanvasTips";
    public static void ChangeAllChildLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            // Each child is set here and again at the start of the recursive call. The result is
            // the same: every descendant ends with the layer.
            obj.transform.GetChild(i).gameObject.layer = layer;
            ChangeAllChildLayer(obj.transform.GetChild(i).gameObject, layer);
        }
    }

    public static void ChangeAllChildTag(GameObject obj, string tag)
    {
        obj.tag = tag;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.tag = tag;
            ChangeAllChildTag(obj.transform.GetChild(i).gameObject, tag);
        }
    }
}
