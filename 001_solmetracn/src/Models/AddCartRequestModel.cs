/*
 * Cart request body: store id, page URL, HTML bytes and a screenshot file, plus the inherited ids.
 */
namespace solmetra.cn.Models
{
    public class AddCartRequestModel : BaseAuthedModel
    {
        public string storeId { get; set; }
        public string url { get; set; }
        public byte[] html { get; set; }
        public byte[] file { get; set; }
    }
}
