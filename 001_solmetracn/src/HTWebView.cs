using Microsoft.Maui.Storage;
using System.Net;

namespace solmetra.cn;

public class HTWebView : WebView
{
    public HTWebView()
    {
		var oldUserAgent = Android.Webkit.WebSettings.GetDefaultUserAgent(Android.App.Application.Context);
		this.UserAgent = oldUserAgent + " mobileapp/1.0.0";
	}

    public async Task SaveCookiesToLocalStoreAsync()
    {
        var htmlContent = await this.EvaluateJavaScriptAsync("document.cookie");
        if (!string.IsNullOrEmpty(htmlContent) &&  htmlContent.Contains("htMberId"))
        {
            // 将Cookie保存到本地偏好设置
            Preferences.Set("saved_cookies", htmlContent);
        }


    }

    public void ClearCookies()
    {
        this.Cookies=null;
        Preferences.Set("saved_cookies", "");
        
    }

    public void LoadAndSetCookiesInWebView()
    {

        string _cookies = "";
        _cookies = Preferences.Get("saved_cookies", "");
        if (!string.IsNullOrEmpty(_cookies) && _cookies.Contains("htMberId"))
        {
            var cookies = _cookies.Split(';').SelectMany(kvp =>
            {
                var dictionary = new Dictionary<string, string>();
                dictionary.Add(kvp.Split('=', 2)[0].Trim(), kvp.Split('=', 2).ElementAtOrDefault(1)?.Trim() ?? "");
                return dictionary;;
            });
            var cookieContainer = new CookieContainer();
            cookies.AsParallel().ForAll(kvp =>
            {
                cookieContainer.Add(new Cookie(kvp.Key, kvp.Value, "/", AddressConfig.WebHost));
            });
            this.Cookies = cookieContainer;
            foreach (var cookie in _cookies.Split(';')) this.Eval("document.cookie = '" + cookie.Trim() + "'");
        }

    }

	public async Task<string> GetMembnerIdFromFile()
	{
        string _cookies = "";
        _cookies = Preferences.Get("saved_cookies", "");
        if (!string.IsNullOrEmpty(_cookies))
        {

            var cookies = _cookies.Split(';').SelectMany(kvp =>
            {
                var dictionary = new Dictionary<string, string>();
                dictionary.Add(kvp.Split('=', 2)[0].Trim(), kvp.Split('=', 2).ElementAtOrDefault(1)?.Trim() ?? "");
                return dictionary; ;
            });
            if (cookies.Any(r => r.Key == "htMberId"))
            {
                return cookies.FirstOrDefault(r => r.Key == "htMberId").Value;
            }
        }
      return "";
    }
    public async Task<string> GetHTSSNIDIdFromFile()
    {
        string _cookies = "";
        _cookies = Preferences.Get("saved_cookies", "");
        if (!string.IsNullOrEmpty(_cookies))
        {

            var cookies = _cookies.Split(';').SelectMany(kvp =>
            {
                var dictionary = new Dictionary<string, string>();
                dictionary.Add(kvp.Split('=', 2)[0].Trim(), kvp.Split('=', 2).ElementAtOrDefault(1)?.Trim() ?? "");
                return dictionary; ;
            });
            if (cookies.Any(r => r.Key == "sId"))
            {
                return cookies.FirstOrDefault(r => r.Key == "sId").Value;
            }
        }
        return "";
	}
    public string GetAndroidVersion()
    {
        Android.Content.Context context = Android.App.Application.Context;
        return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
    }
    public string GetIOSVersion()
    {
        return string.Empty;
    }

