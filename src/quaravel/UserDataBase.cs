namespace quaravel
{
    public static class UserDataBase
    {
        /// <summary>
        /// 显示状态
        /// </summary>
        /// <param name="Text">状态文字</param>
        public delegate void DShowSelectStart(string Text);
    }
}
