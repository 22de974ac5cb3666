// Stand-in for SeasideResearch.LibCurlNet (a libcurl binding), which no registry serves. Only the
// members ExecuteServerAPI calls are here; the transfers are done for real with
// System.Net.HttpWebRequest, keeping libcurl's callback semantics: the body goes to the write
// callback in chunks (size 1, nmemb = chunk length) and a short return aborts with
// CURLE_WRITE_ERROR; an upload body is read from the read callback until it returns 0; HTTP error
// statuses still give CURLE_OK; POST then UPLOAD sends PUT; the progress callback is not called
// (libcurl's NOPROGRESS default); headers are sent as given, so the body is never decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace SeasideResearch.LibCurlNet
{
    public enum CURLinitFlag
    {
        CURL_GLOBAL_NOTHING = 0,
        CURL_GLOBAL_SSL = 1,
        CURL_GLOBAL_WIN32 = 2,
        CURL_GLOBAL_ALL = 3
    }

    public enum CURLcode
    {
        CURLE_OK = 0,
        CURLE_UNSUPPORTED_PROTOCOL = 1,
        CURLE_COULDNT_CONNECT = 7,
        CURLE_WRITE_ERROR = 23,
        CURLE_READ_ERROR = 26,
        CURLE_OPERATION_TIMEOUTED = 28
    }

    public enum CURLINFOTYPE
    {
        CURLINFO_TEXT = 0,
        CURLINFO_HEADER_IN = 1,
        CURLINFO_HEADER_OUT = 2
    }

    public enum CURLoption
    {
        CURLOPT_READDATA,
        CURLOPT_URL,
        CURLOPT_INFILESIZE,
        CURLOPT_WRITEFUNCTION,
        CURLOPT_READFUNCTION,
        CURLOPT_HTTPHEADER,
        CURLOPT_VERBOSE,
        CURLOPT_UPLOAD,
        CURLOPT_POST,
        CURLOPT_FILETIME,
        CURLOPT_PROGRESSFUNCTION,
        CURLOPT_DEBUGFUNCTION,
        CURLOPT_CONNECTTIMEOUT
    }

    public static class Curl
    {
        public static CURLcode GlobalInit(int flags)
        {
            return CURLcode.CURLE_OK;
        }

        public static void GlobalCleanup()
        {
        }
    }

    /// <summary>
    /// A list of "Name: value" header lines.
    /// </summary>
    public class Slist
    {
        internal readonly List<string> Lines = new List<string>();

        public void Append(string line)
        {
            Lines.Add(line);
        }
    }

    public class Easy
    {
        public delegate int WriteFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate int ReadFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate void DebugFunction(CURLINFOTYPE infoType, string message, object extraData);
        public delegate int ProgressFunction(object extraData, double dlTotal, double dlNow, double ulTotal, double ulNow);

        private readonly Dictionary<CURLoption, object> _options = new Dictionary<CURLoption, object>();

        public CURLcode SetOpt(CURLoption option, object value)
        {
            _options[option] = value;
            return CURLcode.CURLE_OK;
        }

        private T Opt<T>(CURLoption option) => _options.TryGetValue(option, out var v) && v is T t ? t : default(T);

        private void Debug(string message)
        {
            if (Opt<bool>(CURLoption.CURLOPT_VERBOSE))
                Opt<DebugFunction>(CURLoption.CURLOPT_DEBUGFUNCTION)?.Invoke(CURLINFOTYPE.CURLINFO_TEXT, message, null);
        }

        public CURLcode Perform()
        {
            HttpWebRequest request;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(Opt<string>(CURLoption.CURLOPT_URL));
            }
            catch (Exception e)
            {
                Debug(e.Message);
                return CURLcode.CURLE_UNSUPPORTED_PROTOCOL;
            }
            request.Proxy = null;
            request.KeepAlive = false;
            var upload = Opt<bool>(CURLoption.CURLOPT_UPLOAD);
            request.Method = upload ? "PUT" : Opt<bool>(CURLoption.CURLOPT_POST) ? "POST" : "GET";
            if (_options.ContainsKey(CURLoption.CURLOPT_CONNECTTIMEOUT))
                request.Timeout = Convert.ToInt32(_options[CURLoption.CURLOPT_CONNECTTIMEOUT]) * 1000;
            foreach (var line in Opt<Slist>(CURLoption.CURLOPT_HTTPHEADER)?.Lines ?? new List<string>())
            {
                var colon = line.IndexOf(':');
                var name = line.Substring(0, colon).Trim();
                var value = line.Substring(colon + 1).Trim();
                if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    request.ContentType = value;
                else if (name.Equals("Accept", StringComparison.OrdinalIgnoreCase))
                    request.Accept = value;
                else
                    request.Headers[name] = value;
            }
            try
            {
                if (upload)
                {
                    request.ContentLength = Convert.ToInt64(_options[CURLoption.CURLOPT_INFILESIZE]);
                    var read = Opt<ReadFunction>(CURLoption.CURLOPT_READFUNCTION);
                    var buf = new byte[16384];
                    using (var body = request.GetRequestStream())
                        for (int n; (n = read(buf, 1, buf.Length, Opt<object>(CURLoption.CURLOPT_READDATA))) > 0;)
                            body.Write(buf, 0, n);
                }
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e) when (e.Response != null)
                {
                    response = (HttpWebResponse)e.Response;
                }
                Debug($"HTTP {(int)response.StatusCode}");
                using (response)
                using (var stream = response.GetResponseStream())
                {
                    var write = Opt<WriteFunction>(CURLoption.CURLOPT_WRITEFUNCTION);
                    var buf = new byte[16384];
                    for (int n; (n = stream.Read(buf, 0, buf.Length)) > 0;)
                    {
                        var chunk = new byte[n];
                        Array.Copy(buf, chunk, n);
                        if (write != null && write(chunk, 1, n, null) != n)
                            return CURLcode.CURLE_WRITE_ERROR;
                    }
                }
                return CURLcode.CURLE_OK;
            }
            catch (WebException e)
            {
                Debug(e.Message);
                return e.Status == WebExceptionStatus.Timeout ? CURLcode.CURLE_OPERATION_TIMEOUTED : CURLcode.CURLE_COULDNT_CONNECT;
            }
            catch (IOException e)
            {
                Debug(e.Message);
                return CURLcode.CURLE_READ_ERROR;
            }
        }

        public void Cleanup()
        {
            _options.Clear();
        }
    }
}
