/*
 * Two WebClient subclasses that set the timeout of each request by overriding GetWebRequest.
 */
using System;
using System.Net;

namespace TelveVo
{
    public class ExtendedWebClient : WebClient
    {
        public int Timeout { get; set; }
        public bool AllowWriteStreamBuffering { get; set; }

        public ExtendedWebClient()
        {
            // 100000 ms is 100 seconds. AllowWriteStreamBuffering stays false unless it is set.
            this.Timeout = 100000;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request != null)
            {
                request.Timeout = this.Timeout;

                // The buffering flag is copied only onto HTTP requests, because only
                // HttpWebRequest has it.
                if (request is HttpWebRequest)
                {
                    ((HttpWebRequest)request).AllowWriteStreamBuffering = this.AllowWriteStreamBuffering;
                }
            }

            return request;
        }
    }

    /// <summary>
    /// Gives HTTP requests a fixed 1,000,000 ms timeout, about 16.7 minutes. Other request types
    /// keep their default.
    /// </summary>
    public class MyWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request is HttpWebRequest)
            {
                ((HttpWebRequest)request).Timeout = 1000000;
            }
            return request;
        }
    }
}
