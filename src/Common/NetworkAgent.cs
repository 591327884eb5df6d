/*
 * Keeps the game's connection to the server as a singleton. AutoLogin runs a chain of coroutines
 * that authenticate through the social platform or as a guest, open a session, merge server and
 * local user data, hand out pending rewards and stored purchase receipts, and save the result. A
 * listener is told of each step and can hold it or abort it. Once that chain finishes, the agent
 * counts as connected, and the public Send methods forward requests through ServerRequestManager,
 * sending error acks through one shared handler. Init must come before AutoLogin; UnInit or
 * ResetSingleton tears everything down, and pausing or quitting uploads user data.
 */
using UnityEngine;
using Common.UI;
using Net;
using Net.Packets;

namespace Common
{
    // =============================================
    // [s] NetworkAgent
    // =============================================
    public class NetworkAgent : Utility.MonoSingleton<NetworkAgent>
    {
        /// <summary>
        /// Subscribers receive the error type when server contact fails or a session expires. While
        /// at least one is attached, ProcessErrorRequest and the resume check leave the scene
        /// change or quit to them.
        /// </summary>
        public delegate void OnServerError(ServerErrorType error_type);
        /// <summary>
        /// Handlers are combined into the private on_server_error_ field, which UnInit sets to
        /// null, dropping every subscriber at once.
        /// </summary>
        public event OnServerError onServerError
        {
            add                 { on_server_error_ = System.Delegate.Combine(on_server_error_, value) as OnServerError; }
            remove              { on_server_error_ = System.Delegate.Remove(on_server_error_, value) as OnServerError; }
        }

        /// <summary>
        /// Steps of the login chain, in the order DoAutoLogin runs them, passed to the listener's
        /// OnChangedState, IsStayState and OnFailed.
        /// </summary>
        public enum StateType
        {
            SocialInit          = 0,
            SocialAuth          = 1,
            ConnectAuth_Android = 2,
            ConnectAuth_IOS     = 3,
            ConnectAuth_Guest   = 4,
            MakeSessionKey      = 5,
            AccountLogin        = 6,
            DownloadRewardData  = 7,
            DisposeReceiptData  = 8,
            SaveUserData        = 9,
        }

        #region API
        public bool                                 isInited            { get { return is_inited_; } }
        public bool                                 isConnected         { get { return is_conneted_; } }
        /// <summary>
        /// True from the moment a resume starts renewing the session key until that request's ack
        /// arrives.
        /// </summary>
        public bool                                 waitTimeSync        { get { return wait_time_sync_; } }

        /// <summary>
        /// Marks the agent initialised and starts the log receiver and request manager; it does not
        /// connect, which only a completed AutoLogin does.
        /// </summary>
        public void Init()
        {
            this.is_inited_ = true;

            this.log_event_receiver_.Init();
            ServerRequestManager.instance.Init();
        }
        /// <summary>
        /// Reverses Init in the opposite order, then stops every coroutine on this object,
        /// including a running login chain and the periodic server check, and drops all error
        /// subscribers.
        /// </summary>
        public void UnInit()
        {
            ServerRequestManager.instance.UnInit();
            this.log_event_receiver_.UnInit();

            StopAllCoroutines();

            on_server_error_ = null;
            this.is_conneted_ = false;
            this.is_inited_   = false;
        }
        /// <summary>
        /// Passes a frame tick to ServerRequestManager; this class defines no Update, so the tick
        /// comes only from whoever calls this.
        /// </summary>
        public void MoveFrame()
        {
            ServerRequestManager.instance.MoveFrame();
        }
        /// <summary>
        /// Unlike UnInit, leaves is_inited_, the error subscribers and the coroutines in place, so
        /// the periodic server check keeps running.
        /// </summary>
        public void Disconnect()
        {
            ServerRequestManager.instance.UnInit();
            this.is_conneted_ = false;
        }

