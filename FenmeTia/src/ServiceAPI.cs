using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace FenmeTia
{
    /// <summary>
    /// 下载状态
    /// </summary>
    public enum DownloadFileState
    {
        ERROR,
        START,
        DOWNLOADING,
        END
    }

    /// <summary>
    /// 云盘文件信息
    /// </summary>
    public class SDTFileInfo
    {
        public int id;
        public string name;
        public string url;
        public string updateTime;
    }

    public static class ServerAPIFactory
    {
        public static ExecuteServerAPI CreateServerAPI()
        {
            return new ExecuteServerAPI();
        }
    }

    public static class JsonHelp
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// 文件下载服务
    /// </summary>
    public static class ServiceAPI
    {
        public delegate void DownloadFileHandler(DownloadFileState state, string info);

        /// <summary>
        /// 下载状态：START附文件字节数，DOWNLOADING附已收到的字节数，END附保存路径，ERROR附原因。
        /// 在发起下载的线程(界面线程)上触发
        /// </summary>
        public static event DownloadFileHandler DownloadFileEvent;

        /// <summary>
        /// 异步下载，状态经DownloadFileEven通知
        /// </summary>
        public static void DownloadFile(string url, string savePath)
        {
            var context = SynchronizationContext.Current;
            new Thread(() => Download(url, savePath, (state, info) =>
            {
                if (context != null)
                    context.Post(_ => DownloadFileEvent?.Invoke(state, info), null);
                else
                    DownloadFileEvent?.Invoke(state, info);
            }))
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// 同步下载，进度显示在进度条和标签上(可为null)。失败时不留下文件
        /// </summary>
        public static void DownloadFile(string url, string savePath, ProgressBar prog, Label label)
        {
            Download(url, savePath, (state, info) =>
            {
                if (state == DownloadFileState.START && prog != null)
                {
                    prog.Maximum = Math.Max(1, int.Parse(info));
                    prog.Value = 0;
                }
                else if (state == DownloadFileState.DOWNLOADING && prog != null)
                    prog.Value = Math.Min(prog.Maximum, int.Parse(info));
                if (label != null)
                    label.Text = state == DownloadFileState.DOWNLOADING ? info : state.ToString();
            });
        }

        private static void Download(string url, string savePath, Action<DownloadFileState, string> report)
        {
            try
            {
                var head = (HttpWebRequest)WebRequest.Create(url);
                head.Method = "HEAD";
                head.Proxy = null;
                using (var response = head.GetResponse())
                    report(DownloadFileState.START, Math.Max(0, response.ContentLength).ToString());
                if (new Downloader(n => report(DownloadFileState.DOWNLOADING, n.ToString())).FileDownload(url, savePath))
                {
                    report(DownloadFileState.END, savePath);
                    return;
                }
                File.Delete(savePath);
                report(DownloadFileState.ERROR, url);
            }
            catch (Exception e)
            {
                report(DownloadFileState.ERROR, e.Message);
            }
        }

        /// <summary>
        /// 下载接口，每收到一段数据报告一次已收到的字节数
        /// </summary>
        private class Downloader : ExecuteServerAPI
        {
            private readonly Action<long> _progress;
            private long _received;

            public Downloader(Action<long> progress)
            {
                _progress = progress;
            }

            public override int OnWriteDataDownload(byte[] buf, int size, int nmemb, object extraData)
            {
                var handled = base.OnWriteDataDownload(buf, size, nmemb, extraData);
                _received += buf.Length;
                _progress(_received);
                return handled;
            }
        }
    }
}
