/*
 * Animates a floating hint in three stages. InitPanel places it BASE_H above its parent's origin
 * and starts SHOW, where it drifts up and fades in for HALF_TIME. It then holds for WAIT_TIME,
 * drifts and fades out for another HALF_TIME, and returns itself to the TipsWin pool.
 */
using UnityEngine;

public class CenterTip : BaseTip
{
    enum E_SHOW_TYPE
    {
        SHOW = 1,
        WAIT,
        HIDE,
    }

    private const int BASE_H = 90;
    private const float HALF_TIME = 0.4f;
    private const float WAIT_TIME = 0.4f;
    private const float MOVE_SPEED = 30;//每秒移动

    private bool _isUpdate;
    private float _nowTime;
    private E_SHOW_TYPE _nowType;
    private float alphaSpeed;
    protected override void InitInfo()
    {
        base.InitInfo();
        ChangeAlpha(0);
        // Fade rate per second, so a full change between 0 and 1 takes HALF_TIME: 1/0.4 = 2.5
        // alpha per second.
        alphaSpeed = 1 / HALF_TIME;
    }

    protected override void OnFrame()
    {
        base.OnFrame();
        if (!_isUpdate)
            return;
        _nowTime += Time.deltaTime;
        switch (_nowType)
        {
            case E_SHOW_TYPE.SHOW:
                // Moves 30 units per second, so it travels about 12 units during each 0.4 s moving
                // stage.
                transform.Translate(transform.up * Time.deltaTime * MOVE_SPEED);
                ChangeAlpha(alpha + alphaSpeed * Time.deltaTime);
                if (_nowTime >= HALF_TIME)
                {
                    _nowTime = 0;
                    _nowType = E_SHOW_TYPE.WAIT;
                }
                break;
            case E_SHOW_TYPE.WAIT:
                if (_nowTime >= WAIT_TIME)
                {
                    _nowTime = 0;
                    _nowType = E_SHOW_TYPE.HIDE;
                }
                break;
            case E_SHOW_TYPE.HIDE:
                transform.Translate(transform.up * Time.deltaTime * MOVE_SPEED);
                ChangeAlpha(alpha - alphaSpeed * Time.deltaTime);
                if (_nowTime >= HALF_TIME)
                {
                    _isUpdate = false;
                    // Clearing the timer lets a pooled tip reused by InitPanel start its SHOW
                    // stage from zero.
                    _nowTime = 0;
                    BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("TipsWin", gameObject);
                }
                break;
        }
    }

    public void InitPanel(string info)
    {
        SetText(info);
        ChangeAlpha(0);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.up*BASE_H;
        _isUpdate = true;
        _nowType = E_SHOW_TYPE.SHOW;
    }


}
