using UnityEngine;

/// <summary>
/// Casts the message with as to LTC_GiveGiftSuccessMsg and passes it to VideoChatMgr's
/// RecLTC_GiveGiftSuccess.
/// </summary>
public class LTC_GiveGiftSuccessHandler : Handler {
    public override void action()
    {
        LTC_GiveGiftSuccessMsg message = this.message as LTC_GiveGiftSuccessMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_GiveGiftSuccess(message);
    }
}
