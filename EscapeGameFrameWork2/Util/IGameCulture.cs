using System.Globalization;

namespace EscapeGameFrameWork2.Util
{
    /// <summary>
    /// カルチャー(ISO 3166-1=言語・国コードのセット)に関わるインターフェース
    /// </summary>
    public interface IGameCulture
    {
        /// <summary>
        /// 現在設定されているカルチャー情報を取得する
        /// </summary>
        /// <returns>カルチャー情報</returns>
        CultureInfo GetCurrentCultureInfo();

        /// <summary>
        /// カルチャー情報をシステムにセットする
        /// </summary>
        /// <param name="cl">カルチャー情報</param>
        void SetLocale(CultureInfo cl);
    }
}
