/*
 * Parse object recording one in-app purchase: the product id, price value and currency, the buying
 * user, the platform, and a receipt check state held as one of the VERIFY codes.
 */
using Parse;

[ParseClassName("ParsePurchase")]
public class ParsePurchase : ParseObject {

	/// <summary>
	/// The receipt check's state, stored in Verify.
	/// </summary>
	public class VERIFY {
		public const int PENDING = 0;
		public const int VALID = 1;
		public const int INVALID = 2;
	}

	[ParseFieldName ("productId")]
	public string ProductId {
		get { return GetProperty<string> ("ProductId"); }
		set { SetProperty<string> (value, "ProductId"); }
	}

	[ParseFieldName ("value")]
	public float Value {
		get { return GetProperty<float> ("Value"); }
		set { SetProperty<float> (value, "Value"); }
	}

	[ParseFieldName ("currency")]
	public string Currency {
		get { return GetProperty<string> ("Currency"); }
		set { SetProperty<string> (value, "Currency"); }
	}

	[ParseFieldName ("User")]
	public WelrinorUser User {
		get { return GetProperty<WelrinorUser> ("User"); }
		set { SetProperty<WelrinorUser> (value, "User"); }
	}

	/// <summary>
	/// Expected to hold PENDING, VALID or INVALID; nothing here enforces that range.
	/// </summary>
	[ParseFieldName ("verify")]
	public int Verify {
		get { return GetProperty<int> ("Verify"); }
		set { SetProperty<int> (value, "Verify"); }
	}

	[ParseFieldName ("platform")]
	public string Platform {
		get { return GetProperty<string> ("Platform"); }
		set { SetProperty<string> (value, "Platform"); }
	}




}
