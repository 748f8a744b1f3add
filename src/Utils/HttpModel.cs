/*
 * Chooses the update-service endpoints and wraps an HTTP result. HttpApiUtils picks the test or
 * release URL from ENV, which is fixed to ENV_RELEASE at type initialisation. The dongle and
 * device firmware URLs can also be redirected through an environment variable; the app URL cannot.
 * HttpResModel pairs a status code with a response body, with -1 meaning no status was obtained.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

/*
 *  HttpApiUtils
 */
namespace QuadeRex.Utils
{
    public class HttpApiUtils
    {
        public static int ENV_RELEASE = 0;
        public static int ENV_DEBUG = 1;
        /// <summary>
        /// Because ENV is static readonly, it takes ENV_RELEASE's value once. Later changes to
        /// ENV_RELEASE or ENV_DEBUG do not alter ENV, though IsEnvDebug compares against
        /// ENV_DEBUG's current value.
        /// </summary>
        public static readonly int ENV = ENV_RELEASE;




        public static readonly string UPGRADE_API_APP_URL_TEST = "http://203.0.113.10:10005/api/Ota/getDesktopApp";
        public static readonly string UPGRADE_API_DONGLE_FW_URL_TEST = "http://203.0.113.10:10005/api/Ota/getDongleOta";
        public static readonly string UPGRADE_API_DEVICE_FW_URL_TEST = "http://203.0.113.10:10005/api/Ota/getProOta";

        public static readonly string UPGRADE_API_APP_URL_RELEASE = "https://updates.example:8080/api/Ota/getDesktopApp";
        public static readonly string UPGRADE_API_DONGLE_FW_URL_RELEASE = "https://updates.example:8080/api/Ota/getDongleOta";
        public static readonly string UPGRADE_API_DEVICE_FW_URL_RELEASE = "https://updates.example:8080/api/Ota/getProOta";

        private HttpApiUtils()
        {
        }

        public static bool IsEnvDebug()
        {
            return (ENV == ENV_DEBUG);
        }



        /*
         *  设置 QUADEREX_UPDATE_SERVER（例如 http://127.0.0.1:5080）时，请求发往该服务器
         */
        public static readonly string UPGRADE_SERVER_SETTING = "QUADEREX_UPDATE_SERVER";

        private static string ApplyServerSetting(string url)
        {
            // Read on every call, so a change made to this process's environment applies to the
            // next URL built.
            string server = System.Environment.GetEnvironmentVariable(UPGRADE_SERVER_SETTING);
            if (string.IsNullOrEmpty(server))
            {
                return url;
            }

            // Only scheme, host and port come from the setting: a trailing '/' is trimmed and the
            // original URL's path and query are appended, so the API path stays the same.
            return server.TrimEnd('/') + new System.Uri(url).PathAndQuery;
        }

        public static string GetUpgradeApiAppUrl()
        {
            // No server override is applied to this URL, unlike the two firmware URLs.
            if (ENV == ENV_DEBUG)
            {
                return UPGRADE_API_APP_URL_TEST;
            }

            return UPGRADE_API_APP_URL_RELEASE;
        }

        public static string GetUpgradeApiDongleFWUrl()
        {
            if (ENV == ENV_DEBUG)
            {
                return ApplyServerSetting(UPGRADE_API_DONGLE_FW_URL_TEST);
            }

            return ApplyServerSetting(UPGRADE_API_DONGLE_FW_URL_RELEASE);
        }

        public static string GetUpgradeApiDeviceFWUrl()
        {
            if (ENV == ENV_DEBUG)
            {
                return ApplyServerSetting(UPGRADE_API_DEVICE_FW_URL_TEST);
            }

            return ApplyServerSetting(UPGRADE_API_DEVICE_FW_URL_RELEASE);
        }

    }

    /*
     *  HttpResModel
     */
    public class HttpResModel
    {
        public static int STATUS_CODE_INVALID = -1;

        /*
         *  正常   statusCode      - 200
         *         responseString  - 有效
         *  
         *  异常   statusCode      - 非200
         *         responseString  - 有效
         *  
         *         statusCode      - -1
         *         responseString  - null                         
         */
        public int StatusCode { get; set; }
        public string ResponseString { get; set; }

        public HttpResModel()
        {
            StatusCode = STATUS_CODE_INVALID;
            ResponseString = null;
        }

        public HttpResModel(string responseString)
        {
            // A body without a status keeps the code at -1, so IsInvalid is true even though
            // ResponseString may be set.
            StatusCode = STATUS_CODE_INVALID;
            ResponseString = responseString;
        }

        public HttpResModel(int statusCode, string responseString)
        {
            StatusCode = statusCode;
            ResponseString = responseString;
        }

        public bool IsInvalid()
        {
            return (StatusCode == STATUS_CODE_INVALID);
        }

        public bool IsOK()
        {
            // Only exactly 200 counts as OK; other 2xx codes do not.
            return (StatusCode == 200);
        }

        public bool IsResStringValid()
        {
            return !string.IsNullOrEmpty(ResponseString);
        }
    }
}
