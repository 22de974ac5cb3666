/*
 * Sends data to a server over HTTP. The two ExecuteCommand overloads POST a string body with
 * HttpWebRequest and return the reply as text, unzipping it first when the reply says it is gzip.
 * FileUpload and FileDownload use a libcurl Easy handle whose callbacks move the data: OnReadData
 * feeds the file to the upload, OnWriteDataUpload decodes reply chunks into ReturnJson, and
 * OnWriteDataDownload appends chunks to the file at _savePath. Because ReturnJson, _replyDecoder
 * and _savePath live on the instance, each must be set up before Perform starts calling back, and
 * one instance serves one transfer at a time.
 */
using BSE.Windows.Forms;
using Newtonsoft.Json;
using SeasideResearch.LibCurlNet;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace FenmeTia
{
    public class ExecuteServerAPI
    {
        /// <summary>
        /// API数据请求函数
        /// </summary>
        /// <param name="uriAddr">请求URL地址</param>
        /// <param name="token">令牌</param>
        /// <param name="bodyJson">请求Body的JOSN数据格式</param>
        /// <returns></returns>
        public string ExecuteCommand(string uriAddr, string token, string bodyJson)
        {
            // There is no try block here, so a malformed address, a failed connection or a
            // non-success status (which GetResponse raises as a WebException) goes to the caller
            // as an exception, unlike FileUpload and FileDownload.
            var uri = new Uri(uriAddr);
            System.GC.Collect();
            HttpWebRequest hwRequest = WebRequest.Create(uri) as HttpWebRequest;
            // The limit is set on the ServicePoint, so it applies to every request to this host,
            // not just this one.
            hwRequest.ServicePoint.ConnectionLimit = 65500;
            hwRequest.Proxy = null;
            // With keep-alive off, each call asks the server to close the connection, so every
            // request opens a new one.
            hwRequest.KeepAlive = false;
            hwRequest.Method = "POST";
            hwRequest.ContentType = "application/json";
            hwRequest.Accept = "application/json";
            hwRequest.Headers.Add("token", token);
            hwRequest.Headers.Add("devdype", "pc");
            byte[] data = System.Text.Encoding.UTF8.GetBytes(bodyJson);
            // ContentLength must be the UTF-8 byte count and must be set before GetRequestStream.
            // It is not the string length: "中" is one char but three bytes.
            hwRequest.ContentLength = data.Length;
            using (Stream stream = hwRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (HttpWebResponse hwResponse = hwRequest.GetResponse() as HttpWebResponse)
            {
                Stream responsestream = hwResponse.GetResponseStream();
                if (hwResponse.ContentEncoding.ToLower().Contains("gzip"))
                {
                    // Without this wrapper, a gzip reply would be read as text while still
                    // compressed.
                    responsestream = new GZipStream(responsestream, CompressionMode.Decompress);
                }
                StreamReader reader = new StreamReader(responsestream);
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Follows the same path as the JSON overload, but sends the body as form-urlencoded with
        /// no token, devdype or Accept header.
        /// </summary>
        public string ExecuteCommand(string uriAddr, List<string> headers, string bodyJson)
        {
            var uri = new Uri(uriAddr);
            System.GC.Collect();
            var hwRequest = WebRequest.Create(uri) as HttpWebRequest;
            hwRequest.ServicePoint.ConnectionLimit = 65500;
            hwRequest.Proxy = null;
            hwRequest.KeepAlive = false;
            hwRequest.Method = "POST";
            hwRequest.ContentType = "application/x-www-form-urlencoded";
            byte[] data = System.Text.Encoding.UTF8.GetBytes(bodyJson);
            hwRequest.ContentLength = data.Length;
            using (Stream stream = hwRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (HttpWebResponse hwResponse = hwRequest.GetResponse() as HttpWebResponse)
            {
                Stream responsestream = hwResponse.GetResponseStream();
                if (hwResponse.ContentEncoding.ToLower().Contains("gzip"))
                {
                    responsestream = new GZipStream(responsestream, CompressionMode.Decompress);
                }
                StreamReader reader = new StreamReader(responsestream);
                return reader.ReadToEnd();
            }
        }

        #region 文件上传下载
        /// <summary>
        /// Collects the decoded reply text of the current upload, chunk by chunk, in
        /// OnWriteDataUpload. It stays null if the server sends no body.
        /// </summary>
        public string ReturnJson = null;
        // Keeps the bytes of a character split across two reply chunks until the rest arrives.
        private readonly Decoder _replyDecoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// 文件上传方法
        /// </summary>
        /// <param name="uriAddr">请求URL地址</param>
        /// <param name="token">令牌</param>
        /// <param name="filename">文件路径</param>
        /// <returns></returns>
        public virtual string FileUpload(string uriAddr, string token, string filename)
        {
            try
            {
                // GetExtension returns the dot with the extension, so "a.png" gives "png". A name
                // with no extension gives "", and Remove then throws, which the catch turns into
                // null.
                string filesuffix = Path.GetExtension(filename).Remove(0, 1);
                // Each upload gathers its own reply.
                this.ReturnJson = null;
                // Reset drops any half-character bytes left over from an earlier upload, so they
                // cannot be joined onto this reply.
                _replyDecoder.Reset();
                // Paired with GlobalCleanup at the end, so each call sets up and tears down
                // libcurl on its own.
                Curl.GlobalInit((int)CURLinitFlag.CURL_GLOBAL_ALL);
                FileStream infile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                Easy e = new Easy();
                Easy.WriteFunction wf = new Easy.WriteFunction(OnWriteDataUpload);
                e.SetOpt(CURLoption.CURLOPT_WRITEFUNCTION, wf);
                Easy.ReadFunction rf = new Easy.ReadFunction(OnReadData);
                e.SetOpt(CURLoption.CURLOPT_READFUNCTION, rf);
                // libcurl passes this stream to OnReadData as extraData on every read.
                e.SetOpt(CURLoption.CURLOPT_READDATA, infile);
                Easy.DebugFunction df = new Easy.DebugFunction(OnDebug);
                e.SetOpt(CURLoption.CURLOPT_DEBUGFUNCTION, df);
                // Verbose mode routes libcurl's trace through OnDebug, which throws it away.
                e.SetOpt(CURLoption.CURLOPT_VERBOSE, true);
                Easy.ProgressFunction pf = new Easy.ProgressFunction(OnProgress);
                e.SetOpt(CURLoption.CURLOPT_PROGRESSFUNCTION, pf);
                Slist list = new Slist();
                list.Append("Content-Type: text/xml;charset=utf8");
                list.Append("Accept: text/html");
                list.Append(string.Format("token:{0}", token));
                list.Append("devtype:pc");
                list.Append(string.Format("Content-Suffix: {0}", filesuffix));
                e.SetOpt(CURLoption.CURLOPT_HTTPHEADER, list);
                e.SetOpt(CURLoption.CURLOPT_URL, uriAddr);
                e.SetOpt(CURLoption.CURLOPT_POST, true);
                e.SetOpt(CURLoption.CURLOPT_UPLOAD, true); // This must be set to read the file
                // The upload size tells libcurl how many bytes to take from OnReadData.
                e.SetOpt(CURLoption.CURLOPT_INFILESIZE, infile.Length);

                string jsons = "";
                CURLcode r = e.Perform();
                // A failed transfer returns "", while an exception returns null. A successful
                // transfer with an empty reply also returns null, because ReturnJson was never
                // appended to.
                if (r == CURLcode.CURLE_OK)
                {
                    jsons = this.ReturnJson;
                }
                e.Cleanup();
                infile.Close();
                Curl.GlobalCleanup();
                return jsons;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Written by FileDownload and read by OnWriteDataDownload on each chunk, so it must point
        /// at the current target before Perform.
        /// </summary>
        string  _savePath = null;
        /// <summary>
        /// 文件下载方法
        /// </summary>
        /// <param name="uriAddr">请求URL地址</param>
        /// <param name="savePath">保存文件地址</param>
        /// <returns></returns>
        public virtual bool FileDownload(string uriAddr, string savePath)
        {
            try
            {
                // This must be set before Perform, because OnWriteDataDownload reads it for every
                // chunk. The chunks are appended, so an old file at the path goes first.
                _savePath = savePath;
                // File.Delete does not throw when the file is absent, so a first download needs no
                // check.
                File.Delete(savePath);
                Curl.GlobalInit((int)CURLinitFlag.CURL_GLOBAL_ALL);
                Easy e = new Easy();
                Easy.WriteFunction wf = new Easy.WriteFunction(OnWriteDataDownload);
                e.SetOpt(CURLoption.CURLOPT_WRITEFUNCTION, wf);
                Easy.DebugFunction df = new Easy.DebugFunction(OnDebug);
                e.SetOpt(CURLoption.CURLOPT_DEBUGFUNCTION, df);
                e.SetOpt(CURLoption.CURLOPT_VERBOSE, true);
                // libcurl gives up if the connection is not made within 10 seconds.
                e.SetOpt(CURLoption.CURLOPT_CONNECTTIMEOUT, 10);
                e.SetOpt(CURLoption.CURLOPT_FILETIME, 10);
                Slist list = new Slist();
                list.Append("Accept-Encoding:gzip");
                e.SetOpt(CURLoption.CURLOPT_HTTPHEADER, list);
                Easy.ProgressFunction pf = new Easy.ProgressFunction(OnProgress);
                e.SetOpt(CURLoption.CURLOPT_PROGRESSFUNCTION, pf);
                e.SetOpt(CURLoption.CURLOPT_URL, uriAddr);
                bool result = false;
                CURLcode r = e.Perform();
                // Only CURLE_OK counts as success; any other libcurl code returns false.
                if (r == CURLcode.CURLE_OK)
                {
                    result = true;
                }
                e.Cleanup();
                Curl.GlobalCleanup();
                return result;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #region 私有函数
        public virtual int OnWriteDataUpload(byte[] buf, int size, int nmemb, object extraData)
        {
            // The Decoder holds back the trailing bytes of a character that a chunk cuts short.
            // For example, if "中" (E4 B8 AD) arrives as E4 B8 and then AD, the first call yields
            // no chars and the second yields the whole character.
            char[] chars = new char[_replyDecoder.GetCharCount(buf, 0, buf.Length)];
            _replyDecoder.GetChars(buf, 0, buf.Length, chars, 0);
            this.ReturnJson += new string(chars);
            // Returning size*nmemb tells libcurl that every byte was taken. Any other count makes
            // it abort the transfer.
            return (size * nmemb);
        }

        public virtual int OnWriteDataDownload(byte[] buf, int size, int nmemb, object extraData)
        {
           // Each chunk is appended to the file FileDownload started afresh.
           using (var fs=new System.IO.FileStream(_savePath,System.IO.FileMode.Append))
            {
                // The file is opened and closed for each chunk, so no handle stays open between
                // callbacks or after Perform.
                fs.Write(buf, 0, buf.Length);
            }
            return (size * nmemb);
        }

        public virtual int OnReadData(byte[] buf, int size, int nmemb, object extraData)
        {
            FileStream f = (FileStream)extraData;
            // Read returns 0 at end of file, and that tells libcurl the upload body is complete.
            return f.Read(buf, 0, size * nmemb);
        }

        public virtual void OnDebug(CURLINFOTYPE infoType, string msg, object extraData)
        {
        }

        /// <summary>
        /// Returning 0 lets the transfer go on; a nonzero return would make libcurl abort it.
        /// </summary>
        public virtual int OnProgress(object extraData, double dlTotal, double dlNow, double ulTotal, double ulNow)            //下载进度
        {
            Console.WriteLine("Progress: {0} {1} {2} {3}",
                dlTotal, dlNow, ulTotal, ulNow);
            return 0;
        }

        #endregion
        #endregion
    }
}
