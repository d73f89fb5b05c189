/*
 * Declares a bool-returning callback that takes a result object and three DownloadInfo values.
 */
namespace InstallDesigner
{
    public delegate bool DelegateGetLatestVersionFinished(object withResult, DownloadInfo downloadInfo, DownloadInfo downloadInfoInoSetup, DownloadInfo downloadInfoNsis);
}
