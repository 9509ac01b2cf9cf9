namespace WelveRa.Model
{
    /// <summary>
    /// 未读消息
    /// </summary>
    public class UnReadMsgInfo
    {
    }
}
