/*
 * Wait animation of three images whose scales bounce between MinScale and MaxScale at ChangeSpeed
 * per second. Init finds the images and must run before BeginUpdate; both set the starting scales
 * to min, centre and max so the three stay out of step. Update does nothing until BeginUpdate sets
 * the flag, and StopUpdate freezes the images at their current scale.
 */
using UnityEngine;

public class WaitTip : MonoBehaviour
{
    public float MinScale=0.4f;
    public float CenterScale=0.6f;
    public float MaxScale=0.8f;

    public float ChangeSpeed=1;

    private RectTransform _img1;
    private RectTransform _img2;
    private RectTransform _img3;

    private bool _isUpdate;

    public void Init() {
        _img1 = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "img1");
        _img2 = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "img2");
        _img3 = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "img3");
        _img1.localScale = Vector3.one * MinScale;
        _img2.localScale = Vector3.one * CenterScale;
        _img3.localScale = Vector3.one * MaxScale;

        // All three speeds start positive, so the image at MaxScale clamps and turns back on its
        // first frame.
        _imgSpeed1 = _imgSpeed2 = _imgSpeed3 = ChangeSpeed;
    }

    public void BeginUpdate() {
        _img1.localScale = Vector3.one * MinScale;
        _img2.localScale = Vector3.one * CenterScale;
        _img3.localScale = Vector3.one * MaxScale;
        _imgSpeed1 = _imgSpeed2 = _imgSpeed3 = ChangeSpeed;
        _isUpdate = true;
    }

    public void StopUpdate() {
        _isUpdate = false;
    }

    void Update()
    {
        if (!_isUpdate)
        {
            return;
        }

        ChangeScale(_img1, ref _imgSpeed1);
        ChangeScale(_img2, ref _imgSpeed2);
        ChangeScale(_img3, ref _imgSpeed3);
    }
    
    private float _imgSpeed1;
    private float _imgSpeed2;
    private float _imgSpeed3;
    /// <summary>
    /// Adds deltaTime * speed, then clamps and reverses at either limit. At speed 1, going from 0.4
    /// to 0.8 takes 0.4 seconds.
    /// </summary>
    private void ChangeScale(RectTransform trans, ref float speed)
    {
        trans.localScale += Time.deltaTime * speed * Vector3.one;
        // Only x is tested; the scale stays uniform because it is always set with Vector3.one.
        if (trans.localScale.x > MaxScale)
        {
            trans.localScale = Vector3.one * MaxScale;
            speed = -speed;
        }
        else if (trans.localScale.x < MinScale)
        {
            trans.localScale = Vector3.one * MinScale;
            speed = -speed;
        }


    }

}
