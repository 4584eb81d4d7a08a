/*
 * Chooses the server API address and web URL from a single static switch. When IsDev is false, the
 * production values are used; they are read once from the APP_API_ADDRESS and APP_WEB_URL
 * environment variables, with fixed fallbacks. When IsDev is true, the fixed development values
 * are used.
 */
namespace solmetra.cn
{
    public class AddressConfig
    {
        //生产
        private static string ProdAPIAddress = Environment.GetEnvironmentVariable("APP_API_ADDRESS") ?? "https://api.store-app.example:8180";
        private static string ProdWebUrl = Environment.GetEnvironmentVariable("APP_WEB_URL") ?? "https://www.store-app.example";

        //开发
        private static string DevAPIAddress = "https://api-dev.store-app.example:8180";
        private static string DevWebUrl = "https://dev.store-app.example";

        /// <summary>
        /// None of the getters below caches its result, so setting IsDev changes APIAddress, WebUrl
        /// and WebHost on their next read.
        /// </summary>
        public static bool IsDev { get; set; } = false;
        public static string APIAddress
        {
            get
            {
                if (IsDev)
                {
                    return DevAPIAddress;

                }
                else
                {
                    return ProdAPIAddress;
                }
            }
        }

        public static string WebUrl
        {
            get
            {
                if (IsDev)
                {
                    return DevWebUrl;

                }
                else
                {
                    return ProdWebUrl;
                }
            }
        }
        public static string WebHost
        {
            get
            {
                Uri uri = new Uri(WebUrl);
                return uri.Host;
            }
        }
    }
}
