namespace WelveRa.Model
{
    /// <summary>
    /// 授权信息
    /// </summary>
    public class AuthInfo
    {
        /// <summary>
        /// 票据
        /// </summary>
        public string AuthTicket { get; set; }

        /// <summary>
        /// 授权用户信息
        /// </summary>
        public AuthUserInfo AuthUser { get; set; }
    }
}
