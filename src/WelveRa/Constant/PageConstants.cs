/*
 * Names the HTML pages the application loads: home, login and message.
 */
namespace WelveRa.Constant
{
    public sealed class PageConstants
    {

        public static string HOME_PAGE = "home.html";
        public static string LOGIN_PAGE = "login.html";
        public static string MSG_PAGE = "msg.html";
    }
}
