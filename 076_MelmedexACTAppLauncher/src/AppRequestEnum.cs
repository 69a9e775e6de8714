namespace Melmedex.ACT.AppLauncher
{
    /// <summary>
    /// 服务器的请求枚举
    /// </summary>
    public enum AppRequestEnum
    {
        /// <summary>
        /// 开始请求
        /// </summary>
        Start,
        /// <summary>
        /// 停止请求
        /// </summary>
        Stop,
        /// <summary>
        /// 退出应用请求
        /// </summary>
        Exit,
    }
}
