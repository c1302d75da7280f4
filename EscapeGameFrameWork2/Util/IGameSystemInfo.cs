namespace EscapeGameFrameWork2.Util
{
    /// <summary>
    /// システム情報取得クラスのインターフェース
    /// </summary>
    public interface IGameSystemInfo
    {
        /// <summary>
        /// アプリケーションのバージョン情報を取得する
        /// </summary>
        /// <returns>バージョン情報</returns>
        string GetAppVersionString();

        /// <summary>
        /// DPIのスケール値を取得
        /// </summary>
        double GetDpiScale();
    }
}
