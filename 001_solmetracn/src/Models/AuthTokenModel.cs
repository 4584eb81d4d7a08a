/*
 * Credentials posted as JSON to the token endpoint in exchange for a bearer token.
 */
namespace solmetra.cn.Models
{
    internal class AuthTokenModel
    {
        public string htId { get;  set; }
        public string htPwd { get; set; }
    }
}
