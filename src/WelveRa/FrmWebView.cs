/*
 * A WinForms window that hosts a WebView2 browser, shows local app pages in it and exposes C#
 * handler objects to their JavaScript. The parameterless constructor builds the controls and
 * starts the browser setup without waiting for it. The overload then stores the page URL, title
 * and size, and registers the form in HostObjects.ViewList under its frame type; the entry is
 * removed again on close. When the WebView2 core reports ready, the completion handler configures
 * settings, intercepts resource requests, limits navigation, mounts host objects, injects a
 * startup script and only then navigates to the stored URL.
 */
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using WelveRa.Constant;
using WelveRa.HostObject;
using WelveRa.Utils;
using System.Drawing;
using System.IO;
using Sayaka.Common;


namespace WelveRa
{
    public class FrmWebView : FrmBase
    {
        /// <summary>
        /// Page loaded once the WebView2 core is ready; its query string also supplies the window
        /// title.
        /// </summary>
        private string _pageUrl;
        /// <summary>
        /// Key of this form in HostObjects.ViewList, used both to add and to remove the entry.
        /// </summary>
        private int _frmType;
        private System.ComponentModel.IContainer components = null;
        #region 窗体初始化方法

        public FrmWebView()
        {
            
            InitializeComponent();
            InitWebViewAsync();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Closed += Form_Closed;
        }

        private void Form_Closed(object sender, EventArgs e)
        {
            // Removes the entry added in the constructor, so ViewList only holds forms that are
            // still open.
            HostObjects.ViewList.Remove(_frmType);
        }

        /// <summary>
        /// Runs this() first, so InitWebViewAsync is already pending; the awaited environment
        /// creation resumes later on the UI thread, after these fields are set.
        /// </summary>
        public FrmWebView(string pageUrl, int frmType,Size size) : this()
        {

            // 页面参数
            var parms = ExtractQueryParams(pageUrl);
            // Get returns null when there is no title parameter, and a comma-joined string when
            // the key repeats.
            this.Text = parms.Get("title");
            _pageUrl = pageUrl;
            _frmType = frmType;
            Width = size.Width;   
            Height = size.Height;
            HostObjects.ViewList.Add(frmType,this);// 添加到全局列表

        }
        /// <summary>
        /// 获取窗口参数
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static NameValueCollection ExtractQueryParams(string url)
        {
            // For "a.html?title=Chat&x" this yields title=Chat and x="". A missing '?' (-1) or a
            // leading '?' (0) gives an empty collection. Values are not URL-decoded and the
            // fragment is not stripped. With "a=b=c", only "b" is kept as the value.
            int queryIdx = url.IndexOf("?");
            NameValueCollection parameters = new NameValueCollection();
            if (queryIdx <= 0)
                return parameters;
            string[] paramsArr = url.Substring(queryIdx + 1).Split('&');
            foreach (string param in paramsArr)
            {
                string[] pair = param.Split('=');
                string key = pair[0];
                string value = string.Empty;
                if(pair.Length>1) value = pair[1];
                parameters.Add(key, value);
            }
            return parameters;
        }

        #endregion


        #region 缩放页面窗口

