/*
 * Runs background jobs for the updater one worker thread at a time. The jobs are fetching the
 * version XML, showing the tip of the day, the settings dialog or a trial message. The version job
 * parses three DownloadInfo records from the XML and passes them to ApplicationUpdater on its UI
 * thread through Invoke. If that call returns true, the job downloads the installer into the temp
 * folder with a progress dialog and launches it once the download finishes. Each On* method does
 * nothing while a worker is still alive. StopThread signals a stop event that workers check only
 * at fixed points.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using InstallDesigner.Settings;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;

namespace InstallDesigner
{
  /// <summary>
  /// Holds the fields read from one node of the version XML, and it counts as an error until a load
  /// succeeds.
  /// </summary>
  public class DownloadInfo
  {
    public bool isError;
    public Version version;
    public string detail;
    public string installer;
    public string url;
    public string email;
    public DateTime date;
    public string release;
    public string text;

    public DownloadInfo()
    {
      this.isError = true;
      this.version = null;
      this.detail = String.Empty;
      this.installer = String.Empty;
      this.url = String.Empty;
      this.email = String.Empty;
      // MinValue marks that no date element was read.
      this.date = DateTime.MinValue;
      this.release = String.Empty;
      this.text = String.Empty;
    }
  }

  class VersionDownloader
  {
    private String mXmlFileUrl;
    private String mDirectoryPath;
    private String mTrialMessage;
    private ApplicationUpdater mAppUpdater;
    private Thread mWorkerThread;
    private ManualResetEvent mEventStopThread;
    private ManualResetEvent mEventThreadStopped;
    private AsynchronousDialog mProgressDialog;
    private WebClient mWebClient;
    private bool mCancelPending;

    /// <summary>
    /// Only this constructor sets the XML URL and creates the progress dialog. The other
    /// constructor serves the tip, settings and trial jobs, which use neither.
    /// </summary>
    public VersionDownloader(ApplicationUpdater updater, string xmlUrl)
    {
      this.mAppUpdater = updater;
      this.mXmlFileUrl = xmlUrl;
      this.mDirectoryPath = Settings.SettingsManager.Instance.ReadPathFromRegistry();

      this.mEventStopThread = new ManualResetEvent(false);
      this.mEventThreadStopped = new ManualResetEvent(false);

      this.mProgressDialog = new AsynchronousDialog();
    }

    public VersionDownloader(ApplicationUpdater updater)
    {
      this.mAppUpdater = updater;
      this.mXmlFileUrl = null;
      this.mDirectoryPath = Settings.SettingsManager.Instance.ReadPathFromRegistry();

      this.mEventStopThread = new ManualResetEvent(false);
      this.mEventThreadStopped = new ManualResetEvent(false);
    }

    public void OnGetLatestVersion(Boolean withResult)
    {
      if ((this.mWorkerThread != null) && (this.mWorkerThread.IsAlive))
      {
        return;
      }

      this.mWorkerThread = new Thread(GetLatestVersionThreadFunction);
      // Both events are reset so that a stop left over from a previous run cannot end the new
      // worker at its first checkpoint.
      this.mEventStopThread.Reset();
      this.mEventThreadStopped.Reset();

      // The flag is boxed here and forwarded unchanged to OnGetLatestVersionFinished.
      this.mWorkerThread.Start(withResult);
    }

    public void OnShowTipOfTheDay()
    {
      if ((this.mWorkerThread != null) && (this.mWorkerThread.IsAlive))
      {
        return;
      }

      this.mWorkerThread = new Thread(ShowTipOfTheDayThreadFunction);
      this.mEventStopThread.Reset();
      this.mEventThreadStopped.Reset();

      // STA is set because this thread shows WinForms dialogs.
      this.mWorkerThread.SetApartmentState(ApartmentState.STA);
      this.mWorkerThread.Start();
    }

    public void OnShowSettingsDialog()
    {
      if ((this.mWorkerThread != null) && (this.mWorkerThread.IsAlive))
      {
        return;
      }

      this.mWorkerThread = new Thread(ShowSettingsDialogThreadFunction);
      this.mEventStopThread.Reset();
      this.mEventThreadStopped.Reset();

      this.mWorkerThread.SetApartmentState(ApartmentState.STA);
      this.mWorkerThread.Start();
    }

    public void OnShowTrialMessage(string trialMessage)
    {
      if (this.mWorkerThread != null && this.mWorkerThread.IsAlive)
      {
        return;
      }

      this.mTrialMessage = trialMessage;
      this.mWorkerThread = new Thread(this.ShowTrialMessageThreadFunction);
      this.mEventStopThread.Reset();
      this.mEventThreadStopped.Reset();

      this.mWorkerThread.SetApartmentState(ApartmentState.STA);
      this.mWorkerThread.Start();
    }

    /// <summary>
    /// Waits in 100 ms slices while pumping messages, so a worker blocked in Invoke on the UI
    /// thread can finish. The loop also ends when the worker exits without ever acknowledging the
    /// stop.
    /// </summary>
    public void StopThread()
    {
      if ((this.mWorkerThread != null) && (this.mWorkerThread.IsAlive))
      {
        this.mEventStopThread.Set();
        while ((this.mWorkerThread.IsAlive))
        {
          if (WaitHandle.WaitAll(new ManualResetEvent[]{this.mEventThreadStopped}, 100, true))
          {
            break; 
          }

          Application.DoEvents();
        }
      }
    }

    /// <summary>
    /// Polls the stop event without blocking, and if it is set, acknowledges by signaling the
    /// stopped event and returns true.
    /// </summary>
    private bool StopWorkerThread()
    {
      if (this.mEventStopThread.WaitOne(0, true))
      {
        this.mEventThreadStopped.Set();

        return true;
      }

      return false;
    }

    private void GetLatestVersionThreadFunction(object withResultBool)
    {
      // All three records start with isError true, so a failed load leaves each of them marked as
      // an error.
      DownloadInfo dlgProductVersion = new DownloadInfo();
      DownloadInfo dlgInnoTimelessVersion = new DownloadInfo();
      DownloadInfo dlgNSISVersion = new DownloadInfo();

      try
      {
        if (this.StopWorkerThread())
        {
          return;
        }

        XmlDocument xmlDocument = new XmlDocument();
        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
        // DTDs are ignored rather than processed while the document is read.
        xmlReaderSettings.DtdProcessing = DtdProcessing.Ignore;
        using (XmlReader xmlReader = XmlReader.Create(this.mXmlFileUrl, xmlReaderSettings))
        {
          xmlDocument.Load(xmlReader);
        }

        // LoadXmlValues returns true on failure, so its result goes straight into isError.
        dlgProductVersion.isError = this.LoadXmlValues(xmlDocument, dlgProductVersion, "/appinfo");
        dlgInnoTimelessVersion.isError = this.LoadXmlValues(xmlDocument, dlgInnoTimelessVersion, "/appinfo/inno");
        dlgNSISVersion.isError = this.LoadXmlValues(xmlDocument, dlgNSISVersion, "/appinfo/nsis");
      }
      catch (Exception exception)
      {
        System.Diagnostics.Debug.WriteLine("GetLatestVersionThreadFunction: error: " + exception.Message);

        dlgProductVersion.isError = true;
      }

      // This second checkpoint lets a stop requested during the network fetch skip the UI call.
      if (this.StopWorkerThread())
      {
        return;
      }

      Boolean resultOperation = false;

      try
      {
        // Invoke blocks until the updater's handler returns, and its result decides whether the
        // installer is downloaded.
        resultOperation = (Boolean)this.mAppUpdater.Invoke(
          new DelegateGetLatestVersionFinished(this.mAppUpdater.OnGetLatestVersionFinished),
          new object[] {
            withResultBool, dlgProductVersion, dlgInnoTimelessVersion, dlgNSISVersion
          });
      }
      catch (Exception)
      {
        // mAppUpdater disposed => main window closed
        dlgProductVersion.isError = true;
      }

      // automatic downloading and launching
      if (resultOperation)
      {
        try
        {
          // A new download starts with no cancel pending.
          this.mCancelPending = false;
          this.mProgressDialog.ShowProgressDialog();
          this.mProgressDialog.SetTitle("Install Designer - Downloader", "Downloading latest version...");
          // Removing the handler before adding it keeps repeated runs from subscribing twice to
          // the reused dialog.
          this.mProgressDialog.OnCancelHandler -= this.MProgressDialog_OnCancelHandler;
          this.mProgressDialog.OnCancelHandler +=
            new AsynchronousDialog.CancelDelegate(this.MProgressDialog_OnCancelHandler);

          if (this.mWebClient != null)
          {
            this.mWebClient.Dispose();
          }
          mWebClient = new System.Net.WebClient();
          mWebClient.DownloadFileCompleted +=
            new System.ComponentModel.AsyncCompletedEventHandler(this.DownloadCompleted);
          mWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.DownloadProgressChanged);

          System.Uri url = new System.Uri(dlgProductVersion.installer);
          // Later downloads overwrite this same temp file, and DownloadCompleted rebuilds the path
          // to launch it.
          string exeFilePath = System.IO.Path.GetTempPath() + "id-setup-latest.exe";

          System.IO.File.Delete(exeFilePath);
          // Returns at once, and the worker thread ends while the WebClient events finish the job.
          mWebClient.DownloadFileAsync(url, exeFilePath);
        }
        catch (Exception exception)
        {
          try
          {
            this.mProgressDialog.CloseDialog("Error while downloading the file:\r\n" + exception.Message, 3000);
          }
          catch (Exception)
          {
          }
        }
      }
    }

    private void MProgressDialog_OnCancelHandler()
    {
      // The flag stops progress updates at once, and CancelAsync leads to DownloadCompleted with
      // Cancelled set.
      this.mCancelPending = true;

      if (this.mWebClient != null)
      {
        this.mWebClient.CancelAsync();
      }
    }

    void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
      if (!this.mCancelPending)
      {
        this.mProgressDialog.SetProgress(e.ProgressPercentage);
        // For example, 5242880 of 20971520 bytes shows as "5.00 MB's / 20.00 MB's".
        this.mProgressDialog.UpdateMessage(
          string.Format("{0} MB's / {1} MB's",
          ((double)e.BytesReceived / 1024d / 1024d).ToString("0.00"),
          ((double)e.TotalBytesToReceive / 1024d / 1024d).ToString("0.00")), false);
      }
    }

    void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
    {
      // A cancellation is reported before any error is checked.
      if (e.Cancelled)
      {
        this.mProgressDialog.CloseDialog("Download canceled by user!", 2000);

        return;
      }

      if (e.Error != null)
      {
        this.mProgressDialog.CloseDialog(
          string.Format("Downloading error: {0}\nDetails:{1}", 
            e.Error.Message, 
            (e.Error.InnerException == null) ? "-" : e.Error.InnerException.Message), 3000);
        
        return;
      }

      this.mProgressDialog.CloseDialog("File downloaded successfully. Launching Setup...", 2000);
      try
      {
        string exeFilePath = System.IO.Path.GetTempPath() + "id-setup-latest.exe";
        Process.Start(exeFilePath);
      }
      catch (Exception exception)
      {
        MessageBox.Show("Error while launching the setup:\r\n" + exception.Message, @"Install Designer",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Returns false on success and true on failure. A missing child element keeps its default
    /// value. A missing path node, or an unparsable version or date, throws and returns true, while
    /// fields already set stay as they are.
    /// </summary>
    private bool LoadXmlValues(XmlDocument xmlDocument, DownloadInfo downloadInfo, String path)
    {
      try
      {
        XmlNode xmlNode = xmlDocument.SelectSingleNode(path);

        XmlNode xmlNodeInner = xmlNode.SelectSingleNode("version");
        if (xmlNodeInner != null)
        {
          downloadInfo.version = new Version(xmlNodeInner.InnerText);
        }

        xmlNodeInner = xmlNode.SelectSingleNode("detail");
        if (xmlNodeInner != null)
        {
          downloadInfo.detail = xmlNodeInner.InnerText;
        }

        xmlNodeInner = xmlNode.SelectSingleNode("url");
        if (xmlNodeInner != null)
        {
          downloadInfo.url = xmlNodeInner.InnerText;
        }

        xmlNodeInner = xmlNode.SelectSingleNode("email");
        if (xmlNodeInner != null)
        {
          downloadInfo.email = xmlNodeInner.InnerText;
        }

        xmlNodeInner = xmlNode.SelectSingleNode("installer");
        if (xmlNodeInner != null)
        {
          downloadInfo.installer = xmlNodeInner.InnerText;
        }

        xmlNodeInner = xmlNode.SelectSingleNode("date");
        if (xmlNodeInner != null)
        {
          downloadInfo.date = DateTime.Parse(xmlNodeInner.InnerText);
        }

        xmlNodeInner = xmlNode.SelectSingleNode("release");
        if (xmlNodeInner != null)
        {
          downloadInfo.release = xmlNodeInner.InnerText;
        }

        xmlNodeInner = xmlNode.SelectSingleNode("text");
        if (xmlNodeInner != null)
        {
          downloadInfo.text = xmlNodeInner.InnerText;
        }

        return false;
      }
      catch (Exception exception)
      {
        System.Diagnostics.Debug.WriteLine("LoadXmlValues: error: " + exception.Message);
      }

      return true;
    }

    private void ShowTipOfTheDayThreadFunction()
    {
      if (this.StopWorkerThread() || String.IsNullOrEmpty(this.mDirectoryPath))
      {
        return;
      }

      TipOfTheDayForm tipForm = new TipOfTheDayForm(this.mDirectoryPath);
      // The dialog opens only when a tip was loaded.
      if (tipForm.LoadRandomTip())
      {
        tipForm.ShowDialog();
      }
    }

    private void ShowTrialMessageThreadFunction()
    {
      if (this.StopWorkerThread() || String.IsNullOrEmpty(this.mTrialMessage))
      {
        return;
      }

      MessageBox.Show(this.mTrialMessage, @"Install Designer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    private void ShowSettingsDialogThreadFunction()
    {
      if (this.StopWorkerThread() || String.IsNullOrEmpty(this.mDirectoryPath))
      {
        return;
      }

      // The dialog runs its own modal loop on this STA worker thread.
      SettingsForm settingsForm = new SettingsForm();
      settingsForm.ShowDialog();
    }
  }
}
