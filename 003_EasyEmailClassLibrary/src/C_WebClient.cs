using System;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IO;

/*
 * This is WebClient class which allows changing connection limit and is disposable.
 * */
public class C_WebClient : System.Net.WebClient
{
    /// <summary>
    /// Holds only the most recent request; CancelAsync and Dispose act on this one and not on
    /// earlier ones.
    /// </summary>
    private HttpWebRequest _webRequest;
    private int _connectionLimit = 1;

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="connectionLimit">The number of concurrent connections permitted by this ServicePoint object. This cannot be less then 1.</param>
    public C_WebClient(int connectionLimit = 1)
    {
        // Values below 1 are raised to 1, so 0 or -5 both give one connection.
        this._connectionLimit = connectionLimit;
        if (this._connectionLimit < 1)
        {
            this._connectionLimit = 1;
        }
    }

    /// <summary>
    /// Override.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri address)
    {
        // The cast requires an http or https address; other schemes make the base return a
        // different request type and this throws InvalidCastException.
        this._webRequest = (HttpWebRequest)base.GetWebRequest(address);
        // A ServicePoint is shared per scheme, host and port, so this limit applies to every
        // request to the same host in the process.
        this._webRequest.ServicePoint.ConnectionLimit = this._connectionLimit;

        /* Certificate validation callback and supported security protocols.
         * */
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(AcceptAllCertifications);
        // Both ServicePointManager settings are process-wide and are reapplied on every request,
        // affecting all connections the process makes.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls12;

        this._webRequest.KeepAlive = true;
        // Pipelining only has an effect on keep-alive connections, so these two settings go
        // together.
        this._webRequest.Pipelined = true;

        return this._webRequest;
    }

    /// <summary>
    /// Cancels transfering.
    /// </summary>
    public new void CancelAsync()
    {
        // The request is aborted before the base cancel so that a transfer already in progress is
        // stopped as well.
        if (this._webRequest != null)
        {
            this._webRequest.Abort();
        }

        base.CancelAsync();
    }

    /// <summary>Validates server certifications.</summary>
    /// <param name="sender">Sender.</param>
    /// <param name="certification">Server certificate.</param>
    /// <param name="chain">Certificate chain.</param>
    /// <param name="sslPolicyErrors">Policy errors.</param>
    /// <returns>Returns true if the certificate has no policy errors.</returns>
    public bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
        // Every failure in this block is swallowed so that base.Dispose always runs.
        try
        {
            if (this._webRequest != null)
            {
                WebResponse resp = this._webRequest.GetResponse();
                this._webRequest.Abort();
                if (resp != null)
                {
                    Stream strm = resp.GetResponseStream();
                    if (strm != null)
                    {
                        strm.Close();
                    }
                }
                Application.DoEvents();
            }
        }
        catch
        {
        }

        base.Dispose(disposing);
    }

    /// <summary>Gets or sets HttpWebRequest.</summary>
    public HttpWebRequest WebRequest
    {
        get { return this._webRequest; }
        set { this._webRequest = value; }
    }
}