        /// <summary>
        /// 窗口加载时执行的方法
        /// </summary>
        private void FrmBrowser_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                // Scales the layout to the screen DPI against the 96 DPI baseline, so 144 DPI
                // gives 1.5. This pairs with AutoScaleMode.None, set in InitializeComponent.
                double scale = PrimaryScreen.DpiX / 96d;
                this.SetScale(scale);
            }
        }
        #endregion

        /// <summary>
        /// 初始化webview2
        /// </summary>
        private async void InitWebViewAsync()
        {
            try
            {
                // Both handlers are attached before EnsureCoreWebView2Async, because the
                // completion event fires during that call.
                webView21.WebMessageReceived += WebView21_WebMessageReceived;
                webView21.CoreWebView2InitializationCompleted += WebView21_CoreWebView2InitializationCompleted;

                // Passes no extra browser arguments, language or version, and sets single sign-on
                // with the OS account to false.
                var option = new CoreWebView2EnvironmentOptions(null, null, null, false);
                var env = await CoreWebView2Environment.CreateAsync(FolderConstants.CEF_RUNTIME, FolderConstants.CEF_DATA, option);

                await webView21.EnsureCoreWebView2Async(env);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown. Because the method is async void, a
                // rethrow would reach the UI thread unhandled.
                NLogHelper.Error($"WebView2控件加载错误：{ex}");
            }
        }

        public void LoadUrl(string url)
        {
            // Setting Source starts navigation. The selection-disabling script is not awaited, so
            // its result is never observed.
            webView21.Source = new Uri(url);
            webView21.ExecuteScriptAsync("document.documentElement.style.userSelect='none';");
        }

        #region 页面JS交互实现部分

        private void WebView21_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If initialization fails, nothing is configured and no page is loaded.
            if (e.IsSuccess)
            {
                // 注册资源请求响应
                this.webView21.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All);
                // The "*" filter sends every request through this handler, which answers only
                // those under the resource loader's domain.
                this.webView21.CoreWebView2.WebResourceRequested += CoreWebView2_WebResourceRequested;
                // 启用Web消息
                this.webView21.CoreWebView2.Settings.IsWebMessageEnabled = true;
                // 启用主机对象
                this.webView21.CoreWebView2.Settings.AreHostObjectsAllowed = true;
                // 禁用默认右键菜单
                this.webView21.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                // 监听新窗口事件
                this.webView21.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
                // 只允许导航到本程序的页面
                this.webView21.CoreWebView2.NavigationStarting += CoreWebView2_NavigationStarting;
                // 映射脚本目录
                this.webView21.CoreWebView2.SetVirtualHostNameToFolderMapping("welvera.com", FolderConstants.RES_PATH, CoreWebView2HostResourceAccessKind.Allow);
                // 创建需要挂载到JS的对象集合
                Dictionary<string, object> hostObjs = new Dictionary<string, object>();
                // SysHandler, FormHandler and DbHandler are new for each window, and FormHandler
                // is bound to this form. The login and IM handlers are shared instances from
                // HostObjects.
                SysHandler sysHandler = new SysHandler();
                FormHandler formHandler = new FormHandler(this);
                DbHandler dbHandler = new DbHandler();
                hostObjs.Add("api_sys", sysHandler);
                hostObjs.Add("api_form", formHandler);
                hostObjs.Add("api_db",dbHandler);
                hostObjs.Add("api_login", HostObjects.LoginHandler);
                hostObjs.Add("api_im", HostObjects.IMNotifyHandler);

                StringBuilder script = new StringBuilder();
                // Routes WebdollViewer.postMessage to the WebView2 bridge and replaces postMessage
                // with postMessageWithAdditionalObjects. Incoming messages are parsed from JSON
                // when they are strings and passed to window.msgObject if that exists. On load, a
                // UTF-8 meta tag is added to the head.
                script.Append(@"if(window.WebdollViewer){window.WebdollViewer.postMessage = (JSON)=>{window.chrome.webview.postMessage(JSON);};}");
                script.Append(@"if(window.chrome.webview){window.chrome.webview.postMessage = window.chrome.webview.postMessageWithAdditionalObjects;}");
                script.Append(@"window.chrome.webview.addEventListener('message', event =>{var source = event.data.source;let datas = '';if(typeof event.data == 'string'){datas=JSON.parse(event.data);}else{datas=event.data;}if(window.msgObject && datas){window.msgObject(datas);}});");
                script.Append(@"window.onload=()=>{let el=document.createElement('meta');el.httpEquiv = 'Content-Type';el.content = 'text/html;charset=utf-8';document.getElementsByTagName('head')[0].appendChild(el);}");
                // js注册挂载到全局的C#程序对象中
                AddHostObjectToScript(hostObjs);
                // Registered before Navigate, so the script also runs on the first document.
                this.webView21.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(script.ToString());
              
                this.webView21.CoreWebView2.Navigate(_pageUrl);
            }
        }

        private void CoreWebView2_WebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            ILoadResource loader = HostObjects.ResourceLoader;
            // Requests outside the loader domain, and URIs for which the loader returns null, are
            // left unanswered here and proceed normally.
            if (!e.Request.Uri.StartsWith(loader.Domain + "/"))
                return;
            Uri uri = new Uri(e.Request.Uri);
            byte[] bytes = loader.ByUri(uri);
            if (bytes == null)
                return;
            // CreateWebResourceResponse takes raw header text, hence the "Content-Type: " prefix.
            // The MIME type comes from the path's extension.
            string contentType = "Content-Type: " + MimeTypeMapping.GetCustomMapping(Path.GetExtension(uri.AbsolutePath));
            e.Response = webView21.CoreWebView2.Environment.CreateWebResourceResponse(new MemoryStream(bytes), 200, "OK", contentType);
        }
        /// <summary>
        /// 为js添加托管对象
        /// </summary>
        /// <param name="hostObjs"></param>
        public void AddHostObjectToScript(IDictionary<string, object> hostObjs)
        {
            // A null or empty dictionary does nothing. Each key becomes the global name under
            // which its object is exposed to scripts.
            if (hostObjs != null && hostObjs.Keys.Count > 0)
            {
                foreach (var item in hostObjs.Keys)
                {
                    this.webView21.CoreWebView2.AddHostObjectToScript(item, hostObjs[item]);
                }
            }
        }
        /// <summary>
        /// 控制是否允许新窗口创建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Marking the event handled without supplying a window suppresses every popup.
            e.Handled = true;
        }
        /// <summary>
        /// 外部站点拿不到主机对象：导航只到皮肤域名或映射的脚本目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Cancels any navigation that starts with neither the loader domain nor the mapped
            // welvera.com host, so other sites never receive the host objects.
            e.Cancel = !e.Uri.StartsWith(HostObjects.ResourceLoader.Domain + "/") && !e.Uri.StartsWith("https://welvera.com/");
        }
        /// <summary>
        /// 接收JS传递的Message消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebView21_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then lets the base form release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体控件

        private WebView2 webView21;

        /// <summary>
        /// Designer-style setup. The WebView2 fills the client area inside a 2-pixel padding, and
        /// Load is wired here to the DPI scaling handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            webView21 = new WebView2();
            ((System.ComponentModel.ISupportInitialize)webView21).BeginInit();
            SuspendLayout();
            // 
            // webView21
            // 
            webView21.AllowExternalDrop = true;
            webView21.CreationProperties = null;
            webView21.DefaultBackgroundColor = Color.White;
            webView21.Dock = DockStyle.Fill;
            webView21.Location = new Point(2, 2);
            webView21.Margin = new Padding(0);
            webView21.Name = "webView21";
            webView21.Size = new Size(546, 676);
            webView21.TabIndex = 0;
            webView21.ZoomFactor = 1D;
            // 
            // FrmWebView
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(550, 680);
            Controls.Add(webView21);
            Name = "FrmWebView";
            Padding = new Padding(2);
            ShowDragStretch = true;
            ShowShadow = true;
            Text = "FrmWebView";
            Load += FrmBrowser_Load;
            ((System.ComponentModel.ISupportInitialize)webView21).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
