/*
 * Declares a Umeng contract to share web pages, log in and check installation for a given platform
 * string.
 */
namespace solmetra.cn.Share
{
    public interface IUmengShareService
    {
        void Initialize();
        void ShareWebPage(string plantform, string url, string title, string description, string thumbImage);
        string Login(string plantform);
        bool IsInstall(string plantform);
    }
}
