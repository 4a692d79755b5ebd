namespace quaravel.MsgBox
{
    /// <summary>
    /// 消息框类型
    /// </summary>
    public enum MsgBoxType
    {
        OK
    }
}
