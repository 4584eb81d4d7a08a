/*
 * Response shapes for the web API: BaseResponseModel carries the app-level responseCode and the
 * HTTP status, and CommonResponseModel adds a payload with a token, a follow-up link path and an
 * error list.
 */
namespace solmetra.cn.Models
{

    public class CommonResponseModel : BaseResponseModel
    {
        //处理成功之后返回的数据
        public Responsedata responseData { get; set; }
        public string responseLinkUrl { get; set; }
        /// <summary>
        /// Starts as an empty list, so Count can be read without a null check when nothing replaces
        /// it.
        /// </summary>
        public List<ResponseError> errors { get; set; } = new List<ResponseError>();
    }
    public class BaseResponseModel
    {
        public int responseCode { get; set; }

        public string responseString
        {
            get; set;
        }

        public int httpStatusCode  {  get; set; }
    }

    public class ResponseError
    {
        public string defaultMessage {  get; set; }

    }
    public class Responsedata
    {
        public string token {  get; set; }
        public int storeExpsr {  get; set; }

    }
}