        /// <summary>
        /// Like the other Send methods, when not connected it saves account data locally, raises
        /// FailedCommunication to subscribers and returns without ever calling on_result. On a
        /// successful ack each reward the server sent becomes a Mail reward and is mailed; entries
        /// for which no RewardInfo is created are skipped. on_result gets the ack on both success
        /// and failure.
        /// </summary>
        public void SendDownloadRewardDataReq(System.Action<DownloadRewardDataAck> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }

            int    user_id = AccountInfoManager.instance.userID;

            ServerRequestManager.instance.SendDownloadRewardDataReq(user_id, (ack) =>
            {
                // Runs first, so a restart or critical error has already disconnected and notified
                // before the reward loop and on_result see the ack.
                ProcessErrorRequest(ack);

                if (ack.errorType == ServerErrorType.None)
                {
                    foreach (var temp in ack.rewardList)
                    {
                        RewardInfo reward_info = AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewarData(RewardType.Mail, temp);
                        if (reward_info != null)
                            AccountInfo<RewardInfoManager>.instance.SendMailByRewardUID(reward_info.uniqueID);
                    }
                }

                if (on_result != null)
                    on_result(ack);
            });
        }
        /// <summary>
        /// Asks for the first 99 entries of a ranking starting at index 0, loads them into
        /// RankingManager and records the player's own place.
        /// </summary>
        public void SendDownloadRankingListReq(RankingType ranking_type, System.Action<DownloadRankingListAck> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }

            int    user_id     = AccountInfoManager.instance.userID;
            string user_name   = AccountInfoManager.instance.userName;
            int    start_index = 0;
            int    max_count   = 99;

