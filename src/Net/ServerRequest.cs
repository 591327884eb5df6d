/*
 * Sends one request object to a server as a signed form POST and turns the reply into an
 * acknowledgement delivered through a callback. Init stores the request and starts the first HTTP
 * attempt at once, and the owner must then call FrameMove repeatedly, typically once per frame, to
 * poll the attempts. A successful reply is parsed into an Ack. A failed attempt is replaced by a
 * new one until the attempt cap is reached. After that, a FailedCommunication Ack is reported and
 * isDone stays true.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

using System.Collections.Generic;
using LitJson;

using Net.Packets;

using Net;

namespace Net
{
    public class ServerRequest
    {
        /////////////////////////////////////////////////////////////////////////////////////////
        //	Field Members
        /////////////////////////////////////////////////////////////////////////////////////////
		protected readonly string IXRANO_SIGN_KEY = "SIGN_KEY_PLACEHOLDER";
		/// <summary>
		/// Caps the total number of attempts, the first included, because finished requests stay in
		/// the list. With 5, the fifth failure leaves Count at 5, which is not below the cap, so
		/// the request is reported as failed.
		/// </summary>
		protected readonly int MAX_REQUEST_COUNT = 5;
		
        public string server_url_ = string.Empty;
        
        protected List<WWWRequest> request_list_ = new List<WWWRequest>();
        
        protected Req req_ = null;
        /// <summary>
        /// Once set, FrameMove returns immediately, so the callback is reached at most once from
        /// the success path or the give-up path.
        /// </summary>
        protected bool is_done_ = false;
        protected Action<Ack> result_ = null;
        
        
        /////////////////////////////////////////////////////////////////////////////////////////
        //	Init / dest
        /////////////////////////////////////////////////////////////////////////////////////////
        public ServerRequest() {} 
        public ServerRequest(string server_url, Req req, Action<Ack> result) {
            this.Init(server_url, req, result);
        }
        ~ServerRequest() {}
        

        
        /////////////////////////////////////////////////////////////////////////////////////////
        //	Properties
        /////////////////////////////////////////////////////////////////////////////////////////
        public bool isDone { get { return is_done_; } }
        
     
     
        /////////////////////////////////////////////////////////////////////////////////////////
        //	Public Methods
        /////////////////////////////////////////////////////////////////////////////////////////
        public virtual void Init(string server_url, Req req, Action<Ack> result) {
            server_url_ = server_url;
            req_ = req;
            result_ = result;

			// WWWRequest begins its network I/O in its constructor, so the first attempt is
			// already in flight when Init returns.
			request_list_.Add(CreateRequest());
        }
        public virtual void Dispose() {
            server_url_ = string.Empty;
            request_list_.Clear();
            req_ = null;
            result_ = null;
        }

        public virtual void FrameMove() {
            if (is_done_) return;

            bool failed = false;
            foreach (var item in request_list_.ToArray()) {
                // Handled requests are disposed but never removed, so this test skips them while
                // they still count toward the attempt cap.
                if (item.isDone && !item.isDispose) {
                    if (string.IsNullOrEmpty(item.error)) {
                        is_done_ = true;
                        Ack ack = null;
                        // If the reply cannot be parsed, the callback gets a FailedCommunication
                        // Ack instead.
                        try {
                            ack = CreateAck(item.text);
                        }
                        catch (Exception) {
                            ack = req_.CreateAckInstance() as Ack;
                            if (ack != null) ack.errorType = ServerErrorType.FailedCommunication;
                        }
                        
                        if (ack != null && result_ != null) result_(ack);
                    }
                    else {
                        failed = true;
                    }
                    
                    // Disposing marks the attempt as handled, so later frames ignore it.
                    item.Dispose();
                }
            }

			// At most one new attempt is added per call, however many attempts failed in this
			// pass.
			if (failed) {
				if (MAX_REQUEST_COUNT > request_list_.Count) {
					request_list_.Add(CreateRequest());
				}
				else {
					is_done_ = true;
					
					Ack ack = req_.CreateAckInstance() as Ack;
					ack.errorType = ServerErrorType.FailedCommunication;
					if (ack != null && result_ != null) result_(ack);
				}
			}
        }
        
		protected virtual WWWRequest CreateRequest() {
			string json = string.Empty;
            string sign_key = string.Empty;
			JsonData json_data = req_.SaveToJsonData();	// 내부적으로 json_data = null일 수도 있긴하지만(FromLogin)
			// With no JSON data, both json and sign_key stay empty and the POST still goes out
			// with empty fields.
			if (json_data != null)
			{
				json = json_data.ToJson();
				// The signature is computed over the unescaped JSON text, before the form escaping
				// below.
				sign_key = MakeSignKey(json);
			}
			// The page path is appended to the server URL with no separator, so one of them must
			// supply the slash.
			return new WWWRequest(
				string.Format("{0}{1}", server_url_, req_.webPage),
				string.Format("json={0}&sign_key={1}", Uri.EscapeDataString(json), Uri.EscapeDataString(sign_key))
				);
			}
			
        /// <summary>
        /// A parse exception from JsonMapper is not caught here but in FrameMove. If the instance
        /// is not an Ack, the result is null and FrameMove skips the callback.
        /// </summary>
        protected virtual Ack CreateAck(string text) {
            Ack ack = req_.CreateAckInstance() as Ack;
            if (ack != null) {
                ack.LoadFromJsonData(JsonMapper.ToObject(text));
                return ack;
            }
            return null;
        }
        
		/// <summary>
		/// The signature is an HMAC-MD5 keyed with the ASCII bytes of the key, and ASCII encoding
		/// turns any non-ASCII character of the JSON into '?' before hashing. The 16-byte hash
		/// becomes 32 lowercase hex characters, with byte 0x0A written as "0a".
		/// </summary>
		protected string MakeSignKey(string json) {
			byte[] text_byte = null;
			
			using (HMACMD5 hmacMD5 = new HMACMD5(ASCIIEncoding.ASCII.GetBytes(IXRANO_SIGN_KEY))) {
				text_byte = hmacMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(json));
			}
			
			if (text_byte == null) {
				return string.Empty;
			}
			
			var builder = new StringBuilder();
			
			for (int i = 0; i < text_byte.Length; ++i) {
                builder.Append(text_byte[i].ToString("x2"));
            }
			
			return builder.ToString();
		}
    }

}
