/*
 * Performs one asynchronous HTTP POST with a form-encoded body and exposes its state through
 * properties that the owner polls. The constructor starts the request. The request-stream callback
 * writes the UTF-8 body and then asks for the response, and the response callback reads the whole
 * reply into text. Every path, including failures, ends by setting isDone, and failures also
 * record an error message. Dispose resets the object so its owner can tell that a finished request
 * has been handled.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Text;

namespace Net {
/// <summary>
/// WWW data request. request string send = string
/// - Request : "json=Encoded String"
/// </summary>
    public class WWWRequest : IDisposable {
        HttpWebRequest request_ = null;
        bool is_done_ = false;
        string error_ = string.Empty;
        string url_ = string.Empty;
        string input_buffer_ = string.Empty;
        string output_buffer_ = string.Empty;

        /// <summary>
        /// Any exception raised while creating or starting the request is stored as the error, and
        /// the request is marked done right away.
        /// </summary>
        public WWWRequest(string url, string buffer) {
            try {
                url_ = url;
                
                request_ = System.Net.WebRequest.Create(url_) as HttpWebRequest;
                request_.ContentType = "application/x-www-form-urlencoded";
                request_.Method = "POST";
                
                input_buffer_ = buffer;
                
                // The object passes itself as the async state, and both callbacks read the request
                // and flags through it.
                request_.BeginGetRequestStream(new AsyncCallback(OnRequestStream), this);
            }
            catch (Exception ex) {
                error_ = ex.Message;
                is_done_ = true;
            }
        }
        
        public bool    isDone { get { return is_done_; } }
        public string  error { get { return error_; } }
        public string   url { get { return url_; } }
        public string   text { get { return output_buffer_; } }
        /// <summary>
        /// Dispose clears request_ and error_, and that is how callers tell a handled request apart.
        /// </summary>
        public bool     isDispose { get { return null == request_ && string.IsNullOrEmpty(error_); } }
        ~WWWRequest() {}
        
        private void OnRequestStream(IAsyncResult async_result) {
            WWWRequest state = (WWWRequest)async_result.AsyncState;
            
            try {
                Stream stream = state.request_.EndGetRequestStream(async_result);
                
                byte[] buffer = Encoding.UTF8.GetBytes(input_buffer_);
                stream.Write(buffer, 0, buffer.Length);
                
                stream.Close();
                
                // The response is requested only after the body has been written and the request
                // stream closed.
                state.request_.BeginGetResponse(new AsyncCallback(OnResponse), state);
            }
            catch (Exception ex) {
                error_ = ex.Message;
                state.is_done_ = true;
            }
        }
        private void OnResponse(IAsyncResult async_result) {
            WWWRequest state = (WWWRequest)async_result.AsyncState;
            
            try {
                using (HttpWebResponse response = (HttpWebResponse)state.request_.EndGetResponse(async_result)) {
                    using (Stream stream = response.GetResponseStream()) {
                        using (StreamReader streamReader = new StreamReader(stream)) {
                            // StreamReader detects the encoding from a byte order mark and
                            // otherwise reads the reply as UTF-8.
                            output_buffer_ = streamReader.ReadToEnd();
                        }
                    }
                }
                
                // The done flag is set only after the reply text has been stored.
                state.is_done_ = true;
            }
            catch (Exception ex) {
                // For an HTTP error status, EndGetResponse throws WebException, and its response
                // is closed here to release the connection.
                error_ = ex.Message;
                WebException web_ex = ex as WebException;
                if (null != web_ex && null != web_ex.Response) {
                    web_ex.Response.Close();
                }
                state.is_done_ = true;
            }
        }
        
        /// <summary>
        /// Clearing the request, the error and the done flag makes isDone false and isDispose true
        /// afterwards. An attempt that is still in flight is not cancelled.
        /// </summary>
        public void Dispose() {
            request_ = null;
            is_done_ = false;
            
            error_ = string.Empty;
            url_ = string.Empty;
            
            input_buffer_ = string.Empty;
            output_buffer_ = string.Empty;
        }
        
        
    }
}
