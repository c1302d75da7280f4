/*
 * Declares four dialog string properties plus Execute; each implementation decides how Execute
 * uses those strings.
 */
namespace FenteBex
{
    /// <summary>
    /// プラットフォーム個別処理用インターフェース
    /// </summary>
    public interface IRequireReview
    {
        string DialogTitle { get; set; }

        string DialogText { get; set; }

        string DialogOkLabel { get; set; }

        string DialogCancelLabel { get; set; }

        void Execute();
    }
}
