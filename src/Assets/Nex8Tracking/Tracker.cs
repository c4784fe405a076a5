/*
 * Forwards app tracking events to an ITracking implementation obtained once from
 * TrackingInterfaceFactory. Item and Member payloads are serialized to JSON strings before being
 * passed on. The single shared Tracker is created lazily on first access to Instance.
 */
using System;
using System.Collections.Generic;
using Nex8Tracking.Internal.Native;
using Nex8Tracking.Internal.Serialize;

namespace Nex8Tracking {

	public sealed class Tracker {

		private ITracking impl;

		private Tracker () {
			impl = TrackingInterfaceFactory.CreateTrackingInterface ();
		}

		private static Tracker instance = null;

		/// <summary>
		/// The Tracker is created on the first read of Instance. Later reads return the same object
		/// and therefore the same impl.
		/// </summary>
		public static Tracker Instance {
			get {
				if (instance == null) {
					instance = new Tracker ();
				}
				return instance;
			}
		}

		public void Initialize (string sdkKey) {
			impl.InitializeTracker (sdkKey);
		}

		public void SetTrackingMode (Tracker.Mode mode) {
			impl.SetTrackingMode ((int)mode);
		}

		public void OpenedApp () {
			impl.OpenedApp ();
		}

		public void OptOutTracking () {
			impl.OptOutTracking ();
		}

		public void GetOptOutUrl (Action<string> callback) {
			impl.GetOptOutUrl (callback);
		}

		public void StartSession () {
			impl.StartSession ();
		}

		public void EndSession () {
			impl.EndSession ();
		}

		public void DisplayedItems (List<Item> items) {
			impl.DisplayedItems (ToJsonObjectArray<Item> (items).ToJsonString ());
		}

		public void AddedToShippingCart (List<Item> items) {
			impl.AddedToShippingCart (ToJsonObjectArray<Item> (items).ToJsonString ());
		}

		/// <summary>
		/// Wraps the order totals and the item list into one object. The items are nested as a JSON
		/// array under "items" rather than serialized separately.
		/// </summary>
		public void BoughtItems (string order, double amountPrice, double discountPrice, double shippingPrice, double taxPrice, List<Item> items) {
			JsonObject json = new JsonObject ();
			json.Put ("eo", order);
			json.Put ("ez", amountPrice);
			json.Put ("ed", discountPrice);
			json.Put ("ef", shippingPrice);
			json.Put ("et", taxPrice);
			json.Put ("items", ToJsonObjectArray<Item> (items));
			impl.BoughtItems (json.ToJsonString ());
		}

		public void RegisteredMember (Member member) {
			impl.RegisteredMember (member.ToJsonString ());
		}

		public void LoggedIn (Member member) {
			impl.LoggedIn (member.ToJsonString ());
		}

		public void PageView (string urlScheme) {
			impl.PageView (urlScheme);
		}

		public void SearchedItems (string keyWord) {
			impl.SearchedItems (keyWord);
		}

		public void CustomEvent (string eventKey, List<CustomParameter> items) {
			// A null list is sent as an empty string instead of a JSON array. An empty list still
			// takes the else branch.
			if (items == null) {
				impl.CustomEvent (eventKey, string.Empty);
			} else {
				impl.CustomEvent (eventKey, ToJsonObjectArray<CustomParameter> (items).ToJsonString ());
			}
		}

		/// <summary>
		/// ConvertAll upcasts each element to JsonObject and keeps their order, so Item and
		/// CustomParameter lists share one conversion.
		/// </summary>
		private static JsonObjectArray ToJsonObjectArray<T> (List<T> list) where T : JsonObject {
			return new JsonObjectArray (list.ConvertAll<JsonObject> (c => c));
		}

		public enum Mode : int {
			Release = 0,
			Debug = 1,
		}
	}
}
