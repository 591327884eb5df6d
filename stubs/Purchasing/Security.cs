// Stands in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and the obfuscated
// store key classes it generates (GooglePlayTangle, AppleTangle). The stand-in holds no store key, so
// the validator accepts no receipt: Validate always throws IAPSecurityException.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException() { }
		public IAPSecurityException(string message) : base(message) { }
	}

	public interface IPurchaseReceipt
	{
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("no store key: the receipt cannot be validated");
		}
	}

	public class GooglePlayTangle
	{
		/// <summary>No key here: empty.</summary>
		public static byte[] Data() { return new byte[0]; }
	}

	public class AppleTangle
	{
		/// <summary>No certificate here: empty.</summary>
		public static byte[] Data() { return new byte[0]; }
	}
}
