namespace EscapeGameFrameWork2.Util
{
    /// <summary>
    /// WebViewのキャッシュを操作するサービスのインターフェース
    /// </summary>
    public interface IGameWebViewCacheService
    {
        /// <summary>
        /// WebViewのキャッシュをクリアする
        /// </summary>
        void ClearWebViewCache();
    }
}
