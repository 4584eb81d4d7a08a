/*
 * Provides the push service through JPush. Initialize starts the SDK, Register resumes push, and
 * SetAlias sets the alias and also replaces the tags with one tag of the same value.
 */
using System.Collections.Generic;
using CN.Jpush.Android.Api;
using solmetra.cn.Push;

namespace solmetra.cn;

public class PushServiceAndroid : IPushService
{
    public void Initialize()
    {
        JPushInterface.Init(Android.App.Application.Context);
    }

    public void Register()
    {
        JPushInterface.ResumePush(Android.App.Application.Context);
    }

    public void SetAlias(string alias)
    {
        JPushInterface.SetTags(Android.App.Application.Context, 0, new HashSet<string> { alias });
        JPushInterface.SetAlias(Android.App.Application.Context, 0, alias);
    }
}
