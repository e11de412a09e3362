// Stand-in for the Silverlight plug-in's System.Net.WebClient: a relative address is opened from
// the site of origin, which here is the current folder. The file is read at once, reporting
// progress as it goes, and the completion event follows before OpenReadAsync returns.
using System;
using System.IO;

namespace System.Net {
  public class DownloadProgressChangedEventArgs: EventArgs {
    public int ProgressPercentage { get; internal set; }
  }

  public class OpenReadCompletedEventArgs: EventArgs {
    public Exception Error { get; internal set; }
    public Stream Result { get; internal set; }
  }

  public class WebClient {
    private bool CancelRequested;

    public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

    public event EventHandler<OpenReadCompletedEventArgs> OpenReadCompleted;

    public bool IsBusy { get; private set; }

    public void CancelAsync() {
      CancelRequested = true;
    }

    public void OpenReadAsync(Uri address) {
      IsBusy = true;
      CancelRequested = false;
      var Completed = new OpenReadCompletedEventArgs();
      try {
        string FilePath = address.IsAbsoluteUri ? address.LocalPath : Path.Combine(Directory.GetCurrentDirectory(), address.OriginalString);
        byte[] Bytes = File.ReadAllBytes(FilePath);
        const int ChunkSize = 0x1000;
        int Read = 0;
        do {
          Read = Math.Min(Bytes.Length, Read + ChunkSize);
          EventHandler<DownloadProgressChangedEventArgs> Progress = DownloadProgressChanged;
          if (Progress != null) Progress(this, new DownloadProgressChangedEventArgs() { ProgressPercentage = (int)(100L * Read / Math.Max(Bytes.Length, 1)) });
        } while (Read < Bytes.Length && !CancelRequested);
        if (CancelRequested) {
          Completed.Error = new WebException("The request was cancelled.");
        } else {
          Completed.Result = new MemoryStream(Bytes, false);
        }
      } catch (Exception e) {
        Completed.Error = e;
      }
      IsBusy = false;
      EventHandler<OpenReadCompletedEventArgs> Handler = OpenReadCompleted;
      if (Handler != null) Handler(this, Completed);
    }
  }
}
