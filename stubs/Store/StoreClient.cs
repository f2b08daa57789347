// Stands in for the platform store (in-app billing) behind IAPControler: it initialises, knows no prices and answers every purchase "not paid"; only a test's own call (SucceedNextPurchase) lets the next purchase succeed (stand-in; see README).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class StoreClient
    {
        private static bool succeedNext;
        private static readonly HashSet<string> owned = new HashSet<string>();

        static StoreClient()
        {
            Engine.Resetting += () => { succeedNext = false; owned.Clear(); };
        }

        /// <summary>Answers on the player loop: initialised.</summary>
        public static void Initialize(string[] productIds, Action<bool> done)
        {
            Engine.Post(() => done?.Invoke(true));
        }

        /// <summary>No store prices here: an empty text.</summary>
        public static string GetLocalizedPrice(string productId)
        {
            return "";
        }

        /// <summary>Answers on the player loop: false (not paid) unless a test called SucceedNextPurchase.</summary>
        public static void Purchase(string productId, Action<bool> done)
        {
            bool paid = succeedNext;
            succeedNext = false;
            if (paid)
            {
                owned.Add(productId);
            }
            Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " not paid"));
            Engine.Post(() => done?.Invoke(paid));
        }

        /// <summary>True only for a subscription bought (and paid) in this run.</summary>
        public static bool IsSubscribed(string productId)
        {
            return owned.Contains(productId);
        }

        /// <summary>Test only: the next purchase is paid.</summary>
        public static void SucceedNextPurchase()
        {
            succeedNext = true;
        }
    }
}
