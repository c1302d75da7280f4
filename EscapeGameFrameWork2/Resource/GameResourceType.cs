namespace EscapeGameFrameWork2.Resource
{
    /// <summary>
    /// リソースの種別
    /// </summary>
    public enum GameResourceType
    {
        /// <summary>
        /// 画像
        /// </summary>
        Image,
        /// <summary>
        /// BGM
        /// </summary>
        Bgm,
        /// <summary>
        /// 各種の効果音
        /// </summary>
        Se
    };
}