    public void InjextAjaxFlag()
    {
        //给所有ajax请求url添加isAjaxRequest参数
        this.Eval(@"
(function() {
    var open = XMLHttpRequest.prototype.open;
    XMLHttpRequest.prototype.open = function(method, url) {
        url += (url.indexOf('?') === -1 ? '?' : '&') + 'isAjaxRequest=true';
        open.apply(this, arguments);
    };
})();
");
    }

    private async Task<string> ExecuteWithTimeoutAsync(string script, int timeoutMs)
    {
        var jsTask = this.EvaluateJavaScriptAsync(script);
        if (await Task.WhenAny(jsTask, Task.Delay(timeoutMs)) == jsTask)
        {
            return await jsTask;
        }
        else
        {
            return "false";
        }
    }

    public async Task ChangeAddress() {


        this.Dispatcher.Dispatch(async () =>
        {
            string buttonExistsScript = "document.querySelector('span.a-button-inner input[data-action-type=\"SELECT_LOCATION\"]') !== null;";
            if(await this.EvaluateJavaScriptAsync(buttonExistsScript)=="true")
            {
					string buttonId = "document.querySelector('span.a-button-inner input[data-action-type=\"SELECT_LOCATION\"]').click();";
					await this.EvaluateJavaScriptAsync(buttonId);
					await Task.Delay(1000);
					string addressId = "document.querySelector('#GLUXZipUpdateInput').value = '19720';";
					await this.EvaluateJavaScriptAsync(addressId);
					await Task.Delay(500);
					string submitId = "document.querySelector('#GLUXMobilePostalCodeSubmit').click();";
					await this.EvaluateJavaScriptAsync(submitId);
					await Task.Delay(2000);
				}
			});
		
       
        

    }






    public async Task ChangeAddressMacys() {


        this.Dispatcher.Dispatch(async () =>
        {
            //当存在menu时，代表已经刷新
            string menuExistsScript = "document.querySelector('button[aria-label=\"menu\"]') !== null;";
            if (await this.EvaluateJavaScriptAsync(menuExistsScript) == "true")
            {
				await this.EvaluateJavaScriptAsync("document.querySelector('#GLUXMobilePostalCodeSubmit').click();");
				await Task.Delay(200);
				string countryExitst = "document.querySelector('div[title=\"US\"]')!== null;";
                //如果弹窗存在 则关闭弹窗
                if (await this.EvaluateJavaScriptAsync(countryExitst) == "true")
                {
					await this.EvaluateJavaScriptAsync("document.querySelector('#GLUXMobilePostalCodeSubmit').click();");
				}
				else
				{
					await this.EvaluateJavaScriptAsync(" document.querySelector('.shipping-to').click()");
					await Task.Delay(900);
					await this.EvaluateJavaScriptAsync(" document.querySelector('select[name=\"intl-cntx-countries\"]').value = 'US'");
					await Task.Delay(500);
					await this.EvaluateJavaScriptAsync(" var event = new Event('change'); document.querySelector('select[name=\"intl-cntx-countries\"]').dispatchEvent(event)");
					await Task.Delay(500);
					await this.EvaluateJavaScriptAsync("Array.from(document.querySelectorAll('button')).find(btn => btn.textContent.includes('Save & Continue')).click()");
                }
			}
        });




    }
    public void InjextAlertJs()
    {

        string appVersion=string.Empty;
#if ANDROID
        appVersion = GetAndroidVersion();
#elif IOS
        appVersion = GetIOSVersion();
#endif
        if (AddressConfig.IsDev)
        {
            appVersion = "dev_" + appVersion;
        }
        this.Eval(@"
            function browserOpenUrl(url){
                 window.location.href='openbrowser://'+url;
            }

            function callAppPopup() {
                  window.location.href='"+AddressConfig.WebUrl + "/cart/add-to-cart';"+
            @"
            }

            function getAppVersion() {
                return '"+ appVersion + @"';
            }");

    }



    public void InjectJs()
    {

        this.Eval (@"
           
            function callAppPopup() {
                  window.location.href='" + AddressConfig.WebUrl + "/cart/add-to-cart';" +
            @"
            }
                if(buttonObserverInterval){
                    clearInterval(buttonObserverInterval);
                }
                var buttonObserverInterval = null;

                function observeBuyButtons() {
                 
                  if (buttonObserverInterval !== null) {
                    clearInterval(buttonObserverInterval);
                  }

                  var buyButtons = document.querySelectorAll('[id^=""bag-add-""], #bond-atc-button, #add-to-cart-button, #buy-now-button,button.emphasis.expanded.button[aria-label=""Add To Bag""]');

                
                  for (var i = 0; i < buyButtons.length; i++) {
                    if (buyButtons[i]) {
                   
                    var newButton = buyButtons[i].cloneNode(true);
                    buyButtons[i].parentNode.replaceChild(newButton, buyButtons[i]);
                   
                    newButton.addEventListener('click', function(event) {
                        event.preventDefault();
                        event.stopPropagation();
                        callAppPopup();
                    });
                     
                    }
                  }

                
                  buttonObserverInterval = setInterval(function() {
                    observeBuyButtons();
                  }, 500);
                }

          
                observeBuyButtons();

            ");


    }


    public string GetTranslationJavaScript()
    {
        return @"
(function () {
    // 检查是否已经存在翻译按钮
    if (document.querySelector('#translateButton')) {
        return;
    }

    // 创建翻译按钮
    const translateButton = document.createElement('button');
    translateButton.id = 'translateButton';
    translateButton.innerText = '翻译内容';
    translateButton.style.cssText = `
        position: fixed;
        bottom: 20px;
        right: 20px;
        z-index: 9999;
        padding: 10px 20px;
        background-color: #0078d7;
        color: #fff;
        border: none;
        border-radius: 5px;
        cursor: pointer;
    `;
    document.body.appendChild(translateButton);

    let isTranslated = false; 
    const originalTextsMap = new Map(); 

    translateButton.addEventListener('click', async () => {
        const targetSelectors = ['.product-view','#featurebullets_feature_div','#houseOfCardsFeature','#mobile_aboutThisItemFeature_feature_div', '.product-title','#title','#productFacts_feature_div','#sizeGuideContainer_feature_div'];
        const rootElements = document.querySelectorAll(targetSelectors.join(','));

        if (!rootElements.length) {
            console.error('未找到指定的翻译元素');
            translateButton.innerText = '没有可翻译的内容';
            return;
        }

        if (isTranslated) {
            originalTextsMap.forEach((originalText, node) => {
                node.nodeValue = originalText;
            });
            isTranslated = false;
            translateButton.innerText = '翻译内容';
            return;
        }

        translateButton.innerText = '翻译中...';

        try {
            const textNodes = [];
            rootElements.forEach(root => {
                textNodes.push(...getTextNodes(root));
            });

            const originalTexts = textNodes.map(node => node.nodeValue.trim()).filter(text => text !== '');

            if (!originalTexts.length) {
                console.error('未找到可翻译的文本内容');
                translateButton.innerText = '没有可翻译的内容';
                return;
            }

            // 缓存原始文本
            textNodes.forEach(node => {
                originalTextsMap.set(node, node.nodeValue);
            });

            // 调用翻译 API
            const translations = await translateTexts(originalTexts);

            // 替换文本
            textNodes.forEach((node, index) => {
                node.nodeValue = translations[index];
            });

            isTranslated = true;
            translateButton.innerText = '恢复原文';
        } catch (error) {
            console.error('翻译失败:', error);
            translateButton.innerText = '翻译失败，请重试';
        }
    });

    function getTextNodes(root) {
        const walker = document.createTreeWalker(root, NodeFilter.SHOW_TEXT, {
            acceptNode: node => {
                const parentTag = node.parentElement.tagName.toLowerCase();
                return (parentTag !== 'style' && parentTag !== 'script' && parentTag !== 'img' && node.nodeValue.trim())
                    ? NodeFilter.FILTER_ACCEPT
                    : NodeFilter.FILTER_REJECT;
            }
        });
        const textNodes = [];
        let currentNode;
        while ((currentNode = walker.nextNode())) {
            textNodes.push(currentNode);
        }
        return textNodes;
    }

    async function translateTexts(texts) {
        const appKey = 'YOUR_TRANSLATE_APP_KEY';
        const appSecret = 'YOUR_TRANSLATE_APP_SECRET';
      
        const curtime = Math.floor(Date.now() / 1000);
        const maxLength = 4999;

        // 拆分文本为符合长度限制的数组
        const splitTexts = splitTextArray(texts, maxLength);

        const translations = [];
        for (const textGroup of splitTexts) {
              const salt = Date.now().toString();
            const joinedText = textGroup.join('');
            const input = joinedText.length > 20
                ? joinedText.substring(0, 10) + joinedText.length + joinedText.substring(joinedText.length - 10)
                : joinedText;
            const signString = appKey + input + salt + curtime + appSecret;
            const sign = await sha256(signString);

            const formData = new URLSearchParams();
            textGroup.forEach(text => {
                formData.append('q', text);
            });
            formData.append('appKey', appKey);
            formData.append('salt', salt);
            formData.append('from', 'auto');
            formData.append('to', 'zh-CHS');
            formData.append('sign', sign);
            formData.append('signType', 'v3');
            formData.append('curtime', curtime);
           formData.append('detectLevel', 1);
           formData.append('detectFilter', false);
           formData.append('verifyLang', true);

            try {
                const response = await fetch('https://translate-proxy.example/api', {
                    method: 'POST',
                    headers: {
                        'Content-Type': 'application/x-www-form-urlencoded',
                    },
                    body: formData.toString(),
                });

                if (!response.ok) {
                    throw new Error(`HTTP 错误，状态码: ${response.status}`);
                }

                const result = await response.json();

                if (result.errorCode !== '0') {
                    throw new Error(`API 错误，错误信息: ${result.errorMessage || '未知错误'} (错误码: ${result.errorCode})`);
                }

                translations.push(...result.translateResults.map(item => item.translation));
            } catch (error) {
                console.error('翻译 API 调用失败:', error);
                throw error;
            }
        }

        console.debug('完整翻译结果:', translations);
        return translations;
    }

    function splitTextArray(texts, maxLength) {
        const groups = [];
        let currentGroup = [];
        let currentLength = 0;

        for (const text of texts) {
            const textLength = text.length;
            if (currentLength + textLength > maxLength && currentGroup.length > 0) {
                groups.push(currentGroup);
                currentGroup = [];
                currentLength = 0;
            }
            currentGroup.push(text);
            currentLength += textLength;
        }

        if (currentGroup.length > 0) {
            groups.push(currentGroup);
        }

        return groups;
    }

    async function sha256(data) {
        const encoder = new TextEncoder();
        const hashBuffer = await crypto.subtle.digest('SHA-256', encoder.encode(data));
        return Array.from(new Uint8Array(hashBuffer))
            .map(byte => byte.toString(16).padStart(2, '0'))
            .join('');
    }
})();";
    }






}