            ServerRequestManager.instance.SendDownloadRankingListReq((int)ranking_type, user_id, user_name, start_index, max_count, (ack) =>
            {
                ProcessErrorRequest(ack);

                if (ack.errorType == ServerErrorType.None)
                {
                    RankingManager.instance.LoadFromServerData(ranking_type, ack);

                    // The server's rank is zero-based and negative when the player is unranked: an
                    // ack.ranking of 0 is stored as rank 1, while -1 leaves the stored ranking
                    // info untouched.
                    if (0 <= ack.ranking)
                        AccountInfo<RankingInfoManager>.instance.UpdateRankingInfo(ranking_type, (ack.ranking + 1), ack.score);
                }

                if (on_result != null)
                    on_result(ack);
            });
        }
        /// <summary>
        /// Submits a score for the player. Without a user name no request is made and on_result
        /// receives null, so callers must handle a null ack; this check runs only after the
        /// connection check.
        /// </summary>
        public void SendUpdateRankingScoreReq(RankingType ranking_type, double score, System.Action<UpdateRankingScoreAck> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }
            if (string.IsNullOrEmpty(AccountInfoManager.instance.userName))
            {
                if (on_result != null)
                    on_result(null);

                return;
            }

            int    user_id = AccountInfoManager.instance.userID;
            string user_name = AccountInfoManager.instance.userName;

            ServerRequestManager.instance.SendUpdateRankingScoreReq((int)ranking_type, user_id, user_name, score, (ack) =>
            {
                ProcessErrorRequest(ack);

                if (ack.errorType == ServerErrorType.None)
                {
                    // The local ranking list is updated with the score that was sent, not with
                    // ack.score.
                    RankingManager.instance.UpdateRankScore(ranking_type, user_id, score);

                    if (0 <= ack.rank)
                        AccountInfo<RankingInfoManager>.instance.UpdateRankingInfo(ranking_type, (ack.rank + 1), ack.score);
                }

                if (on_result != null)
                    on_result(ack);
            });
        }
        /// <summary>
        /// Sends the account serialised to JSON, passing remove_session_key through;
        /// OnApplicationQuit and OnApplicationPause set it to true. An empty serialisation skips
        /// the request and passes null to on_result.
        /// </summary>
        public void SendSaveUserDataReq(bool remove_session_key, System.Action<SaveUserDataAck> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }

            int    user_id   = AccountInfoManager.instance.userID;
            string user_data = AccountInfoManager.instance.SaveToJsonText();

            if (string.IsNullOrEmpty(user_data))
            {
                if (on_result != null)
                    on_result(null);

                return;
            }

            ServerRequestManager.instance.SendSaveUserDataReq(user_id, user_data, remove_session_key, (ack) =>
            {
                ProcessErrorRequest(ack);

                if (on_result != null)
                    on_result(ack);
            });
        }
        /// <summary>
        /// Links a Google ID to the current user; apart from the shared error handling, the ack is
        /// only handed to on_result.
        /// </summary>
        public void SendLinkGooglePlusIDReq(string google_id, System.Action<LinkGooglePlayIDAck> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }

            int    user_id = AccountInfoManager.instance.userID;

            ServerRequestManager.instance.SendLinkGooglePlusIDReq(user_id, google_id, (ack) =>
            {
                ProcessErrorRequest(ack);

                if (on_result != null)
                    on_result(ack);
            });
        }
        /// <summary>
        /// Redeems a coupon. On success each reward is granted at once with
        /// SendMailIfCantCreateItem and the returned RewardInfo values are collected. On error the
        /// list stays empty but is still passed to on_result along with the ack.
        /// </summary>
        public void SendCouponRewardReq(string coupon_id, System.Action<CouponRewardAck, System.Collections.Generic.List<RewardInfo>> on_result)
        {
            if (is_conneted_ == false)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (on_server_error_ != null)
                    on_server_error_(ServerErrorType.FailedCommunication);

                return;
            }

            int    user_id = AccountInfoManager.instance.userID;

            ServerRequestManager.instance.SendCouponRewardReq(user_id, coupon_id, (ack) =>
            {
                ProcessErrorRequest(ack);

                var info_list = new System.Collections.Generic.List<RewardInfo>();

                if (ack.errorType == ServerErrorType.None)
                {
                    foreach (var temp in ack.rewardList)
                        info_list.Add(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardData(RewardType.UseCoupon, temp, GainRewardOption.SendMailIfCantCreateItem));
                }

                if (on_result != null)
                    on_result(ack, info_list);
            });
        }
        #endregion
        #region 내부 로직
        /// <summary>
        /// Starts the login chain; a null listener makes this a no-op, since every step reports to
        /// it.
        /// </summary>
        public void AutoLogin(NetworkAgentEventListener listener)
        {
            if (listener == null)
                return;

            StartCoroutine(DoAutoLogin(listener));
        }
        /// <summary>
        /// Runs each step to completion before the next. A step whose listener aborts in OnFailed
        /// calls StopAllCoroutines, which also ends this chain. The connected flag, OnLogin, the
        /// server check and OnSuccess below are therefore reached only when every step got past its
        /// failure handling.
        /// </summary>
        private System.Collections.IEnumerator DoAutoLogin(NetworkAgentEventListener listener)
        {
            yield return StartCoroutine(DoSocialInit(listener));
            yield return StartCoroutine(DoSocialAuth(listener));
            yield return StartCoroutine(DoConnectAuth_Android(listener));

            // Guest auth runs only when no social login remains after the Android step, which logs
            // out a social session that has no user ID.
            if ((SocialManager.instance.isLogin == false))
                yield return StartCoroutine(DoConnectAuth_Guest(listener));

            yield return StartCoroutine(DoMakeSessionKey(listener));
            yield return StartCoroutine(DoAccountLogin(listener));
            yield return StartCoroutine(DoDownloadRewardData(listener));
            yield return StartCoroutine(DoDisposeReceiptData(listener));
            yield return StartCoroutine(DoSaveUserData(listener));

            // Set only here, so the Send methods and the pause and quit saving stay inactive until
            // the whole chain has run.
            this.is_conneted_ = true;
            this.log_event_receiver_.OnLogin();

            StartCoroutine(DoCheckServerState());

            listener.OnSuccess();

            yield return null;
        }

        /// <summary>
        /// Every waiting step follows the same pattern: announce the state, start a request whose
        /// callback clears wait, then yield each frame until the callback has fired and the
        /// listener no longer asks to stay in that state. The social init result is ignored.
        /// </summary>
        private System.Collections.IEnumerator DoSocialInit(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.SocialInit);

            bool wait = true;
            SocialManager.instance.Init((success) =>
            {
                wait = false;
            });

            while (wait || listener.IsStayState(StateType.SocialInit))
                yield return null;
        }
        private System.Collections.IEnumerator DoSocialAuth(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.SocialAuth);

            bool wait = true;
            // Any non-empty guestID skips the social login, and so does a social session that is
            // already open; in both cases the step ends at once unless the listener holds it.
            if (System.String.Empty == AccountInfoManager.instance.guestID)
            {
                // 한번도 로그인한 적이 없었다면, 소셜 로그인을 진행한다. (강제로 로그인 창 노출)
                if ((SocialManager.instance.isLogin == false))
                {
                    SocialManager.instance.Login((success) =>
                    {
                        wait = false;
                    });
                }
                else
                {
                    wait = false;
                }
            }
            else
            {
                wait = false;
            }

            while (wait || listener.IsStayState(StateType.SocialAuth))
                yield return null;
        }
        /// <summary>
        /// Authenticates with the server using the social user ID and the app version. On a failed
        /// ack, a non-empty blockTime is parsed into the account. If OnFailed returns true, every
        /// coroutine stops; otherwise the IDs and geoIP from the ack are still stored and the chain
        /// continues.
        /// </summary>
        private System.Collections.IEnumerator DoConnectAuth_Android(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.ConnectAuth_Android);

            bool wait = true;
            if (SocialManager.instance.isLogin == true)
            {
                if (!string.IsNullOrEmpty(SocialManager.instance.userID))
                {
                    ServerRequestManager.instance.SendGooglePlayAuthReq(SocialManager.instance.userID, UnityEngine.Application.version, (ack) =>
                    {
                        // Cleared before anything else, so the step's waiting loop can end
                        // whichever path the callback takes.
                        wait = false;

                        if (ack.errorType != ServerErrorType.None)
                        {
                            if (!string.IsNullOrEmpty(ack.blockTime))
                            {
                                AccountInfoManager.instance.blockTime = System.DateTime.Parse(ack.blockTime);
                            }

                            if (listener.OnFailed(StateType.ConnectAuth_Android, ack.errorType))
                            {
                                StopAllCoroutines();
                                return;
                            }
                        }

                        AccountInfoManager.instance.guestID = ack.guestID;
                        AccountInfoManager.instance.userID = ack.userID;
                        AccountInfoManager.instance.geoIP = ack.geoip;
                    });
                }
                else
                {
                    // 구글 서버에 계정 정보가 존재하지 않음으로 로그아웃
                    SocialManager.instance.Logout((success) =>
                    {
                    });

                    wait = false;
                }
            }
            else
            {
                wait = false;
            }

            while (wait || listener.IsStayState(StateType.ConnectAuth_Android))
                yield return null;
        }
        /// <summary>
        /// Same flow as the Android step, but authenticates through the Game Center request.
        /// </summary>
        private System.Collections.IEnumerator DoConnectAuth_IOS(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.ConnectAuth_IOS);

            bool wait = true;
            if (SocialManager.instance.isLogin == true)
            {
                if (!string.IsNullOrEmpty(SocialManager.instance.userID))
                {
                    ServerRequestManager.instance.SendGameCenterAuthReq(SocialManager.instance.userID, UnityEngine.Application.version, (ack) =>
                    {
                        wait = false;

                        if (ack.errorType != ServerErrorType.None)
                        {
                            if (!string.IsNullOrEmpty(ack.blockTime))
                            {
                                AccountInfoManager.instance.blockTime = System.DateTime.Parse(ack.blockTime);
                            }

                            if (listener.OnFailed(StateType.ConnectAuth_IOS, ack.errorType))
                            {
                                StopAllCoroutines();
                                return;
                            }
                        }

                        AccountInfoManager.instance.guestID = ack.guestID;
                        AccountInfoManager.instance.userID = ack.userID;
                        AccountInfoManager.instance.geoIP = ack.geoip;
                    });
                }
                else
                {
                    // 게임 센터에 계정 정보가 존재하지 않음으로 로그아웃
                    SocialManager.instance.Logout((success) =>
                    {
                    });

                    wait = false;
                }
            }
            else
            {
                wait = false;
            }

            while (wait || listener.IsStayState(StateType.ConnectAuth_IOS))
                yield return null;
        }
        /// <summary>
        /// Sends whatever guestID is stored, then replaces it, the user ID and geoIP with the ack's
        /// values; failure handling matches the social auth steps.
        /// </summary>
        private System.Collections.IEnumerator DoConnectAuth_Guest(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.ConnectAuth_Guest);

            bool wait = true;
            ServerRequestManager.instance.SendGuestAuthReq(AccountInfoManager.instance.guestID, UnityEngine.Application.version, (ack) =>
            {
                wait = false;

                if (ack.errorType != ServerErrorType.None)
                {
                    if (!string.IsNullOrEmpty(ack.blockTime))
                    {
                        AccountInfoManager.instance.blockTime = System.DateTime.Parse(ack.blockTime);
                    }

                    if (listener.OnFailed(StateType.ConnectAuth_Guest, ack.errorType))
                    {
                        StopAllCoroutines();
                        return;
                    }
                }

                AccountInfoManager.instance.guestID = ack.guestID;
                AccountInfoManager.instance.userID = ack.userID;
                AccountInfoManager.instance.geoIP = ack.geoip;
            });

            while (wait || listener.IsStayState(StateType.ConnectAuth_Guest))
                yield return null;
        }
        /// <summary>
        /// Requests a session key for the user ID set by the auth step; the later steps start only
        /// after this one has been answered.
        /// </summary>
        private System.Collections.IEnumerator DoMakeSessionKey(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.MakeSessionKey);

            bool wait = true;
            ServerRequestManager.instance.SendMakeSessionKey(AccountInfoManager.instance.userID, (ack) =>
            {
                wait = false;

                if (ack.errorType != ServerErrorType.None)
                {
                    if (listener.OnFailed(StateType.MakeSessionKey, ack.errorType))
                    {
                        StopAllCoroutines();
                        return;
                    }
                }
            });

            while (wait || listener.IsStayState(StateType.MakeSessionKey))
                yield return null;
        }
        /// <summary>
        /// From this step on, an abort also asks the server to remove the session key made in the
        /// previous step before all coroutines stop.
        /// </summary>
        private System.Collections.IEnumerator DoAccountLogin(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.AccountLogin);

            bool wait = true;
            ServerRequestManager.instance.SendAccountLoginReq(AccountInfoManager.instance.userID, (ack) =>
            {
                wait = false;

                if (ack.errorType != ServerErrorType.None)
                {
                    if (listener.OnFailed(StateType.AccountLogin, ack.errorType))
                    {
                        ServerRequestManager.instance.SendRemoveSessionKeyReq(AccountInfoManager.instance.userID, null);
                        StopAllCoroutines();
                        return;
                    }
                }

                // Server data is loaded first and LoadFromLocalWhenLatest runs after it, so any
                // local data that call applies wins over the server copy. Both calls still run
                // when the listener lets a failure pass, using whatever userData the failed ack
                // holds.
                AccountInfoManager.instance.LoadFromJsonText(ack.userData);
                AccountInfoManager.instance.LoadFromLocalWhenLatest();
            });

            while (wait || listener.IsStayState(StateType.AccountLogin))
                yield return null;
        }
        /// <summary>
        /// Same reward mailing as SendDownloadRewardDataReq, but errors go to the listener instead
        /// of ProcessErrorRequest, and the loop also runs when a failure is let through.
        /// </summary>
        private System.Collections.IEnumerator DoDownloadRewardData(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.DownloadRewardData);

            bool wait = true;
            ServerRequestManager.instance.SendDownloadRewardDataReq(AccountInfoManager.instance.userID, (ack) =>
            {
                wait = false;

                if (ack.errorType != ServerErrorType.None)
                {
                    if (listener.OnFailed(StateType.DownloadRewardData, ack.errorType))
                    {
                        ServerRequestManager.instance.SendRemoveSessionKeyReq(AccountInfoManager.instance.userID, null);
                        StopAllCoroutines();
                        return;
                    }
                }

                foreach (var temp in ack.rewardList)
                {
                    RewardInfo reward_info = AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewarData(RewardType.Mail, temp);
                    if (reward_info != null)
                        AccountInfo<RewardInfoManager>.instance.SendMailByRewardUID(reward_info.uniqueID);
                }
            });

            while (wait || listener.IsStayState(StateType.DownloadRewardData))
                yield return null;
        }
        /// <summary>
        /// Turns each stored in-app purchase receipt into Shop rewards from its shop table entry
        /// and mails them, then completes all purchases at once. Receipts with no reward list are
        /// skipped but are still completed. Nothing happens when IAPAgent is not initialised. This
        /// step never waits, so the listener cannot hold it.
        /// </summary>
        public System.Collections.IEnumerator DoDisposeReceiptData(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.DisposeReceiptData);

            if (Utility.MonoSingleton<IAPAgent>.instance.isInited == true)
            {
                // The count is read again on every pass of the loop.
                for (int i = 0; i < IAPReceiptDataManagerImpl.instance.GetCountOfReceiptData(); ++i)
                {
                    IAPReceiptData receipt_data = IAPReceiptDataManagerImpl.instance.GetReceiptDataByIndex(i);

                    var reward_info_list = AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewardID(RewardType.Shop, 
                                                                                                              receipt_data.shopTableData.rewardID, 
                                                                                                              receipt_data.shopTableData.rewardCount);
                    if (reward_info_list == null)
                        continue;

                    foreach (var temp in reward_info_list)
                        AccountInfo<RewardInfoManager>.instance.SendMailByRewardUID(temp.uniqueID);
                }

                IAPReceiptDataManagerImpl.instance.CompletePurchaseAll();
            }

            yield break;
        }
        /// <summary>
        /// Uploads the freshly merged account data; if it serialises to nothing, the step ends
        /// without a request. On an abort the data is first saved locally, then session key removal
        /// is sent and every coroutine stops.
        /// </summary>
        public System.Collections.IEnumerator DoSaveUserData(NetworkAgentEventListener listener)
        {
            listener.OnChangedState(StateType.SaveUserData);

            bool   wait      = true;
            string user_data = AccountInfoManager.instance.SaveToJsonText();

            if (string.IsNullOrEmpty(user_data) == false)
            {
                ServerRequestManager.instance.SendSaveUserDataReq(AccountInfoManager.instance.userID, user_data, false, (ack) =>
                {
                    wait = false;

                    if (ack.errorType != ServerErrorType.None)
                    {
                        if (listener.OnFailed(StateType.SaveUserData, ack.errorType))
                        {
                            AccountInfoManager.instance.SaveToLocal();

                            ServerRequestManager.instance.SendRemoveSessionKeyReq(AccountInfoManager.instance.userID, null);
                            StopAllCoroutines();
                            return;
                        }
                    }
                });
            }
            else
            {
                wait = false;
            }

            while (wait || listener.IsStayState(StateType.SaveUserData))
                yield return null;
        }

        /// <summary>
        /// Every check_server_state_time_ seconds, sends a server-state request whose ack goes
        /// through ProcessErrorRequest. A restart or critical error there disconnects, but only
        /// StopAllCoroutines, as called in UnInit, ends this loop.
        /// </summary>
        private System.Collections.IEnumerator DoCheckServerState()
        {
            while (true)
            {
                yield return new WaitForSeconds(check_server_state_time_);

                ServerRequestManager.instance.SendCheckServerStateReq(AccountInfoManager.instance.userID, (ack) =>
                {
                    ProcessErrorRequest(ack);
                });
            }
        }

        /// <summary>
        /// Shared error path for acks outside the login chain. Any error saves account data
        /// locally. Restart and critical errors also request session key removal and disconnect.
        /// They then either notify subscribers or, with none attached, return to the CI scene for a
        /// restart error or quit for a critical one; the restart check comes first when both apply.
        /// </summary>
        private void ProcessErrorRequest(Ack ack)
        {
            if (ack.errorType != ServerErrorType.None)
            {
                AccountInfoManager.instance.SaveToLocal();

                if (ack.errorType.IsRestartError() == true ||
                    ack.errorType.IsCritialError() == true)
                {
                    ServerRequestManager.instance.SendRemoveSessionKeyReq(AccountInfoManager.instance.userID, null);
                    Disconnect();

                    if (on_server_error_ != null)
                        on_server_error_(ack.errorType);
                    else if (ack.errorType.IsRestartError() == true)
                        Utility.MonoSingleton<Utility.SceneManager>.instance.ChangeMainScene("CI", false);
                    else if (ack.errorType.IsCritialError() == true)
                        Application.Quit();
                }
            }
        }

        /// <summary>
        /// Only a connected agent uploads on quit, and it asks for the session key to be removed
        /// with the upload; the ack is ignored.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (is_conneted_ == false)
                return;

            // 게임 종료시 서버에 유저 데이터 저장
            SendSaveUserDataReq(true, (ack) => 
            {
            });
        }
        /// <summary>
        /// Pausing records the server time and uploads user data with session key removal. On
        /// resume, the time away is compared with a ten-minute limit: 9 minutes 59 seconds passes,
        /// while exactly 10 minutes does not. Past the limit, subscribers get
        /// FailedExpireSessionKey, or the CI scene loads when there are none, and no renewal is
        /// tried.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (is_conneted_ == false)
                return;

            if (pause == true)
            {
                // 게임 일시정지 시점 캡쳐
                pause_time_ = ServerDateTime.UtcNow;

                // 게임을 잠시 Pause 하면 서버에 유저 데이터 저장
                SendSaveUserDataReq(true, (ack) =>
                {
                });
            }
            else
            {
                // 너무 오랜시간동안 Pause 때는 Session Key 유효성에 문제 생김으로 레임 종료 유도
                System.TimeSpan spend_time = ServerDateTime.UtcNow - pause_time_;
                if (spend_time >= System.TimeSpan.FromMinutes(10))
                {
                    if (on_server_error_ != null)
                        on_server_error_(ServerErrorType.FailedExpireSessionKey);
                    else
                        Utility.MonoSingleton<Utility.SceneManager>.instance.ChangeMainScene("CI", false);

                    return;
                }

                // Session Key 가 만료되지 안도록 갱신 시도
                wait_time_sync_ = true;
                WaitRequestUI.Instance.Show(true);

                // The wait UI and wait_time_sync_ stay on until this ack arrives; both are cleared
                // after ProcessErrorRequest has handled it.
                ServerRequestManager.instance.SendResurrectSessionKey(AccountInfoManager.instance.userID, (ack) =>
                {
                    ProcessErrorRequest(ack);
                    WaitRequestUI.Instance.Show(false);
                    wait_time_sync_ = false;
                });
            }
        }

        /// <summary>
        /// Resetting the singleton fully uninitialises it, the same as calling UnInit.
        /// </summary>
        public override void ResetSingleton()
        {
            UnInit();
        }
        #endregion
        #region 멤버 변수
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OnServerError            on_server_error_ = null;

        private bool                     is_inited_ = false;
        /// <summary>
        /// Set only at the end of a full AutoLogin and cleared by Disconnect or UnInit; every Send
        /// method and the pause and quit handlers check it.
        /// </summary>
        private bool                     is_conneted_ = false;

        private float                    check_server_state_time_ = 120;  // 2분마다 서버 상태 체크

        private bool                     wait_time_sync_ = false;
        /// <summary>
        /// Starts at DateTime.MaxValue, so a resume with no recorded pause gives a negative span
        /// and never counts as expired.
        /// </summary>
        private System.DateTime          pause_time_ = System.DateTime.MaxValue;

        /// <summary>
        /// Created with the agent; Init and UnInit start and stop it, and a successful login calls
        /// its OnLogin.
        /// </summary>
        private LogEventReceiverImpl     log_event_receiver_ = new LogEventReceiverImpl();
        #endregion
    }
    // =============================================
    // [e] NetworkAgent
    // =============================================
}
