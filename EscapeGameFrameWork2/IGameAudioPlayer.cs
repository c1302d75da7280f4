namespace EscapeGameFrameWork2
{
    /// <summary>
    /// 音声プレイヤー
    /// プログラム的に音数を均一にして、音の再生を行う
    /// </summary>
    public interface IGameAudioPlayer
    {
        #region プロパティ
        /// <summary>
        /// ミュートを行うかどうか
        /// </summary>
        bool IsBgmMuted { get; set; }

        /// <summary>
        /// SE(効果音)がミュートか
        /// </summary>
        bool IsSeMuted { get; set; }

        /// <summary>
        /// 現在のBGMの音量(0.0 ～ 1.0)
        /// </summary>
        double BgmVolume { get; set; }

        /// <summary>
        /// 現在のSE(効果音)の音量(0.0 ～ 1.0)
        /// </summary>
        double SeVolume { get; set; }

        /// <summary>
        /// 音量の最大値
        /// </summary>
        double MaxVolume { get; }

        /// <summary>
        /// 音量の最小値
        /// </summary>
        double MinVolume { get; }

        /// <summary>
        /// デフォルト値
        /// </summary>
        double DefaultVolume { get; }
        #endregion END プロパティ

        #region メソッド
        /// <summary>
        /// BGMを再生する準備を行う
        /// バックグラウンド再生できるようにする。
        /// </summary>
        void PrepareBgmResource(string resourcePath);

        /// <summary>
        /// SEを再生する準備を行う
        /// </summary>
        /// <param name="name">再生するSEの名前</param>
        /// <param name="resourcePath">再生するSEのパス</param>
        void PrepareSeResource(string name, string resourcePath);

        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize();

        /// <summary>
        /// バックグラウンドBGM再生を行う
        /// </summary>
        void PlayBgm();

        /// <summary>
        /// バックグラウンドBGM再生を終了する
        /// </summary>
        void StopBgm();

        /// <summary>
        /// SEを再生する
        /// </summary>
        /// <param name="name">再生するSE名</param>
        void PlaySe(string name);
        #endregion END メソッド
    }
}
