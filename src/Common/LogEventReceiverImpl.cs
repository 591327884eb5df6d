/*
 * Sends log reports to the game server through ServerRequestManager: shop purchases, successful
 * in-app purchases, logins and, on Android and iOS, assertion and exception log messages. Init
 * subscribes the handlers to the shop manager, IAPAgent.onSuccess and Unity's log callback, and
 * UnInit removes them; OnLogin is not subscribed here and runs only when called directly. Each
 * handler sends only while a session key is set, attaches the same account snapshot (user ID and
 * name, first-login value, selected avatar level, three currency balances, country and platform)
 * and ignores the reply. An exception while gathering data or sending is caught and discarded
 * inside the handler.
 */
namespace Common
{
    using Net;
    using Net.Packets;
    using System;
    using Utility;

    public class LogEventReceiverImpl : LogEventReceiver
    {
        /// <summary>
        /// Stack trace of the last log message handled while a session was open, kept so repeats
        /// can be skipped.
        /// </summary>
        private string last_stack_trace_ = string.Empty;

        public void Init()
        {
            // Log messages are forwarded only on Android and iPhone players; shop and IAP logging
            // is subscribed on every platform.
            if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer))
            {
                UnityEngine.Application.logMessageReceived += new UnityEngine.Application.LogCallback(this.OnExceptionReport);
            }
            AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup += new ShopInfoManagerImpl.OnBuyShopItemInGroup(this.OnBuyShopItem);
            MonoSingleton<IAPAgent>.instance.onSuccess += new IAPAgent.OnSuccess(this.OnSuccessIap);
        }

        public void OnBuyShopItem(ShopInfoGroup group, ShopInfo info)
        {
            try
            {
                // A session key of 0 means no server session, so nothing is sent and the purchase
                // goes unlogged.
                if (MonoSingleton<ServerRequestManager>.instance.sessionKey != 0L)
                {
                    MonoSingleton<ServerRequestManager>.instance.SendShopLogReq(
                        MonoSingleton<AccountInfoManager>.instance.userID,
                        info.shopID,
                        MonoSingleton<AccountInfoManager>.instance.userName,
                        MonoSingleton<AccountInfoManager>.instance.firstLogin,
                        AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level,
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin),
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.RedCash),
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.BlueCash),
                        MonoSingleton<AccountInfoManager>.instance.geoIP.country,
                        UnityEngine.Application.platform.ToString(),
                        delegate (ShopLogAck ack) {
                        });
                }
            }
            catch (Exception exception)
            {
            }
        }

        public void OnExceptionReport(string log_string, string stack_trace, UnityEngine.LogType type)
        {
            try
            {
                if (MonoSingleton<ServerRequestManager>.instance.sessionKey != 0L)
                {
                    // Back-to-back messages with the same stack trace produce at most one report.
                    // The trace is recorded before the type check, so a warning with a given trace
                    // also suppresses an exception report with that same trace right after it.
                    if (this.last_stack_trace_ != stack_trace)
                    {
                        this.last_stack_trace_ = stack_trace;
                        // Only Assert and Exception entries are sent; Error, Warning and Log
                        // entries are not.
                        if ((type == UnityEngine.LogType.Assert) || (type == UnityEngine.LogType.Exception))
                        {
                            MonoSingleton<ServerRequestManager>.instance.SendCrashDumpLogReq(
                                MonoSingleton<AccountInfoManager>.instance.userID,
                                UnityEngine.Application.version,
                                type.ToString(),
                                log_string,
                                stack_trace,
                                MonoSingleton<AccountInfoManager>.instance.userName,
                                MonoSingleton<AccountInfoManager>.instance.firstLogin,
                                AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level,
                                AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin),
                                AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.RedCash),
                                AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.BlueCash),
                                MonoSingleton<AccountInfoManager>.instance.geoIP.country,
                                UnityEngine.Application.platform.ToString(),
                                delegate (CrashDumpLogAck ack) {
                                });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
            }
        }

        public void OnLogin()
        {
            try
            {
                if (MonoSingleton<ServerRequestManager>.instance.sessionKey != 0L)
                {
                    MonoSingleton<ServerRequestManager>.instance.SendUserLoginLogReq(
                        MonoSingleton<AccountInfoManager>.instance.userID,
                        MonoSingleton<AccountInfoManager>.instance.userName,
                        MonoSingleton<AccountInfoManager>.instance.firstLogin,
                        AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level,
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin),
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.RedCash),
                        AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.BlueCash),
                        MonoSingleton<AccountInfoManager>.instance.geoIP.country,
                        UnityEngine.Application.platform.ToString(),
                        delegate (UserLoginLogAck ack) {
                        });
                }
            }
            catch (Exception exception)
            {
            }
        }

        public void OnSuccessIap(IAPReceiptData receipt_data)
        {
            try
            {
                if (MonoSingleton<ServerRequestManager>.instance.sessionKey != 0L)
                {
                    // A null receipt, which IAPAgent passes on when the product ID was empty, is
                    // skipped.
                    if (receipt_data != null)
                    {
                        // The price comes from the receipt's shop table row; when no row matches,
                        // shopTableData is null, the exception is caught below and no billing log
                        // goes out. The billing count comes from the record manager, and ToString
                        // sends the receipt's JSON form.
                        MonoSingleton<ServerRequestManager>.instance.SendBillingLogReq(
                            MonoSingleton<AccountInfoManager>.instance.userID,
                            receipt_data.storeProductID,
                            receipt_data.shopTableData.price,
                            receipt_data.store,
                            AccountInfo<RecordInfoManager>.instance.GetRecordValueByRecordType(RecordType.BillingCount),
                            receipt_data.ToString(),
                            MonoSingleton<AccountInfoManager>.instance.userName,
                            MonoSingleton<AccountInfoManager>.instance.firstLogin,
                            AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level,
                            AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin),
                            AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.RedCash),
                            AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.BlueCash),
                            MonoSingleton<AccountInfoManager>.instance.geoIP.country,
                            UnityEngine.Application.platform.ToString(),
                            delegate (BillingLogAck ack) {
                            });
                    }
                }
            }
            catch (Exception exception)
            {
            }
        }

        public void UnInit()
        {
            // Each unsubscribe is skipped when its manager reports IsInvalid, so that instance is
            // not touched.
            if (!AccountInfo<ShopInfoManager>.IsInvalid)
            {
                AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup -= new ShopInfoManagerImpl.OnBuyShopItemInGroup(this.OnBuyShopItem);
            }
            if (!MonoSingleton<IAPAgent>.IsInvalid)
            {
                MonoSingleton<IAPAgent>.instance.onSuccess -= new IAPAgent.OnSuccess(this.OnSuccessIap);
            }
            // Removal is harmless when Init skipped this subscription on non-mobile platforms,
            // since removing a handler that is not subscribed leaves the event as it is.
            UnityEngine.Application.logMessageReceived -= new UnityEngine.Application.LogCallback(this.OnExceptionReport);
            // Cleared so that, after a later Init, the first message is never taken as a repeat of
            // one from before.
            this.last_stack_trace_ = string.Empty;
        }
    }
}
