// Stand-in for Microsoft.Web.WebView2 (the served package needs the Windows WebView2 runtime and
// cannot run under Mono; the browser behind it is a renderer). It lets FrmWebView's own code run:
// the control paints its DefaultBackgroundColor; EnsureCoreWebView2Async creates the CoreWebView2
// once the control has a window handle and raises CoreWebView2InitializationCompleted on the UI
// thread; Navigate raises NavigationStarting and, unless a handler cancels it, records the address
// and raises WebResourceRequested for it, keeping the Response a handler sets; host objects are
// kept by name where a caller reaches them as a page script would. Settings, filters, virtual host
// mappings and scripts are kept, not run: there is no JavaScript engine.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties
    {
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private CoreWebView2Environment _environment;
        private Uri _source;

        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public CoreWebView2 CoreWebView2 { get; private set; }
        public bool AllowExternalDrop { get; set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; } = Color.White;
        public double ZoomFactor { get; set; } = 1d;

        public Uri Source
        {
            get { return _source; }
            set
            {
                _source = value;
                CoreWebView2?.Navigate(value.AbsoluteUri);
            }
        }

        /// <summary>
        /// The returned task is already complete and initialization is only queued, so CoreWebView2
        /// may still be null after awaiting it. In WebView2 the task completes only once
        /// CoreWebView2 is ready.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            _environment = environment ?? new CoreWebView2Environment();
            if (IsHandleCreated)
                BeginInvoke(new Action(Initialize));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The script is never run and the answer is always the string "null", whereas WebView2
        /// returns the script's result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string script)
        {
            return Task.FromResult("null");
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_environment != null)
                Initialize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(DefaultBackgroundColor);
        }

        private void Initialize()
        {
            if (CoreWebView2 != null)
                return;
            CoreWebView2 = new CoreWebView2(_environment);
            CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs());
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext
    {
        All
    }

    public enum CoreWebView2HostResourceAccessKind
    {
        Deny,
        Allow,
        DenyCors
    }

    public class CoreWebView2EnvironmentOptions
    {
        public CoreWebView2EnvironmentOptions(string additionalBrowserArguments, string language,
            string targetCompatibleBrowserVersion, bool allowSingleSignOnUsingOSPrimaryAccount)
        {
        }
    }

    public class CoreWebView2Environment
    {
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder, string userDataFolder,
            CoreWebView2EnvironmentOptions options)
        {
            return Task.FromResult(new CoreWebView2Environment());
        }

        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content, int statusCode,
            string reasonPhrase, string headers)
        {
            return new CoreWebView2WebResourceResponse
                { Content = content, StatusCode = statusCode, ReasonPhrase = reasonPhrase, Headers = headers };
        }
    }

    public class CoreWebView2Settings
    {
        public bool IsWebMessageEnabled { get; set; }
        public bool AreHostObjectsAllowed { get; set; }
        public bool AreDefaultContextMenusEnabled { get; set; }
    }

    public class CoreWebView2WebResourceRequest
    {
        public string Uri { get; set; }
    }

    public class CoreWebView2WebResourceResponse
    {
        public Stream Content { get; set; }
        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }
        public string Headers { get; set; }
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceRequest Request { get; set; }
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Always true here, whereas WebView2 reports false when the browser could not be started.
        /// </summary>
        public bool IsSuccess => true;
    }

    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
    }

    public class CoreWebView2
    {
        public CoreWebView2(CoreWebView2Environment environment)
        {
            Environment = environment;
        }

        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public CoreWebView2Environment Environment { get; }
        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();
        public string Source { get; private set; }

        /// <summary>The response that a WebResourceRequested handler set for the last navigation.</summary>
        public CoreWebView2WebResourceResponse Response { get; private set; }

        public IDictionary<string, object> HostObjects { get; } = new Dictionary<string, object>();
        public IList<string> ResourceRequestedFilters { get; } = new List<string>();
        public IDictionary<string, string> VirtualHostMappings { get; } = new Dictionary<string, string>();
        public IList<string> DocumentCreatedScripts { get; } = new List<string>();

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext resourceContext)
        {
            ResourceRequestedFilters.Add(uri);
        }

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath,
            CoreWebView2HostResourceAccessKind accessKind)
        {
            VirtualHostMappings[hostName] = folderPath;
        }

        public void AddHostObjectToScript(string name, object rawObject)
        {
            HostObjects[name] = rawObject;
        }

        public Task<string> AddScriptToExecuteOnDocumentCreatedAsync(string javaScript)
        {
            DocumentCreatedScripts.Add(javaScript);
            return Task.FromResult(DocumentCreatedScripts.Count.ToString());
        }

        /// <summary>
        /// Raises NavigationStarting and WebResourceRequested synchronously inside this call,
        /// whereas WebView2 navigates asynchronously and raises them later.
        /// </summary>
        public void Navigate(string uri)
        {
            var starting = new CoreWebView2NavigationStartingEventArgs { Uri = uri };
            NavigationStarting?.Invoke(this, starting);
            if (starting.Cancel)
                return;
            Source = uri;
            var args = new CoreWebView2WebResourceRequestedEventArgs { Request = new CoreWebView2WebResourceRequest { Uri = uri } };
            WebResourceRequested?.Invoke(this, args);
            Response = args.Response;
        }
    }
}
