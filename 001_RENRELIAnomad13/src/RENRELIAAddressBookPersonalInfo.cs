/*
 * Holds one address book entry, a name and a phone number, both set only in the constructor.
 */
using EVDANO.Renrelia;

public class RENRELIAAddressBookPersonalInfo
{
	string name;
	string phoneNo;

	public RENRELIAAddressBookPersonalInfo(string name, string phoneNo)
	{
		this.name = name;
		this.phoneNo = phoneNo;
	}

	public string GetName()
	{
		return this.name;
	}

	public string GetPhoneNo()
	{
		return this.phoneNo;
	}
}
