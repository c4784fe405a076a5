// Stand-in for the Tapjoy SDK (TapjoyUnity): connects at start, placements load and become ready, ShowContent plays a 3-second video; currency calls answer, and only a test's AwardCurrency gives the user coins.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action OnVideoStart;
        public static event Action<string> OnVideoError;
        public static event Action OnVideoComplete;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;
        public static event Action<string, int> OnSpendCurrencyResponse;
        public static event Action<string> OnSpendCurrencyResponseFailure;
        public static event Action<string, int> OnEarnedCurrency;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string> OnAwardCurrencyResponseFailure;
        static int balance;

        /// <summary>
        /// The connection starts when the class is first touched and always succeeds through a
        /// zero-delay callback; OnConnectFailure is never raised.
        /// </summary>
        static Tapjoy()
        {
            StandIn.Engine.Later(0, () =>
            {
                Debug.Log("[Tapjoy] connected");
                if (OnConnectSuccess != null) OnConnectSuccess();
            });
        }

        public static void SetAppDataVersion(string version)
        {
            Debug.Log("[Tapjoy] app data version " + version);
        }

        public static void SetUserID(string id)
        {
            Debug.Log("[Tapjoy] user id " + id);
        }

        public static void SetUserLevel(int level)
        {
            Debug.Log("[Tapjoy] user level " + level);
        }

        public static void SetUserFriendCount(int count)
        {
            Debug.Log("[Tapjoy] user friend count " + count);
        }

        public static void SetUserCohortVariable(int index, string value)
        {
            Debug.Log("[Tapjoy] user cohort " + index + " = " + value);
        }

        /// <summary>
        /// The balance lives in memory, starts at zero and is always named coins, and
        /// OnEarnedCurrency is never raised when it grows.
        /// </summary>
        public static void GetCurrencyBalance()
        {
            StandIn.Engine.Later(0.5f, () =>
            {
                if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse("coins", balance);
            });
        }

        public static void SpendCurrency(int amount)
        {
            StandIn.Engine.Later(0.5f, () =>
            {
                if (amount > balance)
                {
                    if (OnSpendCurrencyResponseFailure != null) OnSpendCurrencyResponseFailure("Balance too low");
                    return;
                }
                balance -= amount;
                Debug.Log("[Tapjoy] spent " + amount + " coins, balance " + balance);
                if (OnSpendCurrencyResponse != null) OnSpendCurrencyResponse("coins", balance);
            });
        }

        // For tests: currency the user earned on the device (an offer completed); the next balance request answers it.
        public static void AwardCurrency(int amount)
        {
            balance += amount;
            Debug.Log("[Tapjoy] awarded " + amount + " coins, balance " + balance);
            if (OnAwardCurrencyResponse != null) OnAwardCurrencyResponse("coins", balance);
        }

        internal static void PlayVideo(TJPlacement placement)
        {
            if (OnVideoStart != null) OnVideoStart();
            StandIn.Engine.Later(3, () =>
            {
                Debug.Log("[Tapjoy] video complete " + placement.GetName());
                if (OnVideoComplete != null) OnVideoComplete();
                placement.Dismiss();
            });
        }
    }

    public class TJActionRequest
    {
        public string requestID;

        public void Completed()
        {
            Debug.Log("[Tapjoy] action request completed " + requestID);
        }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
        public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;
        readonly string name;
        bool available, ready;

        TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            return new TJPlacement(name);
        }

        public string GetName()
        {
            return name;
        }

        public bool IsContentAvailable()
        {
            return available;
        }

        public bool IsContentReady()
        {
            return ready;
        }

        /// <summary>
        /// Every request succeeds and the content becomes ready a second later; OnRequestFailure,
        /// OnPurchaseRequest and OnRewardRequest are never raised.
        /// </summary>
        public void RequestContent()
        {
            Debug.Log("[Tapjoy] request " + name);
            StandIn.Engine.Later(1, () =>
            {
                available = true;
                if (OnRequestSuccess != null) OnRequestSuccess(this);
                ready = true;
                Debug.Log("[Tapjoy] ready " + name);
                if (OnContentReady != null) OnContentReady(this);
            });
        }

        public void ShowContent()
        {
            if (!ready)
            {
                Debug.Log("[Tapjoy] content not ready " + name);
                return;
            }
            available = ready = false;
            Debug.Log("[Tapjoy] show " + name);
            if (OnContentShow != null) OnContentShow(this);
            Tapjoy.PlayVideo(this);
        }

        internal void Dismiss()
        {
            Debug.Log("[Tapjoy] dismissed " + name);
            if (OnContentDismiss != null) OnContentDismiss(this);
        }
    }
}
