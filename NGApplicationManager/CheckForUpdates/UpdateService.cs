using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace NGCheckForUpdates
{
    /// <summary>
    /// The update service over HTTP: its manifest and its packages. Failures come out as
    /// UpdateConnectionException (not reached) or UpdateWebServiceException (an error status); a
    /// cancelled token as OperationCanceledException.
    /// </summary>
    internal static class UpdateService
    {
        #region Members
        private const string ManifestFile = "manifest.xml";
        private static readonly TimeSpan ManifestTimeout = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan PackageTimeout = TimeSpan.FromMinutes(10);
        private const int BufferSize = 81920;
        private static readonly HttpClient _Client = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };
        #endregion

        /// <summary>
        /// The manifest's address under the service's address that appconfig names.
        /// </summary>
        public static Uri ManifestAddress(string serviceAddress)
        {
            Uri address;
            if (string.IsNullOrEmpty(serviceAddress) || !Uri.TryCreate(serviceAddress.Trim(), UriKind.Absolute, out address))
            {
                throw new UpdateConnectionException("No valid update service address is set.", null);
            }
            if (!address.AbsolutePath.EndsWith("/"))
            {
                address = new Uri(address.AbsoluteUri + "/");
            }
            return new Uri(address, ManifestFile);
        }

        /// <summary>
        /// Reads the text at the address.
        /// </summary>
        public static string GetText(Uri address, CancellationToken token)
        {
            MemoryStream text = new MemoryStream();
            Download(address, text, ManifestTimeout, null, token);
            return new StreamReader(new MemoryStream(text.ToArray())).ReadToEnd();
        }

        /// <summary>
        /// Writes what is at the address to the file, reporting the bytes read and the total
        /// (-1 when the service does not tell it) as it goes. A file that cannot be written throws
        /// IOException or UnauthorizedAccessException.
        /// </summary>
        public static void Download(Uri address, string file, Action<long, long> progress, CancellationToken token)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                Download(address, stream, PackageTimeout, progress, token);
            }
        }

        private static void Download(Uri address, Stream target, TimeSpan timeout, Action<long, long> progress, CancellationToken token)
        {
            using (CancellationTokenSource limit = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                limit.CancelAfter(timeout);
                try
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, address))
                    using (HttpResponseMessage response = _Client.Send(request, HttpCompletionOption.ResponseHeadersRead, limit.Token))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            throw new UpdateWebServiceException("The update service answered " + (int)response.StatusCode + " " + response.ReasonPhrase + " for " + address, null);
                        }
                        long total = response.Content.Headers.ContentLength ?? -1;
                        // A read does not watch the token: closing the answer ends a read that waits.
                        using (limit.Token.Register(delegate { response.Dispose(); }))
                        using (Stream source = response.Content.ReadAsStream(limit.Token))
                        {
                            byte[] buffer = new byte[BufferSize];
                            long read = 0;
                            int count;
                            if (progress != null)
                            {
                                progress(read, total);
                            }
                            while ((count = Read(source, buffer, limit.Token)) > 0)
                            {
                                limit.Token.ThrowIfCancellationRequested();
                                target.Write(buffer, 0, count);
                                read += count;
                                if (progress != null)
                                {
                                    progress(read, total);
                                }
                            }
                        }
                    }
                }
                catch (OperationCanceledException e)
                {
                    if (token.IsCancellationRequested)
                    {
                        throw;
                    }
                    throw new UpdateConnectionException("The update service did not answer in time: " + address, e);
                }
                catch (HttpRequestException e)
                {
                    throw new UpdateConnectionException("The update service cannot be reached: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Reads the next part of the answer; a connection lost on the way is a connection failure,
        /// an answer closed by the token a cancellation.
        /// </summary>
        private static int Read(Stream source, byte[] buffer, CancellationToken token)
        {
            try
            {
                return source.Read(buffer, 0, buffer.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                token.ThrowIfCancellationRequested();
                throw new UpdateConnectionException("The connection to the update service was lost: " + e.Message, e);
            }
        }
    }
}
