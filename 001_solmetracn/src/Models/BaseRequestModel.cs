/*
 * Ids shared by authenticated request bodies through inheritance; the favorite-store request adds
 * only a store id.
 */
namespace solmetra.cn.Models
{
    public class BaseAuthedModel 
    {
        public string htMberId { get; set; }
        public string htSsnId { get; set; }
    }
    public class FavoriteStoreRequestModel : BaseAuthedModel
    {
        public string storeId { get; set; }
    }
}
