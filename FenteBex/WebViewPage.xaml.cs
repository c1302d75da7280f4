/*
 * Displays an HTML file embedded in the assembly inside a WebView. The string constructor reads
 * the manifest resource into an HtmlWebViewSource, takes its base URL from the IBaseUrl
 * implementation obtained through DependencyService, then binds the source and wires the close
 * button to pop the top modal page.
 */
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenteBex
{
    /// <summary>
    /// HTMLローカルファイル表示用固定ページ
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage()
        {
            InitializeComponent();
        }

        public WebViewPage(string baseHtmlPath)
        {
            InitializeComponent();
            var htmlSource = new HtmlWebViewSource();
            // A resource name that is not found yields a null stream, making the StreamReader
            // constructor throw.
            using (var stream = typeof(WebViewPage).GetTypeInfo().Assembly.GetManifestResourceStream(baseHtmlPath))
            {
                using (var sr = new StreamReader(stream))
                {
                    htmlSource.Html = sr.ReadToEnd();
                    htmlSource.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
                }
            }

            MainWebView.Source = htmlSource;

            this.CloseButton.Text = FenteBex.Resources.AppResources.CloseButtonText;

            // とじるボタンタップ時
            this.CloseButton.Clicked += (s, e) =>
            {
                this.Navigation.PopModalAsync();
            };
        }

        /// <summary>
        /// Android向けのBaseUrl(file:///android_asset/)を返すインタフェース
        /// </summary>
        public interface IBaseUrl
        {
            string Get();
        }
    }
}
