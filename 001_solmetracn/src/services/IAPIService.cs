/*
 * Declares async login, store-favorite and cart calls that return success flags, plus a
 * WebViewPageViewModel setter.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn.services
{
    public interface IAPIService
    {
        Task<bool> Login();
        Task<bool> AddStoreFavorite();
        Task<bool> RemoveStoreFavorite();
        /// <summary>
        /// Unlike the other calls, the result pairs the success flag with a string.
        /// </summary>
        Task<Tuple<bool, string>> AddToCart();
        void SetViewModel(WebViewPageViewModel viewModel);
    }
}
