using UnityEngine;
using System.Collections.Generic;

namespace Soomla.Store.Example
{
	/// <summary>
	/// This class is here just to make it easy to start the window-example.
	/// Feel free to remove it and start ExampleWindow wherever you want.
	/// </summary>
	public class Example : MonoBehaviour
	{
		/// <summary>
		/// Only opens ExampleWindow. Attach this component to a scene object to start the demo.
		/// </summary>
		void Start() {
			// Opens the ExampleWindow which demonstrates how to use SOOMLA's unity framework.
			ExampleWindow.OpenWindow();
		}
	}

	/// <summary>
	/// This event handler pre-defines all events related to store, all you need to do is to override 
	///	the events that you require
	/// </summary>
	public class ExampleEventHandler
	{
		/// <summary>
		/// Subscribes every handler to the static StoreEvents when constructed. Nothing here
		/// unsubscribes, so each new instance adds another full set of subscriptions, and each
		/// event then runs once per instance.
		/// </summary>
		public ExampleEventHandler() {
			/** Store Events **/
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;

			/** Inventory Events **/
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;

			/** IAB Service Events **/
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;

			/** Purchase Events **/
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;

			/** Balance Change Events **/
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			// The cancel event is subscribed in this group but handled next to the other purchase
			// handlers below.
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;

			/** Restore Events **/
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;

			/** Soomla Store Lifecycles **/
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

			/** IAB Service Lifecycles **/
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}

		/** Event Handlers **/

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		}

		/// <summary>
		/// Every handler here is empty, so events are received but change nothing. Put behavior
		/// only into the handlers that are needed.
		/// </summary>
		public void onMarketRefund(PurchasableVirtualItem pvi) {
		}

		public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		}

		public void onGoodEquipped(EquippableVG good) {
		}

		public void onGoodUnequipped(EquippableVG good) {
		}

		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
		}

		public void onBillingSupported() {
		}

		public void onBillingNotSupported() {
		}

		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		}

		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
		}

		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
		}

		public void onUnexpectedErrorInStore(string message) {
		}

		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		}

		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
		}

		public void onRestoreTransactionsStarted() {
		}

		/// <summary>
		/// success is the only data this event carries; the empty body ignores it.
		/// </summary>
		public void onRestoreTransactionsFinished(bool success) {
		}

		public void onSoomlaStoreInitialized() {
		}

		public void onIabServiceStarted() {
		}

		public void onIabServiceStopped() {
		}
	}
}
