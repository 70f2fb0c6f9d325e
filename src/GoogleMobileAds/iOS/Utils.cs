/*
 * Turns a managed AdRequest into a native iOS request builder handle: it creates the builder
 * through Externs and copies in keywords, test devices, the optional birthday, gender and
 * child-directed tag, and the extras. The optional fields are only sent when they have a value.
 * The handle is returned to the caller.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.iOS
{
    internal class Utils
    {
        public static IntPtr BuildAdRequest(GoogleMobileAds.Api.AdRequest request)
        {
            IntPtr requestBuilder = Externs.GADUCreateRequest();
            foreach (string keyword in request.Keywords)
            {
                Externs.GADUAddKeyword(requestBuilder, keyword);
            }
            foreach (string deviceId in request.TestDevices)
            {
                Externs.GADUAddTestDevice(requestBuilder, deviceId);
            }
            if (request.Birthday.HasValue)
            {
                // The birthday is passed as separate year, month and day integers.
                DateTime birthDay = request.Birthday.GetValueOrDefault();
                Externs.GADUSetBirthday(requestBuilder, birthDay.Year, birthDay.Month, birthDay.Day);
            }
            if (request.Gender.HasValue)
            {
                // The gender enum is passed as its integer value.
                Externs.GADUSetGender(requestBuilder, (int)request.Gender.GetValueOrDefault());
            }
            if (request.TagForChildDirectedTreatment.HasValue)
            {
                Externs.GADUTagForChildDirectedTreatment(requestBuilder,
                                                         request.TagForChildDirectedTreatment.GetValueOrDefault());
            }
            foreach (KeyValuePair<string, string> entry in request.Extras)
            {
                Externs.GADUSetExtra(requestBuilder, entry.Key, entry.Value);
            }
            // A fixed request agent string is set after all the request fields.
            Externs.GADUSetRequestAgent(requestBuilder, "unity-3.0.5");
            return requestBuilder;
        }
    }
}
