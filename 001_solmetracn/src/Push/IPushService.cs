/*
 * Declares push setup steps: initialization, registration and setting an alias.
 */
namespace solmetra.cn.Push;

public interface IPushService
{
    void Initialize();
    void Register();
    void SetAlias(string alias);
}
