// 페이지 렌더러 대역 (stand-in, Windows 가 아닌 곳에서만 Common 에 컴파일):
// Mono 의 WebBrowser 는 Gecko 엔진이 없어 Complete 에 이르지 않는다.
// 페이지의 글자를 태그 없이 한 글꼴로 줄마다 늘어놓고, 흰 바탕에 검은 글자로 그린다.
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Common
{
    internal class WebBrowser : IDisposable
    {
        private readonly Font mFont = new Font(FontFamily.GenericMonospace, 12);
        private string[] msLines = new string[0];

        /// <summary>
        /// Both flags are stored but never read here, while the WinForms control uses them for
        /// scroll bars and for hiding script error dialogs.
        /// </summary>
        public bool ScrollBarsEnabled { get; set; }
        public bool ScriptErrorsSuppressed { get; set; }
        public WebBrowserReadyState ReadyState { get; private set; }
        public HtmlDocument Document { get; } = new HtmlDocument();
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// 주소(file://, http://)의 페이지를 읽어 글자를 줄마다 늘어놓는다.
        /// </summary>
        public void Navigate(string rsURL)
        {
            string ssPage;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                ssPage = client.DownloadString(rsURL);
            }
            msLines = WebUtility.HtmlDecode(Regex.Replace(ssPage, "<[^>]*>", "")).Replace("\r", "").Split('\n');

            int iWidth = 1;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (string ssLine in msLines)
                {
                    iWidth = Math.Max(iWidth, (int)Math.Ceiling(g.MeasureString(ssLine, mFont).Width));
                }
            }
            Document.Body.ScrollRectangle = new Rectangle(0, 0, iWidth, msLines.Length * mFont.Height);
            // Complete is set before Navigate returns, because the page is fetched synchronously;
            // the WinForms control loads asynchronously and reaches Complete only while messages
            // are pumped.
            ReadyState = WebBrowserReadyState.Complete;
        }

        public void DrawToBitmap(Bitmap rBitmap, Rectangle rRect)
        {
            using (Graphics g = Graphics.FromImage(rBitmap))
            {
                g.FillRectangle(Brushes.White, rRect);
                for (int i = 0; i < msLines.Length; i++)
                {
                    g.DrawString(msLines[i], mFont, Brushes.Black, rRect.X, rRect.Y + i * mFont.Height);
                }
            }
        }

        public void Dispose()
        {
            mFont.Dispose();
        }

        internal class HtmlDocument
        {
            public HtmlElement Body { get; } = new HtmlElement();
        }

        internal class HtmlElement
        {
            public Rectangle ScrollRectangle { get; set; }
        }
    }
}
