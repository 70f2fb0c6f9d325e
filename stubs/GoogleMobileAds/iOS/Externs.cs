// Stand-in for the Google Mobile Ads plugin's native iOS functions: a request handle keeps what is set on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GoogleMobileAds.iOS
{
    internal class Externs
    {
        internal class Request
        {
            internal readonly List<string> keywords = new List<string>();
            internal readonly List<string> testDevices = new List<string>();
            internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();
            internal DateTime? birthday;
            internal int? gender;
            internal bool? childDirected;
            internal string requestAgent;
        }

        static Request Get(IntPtr handle) { return (Request)GCHandle.FromIntPtr(handle).Target; }

        /// <summary>
        /// Reads the request behind the handle and releases the handle.
        /// </summary>
        internal static Request Take(IntPtr handle)
        {
            var request = Get(handle);
            GCHandle.FromIntPtr(handle).Free();
            return request;
        }

        internal static IntPtr GADUCreateRequest() { return GCHandle.ToIntPtr(GCHandle.Alloc(new Request())); }

        internal static void GADUAddKeyword(IntPtr request, string keyword) { Get(request).keywords.Add(keyword); }

        internal static void GADUAddTestDevice(IntPtr request, string deviceId) { Get(request).testDevices.Add(deviceId); }

        internal static void GADUSetBirthday(IntPtr request, int year, int month, int day) { Get(request).birthday = new DateTime(year, month, day); }

        internal static void GADUSetGender(IntPtr request, int gender) { Get(request).gender = gender; }

        internal static void GADUTagForChildDirectedTreatment(IntPtr request, bool childDirected) { Get(request).childDirected = childDirected; }

        internal static void GADUSetExtra(IntPtr request, string key, string value) { Get(request).extras[key] = value; }

        internal static void GADUSetRequestAgent(IntPtr request, string requestAgent) { Get(request).requestAgent = requestAgent; }
    }
}
