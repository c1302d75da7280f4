using System.Threading.Tasks;

namespace EscapeGameFrameWork2.Util
{
    /// <summary>
    /// OpenAppStoreのURLスキーマ呼び出しをラップしたインターフェース
    /// </summary>
    public interface IGameOpenStore
    {
        /// <summary>
        /// アプリストアを開く
        /// </summary>
        /// <returns>アプリストアを開けたか、開けなかったか</returns>
        Task<bool> OpenStore();
    }
}
