// Stand-in for the Nex8 tracking SDK internals: JsonObject/JsonObjectArray build JSON text; the native tracker prints each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Nex8Tracking.Internal.Serialize
{
    public class JsonObject
    {
        static JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        void PutJson(string key, string json)
        {
            entries.RemoveAll(e => e.Key == key);
            entries.Add(new KeyValuePair<string, string>(key, json));
        }

        internal static string Quote(string s)
        {
            return JsonSerializer.Serialize(s, Options);
        }

        public void Put(string key, string value)
        {
            PutJson(key, Quote(value));
        }

        public void Put(string key, int value)
        {
            PutJson(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Put(string key, double value)
        {
            PutJson(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public void Put(string key, JsonObject value)
        {
            PutJson(key, value == null ? "null" : value.ToJsonString());
        }

        public void Put(string key, JsonObjectArray value)
        {
            PutJson(key, value == null ? "null" : value.ToJsonString());
        }

        public string ToJsonString()
        {
            return "{" + string.Join(",", entries.Select(e => Quote(e.Key) + ":" + e.Value)) + "}";
        }
    }

    public class JsonObjectArray
    {
        readonly List<JsonObject> items;

        public JsonObjectArray(List<JsonObject> items)
        {
            this.items = items;
        }

        public string ToJsonString()
        {
            return "[" + string.Join(",", items.Select(i => i.ToJsonString())) + "]";
        }
    }

    public class CustomParameter : JsonObject
    {
        public CustomParameter(string key, string value)
        {
            Put(key, value);
        }
    }
}

namespace Nex8Tracking.Internal.Native
{
    public interface ITracking
    {
        void InitializeTracker(string sdkKey);
        void SetTrackingMode(int mode);
        void OpenedApp();
        void OptOutTracking();
        void GetOptOutUrl(Action<string> callback);
        void StartSession();
        void EndSession();
        void DisplayedItems(string json);
        void AddedToShippingCart(string json);
        void BoughtItems(string json);
        void RegisteredMember(string json);
        void LoggedIn(string json);
        void PageView(string urlScheme);
        void SearchedItems(string keyWord);
        void CustomEvent(string eventKey, string json);
    }

    public static class TrackingInterfaceFactory
    {
        public static ITracking CreateTrackingInterface()
        {
            return new NativeTracking();
        }
    }

    class NativeTracking : ITracking
    {
        string sdkKey = "";

        static void Print(string method, string argument)
        {
            Debug.Log(("[Nex8] " + method + " " + argument).TrimEnd());
        }

        public void InitializeTracker(string sdkKey)
        {
            this.sdkKey = sdkKey ?? "";
            Print("InitializeTracker", Serialize.JsonObject.Quote(sdkKey));
        }

        public void SetTrackingMode(int mode)
        {
            Print("SetTrackingMode", mode.ToString());
        }

        public void OpenedApp()
        {
            Print("OpenedApp", "");
        }

        public void OptOutTracking()
        {
            Print("OptOutTracking", "");
        }

        public void StartSession()
        {
            Print("StartSession", "");
        }

        public void EndSession()
        {
            Print("EndSession", "");
        }

        public void DisplayedItems(string json)
        {
            Print("DisplayedItems", json);
        }

        public void AddedToShippingCart(string json)
        {
            Print("AddedToShippingCart", json);
        }

        public void BoughtItems(string json)
        {
            Print("BoughtItems", json);
        }

        public void RegisteredMember(string json)
        {
            Print("RegisteredMember", json);
        }

        public void LoggedIn(string json)
        {
            Print("LoggedIn", json);
        }

        public void PageView(string urlScheme)
        {
            Print("PageView", Serialize.JsonObject.Quote(urlScheme));
        }

        public void SearchedItems(string keyWord)
        {
            Print("SearchedItems", Serialize.JsonObject.Quote(keyWord));
        }

        public void CustomEvent(string eventKey, string json)
        {
            Print("CustomEvent", Serialize.JsonObject.Quote(eventKey) + " " + json);
        }

        public void GetOptOutUrl(Action<string> callback)
        {
            Print("GetOptOutUrl", "");
            string url = "https://nex8.example/optout?sdk_key=" + Uri.EscapeDataString(sdkKey);
            StandIn.Engine.Later(0, () => callback(url));
        }
    }
}
