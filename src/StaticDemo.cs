public static class StaticDemo
{
	public static string[] GetLegals()
	{
		return new string[] { "Australia", "Canada", "Ireland", "New Zealand", "South Africa", "United Kingdom" };
	}

	public static bool IsValidEmail(string sEmail)
	{
		if (sEmail == null || sEmail.Contains(" "))
		{
			return false;
		}

		string[] sParts = sEmail.Split('@');
		if (sParts.Length != 2 || sParts[0].Length == 0)
		{
			return false;
		}

		string[] sDomainParts = sParts[1].Split('.');
		if (sDomainParts.Length < 2)
		{
			return false;
		}

		foreach (string sPart in sDomainParts)
		{
			if (sPart.Length == 0)
			{
				return false;
			}
		}
		return true;
	}
}
