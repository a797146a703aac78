/*
 * Two event-argument types pair a ThreeDSecureRequest with a second value (a ThreeDSecureLookup or
 * a String); the constructor stores both once and P0 and P1 expose them read-only.
 */
using System;
using Com.Braintreepayments.Api.Models;

namespace Com.Braintreepayments.Api.Interfaces
{
	public class ThreeDSecureLookupEventArgs : EventArgs
	{
		private ThreeDSecureRequest p0;
		private ThreeDSecureLookup p1;
		/// <summary>
		/// Arguments are stored as given, without null checks, so P0 or P1 can return null.
		/// </summary>
		public ThreeDSecureLookupEventArgs (ThreeDSecureRequest p0, ThreeDSecureLookup p1) : base()
		{
			this.p0 = p0;
			this.p1 = p1;
		}
	
		public ThreeDSecureRequest P0 {
			get { return p0; }
		}
	
		public ThreeDSecureLookup P1 {
			get { return p1; }
		}
	}

	public class ThreeDSecurePrepareLookupEventArgs : EventArgs
	{
		private ThreeDSecureRequest p0;
		private String p1;
		/// <summary>
		/// The only difference from ThreeDSecureLookupEventArgs is that the second value is a
		/// String.
		/// </summary>
		public ThreeDSecurePrepareLookupEventArgs (ThreeDSecureRequest p0, String p1) : base()
		{
			this.p0 = p0;
			this.p1 = p1;
		}
	
		public ThreeDSecureRequest P0 {
			get { return p0; }
		}
	
		public String P1 {
			get { return p1; }
		}
	}

}
