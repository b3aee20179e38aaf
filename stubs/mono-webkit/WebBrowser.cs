// Stand-in for the browser engine behind Mono's WebBrowser, which Debian lacks (Gecko's libgluezilla): Mono loads the
// assembly "mono-webkit" and creates Mono.WebKit.WebBrowser when MONO_BROWSER_ENGINE=webkit. It renders nothing:
// Navigation.Go fetches the page with WebClient (so through the http_proxy setting) and, once Go has returned, raises
// LoadStarted, LoadCommited and LoadFinished on the UI thread; Document.Body.InnerText is the text of the page's body.
// Members that nothing calls throw NotImplementedException.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        Navigator navigation;
        Document document;

        public WebBrowser()
        {
            navigation = new Navigator(this);
        }

        /// <summary>
        /// Runs on the UI thread through the Post in Navigator.Go. A real engine raises LoadStarted
        /// before it fetches anything, but here Cancel is checked only after the whole page has
        /// been downloaded. Setting Cancel therefore only keeps the previous Document and skips
        /// LoadCommited and LoadFinished.
        /// </summary>
        internal void loaded(string url, string html)
        {
            LoadStartedEventArgs started = new LoadStartedEventArgs(url, "");
            if (LoadStarted != null)
            {
                LoadStarted(this, started);
            }
            if (started.Cancel)
            {
                return;
            }
            document = new Document(url, html);
            if (LoadCommited != null)
            {
                LoadCommited(this, new LoadCommitedEventArgs(url));
            }
            if (LoadFinished != null)
            {
                LoadFinished(this, new LoadFinishedEventArgs(url));
            }
        }

        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
        public bool Initialized
        {
            get
            {
                return true;
            }
        }
        public IWindow Window { get { throw new NotImplementedException(); } }
        public IDocument Document
        {
            get
            {
                return document;
            }
        }
        public bool Offline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public INavigation Navigation
        {
            get
            {
                return navigation;
            }
        }
        /// <summary>
        /// Ignores the handle and the size and creates no view, unlike a real engine, which embeds
        /// its browser in that window; it still reports success.
        /// </summary>
        public bool Load(IntPtr handle, int width, int height)
        {
            return true;
        }
        public void Shutdown()
        {
        }
        public void FocusIn(FocusOption focus)
        {
        }
        public void FocusOut()
        {
        }
        public void Activate()
        {
        }
        public void Deactivate()
        {
        }
        public void Resize(int width, int height)
        {
        }
        public void Render(byte[] data)
        {
            throw new NotImplementedException();
        }
        public void Render(string html)
        {
            throw new NotImplementedException();
        }
        public void Render(string html, string uri, string contentType)
        {
            throw new NotImplementedException();
        }
        public void ExecuteScript(string script)
        {
            throw new NotImplementedException();
        }
    }

    class Navigator : INavigation
    {
        WebBrowser browser;
        string current;

        public Navigator(WebBrowser browser)
        {
            this.browser = browser;
        }

        public bool CanGoBack { get { throw new NotImplementedException(); } }
        public bool CanGoForward { get { throw new NotImplementedException(); } }
        public int HistoryCount { get { throw new NotImplementedException(); } }
        public bool Back()
        {
            throw new NotImplementedException();
        }
        public bool Forward()
        {
            throw new NotImplementedException();
        }
        public void Home()
        {
            throw new NotImplementedException();
        }
        public void Reload()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The option is ignored: each reload fetches the last URL given to Go again, and before
        /// any Go it does nothing.
        /// </summary>
        public void Reload(ReloadOption option)
        {
            if (current != null)
            {
                Go(current);
            }
        }
        public void Stop()
        {
            throw new NotImplementedException();
        }
        public void Go(int index)
        {
            throw new NotImplementedException();
        }
        public void Go(int index, bool relative)
        {
            throw new NotImplementedException();
        }
        public void Go(string url)
        {
            current = url;
            SynchronizationContext ui = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(delegate
            {
                string html;
                try
                {
                    // A WebException raises no event at all and leaves Document holding the
                    // previous page.
                    html = new WebClient().DownloadString(url);
                }
                catch (WebException)
                {
                    return;
                }
                ui.Post(delegate { browser.loaded(url, html); }, null);
            });
        }
        /// <summary>
        /// The flags are ignored, and the page is fetched just as by Go(url).
        /// </summary>
        public void Go(string url, LoadFlags flags)
        {
            Go(url);
        }
    }

    abstract class Node : INode
    {
        public event NodeEventHandler Click;
        public event NodeEventHandler DoubleClick;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseOver;
        public event NodeEventHandler MouseUp;
        public event NodeEventHandler OnFocus;
        public event NodeEventHandler OnBlur;
        public IAttributeCollection Attributes { get { throw new NotImplementedException(); } }
        public INodeList ChildNodes { get { throw new NotImplementedException(); } }
        public INode FirstChild { get { throw new NotImplementedException(); } }
        public INode LastChild { get { throw new NotImplementedException(); } }
        public string LocalName { get { throw new NotImplementedException(); } }
        public INode Next { get { throw new NotImplementedException(); } }
        public IDocument Owner { get { throw new NotImplementedException(); } }
        public INode Parent { get { throw new NotImplementedException(); } }
        public INode Previous { get { throw new NotImplementedException(); } }
        public NodeType Type { get { throw new NotImplementedException(); } }
        public string Value { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IntPtr AccessibleObject { get { throw new NotImplementedException(); } }
        public INode InsertBefore(INode newChild, INode refChild)
        {
            throw new NotImplementedException();
        }
        public INode ReplaceChild(INode newChild, INode oldChild)
        {
            throw new NotImplementedException();
        }
        public INode RemoveChild(INode child)
        {
            throw new NotImplementedException();
        }
        public INode AppendChild(INode child)
        {
            throw new NotImplementedException();
        }
        public void FireEvent(string eventName)
        {
            throw new NotImplementedException();
        }
        public void AttachEventHandler(string eventName, EventHandler handler)
        {
            throw new NotImplementedException();
        }
        public void DetachEventHandler(string eventName, EventHandler handler)
        {
            throw new NotImplementedException();
        }
        public void AttachEventHandler(string eventName, Delegate handler)
        {
            throw new NotImplementedException();
        }
        public void DetachEventHandler(string eventName, Delegate handler)
        {
            throw new NotImplementedException();
        }
    }

    class Document : Node, IDocument
    {
        string url;
        Element body;

        public Document(string url, string html)
        {
            this.url = url;
            // Builds no DOM. It takes the text between the first <body ...> and the last </body>
            // (the match is greedy, spans lines and ignores case), or the whole html if there is
            // no such pair. It then strips every <...> tag by pattern, decodes entities and trims.
            // For example, "<body id=m><p>a &amp; b</p></body>" gives the group "<p>a &amp;
            // b</p>", which becomes "a &amp; b" after stripping and "a & b" after decoding.
            Match content = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            body = new Element(WebUtility.HtmlDecode(Regex.Replace(content.Success ? content.Groups[1].Value : html, "<[^>]*>", "")).Trim());
        }

        public event EventHandler LoadStopped;
        public IElement Active { get { throw new NotImplementedException(); } }
        public string ActiveLinkColor { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IElementCollection Anchors { get { throw new NotImplementedException(); } }
        public IElementCollection Applets { get { throw new NotImplementedException(); } }
        public string Background { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string BackColor { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IElement Body
        {
            get
            {
                return body;
            }
        }
        public string Charset { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string Cookie { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IElement DocumentElement { get { throw new NotImplementedException(); } }
        public IDocumentType DocType { get { throw new NotImplementedException(); } }
        public string Domain { get { throw new NotImplementedException(); } }
        public string ForeColor { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IElementCollection Forms { get { throw new NotImplementedException(); } }
        public IElementCollection Images { get { throw new NotImplementedException(); } }
        public IDOMImplementation Implementation { get { throw new NotImplementedException(); } }
        public string LinkColor { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IElementCollection Links { get { throw new NotImplementedException(); } }
        public IStylesheetList Stylesheets { get { throw new NotImplementedException(); } }
        public string Title { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string Url
        {
            get
            {
                return url;
            }
        }
        public string VisitedLinkColor { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IWindow Window { get { throw new NotImplementedException(); } }
        public IAttribute CreateAttribute(string name)
        {
            throw new NotImplementedException();
        }
        public IElement CreateElement(string tagName)
        {
            throw new NotImplementedException();
        }
        public IElement GetElementById(string id)
        {
            throw new NotImplementedException();
        }
        public IElement GetElement(int x, int y)
        {
            throw new NotImplementedException();
        }
        public IElementCollection GetElementsByTagName(string id)
        {
            throw new NotImplementedException();
        }
        public void Write(string text)
        {
            throw new NotImplementedException();
        }
        public string InvokeScript(string script)
        {
            throw new NotImplementedException();
        }
    }

    class Element : Node, IElement
    {
        string text;

        public Element(string text)
        {
            this.text = text;
        }

        public IElementCollection All { get { throw new NotImplementedException(); } }
        public IElementCollection Children { get { throw new NotImplementedException(); } }
        public int ClientWidth { get { throw new NotImplementedException(); } }
        public int ClientHeight { get { throw new NotImplementedException(); } }
        public int ScrollHeight { get { throw new NotImplementedException(); } }
        public int ScrollWidth { get { throw new NotImplementedException(); } }
        public int ScrollLeft { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int ScrollTop { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int OffsetHeight { get { throw new NotImplementedException(); } }
        public int OffsetWidth { get { throw new NotImplementedException(); } }
        public int OffsetLeft { get { throw new NotImplementedException(); } }
        public int OffsetTop { get { throw new NotImplementedException(); } }
        public IElement OffsetParent { get { throw new NotImplementedException(); } }
        public string InnerText
        {
            get
            {
                return text;
            }
            // Assigning the text throws, unlike a DOM element, whose InnerText can be set.
            set
            {
                throw new NotImplementedException();
            }
        }
        public string InnerHTML { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string OuterText { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string OuterHTML { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string Style { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int TabIndex { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string TagName { get { throw new NotImplementedException(); } }
        public bool Disabled { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Stream ContentStream { get { throw new NotImplementedException(); } }
        public IElement AppendChild(IElement child)
        {
            throw new NotImplementedException();
        }
        public void Blur()
        {
            throw new NotImplementedException();
        }
        public void Focus()
        {
            throw new NotImplementedException();
        }
        public bool HasAttribute(string name)
        {
            throw new NotImplementedException();
        }
        public string GetAttribute(string name)
        {
            throw new NotImplementedException();
        }
        public IElementCollection GetElementsByTagName(string id)
        {
            throw new NotImplementedException();
        }
        public void ScrollIntoView(bool alignWithTop)
        {
            throw new NotImplementedException();
        }
        public void SetAttribute(string name, string value)
        {
            throw new NotImplementedException();
        }
    }
}
