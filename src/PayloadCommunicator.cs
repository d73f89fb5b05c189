/*
 * Passes command-line arguments from a second launch to the already running instance over a local
 * named pipe. The client side serializes a NamedPipeXmlPayload as XML and writes it to the pipe.
 * The server side waits asynchronously, deserializes one payload per connection and hands its
 * arguments to the main form. After each connection it disposes the pipe and creates a fresh
 * server, so it keeps listening until Destroy disposes the stream. SetForm must be called before a
 * payload arrives, or the payload is read and then dropped.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO.Pipes;

namespace InstallDesigner
{
  public class PayloadCommunicator
  {
    /// <summary>
    /// Client and server both use this name, so they find each other only while it is the same on
    /// both sides.
    /// </summary>
    private const string PipeName = "unSigned.Install.Designer.PayloadCommunicator.Pipe.Name";

    private readonly Object _namedPiperServerThreadLock = new Object();

    private NamedPipeServerStream _namedPipeServerStream;

    /// <summary>
    /// Holds the most recently received payload and is overwritten on every connection.
    /// </summary>
    private NamedPipeXmlPayload _namedPipeXmlPayload;

    /// <summary>
    /// Stays null until SetForm is called, and while null received payloads are not forwarded.
    /// </summary>
    private MainForm _MainForm;

    public void SetForm(MainForm mainForm)
    {
      this._MainForm = mainForm;
    }

    /// <summary>
    /// The ACL denies NetworkService, allows Everyone read/write and gives the process owner full
    /// control.
    /// </summary>
    public void NamedPipeServerCreateServer()
    {
      SecurityIdentifier networkSid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
      SecurityIdentifier worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

      // create the security setting for the server pipe instance
      PipeSecurity pipeSecurity = new PipeSecurity();

      // deny network users
      PipeAccessRule denyRule = new PipeAccessRule(networkSid, PipeAccessRights.ReadWrite, AccessControlType.Deny);
      pipeSecurity.AddAccessRule(denyRule);

      // allow anyone else to connect
      PipeAccessRule accessRule = new PipeAccessRule(worldSid, PipeAccessRights.ReadWrite, AccessControlType.Allow);
      pipeSecurity.AddAccessRule(accessRule);

      // allow the current (owner) user full control
      SecurityIdentifier currentUser = WindowsIdentity.GetCurrent().Owner;
      // The owner SID can be null, and then only the first two rules apply.
      if (currentUser != null)
      {
        accessRule = new PipeAccessRule(currentUser, PipeAccessRights.FullControl, AccessControlType.Allow);

        pipeSecurity.AddAccessRule(accessRule);
      }

      // The one-instance limit is why the callback disposes this stream before creating the next
      // one. Buffer sizes of 0 use the system default, and PipeDirection.In means the server only
      // reads.
      this._namedPipeServerStream = new NamedPipeServerStream(PayloadCommunicator.PipeName, PipeDirection.In, 1,
        PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, pipeSecurity);
      // Returns at once, and the callback runs on a thread-pool thread when a client connects.
      this._namedPipeServerStream.BeginWaitForConnection(
        new AsyncCallback(this.NamedPipeServerConnectionCallback), this._namedPipeServerStream);
    }

    private void NamedPipeServerConnectionCallback(IAsyncResult iAsyncResult)
    {
      try
      {
        // Throws ObjectDisposedException after Destroy, which returns early so no new server is
        // created, although finally still disposes.
        this._namedPipeServerStream.EndWaitForConnection(iAsyncResult);

        lock (this._namedPiperServerThreadLock)
        {
          var namedPipeXmlSerializer = new XmlSerializer(typeof(NamedPipeXmlPayload));
          this._namedPipeXmlPayload =
            (NamedPipeXmlPayload)namedPipeXmlSerializer.Deserialize(this._namedPipeServerStream);

          if (this._MainForm != null)
          {
            // Runs on the callback's thread, not on the UI thread.
            this._MainForm.OpenFileOnUiThread(this._namedPipeXmlPayload.CommandLineArguments);
          }

        }
      }
      catch (ObjectDisposedException)
      {
        return;
      }
      catch (Exception e)
      {
        // Other failures, such as malformed XML, are only logged, and listening resumes below.
        System.Diagnostics.Debug.WriteLine("NamedPipeServerConnectionCallback: error: " + e.Message);
      }
      finally
      {
        this._namedPipeServerStream.Dispose();
      }

      this.NamedPipeServerCreateServer();
    }

    public void Destroy()
    {
      if (this._namedPipeServerStream != null)
      {
        this._namedPipeServerStream.Dispose();
      }
    }

    /// <summary>
    /// Returns false when no server is listening within the 3000 ms connect timeout, or when
    /// serialization fails.
    /// </summary>
    public static bool NamedPipeClientSendOptions(NamedPipeXmlPayload namedPipePayload)
    {
      // named pipe client for sending the file from another instance; false when it is not sent
      try
      {
        using (var namedPipeClientStream = new NamedPipeClientStream(".", PayloadCommunicator.PipeName,
          PipeDirection.Out))
        {
          namedPipeClientStream.Connect(3000);
          var namedPipeXmlSerializer = new XmlSerializer(typeof(NamedPipeXmlPayload));
          namedPipeXmlSerializer.Serialize(namedPipeClientStream, namedPipePayload);
        }
        return true;
      }
      catch (Exception exception)
      {
        System.Diagnostics.Debug.WriteLine("PayloadCommunicator: exception: " + exception.Message);
        return false;
      }
    }
  }
}
