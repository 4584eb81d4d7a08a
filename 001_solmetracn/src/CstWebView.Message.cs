/*
 * Defines message types for the CommunityToolkit MVVM messenger, where recipients register and
 * receive by message type. Each class passes one constructor argument to ValueChangedMessage,
 * which exposes it as Value. A string payload is a URL, and a bool payload is a flag. Separate
 * types let one payload type serve several unrelated notifications.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace solmetra.cn;

/// <summary>
/// Value holds the url argument as given; no checking or normalising is done here.
/// </summary>
public class AfterPageAppearMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public AfterPageAppearMessage(string url) : base(url)
    {
    }
}

/// <summary>
/// Value is the finished flag, so a recipient can tell a loading start from its end.
/// </summary>
public class LoadingProgressMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<bool>
{
    public LoadingProgressMessage(bool finished) : base(finished)
    {

    }
}

public class CheckManualCartWebViewLogin : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public CheckManualCartWebViewLogin(string url) : base(url)
    {

    }
}

/// <summary>
/// Despite the URL in its name, the payload is the bool finished flag, not a string.
/// </summary>
public class AndroidStartUpURLMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<bool>
{
    public AndroidStartUpURLMessage(bool finished) : base(finished)
    {

    }
}

public class LoadingTimeOutMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public LoadingTimeOutMessage(string url) : base(url)
    {

    }
}

public class OnNavigatingMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public OnNavigatingMessage(string url) : base(url)
    {

    }
}

/// <summary>
/// Value carries isFavorite unchanged.
/// </summary>
public class SetFavoriteColorMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<bool>
{
    public SetFavoriteColorMessage(bool isFavorite) : base(isFavorite)
    {

    }
}

public class TabItemClickMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public TabItemClickMessage(string url) : base(url)
    {

    }
}

/// <summary>
/// Value carries isShow unchanged.
/// </summary>
public class UploadButtonClickMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<bool>
{
    public UploadButtonClickMessage(bool isShow) : base(isShow)
    {

    }
}
public class WebAPIErrorMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public WebAPIErrorMessage(string url) : base(url)
    {

    }
}
/// <summary>
/// Value carries the url argument unchanged.
/// </summary>
public class WechatLoginSuccessMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
{
    public WechatLoginSuccessMessage(string url) : base(url)
    {

    }
}
