/*
 * Event argument types that carry a load-failure message or a custom native template ad to event
 * handlers.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs: EventArgs
	{
		public string Message
		{
			get;
			set;
		}
	}

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd
        {
            get;
            set;
        }
    }
}
